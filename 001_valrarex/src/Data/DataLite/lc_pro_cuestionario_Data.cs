/*
 * Manages locally recorded questionnaire answers with their item and evaluator rows: Insertar
 * writes the group under the parent's key, EliminarUno removes it by company, unit and
 * cod_cuestregistro, and Eliminar clears parent rows only.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_pro_cuestionario_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_pro_cuestionario> Listar()
        {

            return DB.lc_pro_cuestionario.ToList();
        }

        public void Eliminar()
        {
            List<lc_pro_cuestionario> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                // Each listed row is deleted by its company, unit and register code.
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_unidad = l_datos[i].cod_unidad;
                string v_cod_cuestregistro = l_datos[i].cod_cuestregistro;
                DB.lc_pro_cuestionario.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_cuestregistro == v_cod_cuestregistro);
            }
        }

        public void EliminarUno(lc_pro_cuestionario entidad)
        {
            // All three tables are filtered by the same three codes, so children must carry the
            // parent's unit as well as its register code to be removed.
            string v_cod_empresa = entidad.cod_empresa;
            string v_cod_unidad = entidad.cod_unidad;
            string v_cod_cuestregistro = entidad.cod_cuestregistro;
            DB.lc_pro_cuestionario.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_cuestregistro == v_cod_cuestregistro);
            DB.lc_pro_cuestionario_item.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_cuestregistro == v_cod_cuestregistro);
            DB.lc_pro_cuestionario_evaluador.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_cuestregistro == v_cod_cuestregistro);
        }

        public void Insertar(lc_pro_cuestionario entidad)
        {

            for (int i = 0; i < entidad.lst_lc_pro_cuestionario_item.Count; i++)
            {
                // Items get only the parent's register code; their unit stays as the caller set
                // it, and EliminarUno matches items on unit too.
                entidad.lst_lc_pro_cuestionario_item[i].cod_cuestregistro = entidad.cod_cuestregistro;
                DB.lc_pro_cuestionario_item.Add(entidad.lst_lc_pro_cuestionario_item[i]);
            }
            for (int i = 0; i < entidad.lst_lc_pro_cuestionario_evaluador.Count; i++)
            {
                // Evaluators are stamped with both unit and register code so they match
                // EliminarUno's filter.
                entidad.lst_lc_pro_cuestionario_evaluador[i].cod_unidad = entidad.cod_unidad;
                entidad.lst_lc_pro_cuestionario_evaluador[i].cod_cuestregistro = entidad.cod_cuestregistro;
                DB.lc_pro_cuestionario_evaluador.Add(entidad.lst_lc_pro_cuestionario_evaluador[i]);
            }
            // The parent is added after its children and a single SaveChanges ends the call; both
            // child lists must be non-null.
            DB.lc_pro_cuestionario.Add(entidad);
            DB.SaveChanges();
        }
    }
}
