/*
 * Stores lc_pro_ias headers in the shared local database together with their acto rows, the
 * indacto rows under each acto and the tasks attached to each acto. Modificar replaces the stored
 * tree from the in-memory lists and pushes the header's code down into every child. EliminarUno
 * removes the header with its acto and indacto rows. After upload, Actualizar renames the header
 * and those children from the local code to the generated one.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_pro_ias_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_pro_ias> Listar()
        {

            return DB.lc_pro_ias.ToList();
        }

        public void Eliminar()
        {
            // Deletes the headers one by one until the table is empty; acto, indacto and task rows
            // stay.
            List<lc_pro_ias> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_unidad = l_datos[i].cod_unidad;
                string v_cod_ias = l_datos[i].cod_ias;
                DB.lc_pro_ias.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_ias == v_cod_ias);
            }
        }

        public void EliminarUno(lc_pro_ias entidad)
        {
            string v_cod_empresa = entidad.cod_empresa;
            string v_cod_unidad = entidad.cod_unidad;
            string v_cod_ias = entidad.cod_ias;
            DB.lc_pro_ias.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_ias == v_cod_ias);
            // The child tables are keyed by company and cod_ias only, without unit, so children
            // with this code are removed in every unit of the company.
            DB.lc_pro_ias_acto.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_ias == v_cod_ias);
            DB.lc_pro_ias_indacto.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_ias == v_cod_ias);
        }

        public void Modificar(lc_pro_ias entidad)
        {
            string v_cod_empresa = entidad.cod_empresa;
            string v_cod_unidad = entidad.cod_unidad;
            string v_cod_ias = entidad.cod_ias;
            DB.lc_pro_ias.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_ias == v_cod_ias);
            // When the acto list is empty, stored actos, indacto rows and tasks are all left
            // untouched. Otherwise, actos and indacto rows for this code are cleared before they
            // are re-added.
            if (entidad.lst_lc_pro_ias_acto.Count > 0)
            {
                DB.lc_pro_ias_acto.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_ias == v_cod_ias);
                DB.lc_pro_ias_indacto.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_ias == v_cod_ias);
                for (int i = 0; i < entidad.lst_lc_pro_ias_acto.Count; i++)
                {
                    entidad.lst_lc_pro_ias_acto[i].cod_ias = v_cod_ias;
                    DB.lc_pro_ias_acto.Add(entidad.lst_lc_pro_ias_acto[i]);
                    for (int j = 0; j < entidad.lst_lc_pro_ias_acto[i].lst_lc_pro_ias_indacto.Count; j++)
                    {
                        entidad.lst_lc_pro_ias_acto[i].lst_lc_pro_ias_indacto[j].cod_ias = v_cod_ias;
                        // Each indacto row takes both the header code and its parent acto's
                        // num_ias, which ties it to that acto.
                        entidad.lst_lc_pro_ias_acto[i].lst_lc_pro_ias_indacto[j].num_ias = entidad.lst_lc_pro_ias_acto[i].num_ias;
                        DB.lc_pro_ias_indacto.Add(entidad.lst_lc_pro_ias_acto[i].lst_lc_pro_ias_indacto[j]);
                    }
                    // las acciones del acto son tareas del módulo "AS" de esta auditoría (Syncr.onLineTareasNuevas las sube)
                    for (int k = 0; k < entidad.lst_lc_pro_ias_acto[i].lst_lc_pro_tarea.Count; k++)
                    {
                        lc_pro_tarea o_tarea = entidad.lst_lc_pro_ias_acto[i].lst_lc_pro_tarea[k];
                        string v_cod_tarea = o_tarea.cod_tarea;
                        o_tarea.cod_modulo = "AS";
                        o_tarea.cod_referencia = v_cod_ias;
                        // Tasks are not cleared in bulk. Each one is deleted by company, reference
                        // and task code and then added, so stored tasks missing from the list
                        // remain.
                        DB.lc_pro_tarea.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_referencia == v_cod_ias && x.cod_tarea == v_cod_tarea);
                        DB.lc_pro_tarea.Add(o_tarea);
                    }
                }
            }
            DB.lc_pro_ias.Add(entidad);
            DB.SaveChanges();
        }

        public void Actualizar(lc_pro_ias entidad, string s_cod_original, string s_cod_generado)
        {
            string s_sql = "UPDATE lc_pro_ias " +
                "   SET cod_ias = ?, sincronizado = 1, procesando = 0 " +
                " WHERE cod_empresa = ? " +
                "   And cod_unidad = ? " +
                "   And cod_ias = ? ";
            // Marks the header synchronized and not processing. The two updates after it carry the
            // acto and indacto rows over, matched by company and the old code.
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, entidad.cod_unidad, s_cod_original);
            s_sql = "UPDATE lc_pro_ias_acto " +
                "   SET cod_ias = ? " +
                " WHERE cod_empresa = ? " +
                "   And cod_ias = ? ";
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, s_cod_original);
            s_sql = "UPDATE lc_pro_ias_indacto " +
                "   SET cod_ias = ? " +
                " WHERE cod_empresa = ? " +
                "   And cod_ias = ? ";
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, s_cod_original);
        }
    }
}
