/*
 * Keeps the local lc_cat_peligro catalog table through the shared LocalDB reference, with a full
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
    public class lc_cat_peligro_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_cat_peligro> Listar()
        {

            return DB.lc_cat_peligro.ToList();
        }

        /// <summary>
        /// Reads all rows, then deletes each one by company and cod_peligro. With 4 rows that is 4
        /// Delete calls, and a repeated key finds nothing the second time.
        /// </summary>
        public void Eliminar()
        {
            List<lc_cat_peligro> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_peligro = l_datos[i].cod_peligro;
                DB.lc_cat_peligro.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_peligro == v_cod_peligro);
            }
        }

        /// <summary>
        /// Adds one row and saves it at once.
        /// </summary>
        public void Insertar(lc_cat_peligro entidad)
        {

            DB.lc_cat_peligro.Add(entidad);
            DB.SaveChanges();
        }
    }
}
