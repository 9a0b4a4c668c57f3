/*
 * Reads all local coordinate rows, and EliminarTodo empties the table with one SQL DELETE that has
 * no WHERE, whatever entry each row belongs to.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_pro_coordenada_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_pro_coordenada> Listar()
        {

            return DB.lc_pro_coordenada.ToList();
        }

        public void EliminarTodo()
        {
            string s_sql = "DELETE FROM lc_pro_coordenada ";
            DB.Execute(s_sql);
        }
    }
}
