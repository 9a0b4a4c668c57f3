/*
 * Reads and clears the local area table; Eliminar lists all rows first and then deletes each by
 * its company and area codes.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_aux_area_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_aux_area> Listar()
        {

            return DB.lc_aux_area.ToList();
        }

        public void Eliminar()
        {
            List<lc_aux_area> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                // Per-iteration locals keep each filter bound to this row's key, e.g. company "E1"
                // with area "A2" selects only that pair.
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_area = l_datos[i].cod_area;
                DB.lc_aux_area.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_area == v_cod_area);
            }
        }
    }
}
