/*
 * Reads and clears the local training-type table; Eliminar snapshots the rows with Listar and
 * deletes them one key at a time. On an empty table the loop body never runs.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_aux_capacitaciontipo_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_aux_capacitaciontipo> Listar()
        {

            return DB.lc_aux_capacitaciontipo.ToList();
        }

        public void Eliminar()
        {
            List<lc_aux_capacitaciontipo> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                // The key is company plus training type; both are copied into locals declared
                // inside the loop so each lambda captures fresh values.
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_capacitaciontipo = l_datos[i].cod_capacitaciontipo;
                DB.lc_aux_capacitaciontipo.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_capacitaciontipo == v_cod_capacitaciontipo);
            }
        }
    }
}
