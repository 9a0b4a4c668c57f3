/*
 * Keeps the local inspeccionpre catalog: Listar reads it, Eliminar deletes the listed rows one key
 * at a time, and Insertar adds one entity and saves.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_cat_inspeccionpre_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_cat_inspeccionpre> Listar()
        {

            return DB.lc_cat_inspeccionpre.ToList();
        }

        public void Eliminar()
        {
            List<lc_cat_inspeccionpre> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                // Company and inspeccionpre code form the key for each delete.
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_inspeccionpre = l_datos[i].cod_inspeccionpre;
                DB.lc_cat_inspeccionpre.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_inspeccionpre == v_cod_inspeccionpre);
            }
        }

        /// <summary>
        /// Add and SaveChanges run in the same call; no check for an existing row with the same key
        /// comes first.
        /// </summary>
        public void Insertar(lc_cat_inspeccionpre entidad)
        {

            DB.lc_cat_inspeccionpre.Add(entidad);
            DB.SaveChanges();
        }
    }
}
