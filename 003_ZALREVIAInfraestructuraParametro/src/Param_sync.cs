/*
 * Maps a company code to the list of table names that take part in synchronization for that
 * company. The single static method switches on the code and appends one sync_base per table in a
 * fixed order. It then returns the filled list, and codes that match no case produce an empty
 * list. There is no shared state: each call builds a fresh list of fresh objects, so callers may
 * reorder or alter the result freely. Only the tabla property is filled; modulo is left unset on
 * every entry returned here.
 */
using System;
using System.Collections.Generic;

namespace ZALREVIA.Infraestructura.Parametros
{
    /// <summary>
    /// Holds no state of its own; it only groups the nested entry type with the static lookup, so
    /// nothing has to be created or initialised before calling _TablasSync.
    /// </summary>
    public class Param_sync
    {
        /// <summary>
        /// One synchronization entry, made of plain mutable properties with no validation, so
        /// either one may hold null or any text.
        /// </summary>
        public class sync_base
        {
            /// <summary>
            /// Table name, and the only value _TablasSync sets. Every name it writes is lower case
            /// and starts with one of the prefixes acc_, aux_, glb_, syn_, cat_ or pro_.
            /// </summary>
            public String tabla { get; set; }
            /// <summary>
            /// Never assigned by _TablasSync, so it stays null on every entry that method returns;
            /// any consumer reading it must cope with null.
            /// </summary>
            public String modulo { get; set; }
        }

