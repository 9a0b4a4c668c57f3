/*
 * Reads and clears the local activity catalog; Eliminar deletes every row that Listar returned,
 * one company and activity pair per call.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_cat_actividad_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_cat_actividad> Listar()
        {

            return DB.lc_cat_actividad.ToList();
        }

        public void Eliminar()
        {
            List<lc_cat_actividad> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                // Locals declared in the loop body give each delete filter its own copy of this
                // row's codes.
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_actividad = l_datos[i].cod_actividad;
                DB.lc_cat_actividad.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_actividad == v_cod_actividad);
            }
        }
    }
}
