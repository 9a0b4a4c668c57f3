/*
 * Reads and clears the local menu table; Eliminar walks the rows returned by Listar and deletes by
 * each row's company code.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_acc_menu_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_acc_menu> Listar()
        {

            return DB.lc_acc_menu.ToList();
        }

        public void Eliminar()
        {
            List<lc_acc_menu> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                // The filter uses company only, so it matches every menu row of that company and
                // rows sharing a company repeat the same delete.
                string empresa = l_datos[i].cod_empresa;
                DB.lc_acc_menu.Delete(x => x.cod_empresa == empresa);
            }
        }
    }
}
