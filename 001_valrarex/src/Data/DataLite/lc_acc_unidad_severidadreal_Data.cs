/*
 * Reads and clears the local unit severity table; Eliminar snapshots all rows via Listar before
 * issuing deletes, so the list being walked is not the table itself.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_acc_unidad_severidadreal_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_acc_unidad_severidadreal> Listar()
        {

            return DB.lc_acc_unidad_severidadreal.ToList();
        }

        public void Eliminar()
        {
            List<lc_acc_unidad_severidadreal> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                // Only the company code is used as the filter, so one row's delete matches all
                // rows of its company.
                string empresa = l_datos[i].cod_empresa;
                DB.lc_acc_unidad_severidadreal.Delete(x => x.cod_empresa == empresa);
            }
        }
    }
}
