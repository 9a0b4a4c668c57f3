/*
 * Keeps local tasks and their evidence, progress and status rows, which link to a task through
 * cod_referencia with module "TR". Insertar adds the child lists and header before one
 * SaveChanges, and ModificarCabecera replaces only the header. Actualizar renames the task code
 * across the header and its children. EliminarUno removes the children only when asked.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_pro_tarea_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_pro_tarea> Listar()
        {

            return DB.lc_pro_tarea.ToList();
        }

        /// <summary>
        /// Deletes each stored header by its own key. Evidence, progress and status rows stay.
        /// </summary>
        public void Eliminar()
        {
            List<lc_pro_tarea> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_unidad = l_datos[i].cod_unidad;
                string v_cod_tarea = l_datos[i].cod_tarea;
                DB.lc_pro_tarea.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_tarea == v_cod_tarea);
            }
        }

        /// <summary>
        /// With b_detalle false only the header is removed, leaving evidence, progress and status
        /// rows that still point at the task code.
        /// </summary>
        public void EliminarUno(lc_pro_tarea entidad, bool b_detalle)
        {
            string v_cod_empresa = entidad.cod_empresa;
            string v_cod_unidad = entidad.cod_unidad;
            string v_cod_tarea = entidad.cod_tarea;
            DB.lc_pro_tarea.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_tarea == v_cod_tarea);
            if (b_detalle)
            {
                // These tables also hold rows of other modules, and the "TR" filter keeps those
                // out of the delete.
                DB.lc_pro_evidencia.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_referencia == v_cod_tarea && x.cod_modulo == "TR");
                DB.lc_pro_avance.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_referencia == v_cod_tarea && x.cod_modulo == "TR");
                DB.lc_pro_estado.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_referencia == v_cod_tarea && x.cod_modulo == "TR");
            }
        }

        public void Insertar(lc_pro_tarea entidad)
        {

            // Children are added unchanged, so each must already carry the task's company, unit,
            // the code as cod_referencia, and module "TR".
            for (int i = 0; i < entidad.lst_lc_pro_evidencia.Count; i++)
            {
                DB.lc_pro_evidencia.Add(entidad.lst_lc_pro_evidencia[i]);
            }
            for (int i = 0; i < entidad.lst_lc_pro_avance.Count; i++)
            {
                DB.lc_pro_avance.Add(entidad.lst_lc_pro_avance[i]);
            }
            for (int i = 0; i < entidad.lst_lc_pro_estado.Count; i++)
            {
                DB.lc_pro_estado.Add(entidad.lst_lc_pro_estado[i]);
            }
            DB.lc_pro_tarea.Add(entidad);
            DB.SaveChanges();
        }

        /// <summary>
        /// Replaces the header by deleting and adding it again. The entity's child lists are not
        /// written, and stored children stay.
        /// </summary>
        public void ModificarCabecera(lc_pro_tarea entidad)
        {
            string v_cod_empresa = entidad.cod_empresa;
            string v_cod_unidad = entidad.cod_unidad;
            string v_cod_tarea = entidad.cod_tarea;
            DB.lc_pro_tarea.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_tarea == v_cod_tarea);
            DB.lc_pro_tarea.Add(entidad);
            DB.SaveChanges();
        }

        /// <summary>
        /// Example: renaming task "A" to "B" moves the header and its TR evidence, progress and
        /// status rows, and sets the header to sincronizado 1, procesando 0.
        /// </summary>
        public void Actualizar(lc_pro_tarea entidad, string s_cod_original, string s_cod_generado)
        {
            string s_sql = "UPDATE lc_pro_tarea " +
                "   SET cod_tarea = ?, sincronizado = 1, procesando = 0 " +
                " WHERE cod_empresa = ? " +
                "   And cod_unidad = ? " +
                "   And cod_tarea = ? ";
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, entidad.cod_unidad, s_cod_original);
            // The module is fixed as 'TR' in the SQL text, so rows of other modules with the same
            // reference are not renamed.
            s_sql = "UPDATE lc_pro_evidencia " +
                "   SET cod_referencia = ? " +
                " WHERE cod_empresa = ? " +
                "   And cod_unidad = ? " +
                "   And cod_referencia = ? " +
                "   And cod_modulo = 'TR' ";
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, entidad.cod_unidad, s_cod_original);
            s_sql = "UPDATE lc_pro_avance " +
                "   SET cod_referencia = ? " +
                " WHERE cod_empresa = ? " +
                "   And cod_unidad = ? " +
                "   And cod_referencia = ? " +
                "   And cod_modulo = 'TR' ";
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, entidad.cod_unidad, s_cod_original);
            s_sql = "UPDATE lc_pro_estado " +
                "   SET cod_referencia = ? " +
                " WHERE cod_empresa = ? " +
                "   And cod_unidad = ? " +
                "   And cod_referencia = ? " +
                "   And cod_modulo = 'TR' ";
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, entidad.cod_unidad, s_cod_original);
        }
    }
}
