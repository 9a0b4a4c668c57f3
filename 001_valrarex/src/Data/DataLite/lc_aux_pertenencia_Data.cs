/*
 * Reads and clears the local pertenencia table; Eliminar works from the full snapshot returned by
 * Listar and deletes row by row.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_aux_pertenencia_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_aux_pertenencia> Listar()
        {

            return DB.lc_aux_pertenencia.ToList();
        }

        public void Eliminar()
        {
            List<lc_aux_pertenencia> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                // Company plus pertenencia code identify one row; the locals fix those values for
                // this iteration's filter only.
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_pertenencia = l_datos[i].cod_pertenencia;
                DB.lc_aux_pertenencia.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_pertenencia == v_cod_pertenencia);
            }
        }
    }
}
