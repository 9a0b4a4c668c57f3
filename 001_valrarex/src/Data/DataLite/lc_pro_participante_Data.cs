/*
 * Lists the local participant rows, and clears the table with one unfiltered DELETE that removes
 * the rows of every company and reference at once.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_pro_participante_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_pro_participante> Listar()
        {

            return DB.lc_pro_participante.ToList();
        }

        public void EliminarTodo()
        {
            string s_sql = "DELETE FROM lc_pro_participante ";
            DB.Execute(s_sql);
        }
    }
}
