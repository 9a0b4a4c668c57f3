/*
 * Keeps the local lc_glb_tareaflujo table through the shared LocalDB reference, with a full read,
 * a clear and a single-row insert; its rows are keyed only by cod_tareaflujo.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_glb_tareaflujo_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_glb_tareaflujo> Listar()
        {

            return DB.lc_glb_tareaflujo.ToList();
        }

        /// <summary>
        /// Clears the table with one Delete per loaded row, matched on cod_tareaflujo alone, so an
        /// empty table makes no calls.
        /// </summary>
        public void Eliminar()
        {
            List<lc_glb_tareaflujo> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                string s_codigo = l_datos[i].cod_tareaflujo;
                DB.lc_glb_tareaflujo.Delete(x => x.cod_tareaflujo == s_codigo);
            }
        }

        /// <summary>
        /// Adds one row and saves it immediately.
        /// </summary>
        public void Insertar(lc_glb_tareaflujo entidad)
        {

            DB.lc_glb_tareaflujo.Add(entidad);
            DB.SaveChanges();
        }
    }
}
