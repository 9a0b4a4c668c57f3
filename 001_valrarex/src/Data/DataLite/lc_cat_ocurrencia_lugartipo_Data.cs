/*
 * Keeps the local lc_cat_ocurrencia_lugartipo link table through the shared LocalDB reference,
 * with a full read, a clear and a single-row insert. ListarLugarTipo filters catalog entries
 * through these rows by place type.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_cat_ocurrencia_lugartipo_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_cat_ocurrencia_lugartipo> Listar()
        {

            return DB.lc_cat_ocurrencia_lugartipo.ToList();
        }

        /// <summary>
        /// Loads all rows, then removes them one at a time by the key of company, ocurrencia and
        /// lugartipo. Deleting from the table while walking the loaded list is fine, since the list
        /// is a separate copy.
        /// </summary>
        public void Eliminar()
        {
            List<lc_cat_ocurrencia_lugartipo> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_ocurrencia = l_datos[i].cod_ocurrencia;
                string v_cod_lugartipo = l_datos[i].cod_lugartipo;
                DB.lc_cat_ocurrencia_lugartipo.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_ocurrencia == v_cod_ocurrencia && x.cod_lugartipo == v_cod_lugartipo);
            }
        }

        /// <summary>
        /// Adds one row and saves it immediately; a batch of rows costs one save each.
        /// </summary>
        public void Insertar(lc_cat_ocurrencia_lugartipo entidad)
        {

            DB.lc_cat_ocurrencia_lugartipo.Add(entidad);
            DB.SaveChanges();
        }
    }
}
