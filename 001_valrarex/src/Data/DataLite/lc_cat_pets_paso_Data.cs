/*
 * Keeps the local lc_cat_pets_paso table through the shared LocalDB reference, with a full read, a
 * clear and a single-row insert.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_cat_pets_paso_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_cat_pets_paso> Listar()
        {

            return DB.lc_cat_pets_paso.ToList();
        }

        /// <summary>
        /// Deletes by company only, so the first row of each company removes all of that company's
        /// rows. With 3 rows for company A and 2 for company B there are 5 calls, of which 2 remove
        /// anything.
        /// </summary>
        public void Eliminar()
        {
            List<lc_cat_pets_paso> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                string empresa = l_datos[i].cod_empresa;
                DB.lc_cat_pets_paso.Delete(x => x.cod_empresa == empresa);
            }
        }

        public void Insertar( lc_cat_pets_paso entidad)
        {

            DB.lc_cat_pets_paso.Add(entidad);
            DB.SaveChanges();
        }
    }
}
