/*
 * Keeps local records with their control lines, participants, coordinates, and evidence rows
 * tagged with module "VE". Control lines share the record's company, unit and code, while
 * participants and coordinates point at it through cod_referencia. Insertar stamps keys on lines
 * and participants and adds all children with the header before one SaveChanges. ModificarEstado
 * rewrites the two status flags, and Actualizar renames the code on the header, control lines,
 * participants and coordinates.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_pro_veoregistro_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_pro_veoregistro> Listar()
        {

            return DB.lc_pro_veoregistro.ToList();
        }

        /// <summary>
        /// Deletes each stored header by its own key. Lines, participants, coordinates and evidence
        /// stay.
        /// </summary>
        public void Eliminar()
        {
            List<lc_pro_veoregistro> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_unidad = l_datos[i].cod_unidad;
                string v_cod_veoregistro = l_datos[i].cod_veoregistro;
                DB.lc_pro_veoregistro.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_veoregistro == v_cod_veoregistro);
            }
        }

        public void EliminarUno(lc_pro_veoregistro entidad)
        {
            string v_cod_empresa = entidad.cod_empresa;
            string v_cod_unidad = entidad.cod_unidad;
            string v_cod_veoregistro = entidad.cod_veoregistro;
            DB.lc_pro_veoregistro.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_veoregistro == v_cod_veoregistro);
            DB.lc_pro_veoregistro_lncontrol.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_veoregistro == v_cod_veoregistro);
            // Participants and coordinates are matched without a module filter, unlike evidence,
            // which also needs "VE".
            DB.lc_pro_participante.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_referencia == v_cod_veoregistro);
            DB.lc_pro_coordenada.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_referencia == v_cod_veoregistro);
            DB.lc_pro_evidencia.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_referencia == v_cod_veoregistro && x.cod_modulo == "VE");
        }

        // Las líneas y participantes llevan el código del registro; un registro nuevo queda abierto ("N")
        public void Insertar(lc_pro_veoregistro entidad)
        {
            // Only a null value is replaced, so a value already set on the entity is kept.
            entidad.cer_veoregistro = entidad.cer_veoregistro ?? "N";
            for (int i = 0; i < entidad.lst_lc_pro_veoregistro_lncontrol.Count; i++)
            {
                entidad.lst_lc_pro_veoregistro_lncontrol[i].cod_empresa = entidad.cod_empresa;
                entidad.lst_lc_pro_veoregistro_lncontrol[i].cod_unidad = entidad.cod_unidad;
                entidad.lst_lc_pro_veoregistro_lncontrol[i].cod_veoregistro = entidad.cod_veoregistro;
                DB.lc_pro_veoregistro_lncontrol.Add(entidad.lst_lc_pro_veoregistro_lncontrol[i]);
            }
            for (int i = 0; i < entidad.lst_lc_pro_participante.Count; i++)
            {
                entidad.lst_lc_pro_participante[i].cod_empresa = entidad.cod_empresa;
                entidad.lst_lc_pro_participante[i].cod_unidad = entidad.cod_unidad;
                entidad.lst_lc_pro_participante[i].cod_referencia = entidad.cod_veoregistro;
                DB.lc_pro_participante.Add(entidad.lst_lc_pro_participante[i]);
            }
            // Coordinates and evidence are added as given. They must already carry company, unit
            // and the record code as cod_referencia, and evidence also needs module "VE".
            for (int i = 0; i < entidad.lst_lc_pro_coordenada.Count; i++)
            {
                DB.lc_pro_coordenada.Add(entidad.lst_lc_pro_coordenada[i]);
            }
            for (int i = 0; i < entidad.lst_lc_pro_evidencia.Count; i++)
            {
                DB.lc_pro_evidencia.Add(entidad.lst_lc_pro_evidencia[i]);
            }
            DB.lc_pro_veoregistro.Add(entidad);
            DB.SaveChanges();
        }

        /// <summary>
        /// procesando and sincronizado are taken from the entity as they stand, and other columns
        /// are left alone.
        /// </summary>
        public void ModificarEstado(lc_pro_veoregistro entidad)
        {
            string s_sql = "UPDATE lc_pro_veoregistro " +
                "   SET procesando = ?, sincronizado = ? " +
                " WHERE cod_empresa = ? " +
                "   And cod_unidad = ? " +
                "   And cod_veoregistro = ? ";
            DB.Execute(s_sql, entidad.procesando, entidad.sincronizado, entidad.cod_empresa, entidad.cod_unidad, entidad.cod_veoregistro);
        }

        /// <summary>
        /// Example: renaming record "A" to "B" moves the header, control lines, participants and
        /// coordinates. Evidence rows are not updated here. The header becomes sincronizado 1 and
        /// procesando 0.
        /// </summary>
        public void Actualizar(lc_pro_veoregistro entidad, string s_cod_original, string s_cod_generado)
        {
            string s_sql = "UPDATE lc_pro_veoregistro " +
                "   SET cod_veoregistro = ?, sincronizado = 1, procesando = 0 " +
                " WHERE cod_empresa = ? " +
                "   And cod_unidad = ? " +
                "   And cod_veoregistro = ? ";
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, entidad.cod_unidad, s_cod_original);
            s_sql = "UPDATE lc_pro_veoregistro_lncontrol " +
                "   SET cod_veoregistro = ? " +
                " WHERE cod_empresa = ? " +
                "   And cod_unidad = ? " +
                "   And cod_veoregistro = ? ";
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, entidad.cod_unidad, s_cod_original);
            s_sql = "UPDATE lc_pro_participante " +
                "   SET cod_referencia = ? " +
                " WHERE cod_empresa = ? " +
                "   And cod_unidad = ? " +
                "   And cod_referencia = ? ";
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, entidad.cod_unidad, s_cod_original);
            s_sql = "UPDATE lc_pro_coordenada " +
                "   SET cod_referencia = ? " +
                " WHERE cod_empresa = ? " +
                "   And cod_unidad = ? " +
                "   And cod_referencia = ? ";
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, entidad.cod_unidad, s_cod_original);
        }
    }
}
