/*
 * Reads and clears the local listaiper catalog; Eliminar snapshots rows with Listar, then deletes
 * each by its three-part key.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_cat_listaiper_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_cat_listaiper> Listar()
        {

            return DB.lc_cat_listaiper.ToList();
        }

        public void Eliminar()
        {
            List<lc_cat_listaiper> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                // With unit in the filter, rows that share a list code under different units are
                // deleted separately.
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_unidad = l_datos[i].cod_unidad;
                string v_cod_listaiper = l_datos[i].cod_listaiper;
                DB.lc_cat_listaiper.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_listaiper == v_cod_listaiper);
            }
        }
    }
}
