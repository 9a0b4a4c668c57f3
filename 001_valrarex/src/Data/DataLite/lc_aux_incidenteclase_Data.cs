/*
 * Reads and clears the local incident class table; Eliminar lists all rows, then deletes each
 * through a three-part key filter.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_aux_incidenteclase_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_aux_incidenteclase> Listar()
        {

            return DB.lc_aux_incidenteclase.ToList();
        }

        public void Eliminar()
        {
            List<lc_aux_incidenteclase> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                // Company, management system and class code form the key; a class code repeated
                // under another management system is a distinct row with its own delete.
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_sisgestion = l_datos[i].cod_sisgestion;
                string v_cod_incidenteclase = l_datos[i].cod_incidenteclase;
                DB.lc_aux_incidenteclase.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_sisgestion == v_cod_sisgestion && x.cod_incidenteclase == v_cod_incidenteclase);
            }
        }
    }
}
