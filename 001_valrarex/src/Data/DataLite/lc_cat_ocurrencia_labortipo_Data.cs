/*
 * Keeps the local lc_cat_ocurrencia_labortipo link table through the shared LocalDB reference,
 * with a full read, a clear and a single-row insert. ListarLaborTipo joins on these rows to pick
 * catalog entries by labor type.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_cat_ocurrencia_labortipo_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_cat_ocurrencia_labortipo> Listar()
        {

            return DB.lc_cat_ocurrencia_labortipo.ToList();
        }

        /// <summary>
        /// Empties the table by loading every row and deleting each by cod_empresa, cod_ocurrencia
        /// and cod_labortipo together; an empty table leads to no Delete calls at all.
        /// </summary>
        public void Eliminar()
        {
            List<lc_cat_ocurrencia_labortipo> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_ocurrencia = l_datos[i].cod_ocurrencia;
                string v_cod_labortipo = l_datos[i].cod_labortipo;
                DB.lc_cat_ocurrencia_labortipo.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_ocurrencia == v_cod_ocurrencia && x.cod_labortipo == v_cod_labortipo);
            }
        }

        /// <summary>
        /// Adds the given row and calls SaveChanges straight after, one save per row.
        /// </summary>
        public void Insertar(lc_cat_ocurrencia_labortipo entidad)
        {

            DB.lc_cat_ocurrencia_labortipo.Add(entidad);
            DB.SaveChanges();
        }
    }
}
