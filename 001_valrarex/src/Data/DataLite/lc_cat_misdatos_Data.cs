/*
 * Keeps the local personal-data rows: Listar reads them, Eliminar deletes each listed row, and
 * Modificar replaces one row by deleting its key and adding the new entity.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_cat_misdatos_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_cat_misdatos> Listar()
        {

            return DB.lc_cat_misdatos.ToList();
        }

        public void Eliminar()
        {
            List<lc_cat_misdatos> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                // Rows are keyed by company and personal code.
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_personal = l_datos[i].cod_personal;
                DB.lc_cat_misdatos.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_personal == v_cod_personal);
            }
        }

        public void Modificar(lc_cat_misdatos entidad)
        {
            // The old row with the same company and personal code is removed first so the added
            // entity does not sit beside it, then SaveChanges ends the call.
            string v_cod_empresa = entidad.cod_empresa;
            string v_cod_personal = entidad.cod_personal;
            DB.lc_cat_misdatos.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_personal == v_cod_personal);
            DB.lc_cat_misdatos.Add(entidad);
            DB.SaveChanges();
        }
    }
}
