/*
 * Keeps the local lc_cat_safeplantilla table through the shared LocalDB reference, with a full
 * read, a clear, a single-row insert and a lookup by the key of a sample entity.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_cat_safeplantilla_Data
    {
        private static LocalDB DB = LocalDB.Instance;

        public List<lc_cat_safeplantilla> Listar()
        {

            return DB.lc_cat_safeplantilla.ToList();
        }

        /// <summary>
        /// Returns the rows with the same cod_empresa and cod_safeplantilla as entidad. Other
        /// fields of entidad are ignored, and no match gives an empty list rather than null.
        /// </summary>
        public List<lc_cat_safeplantilla> ListarUno(lc_cat_safeplantilla entidad)
        {

            return DB.lc_cat_safeplantilla
                    .Where(x => x.cod_empresa == entidad.cod_empresa
                               && x.cod_safeplantilla == entidad.cod_safeplantilla)
                               .ToList();
        }

        /// <summary>
        /// Loads all rows and deletes each by company and cod_safeplantilla, the same pair
        /// ListarUno matches on.
        /// </summary>
        public void Eliminar()
        {
            List<lc_cat_safeplantilla> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_safeplantilla = l_datos[i].cod_safeplantilla;
                DB.lc_cat_safeplantilla.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_safeplantilla == v_cod_safeplantilla);
            }
        }

        /// <summary>
        /// Adds the row and saves it at once.
        /// </summary>
        public void Insertar(lc_cat_safeplantilla entidad)
        {

            DB.lc_cat_safeplantilla.Add(entidad);
            DB.SaveChanges();
        }

    }
}
