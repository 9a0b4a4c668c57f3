/*
 * Keeps the local lc_cat_residuo catalog table through the shared LocalDB reference, with a full
 * read, a clear and a single-row insert.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_cat_residuo_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_cat_residuo> Listar()
        {

            return DB.lc_cat_residuo.ToList();
        }

        /// <summary>
        /// Reads every row and deletes each by company and cod_residuo. Because all rows are read
        /// before the loop starts, rows added to the table during the loop are left in place.
        /// </summary>
        public void Eliminar()
        {
            List<lc_cat_residuo> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_residuo = l_datos[i].cod_residuo;
                DB.lc_cat_residuo.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_residuo == v_cod_residuo);
            }
        }

        /// <summary>
        /// Adds one row and saves it immediately.
        /// </summary>
        public void Insertar(lc_cat_residuo entidad)
        {

            DB.lc_cat_residuo.Add(entidad);
            DB.SaveChanges();
        }
    }
}
