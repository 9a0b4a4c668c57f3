/*
 * Reads and clears the local table-detail rows; Eliminar lists them all, then deletes each by its
 * three codes.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_aux_tbldetalle_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_aux_tbldetalle> Listar()
        {

            return DB.lc_aux_tbldetalle.ToList();
        }

        public void Eliminar()
        {
            List<lc_aux_tbldetalle> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                // Detail codes are scoped by company and table group, so all three must match:
                // group "G1" detail "01" and group "G2" detail "01" are deleted separately.
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_tblgrupo = l_datos[i].cod_tblgrupo;
                string v_cod_tbldetalle = l_datos[i].cod_tbldetalle;
                DB.lc_aux_tbldetalle.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_tblgrupo == v_cod_tblgrupo && x.cod_tbldetalle == v_cod_tbldetalle);
            }
        }
    }
}
