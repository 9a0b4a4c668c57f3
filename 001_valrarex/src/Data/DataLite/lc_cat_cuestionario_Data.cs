/*
 * Reads and clears the local questionnaire catalog; Eliminar deletes each row Listar returned,
 * keyed per unit.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_cat_cuestionario_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_cat_cuestionario> Listar()
        {

            return DB.lc_cat_cuestionario.ToList();
        }

        public void Eliminar()
        {
            List<lc_cat_cuestionario> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                // Questionnaires are scoped by unit, so the unit code joins company and
                // questionnaire code in the filter; the same questionnaire code in two units means
                // two deletes.
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_unidad = l_datos[i].cod_unidad;
                string v_cod_cuestionario = l_datos[i].cod_cuestionario;
                DB.lc_cat_cuestionario.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_cuestionario == v_cod_cuestionario);
            }
        }
    }
}
