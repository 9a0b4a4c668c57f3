/*
 * Reads and clears the local activity-risk links; Eliminar walks the listed rows and deletes each
 * link by its full key.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_cat_actividad_riesgo_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_cat_actividad_riesgo> Listar()
        {

            return DB.lc_cat_actividad_riesgo.ToList();
        }

        public void Eliminar()
        {
            List<lc_cat_actividad_riesgo> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                // An activity may have several risk rows, so the risk code is part of the filter;
                // each call targets just this activity and risk pair.
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_actividad = l_datos[i].cod_actividad;
                string v_cod_riesgo = l_datos[i].cod_riesgo;
                DB.lc_cat_actividad_riesgo.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_actividad == v_cod_actividad && x.cod_riesgo == v_cod_riesgo);
            }
        }
    }
}
