/*
 * Lists the local ROC behaviour rows and deletes them company by company.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_pro_roc_comportamiento_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_pro_roc_comportamiento> Listar()
        {

            return DB.lc_pro_roc_comportamiento.ToList();
        }

        public void Eliminar()
        {
            List<lc_pro_roc_comportamiento> l_datos = Listar();
            // The filter is company only, so the first row of a company removes all of that
            // company's rows. For example, with three rows of one company, all three are gone
            // after the first pass and the next two deletes match nothing.
            for (int i = 0; i < l_datos.Count(); i++)
            {
                string empresa = l_datos[i].cod_empresa;
                DB.lc_pro_roc_comportamiento.Delete(x => x.cod_empresa == empresa);
            }
        }
    }
}
