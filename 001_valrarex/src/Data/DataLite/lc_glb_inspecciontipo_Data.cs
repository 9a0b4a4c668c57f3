/*
 * Keeps the local lc_glb_inspecciontipo table through the shared LocalDB reference, with a full
 * read, a clear and a single-row insert; its rows are keyed by one code with no company.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_glb_inspecciontipo_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_glb_inspecciontipo> Listar()
        {

            return DB.lc_glb_inspecciontipo.ToList();
        }

        /// <summary>
        /// Reads all rows, then deletes each by cod_inspecciontipo. Rows sharing a code all go on
        /// the first pass for that code.
        /// </summary>
        public void Eliminar()
        {
            List<lc_glb_inspecciontipo> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                string s_codigo = l_datos[i].cod_inspecciontipo;
                DB.lc_glb_inspecciontipo.Delete(x => x.cod_inspecciontipo == s_codigo);
            }
        }

        /// <summary>
        /// Adds one row and saves it at once.
        /// </summary>
        public void Insertar(lc_glb_inspecciontipo entidad)
        {

            DB.lc_glb_inspecciontipo.Add(entidad);
            DB.SaveChanges();
        }
    }
}
