/*
 * Reads and clears the local indacto catalog through the shared LocalDB; Eliminar deletes every
 * listed row by its key.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_cat_indacto_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_cat_indacto> Listar()
        {

            return DB.lc_cat_indacto.ToList();
        }

        public void Eliminar()
        {
            List<lc_cat_indacto> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                // Company and indacto code together select the row; on an empty table the loop
                // body never runs.
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_indacto = l_datos[i].cod_indacto;
                DB.lc_cat_indacto.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_indacto == v_cod_indacto);
            }
        }
    }
}
