/*
 * Reads and clears the local state table, whose rows Eliminar removes one by one using the list
 * that Listar returns.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_aux_estado_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_aux_estado> Listar()
        {

            return DB.lc_aux_estado.ToList();
        }

        public void Eliminar()
        {
            List<lc_aux_estado> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                // States are keyed by company, module and state code together, so the same state
                // code under two modules is deleted by two separate calls.
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_modulo = l_datos[i].cod_modulo;
                string v_cod_estado = l_datos[i].cod_estado;
                DB.lc_aux_estado.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_modulo == v_cod_modulo && x.cod_estado == v_cod_estado);
            }
        }
    }
}
