/*
 * Lists and clears the locally stored company rows through the shared LocalDB instance. Eliminar
 * first reads the whole table with Listar and then deletes one row at a time.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_acc_empresa_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_acc_empresa> Listar()
        {

            return DB.lc_acc_empresa.ToList();
        }

        public void Eliminar()
        {
            List<lc_acc_empresa> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                // Company code alone is the delete key, copied into a local declared inside the
                // loop for the filter.
                string v_cod_empresa = l_datos[i].cod_empresa;
                DB.lc_acc_empresa.Delete(x => x.cod_empresa == v_cod_empresa);
            }
        }
    }
}
