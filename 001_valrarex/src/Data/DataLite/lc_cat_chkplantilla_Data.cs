/*
 * Reads, looks up and clears the local checklist template catalog. ListarUno filters by the key of
 * a sample entity, and Eliminar deletes the rows returned by Listar one key at a time.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_cat_chkplantilla_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_cat_chkplantilla> Listar()
        {

            return DB.lc_cat_chkplantilla.ToList();
        }

        /// <summary>
        /// Returns a list rather than one entity: empty when no template matches, and entidad must
        /// not be null because the filter reads its codes.
        /// </summary>
        public List<lc_cat_chkplantilla> ListarUno(lc_cat_chkplantilla entidad)
        {

            return DB.lc_cat_chkplantilla
                    .Where(x => x.cod_empresa == entidad.cod_empresa
                               && x.cod_chkplantilla == entidad.cod_chkplantilla)
                               .ToList();
        }

        public void Eliminar()
        {
            List<lc_cat_chkplantilla> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                // Company and template codes form the delete key for each listed row.
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_chkplantilla = l_datos[i].cod_chkplantilla;
                DB.lc_cat_chkplantilla.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_chkplantilla == v_cod_chkplantilla);
            }
        }
    }
}
