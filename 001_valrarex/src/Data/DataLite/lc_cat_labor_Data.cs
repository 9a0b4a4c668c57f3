/*
 * Reads and clears the local labor catalog; Eliminar lists all rows and deletes each by company,
 * unit and labor code.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_cat_labor_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_cat_labor> Listar()
        {

            return DB.lc_cat_labor.ToList();
        }

        public void Eliminar()
        {
            List<lc_cat_labor> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                // Labor codes are scoped per unit, so the unit code is needed in the filter to
                // target just this row.
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_unidad = l_datos[i].cod_unidad;
                string v_cod_labor = l_datos[i].cod_labor;
                DB.lc_cat_labor.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_labor == v_cod_labor);
            }
        }
    }
}
