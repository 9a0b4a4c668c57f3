/*
 * Lists, inserts and clears evalua rows in the local database directly, apart from their iperccon
 * header.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_pro_iperccon_evalua_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_pro_iperccon_evalua> Listar()
        {

            return DB.lc_pro_iperccon_evalua.ToList();
        }

        public void Eliminar()
        {
            List<lc_pro_iperccon_evalua> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                // Each pass deletes every row of that row's company, so the table ends empty. For
                // example, five rows of one company all go on the first pass, and the later four
                // passes match nothing.
                string empresa = l_datos[i].cod_empresa;
                DB.lc_pro_iperccon_evalua.Delete(x => x.cod_empresa == empresa);
            }
        }

        public void Insertar(lc_pro_iperccon_evalua entidad)
        {

            DB.lc_pro_iperccon_evalua.Add(entidad);
            DB.SaveChanges();
        }
    }
}
