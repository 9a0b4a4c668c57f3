/*
 * Reads and clears the local behavior catalog; Eliminar first collects all rows via Listar, then
 * deletes them one by one.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_cat_comportamiento_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_cat_comportamiento> Listar()
        {

            return DB.lc_cat_comportamiento.ToList();
        }

        public void Eliminar()
        {
            List<lc_cat_comportamiento> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                // The delete matches on company and behavior code together, both taken from the
                // row at index i.
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_comportamiento = l_datos[i].cod_comportamiento;
                DB.lc_cat_comportamiento.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_comportamiento == v_cod_comportamiento);
            }
        }
    }
}
