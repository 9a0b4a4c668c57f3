/*
 * Manages locally recorded trainings together with their attendee and evidence rows: Insertar
 * writes the whole group, EliminarUno removes it, and ModificarEstado and Actualizar drive the
 * sync flags. Actualizar swaps a local training code for a generated one and carries the attendee
 * rows along.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_pro_capacitacion_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_pro_capacitacion> Listar()
        {

            return DB.lc_pro_capacitacion.ToList();
        }

        public void EliminarUno(lc_pro_capacitacion entidad)
        {
            // Evidence rows are linked through cod_referencia with module "CA", and attendees by
            // company and training code only, without unit.
            string v_cod_empresa = entidad.cod_empresa;
            string v_cod_unidad = entidad.cod_unidad;
            string v_cod_capacitacion = entidad.cod_capacitacion;
            DB.lc_pro_capacitacion.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_capacitacion == v_cod_capacitacion);
            DB.lc_pro_capacitacion_personal.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_capacitacion == v_cod_capacitacion);
            DB.lc_pro_evidencia.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_referencia == v_cod_capacitacion && x.cod_modulo == "CA");
        }

        public void Insertar(lc_pro_capacitacion entidad)
        {

            // Both child lists must be non-null since Count is read; children are added before the
            // parent and one SaveChanges closes the call.
            for (int i = 0; i < entidad.lst_lc_pro_capacitacion_personal.Count; i++)
            {
                DB.lc_pro_capacitacion_personal.Add(entidad.lst_lc_pro_capacitacion_personal[i]);
            }
            for (int i = 0; i < entidad.lst_lc_pro_evidencia.Count; i++)
            {
                DB.lc_pro_evidencia.Add(entidad.lst_lc_pro_evidencia[i]);
            }
            DB.lc_pro_capacitacion.Add(entidad);
            DB.SaveChanges();
        }

        public void ModificarEstado(lc_pro_capacitacion entidad)
        {
            // The ? placeholders bind in order: procesando, sincronizado, then company, unit and
            // training code.
            string s_sql = "UPDATE lc_pro_capacitacion " +
                "   SET procesando = ?, sincronizado = ? " +
                " WHERE cod_empresa = ? " +
                "   And cod_unidad = ? " +
                "   And cod_capacitacion = ? ";
            DB.Execute(s_sql, entidad.procesando, entidad.sincronizado, entidad.cod_empresa, entidad.cod_unidad, entidad.cod_capacitacion);
        }

        public void Actualizar(lc_pro_capacitacion entidad, string s_cod_original, string s_cod_generado)
        {
            // Example: with original "A1" and generated "B7", the training row A1 becomes B7 with
            // sincronizado 1 and procesando 0, and its attendee rows move from A1 to B7; entidad
            // supplies only company and unit.
            string s_sql = "UPDATE lc_pro_capacitacion " +
                "   SET cod_capacitacion = ?, sincronizado = 1, procesando = 0 " +
                " WHERE cod_empresa = ? " +
                "   And cod_unidad = ? " +
                "   And cod_capacitacion = ? ";
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, entidad.cod_unidad, s_cod_original);
            s_sql = "UPDATE lc_pro_capacitacion_personal " +
                "   SET cod_capacitacion = ? " +
                " WHERE cod_empresa = ? " +
                "   And cod_capacitacion = ? ";
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, s_cod_original);
        }
    }
}
