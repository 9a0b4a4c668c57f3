/*
 * Keeps the local lc_glb_hallazgoclase table through the shared LocalDB reference, with a full
 * read, a clear and a single-row insert; unlike the lc_cat tables, its rows carry no company key.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_glb_hallazgoclase_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_glb_hallazgoclase> Listar()
        {

            return DB.lc_glb_hallazgoclase.ToList();
        }

        /// <summary>
        /// Loads every row and deletes each by cod_hallazgoclase alone, so a repeated code is
        /// removed in one pass.
        /// </summary>
        public void Eliminar()
        {
            List<lc_glb_hallazgoclase> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                string s_codigo = l_datos[i].cod_hallazgoclase;
                DB.lc_glb_hallazgoclase.Delete(x => x.cod_hallazgoclase == s_codigo);
            }
        }

        /// <summary>
        /// Adds one row and saves it immediately.
        /// </summary>
        public void Insertar(lc_glb_hallazgoclase entidad)
        {

            DB.lc_glb_hallazgoclase.Add(entidad);
            DB.SaveChanges();
        }
    }
}
