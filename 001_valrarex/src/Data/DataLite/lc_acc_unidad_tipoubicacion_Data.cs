/*
 * Reads and clears the local unit location-type table; Eliminar takes the full list from Listar,
 * then issues one delete per row.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_acc_unidad_tipoubicacion_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_acc_unidad_tipoubicacion> Listar()
        {

            return DB.lc_acc_unidad_tipoubicacion.ToList();
        }

        public void Eliminar()
        {
            List<lc_acc_unidad_tipoubicacion> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                // The three codes together form the key, so each delete targets one listed row;
                // copying them into loop locals gives each filter its own captured values.
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_unidad = l_datos[i].cod_unidad;
                string v_cod_tipoubicacion = l_datos[i].cod_tipoubicacion;
                DB.lc_acc_unidad_tipoubicacion.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_tipoubicacion == v_cod_tipoubicacion);
            }
        }
    }
}