        /// <summary>
        /// Looks up the table list for a company code by exact, case-sensitive string match against
        /// 19 recognised codes. A null code matches no case in a C# string switch and lands in
        /// default, as does any unknown or differently cased code such as e00000. In those cases
        /// the result is an empty list rather than an exception. Callers therefore cannot tell an
        /// unknown code from one with nothing to sync by the result alone; checking Count is the
        /// only signal.
        /// </summary>
        public static List<sync_base> _TablasSync(String sEmpresa) {
            // Created before the switch so that every path, default included, returns a non-null
            // list.
            List<sync_base> lst = new List<sync_base>();
            // Stacked case labels share one list, so editing a shared block changes every code in
            // that group. To give one code of a group its own tables, move its label into a new
            // case block instead. Within each list, entries run in prefix order acc_, aux_, glb_,
            // syn_, cat_, pro_. A parent table such as cat_ocurrencia, cat_chkplantilla or
            // cat_cuestionario comes before its suffixed child tables, and keeping new entries in
            // that order keeps the lists comparable.
            switch (sEmpresa) {
                // 17 tables: the 13 shared with the E00002 group, plus cat_ocurrencia and its
                // sisgestion, lugartipo and labortipo tables, but without cat_actividad and
                // cat_equipo.
                case "E00000":
                    // Every list starts with acc_menu and then aux_tbldetalle, ahead of all other
                    // entries.
                    lst.Add(new sync_base() { tabla = "acc_menu" });
                    lst.Add(new sync_base() { tabla = "aux_tbldetalle" });
                    lst.Add(new sync_base() { tabla = "glb_hallazgoclase" });
                    lst.Add(new sync_base() { tabla = "syn_auxiliar" });
                    // cat_misdatos is present in all twelve non-default blocks. So are
                    // syn_auxiliar, cat_personal, cat_lugar, cat_riesgo, pro_hallazgo and
                    // pro_tarea.
                    lst.Add(new sync_base() { tabla = "cat_misdatos" });
                    lst.Add(new sync_base() { tabla = "cat_veoplantilla" });
                    lst.Add(new sync_base() { tabla = "cat_personal" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia_sisgestion" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia_lugartipo" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia_labortipo" });
                    lst.Add(new sync_base() { tabla = "cat_labor" });
                    lst.Add(new sync_base() { tabla = "cat_lugar" });
                    lst.Add(new sync_base() { tabla = "cat_riesgo" });
                    lst.Add(new sync_base() { tabla = "pro_hallazgo" });
                    lst.Add(new sync_base() { tabla = "pro_veoregistro" });
                    lst.Add(new sync_base() { tabla = "pro_tarea" });
                    // Each block ends with break because C# does not allow control to fall from
                    // one non-empty case section into the next.
                    break;
                // 23 tables: the E00000 list plus cat_actividad, cat_peligro, the equipotipo
                // occurrence table, cat_equipo, cat_listaiper and pro_iperccon, so 17 + 6 = 23.
                case "E00003":
                    lst.Add(new sync_base() { tabla = "acc_menu" });
                    lst.Add(new sync_base() { tabla = "aux_tbldetalle" });
                    lst.Add(new sync_base() { tabla = "glb_hallazgoclase" });
                    lst.Add(new sync_base() { tabla = "syn_auxiliar" });
                    lst.Add(new sync_base() { tabla = "cat_misdatos" });
                    lst.Add(new sync_base() { tabla = "cat_veoplantilla" });
                    lst.Add(new sync_base() { tabla = "cat_personal" });
                    lst.Add(new sync_base() { tabla = "cat_actividad" });
                    lst.Add(new sync_base() { tabla = "cat_peligro" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia_sisgestion" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia_lugartipo" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia_labortipo" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia_equipotipo" });
                    lst.Add(new sync_base() { tabla = "cat_labor" });
                    lst.Add(new sync_base() { tabla = "cat_lugar" });
                    lst.Add(new sync_base() { tabla = "cat_equipo" });
                    lst.Add(new sync_base() { tabla = "cat_riesgo" });
                    // cat_listaiper appears only in this company's list.
                    lst.Add(new sync_base() { tabla = "cat_listaiper" });
                    lst.Add(new sync_base() { tabla = "pro_hallazgo" });
                    lst.Add(new sync_base() { tabla = "pro_veoregistro" });
                    lst.Add(new sync_base() { tabla = "pro_tarea" });
                    // pro_iperccon is present here and in E00004, E00006, the E00010 group and the
                    // E00007 group, but not in E00016 or E00018.
                    lst.Add(new sync_base() { tabla = "pro_iperccon" });
                    break;
                // 36 tables, the longest list. It is the E00010 group's 31 plus
                // aux_incidenteclase, aux_incidentetipo, cat_residuo, cat_cuestionario and
                // cat_cuestionario_item, so 31 + 5 = 36.
                case "E00004":
                    lst.Add(new sync_base() { tabla = "acc_menu" });
                    lst.Add(new sync_base() { tabla = "aux_tbldetalle" });
                    // The two incident tables sit between aux_tbldetalle and the glb_ entries,
                    // which keeps the aux_ group together.
                    lst.Add(new sync_base() { tabla = "aux_incidenteclase" });
                    lst.Add(new sync_base() { tabla = "aux_incidentetipo" });
                    lst.Add(new sync_base() { tabla = "glb_inspecciontipo" });
                    lst.Add(new sync_base() { tabla = "glb_hallazgoclase" });
                    lst.Add(new sync_base() { tabla = "syn_auxiliar" });
                    lst.Add(new sync_base() { tabla = "cat_misdatos" });
                    lst.Add(new sync_base() { tabla = "cat_inspeccionpre" });
                    lst.Add(new sync_base() { tabla = "cat_veoplantilla" });
                    lst.Add(new sync_base() { tabla = "cat_chkplantilla" });
                    lst.Add(new sync_base() { tabla = "cat_chkplantilla_chkcontrol" });
                    lst.Add(new sync_base() { tabla = "cat_personal" });
                    lst.Add(new sync_base() { tabla = "cat_actividad" });
                    lst.Add(new sync_base() { tabla = "cat_peligro" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia_sisgestion" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia_lugartipo" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia_labortipo" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia_equipotipo" });
                    lst.Add(new sync_base() { tabla = "cat_labor" });
                    lst.Add(new sync_base() { tabla = "cat_lugar" });
                    lst.Add(new sync_base() { tabla = "cat_equipo" });
                    lst.Add(new sync_base() { tabla = "cat_riesgo" });
                    lst.Add(new sync_base() { tabla = "cat_residuo" });
                    // The questionnaire table comes directly before its item table, following the
                    // parent-before-child order.
                    lst.Add(new sync_base() { tabla = "cat_cuestionario" });
                    lst.Add(new sync_base() { tabla = "cat_cuestionario_item" });
                    lst.Add(new sync_base() { tabla = "pro_hallazgo" });
                    lst.Add(new sync_base() { tabla = "pro_veoregistro" });
                    lst.Add(new sync_base() { tabla = "pro_chkregistro" });
                    lst.Add(new sync_base() { tabla = "pro_temperatura" });
                    lst.Add(new sync_base() { tabla = "pro_inspeccion" });
                    lst.Add(new sync_base() { tabla = "pro_tarea" });
                    lst.Add(new sync_base() { tabla = "pro_orden" });
                    lst.Add(new sync_base() { tabla = "pro_iperccon" });
                    lst.Add(new sync_base() { tabla = "pro_recoleccion" });
                    break;
                // Three codes share this 15-table list, the shortest one here. It keeps
                // cat_actividad and cat_equipo but has none of the cat_ocurrencia tables.
                case "E00002":
                case "E00005":
                case "E00017":
                    lst.Add(new sync_base() { tabla = "acc_menu" });
                    lst.Add(new sync_base() { tabla = "aux_tbldetalle" });
                    lst.Add(new sync_base() { tabla = "glb_hallazgoclase" });
                    lst.Add(new sync_base() { tabla = "syn_auxiliar" });
                    lst.Add(new sync_base() { tabla = "cat_misdatos" });
                    lst.Add(new sync_base() { tabla = "cat_veoplantilla" });
                    lst.Add(new sync_base() { tabla = "cat_personal" });
                    lst.Add(new sync_base() { tabla = "cat_actividad" });
                    lst.Add(new sync_base() { tabla = "cat_labor" });
                    lst.Add(new sync_base() { tabla = "cat_lugar" });
                    lst.Add(new sync_base() { tabla = "cat_equipo" });
                    lst.Add(new sync_base() { tabla = "cat_riesgo" });
                    lst.Add(new sync_base() { tabla = "pro_hallazgo" });
                    lst.Add(new sync_base() { tabla = "pro_veoregistro" });
                    lst.Add(new sync_base() { tabla = "pro_tarea" });
                    break;
                // 29 tables. This is the E00010 group's list with cat_safeplantilla and
                // pro_saferegistro in place of cat_chkplantilla, cat_chkplantilla_chkcontrol and
                // pro_chkregistro, and without pro_recoleccion, so 31 - 4 + 2 = 29.
                case "E00006":
                    lst.Add(new sync_base() { tabla = "acc_menu" });
                    lst.Add(new sync_base() { tabla = "aux_tbldetalle" });
                    lst.Add(new sync_base() { tabla = "glb_inspecciontipo" });
                    lst.Add(new sync_base() { tabla = "glb_hallazgoclase" });
                    lst.Add(new sync_base() { tabla = "syn_auxiliar" });
                    lst.Add(new sync_base() { tabla = "cat_misdatos" });
                    lst.Add(new sync_base() { tabla = "cat_inspeccionpre" });
                    lst.Add(new sync_base() { tabla = "cat_veoplantilla" });
                    // cat_safeplantilla, and pro_saferegistro further down, occur only in this
                    // case.
                    lst.Add(new sync_base() { tabla = "cat_safeplantilla" });
                    lst.Add(new sync_base() { tabla = "cat_personal" });
                    lst.Add(new sync_base() { tabla = "cat_actividad" });
                    lst.Add(new sync_base() { tabla = "cat_peligro" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia_sisgestion" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia_lugartipo" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia_labortipo" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia_equipotipo" });
                    lst.Add(new sync_base() { tabla = "cat_labor" });
                    lst.Add(new sync_base() { tabla = "cat_lugar" });
                    lst.Add(new sync_base() { tabla = "cat_equipo" });
                    lst.Add(new sync_base() { tabla = "cat_riesgo" });
                    lst.Add(new sync_base() { tabla = "pro_hallazgo" });
                    lst.Add(new sync_base() { tabla = "pro_veoregistro" });
                    lst.Add(new sync_base() { tabla = "pro_saferegistro" });
                    lst.Add(new sync_base() { tabla = "pro_temperatura" });
                    lst.Add(new sync_base() { tabla = "pro_inspeccion" });
                    lst.Add(new sync_base() { tabla = "pro_tarea" });
                    lst.Add(new sync_base() { tabla = "pro_orden" });
                    lst.Add(new sync_base() { tabla = "pro_iperccon" });
                    break;
                // Four codes share this 31-table list. The order of the labels has no effect,
                // since each one jumps to the same statements.
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00009":
                    lst.Add(new sync_base() { tabla = "acc_menu" });
                    lst.Add(new sync_base() { tabla = "aux_tbldetalle" });
                    lst.Add(new sync_base() { tabla = "glb_inspecciontipo" });
                    lst.Add(new sync_base() { tabla = "glb_hallazgoclase" });
                    lst.Add(new sync_base() { tabla = "syn_auxiliar" });
                    lst.Add(new sync_base() { tabla = "cat_misdatos" });
                    lst.Add(new sync_base() { tabla = "cat_inspeccionpre" });
                    lst.Add(new sync_base() { tabla = "cat_veoplantilla" });
                    // The checklist template comes before its chkcontrol child, as it also does in
                    // E00004 and E00016.
                    lst.Add(new sync_base() { tabla = "cat_chkplantilla" });
                    lst.Add(new sync_base() { tabla = "cat_chkplantilla_chkcontrol" });
                    lst.Add(new sync_base() { tabla = "cat_personal" });
                    lst.Add(new sync_base() { tabla = "cat_actividad" });
                    lst.Add(new sync_base() { tabla = "cat_peligro" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia_sisgestion" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia_lugartipo" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia_labortipo" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia_equipotipo" });
                    lst.Add(new sync_base() { tabla = "cat_labor" });
                    lst.Add(new sync_base() { tabla = "cat_lugar" });
                    lst.Add(new sync_base() { tabla = "cat_equipo" });
                    lst.Add(new sync_base() { tabla = "cat_riesgo" });
                    lst.Add(new sync_base() { tabla = "pro_hallazgo" });
                    lst.Add(new sync_base() { tabla = "pro_veoregistro" });
                    lst.Add(new sync_base() { tabla = "pro_chkregistro" });
                    lst.Add(new sync_base() { tabla = "pro_temperatura" });
                    lst.Add(new sync_base() { tabla = "pro_inspeccion" });
                    lst.Add(new sync_base() { tabla = "pro_tarea" });
                    lst.Add(new sync_base() { tabla = "pro_orden" });
                    lst.Add(new sync_base() { tabla = "pro_iperccon" });
                    // pro_recoleccion appears only in this group and in E00004.
                    lst.Add(new sync_base() { tabla = "pro_recoleccion" });
                    break;
                // 28 tables. cat_ruta, cat_indacto and pro_ias appear elsewhere only in E00016,
                // and pro_opt is also found in E00016 and E00018.
                case "E00007":
                case "E00008":
                    lst.Add(new sync_base() { tabla = "acc_menu" });
                    lst.Add(new sync_base() { tabla = "aux_tbldetalle" });
                    lst.Add(new sync_base() { tabla = "glb_hallazgoclase" });
                    lst.Add(new sync_base() { tabla = "syn_auxiliar" });
                    lst.Add(new sync_base() { tabla = "cat_misdatos" });
                    lst.Add(new sync_base() { tabla = "cat_veoplantilla" });
                    // cat_pets sits before cat_personal here and in E00016, but after cat_riesgo
                    // in E00018, so the same table does not hold the same position in every list.
                    lst.Add(new sync_base() { tabla = "cat_pets" });
                    lst.Add(new sync_base() { tabla = "cat_personal" });
                    lst.Add(new sync_base() { tabla = "cat_actividad" });
                    lst.Add(new sync_base() { tabla = "cat_peligro" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia_sisgestion" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia_lugartipo" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia_labortipo" });
                    lst.Add(new sync_base() { tabla = "cat_labor" });
                    lst.Add(new sync_base() { tabla = "cat_lugar" });
                    lst.Add(new sync_base() { tabla = "cat_equipo" });
                    lst.Add(new sync_base() { tabla = "cat_riesgo" });
                    lst.Add(new sync_base() { tabla = "cat_ruta" });
                    lst.Add(new sync_base() { tabla = "cat_indacto" });
                    lst.Add(new sync_base() { tabla = "pro_hallazgo" });
                    // pro_hallazgogrupo directly follows pro_hallazgo in every list that has it:
                    // this group, E00012, E00016 and E00018.
                    lst.Add(new sync_base() { tabla = "pro_hallazgogrupo" });
                    lst.Add(new sync_base() { tabla = "pro_veoregistro" });
                    lst.Add(new sync_base() { tabla = "pro_temperatura" });
                    lst.Add(new sync_base() { tabla = "pro_tarea" });
                    lst.Add(new sync_base() { tabla = "pro_opt" });
                    lst.Add(new sync_base() { tabla = "pro_ias" });
                    lst.Add(new sync_base() { tabla = "pro_iperccon" });
                    break;
                // 20 tables; E00018 has this same list plus cat_pets and pro_opt, giving 22.
                case "E00012":
                    lst.Add(new sync_base() { tabla = "acc_menu" });
                    lst.Add(new sync_base() { tabla = "aux_tbldetalle" });
                    lst.Add(new sync_base() { tabla = "glb_hallazgoclase" });
                    lst.Add(new sync_base() { tabla = "syn_auxiliar" });
                    lst.Add(new sync_base() { tabla = "cat_misdatos" });
                    lst.Add(new sync_base() { tabla = "cat_veoplantilla" });
                    lst.Add(new sync_base() { tabla = "cat_personal" });
                    lst.Add(new sync_base() { tabla = "cat_actividad" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia_sisgestion" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia_lugartipo" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia_labortipo" });
                    lst.Add(new sync_base() { tabla = "cat_labor" });
                    lst.Add(new sync_base() { tabla = "cat_lugar" });
                    lst.Add(new sync_base() { tabla = "cat_equipo" });
                    lst.Add(new sync_base() { tabla = "cat_riesgo" });
                    lst.Add(new sync_base() { tabla = "pro_hallazgo" });
                    lst.Add(new sync_base() { tabla = "pro_hallazgogrupo" });
                    lst.Add(new sync_base() { tabla = "pro_veoregistro" });
                    lst.Add(new sync_base() { tabla = "pro_tarea" });
                    break;
                // 16 tables, and the only list with neither cat_veoplantilla nor pro_veoregistro.
                case "E00013":
                case "E00014":
                    lst.Add(new sync_base() { tabla = "acc_menu" });
                    lst.Add(new sync_base() { tabla = "aux_tbldetalle" });
                    lst.Add(new sync_base() { tabla = "glb_hallazgoclase" });
                    lst.Add(new sync_base() { tabla = "syn_auxiliar" });
                    lst.Add(new sync_base() { tabla = "cat_misdatos" });
                    lst.Add(new sync_base() { tabla = "cat_personal" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia_sisgestion" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia_lugartipo" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia_labortipo" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia_equipotipo" });
                    lst.Add(new sync_base() { tabla = "cat_lugar" });
                    lst.Add(new sync_base() { tabla = "cat_equipo" });
                    lst.Add(new sync_base() { tabla = "cat_riesgo" });
                    lst.Add(new sync_base() { tabla = "pro_hallazgo" });
                    lst.Add(new sync_base() { tabla = "pro_tarea" });
                    break;
                // 21 tables, and the only list without glb_hallazgoclase. cat_compania,
                // cat_comportamiento, cat_curso and pro_roc appear in no other case.
                case "E00015":
                    lst.Add(new sync_base() { tabla = "acc_menu" });
                    lst.Add(new sync_base() { tabla = "aux_tbldetalle" });
                    lst.Add(new sync_base() { tabla = "syn_auxiliar" });
                    lst.Add(new sync_base() { tabla = "cat_misdatos" });
                    lst.Add(new sync_base() { tabla = "cat_veoplantilla" });
                    lst.Add(new sync_base() { tabla = "cat_personal" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia_sisgestion" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia_lugartipo" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia_labortipo" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia_equipotipo" });
                    lst.Add(new sync_base() { tabla = "cat_lugar" });
                    lst.Add(new sync_base() { tabla = "cat_equipo" });
                    lst.Add(new sync_base() { tabla = "cat_riesgo" });
                    lst.Add(new sync_base() { tabla = "cat_compania" });
                    lst.Add(new sync_base() { tabla = "cat_comportamiento" });
                    lst.Add(new sync_base() { tabla = "cat_curso" });
                    lst.Add(new sync_base() { tabla = "pro_hallazgo" });
                    lst.Add(new sync_base() { tabla = "pro_veoregistro" });
                    lst.Add(new sync_base() { tabla = "pro_tarea" });
                    lst.Add(new sync_base() { tabla = "pro_roc" });
                    break;
                // 29 tables: the E00007 set without cat_peligro and pro_iperccon, plus
                // cat_chkplantilla, cat_chkplantilla_chkcontrol and pro_chkregistro, so 28 - 2 + 3
                // = 29.
                case "E00016":
                    lst.Add(new sync_base() { tabla = "acc_menu" });
                    lst.Add(new sync_base() { tabla = "aux_tbldetalle" });
                    lst.Add(new sync_base() { tabla = "glb_hallazgoclase" });
                    lst.Add(new sync_base() { tabla = "syn_auxiliar" });
                    lst.Add(new sync_base() { tabla = "cat_misdatos" });
                    lst.Add(new sync_base() { tabla = "cat_veoplantilla" });
                    lst.Add(new sync_base() { tabla = "cat_pets" });
                    lst.Add(new sync_base() { tabla = "cat_chkplantilla" });
                    lst.Add(new sync_base() { tabla = "cat_chkplantilla_chkcontrol" });
                    lst.Add(new sync_base() { tabla = "cat_personal" });
                    lst.Add(new sync_base() { tabla = "cat_actividad" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia_sisgestion" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia_lugartipo" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia_labortipo" });
                    lst.Add(new sync_base() { tabla = "cat_labor" });
                    lst.Add(new sync_base() { tabla = "cat_lugar" });
                    lst.Add(new sync_base() { tabla = "cat_equipo" });
                    lst.Add(new sync_base() { tabla = "cat_riesgo" });
                    lst.Add(new sync_base() { tabla = "cat_ruta" });
                    lst.Add(new sync_base() { tabla = "cat_indacto" });
                    lst.Add(new sync_base() { tabla = "pro_hallazgo" });
                    lst.Add(new sync_base() { tabla = "pro_hallazgogrupo" });
                    lst.Add(new sync_base() { tabla = "pro_veoregistro" });
                    lst.Add(new sync_base() { tabla = "pro_chkregistro" });
                    lst.Add(new sync_base() { tabla = "pro_temperatura" });
                    lst.Add(new sync_base() { tabla = "pro_tarea" });
                    lst.Add(new sync_base() { tabla = "pro_opt" });
                    lst.Add(new sync_base() { tabla = "pro_ias" });
                    break;
                // 22 tables. Unlike E00007 and E00016, it lists pro_opt without pro_ias and places
                // cat_pets after cat_riesgo.
                case "E00018":
                    lst.Add(new sync_base() { tabla = "acc_menu" });
                    lst.Add(new sync_base() { tabla = "aux_tbldetalle" });
                    lst.Add(new sync_base() { tabla = "glb_hallazgoclase" });
                    lst.Add(new sync_base() { tabla = "syn_auxiliar" });
                    lst.Add(new sync_base() { tabla = "cat_misdatos" });
                    lst.Add(new sync_base() { tabla = "cat_veoplantilla" });
                    lst.Add(new sync_base() { tabla = "cat_personal" });
                    lst.Add(new sync_base() { tabla = "cat_actividad" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia_sisgestion" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia_lugartipo" });
                    lst.Add(new sync_base() { tabla = "cat_ocurrencia_labortipo" });
                    lst.Add(new sync_base() { tabla = "cat_labor" });
                    lst.Add(new sync_base() { tabla = "cat_lugar" });
                    lst.Add(new sync_base() { tabla = "cat_equipo" });
                    lst.Add(new sync_base() { tabla = "cat_riesgo" });
                    lst.Add(new sync_base() { tabla = "cat_pets" });
                    lst.Add(new sync_base() { tabla = "pro_hallazgo" });
                    lst.Add(new sync_base() { tabla = "pro_hallazgogrupo" });
                    lst.Add(new sync_base() { tabla = "pro_veoregistro" });
                    lst.Add(new sync_base() { tabla = "pro_tarea" });
                    lst.Add(new sync_base() { tabla = "pro_opt" });
                    break;
                // Unknown codes, differently cased codes and null all end here and leave lst
                // empty. There is no fallback table set, so a new company needs its own case or
                // label to get any tables.
                default:
                    break;
            }
            // Returns the list built above; since it is a new instance on each call, mutating it
            // does not affect later calls.
            return lst;
        }
    }
}
