/*
 * Lists every locally stored training attendee row through the shared LocalDB instance; the class
 * has no write methods.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_pro_capacitacion_personal_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_pro_capacitacion_personal> Listar()
        {

            return DB.lc_pro_capacitacion_personal.ToList();
        }
    }
}
