/*
 * Reads and clears the local time table; Eliminar deletes each listed row by cod_tiempo alone.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_glb_tiempo_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_glb_tiempo> Listar()
        {

            return DB.lc_glb_tiempo.ToList();
        }

        public void Eliminar()
        {
            List<lc_glb_tiempo> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                // cod_tiempo is the only key used, so rows here are not scoped by company.
                string s_codigo = l_datos[i].cod_tiempo;
                DB.lc_glb_tiempo.Delete(x => x.cod_tiempo == s_codigo);
            }
        }
    }
}
