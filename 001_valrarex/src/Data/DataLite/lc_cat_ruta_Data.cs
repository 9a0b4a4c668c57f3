/*
 * Keeps the local lc_cat_ruta table through the shared LocalDB reference, with a full read, a
 * clear and a single-row insert.
 */
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_cat_ruta_Data
    {
        private static LocalDB DB = LocalDB.Instance;

        public List<lc_cat_ruta> Listar()
        {

            return DB.lc_cat_ruta.ToList();
        }

        /// <summary>
        /// A single DELETE without a WHERE clause empties the table in one statement instead of
        /// deleting key by key.
        /// </summary>
        public void Eliminar()
        {
            string s_sql= "DELETE FROM lc_cat_ruta ";
            DB.Execute(s_sql);
        }

        public void Insertar( lc_cat_ruta entidad)
        {

            DB.lc_cat_ruta.Add(entidad);
            DB.SaveChanges();
        }
    }
}
