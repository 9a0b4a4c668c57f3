/*
 * Keeps the local lc_cat_veoplantilla table through the shared LocalDB reference, with a full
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
    public class lc_cat_veoplantilla_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_cat_veoplantilla> Listar()
        {

            return DB.lc_cat_veoplantilla.ToList();
        }

        /// <summary>
        /// Matches only cod_empresa and cod_veoplantilla of entidad; the result is empty when
        /// nothing matches and holds every row that shares the pair.
        /// </summary>
        public List<lc_cat_veoplantilla> ListarUno(lc_cat_veoplantilla entidad)
        {

            return DB.lc_cat_veoplantilla
                    .Where(x => x.cod_empresa == entidad.cod_empresa
                               && x.cod_veoplantilla == entidad.cod_veoplantilla)
                               .ToList();
        }

        /// <summary>
        /// Reads every row and deletes each by company and cod_veoplantilla, one Delete call per
        /// loaded row.
        /// </summary>
        public void Eliminar()
        {
            List<lc_cat_veoplantilla> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_veoplantilla = l_datos[i].cod_veoplantilla;
                DB.lc_cat_veoplantilla.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_veoplantilla== v_cod_veoplantilla);
            }
        }

        /// <summary>
        /// Adds the row and saves it at once.
        /// </summary>
        public void Insertar(lc_cat_veoplantilla entidad)
        {

            DB.lc_cat_veoplantilla.Add(entidad);
            DB.SaveChanges();
        }

    }
}
