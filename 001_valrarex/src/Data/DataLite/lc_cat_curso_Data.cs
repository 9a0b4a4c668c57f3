/*
 * Reads and clears the local course catalog; Eliminar takes the Listar snapshot and deletes each
 * row by company and course code.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_cat_curso_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_cat_curso> Listar()
        {

            return DB.lc_cat_curso.ToList();
        }

        public void Eliminar()
        {
            List<lc_cat_curso> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                // Copying the codes into loop locals binds this iteration's values into the delete
                // filter.
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_curso = l_datos[i].cod_curso;
                DB.lc_cat_curso.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_curso == v_cod_curso);
            }
        }
    }
}
