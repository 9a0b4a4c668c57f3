/*
 * Reads and clears the local questionnaire item catalog; Eliminar loops over the listed items
 * deleting by company.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_cat_cuestionario_item_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_cat_cuestionario_item> Listar()
        {

            return DB.lc_cat_cuestionario_item.ToList();
        }

        public void Eliminar()
        {
            List<lc_cat_cuestionario_item> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                // Only the company code is filtered, so one delete matches every item of that
                // company and the later iterations for it repeat the same filter.
                string empresa = l_datos[i].cod_empresa;
                DB.lc_cat_cuestionario_item.Delete(x => x.cod_empresa == empresa);
            }
        }
    }
}
