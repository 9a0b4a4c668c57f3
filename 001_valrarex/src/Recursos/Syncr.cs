// C#
using System;
using System.Collections.Generic;
using System.Linq;
//Plugin
using Plugin.Connectivity;
//Xamarin
using Xamarin.Forms;
//App
using valrarex.Data.ORM;
using valrarex.Data.DataLite;
using Newtonsoft.Json;
using System.Net.Http;
using valrarex.Data.StandarDB;
using ZALREVIA.Infraestructura.Parametros;
using valrarex.Vistas;

namespace valrarex.Recursos
{
    public static class Syncr
    {
        #region "Atributos"
        /// <summary>
        /// These static data-access objects are created when the class is first used and are shared
        /// by every method below. Each one wraps one local table. The methods here read and change
        /// rows only through their Listar, Eliminar, EliminarTodo, EliminarUno, Modificar,
        /// ModificarEstado, ModificarCabecera, Insertar and Actualizar members, and never hold
        /// their own copy of table state between calls.
        /// </summary>
        public static lc_acc_empresa_Data o_acc_empresa_Data = new lc_acc_empresa_Data();
        public static lc_acc_unidad_Data o_acc_unidad_Data = new lc_acc_unidad_Data();
        public static lc_acc_parametro_Data o_acc_parametro_Data = new lc_acc_parametro_Data();
        public static lc_acc_menu_Data o_acc_menu_Data = new lc_acc_menu_Data();
        public static lc_acc_usuario_Data o_acc_usuario_Data = new lc_acc_usuario_Data();
        public static lc_acc_unidad_tipoubicacion_Data o_acc_unidad_tipoubicacion_Data = new lc_acc_unidad_tipoubicacion_Data();
        public static lc_acc_unidad_sisgestion_Data o_acc_unidad_sisgestion_Data = new lc_acc_unidad_sisgestion_Data();
        public static lc_acc_unidad_severidadpot_Data o_acc_unidad_severidadpot_Data = new lc_acc_unidad_severidadpot_Data();
        public static lc_acc_unidad_severidadreal_Data o_acc_unidad_severidadreal_Data = new lc_acc_unidad_severidadreal_Data();
        public static lc_glb_hallazgoclase_Data o_glb_hallazgoclase_Data = new lc_glb_hallazgoclase_Data();
        public static lc_glb_inspecciontipo_Data o_glb_inspecciontipo_Data = new lc_glb_inspecciontipo_Data();
        public static lc_glb_tareaflujo_Data o_glb_tareaflujo_Data = new lc_glb_tareaflujo_Data();
        public static lc_aux_tbldetalle_Data o_aux_tbldetalle_Data = new lc_aux_tbldetalle_Data();
        public static lc_aux_estado_Data o_aux_estado_Data = new lc_aux_estado_Data();
        public static lc_aux_pertenencia_Data o_aux_pertenencia_Data = new lc_aux_pertenencia_Data();
        public static lc_aux_incidenteclase_Data o_aux_incidenteclase_Data = new lc_aux_incidenteclase_Data();
        public static lc_aux_incidentetipo_Data o_aux_incidentetipo_Data = new lc_aux_incidentetipo_Data();
        public static lc_cat_peligro_Data o_cat_peligro_Data = new lc_cat_peligro_Data();
        public static lc_cat_riesgo_Data o_cat_riesgo_Data = new lc_cat_riesgo_Data();
        public static lc_cat_equipo_Data o_cat_equipo_Data = new lc_cat_equipo_Data();
        public static lc_cat_labor_Data o_cat_labor_Data = new lc_cat_labor_Data();
        public static lc_cat_lugar_Data o_cat_lugar_Data = new lc_cat_lugar_Data();
        public static lc_cat_actividad_Data o_cat_actividad_Data = new lc_cat_actividad_Data();
        public static lc_cat_actividad_riesgo_Data o_cat_actividad_riesgo_Data = new lc_cat_actividad_riesgo_Data();
        public static lc_cat_actividad_equipotipo_Data o_cat_actividad_equipotipo_Data = new lc_cat_actividad_equipotipo_Data();
        public static lc_cat_ocurrencia_Data o_cat_ocurrencia_Data = new lc_cat_ocurrencia_Data();
        public static lc_cat_ocurrencia_sisgestion_Data o_cat_ocurrencia_sisgestion_Data = new lc_cat_ocurrencia_sisgestion_Data();
        public static lc_cat_ocurrencia_lugartipo_Data o_cat_ocurrencia_lugartipo_Data = new lc_cat_ocurrencia_lugartipo_Data();
        public static lc_cat_ocurrencia_labortipo_Data o_cat_ocurrencia_labortipo_Data = new lc_cat_ocurrencia_labortipo_Data();
        public static lc_cat_ocurrencia_equipotipo_Data o_cat_ocurrencia_equipotipo_Data = new lc_cat_ocurrencia_equipotipo_Data();
        public static lc_cat_personal_Data o_cat_personal_Data = new lc_cat_personal_Data();
        public static lc_cat_misdatos_Data o_cat_misdatos_Data = new lc_cat_misdatos_Data();
        public static lc_cat_inspeccionpre_Data o_cat_inspeccionpre_Data = new lc_cat_inspeccionpre_Data();
        public static lc_cat_veoplantilla_Data o_cat_veoplantilla_Data = new lc_cat_veoplantilla_Data();
        public static lc_cat_veoplantilla_lncontrol_Data o_cat_veoplantilla_lncontrol_Data = new lc_cat_veoplantilla_lncontrol_Data();
        public static lc_cat_veoplantilla_unidad_Data o_cat_veoplantilla_unidad_Data = new lc_cat_veoplantilla_unidad_Data();
        public static lc_cat_cuestionario_Data o_cat_cuestionario_Data = new lc_cat_cuestionario_Data();
        public static lc_cat_cuestionario_item_Data o_cat_cuestionario_item_Data = new lc_cat_cuestionario_item_Data();
        public static lc_cat_chkplantilla_Data o_cat_chkplantilla_Data = new lc_cat_chkplantilla_Data();
        public static lc_cat_chkplantilla_chkcontrol_Data o_cat_chkplantilla_chkcontrol_Data = new lc_cat_chkplantilla_chkcontrol_Data();
        public static lc_cat_comportamiento_Data o_cat_comportamiento_Data = new lc_cat_comportamiento_Data();
        public static lc_pro_hallazgogrupo_Data o_pro_hallazgogrupo_Data = new lc_pro_hallazgogrupo_Data();
        public static lc_pro_hallazgo_Data o_pro_hallazgo_Data = new lc_pro_hallazgo_Data();
        public static lc_pro_coordenada_Data o_pro_coordenada_Data = new lc_pro_coordenada_Data();
        public static lc_pro_tarea_Data o_pro_tarea_Data = new lc_pro_tarea_Data();
        public static lc_pro_evidencia_Data o_pro_evidencia_Data = new lc_pro_evidencia_Data();
        public static lc_pro_participante_Data o_pro_participante_Data = new lc_pro_participante_Data();
        public static lc_pro_veoregistro_Data o_pro_veoregistro_Data = new lc_pro_veoregistro_Data();
        public static lc_pro_veoregistro_lncontrol_Data o_pro_veoregistro_lncontrol_Data = new lc_pro_veoregistro_lncontrol_Data();
        public static lc_pro_saferegistro_Data o_pro_saferegistro_Data = new lc_pro_saferegistro_Data();
        public static lc_pro_saferegistro_lndetalle_Data o_pro_saferegistro_lndetalle_Data = new lc_pro_saferegistro_lndetalle_Data();
        public static lc_pro_inspeccion_Data o_pro_inspeccion_Data = new lc_pro_inspeccion_Data();
        public static lc_pro_avance_Data o_pro_avance_Data = new lc_pro_avance_Data();
        public static lc_pro_incidente_Data o_pro_incidente_Data = new lc_pro_incidente_Data();
        public static lc_pro_incidente_personal_Data o_pro_incidente_personal_Data = new lc_pro_incidente_personal_Data();
        public static lc_pro_temperatura_Data o_pro_temperatura_Data = new lc_pro_temperatura_Data();
        public static lc_pro_estado_Data o_pro_estado_Data = new lc_pro_estado_Data();
        public static lc_pro_elimina_Data o_pro_elimina_Data = new lc_pro_elimina_Data();
        public static lc_pro_cuestionario_Data o_pro_cuestionario_Data = new lc_pro_cuestionario_Data();
        public static lc_pro_cuestionario_item_Data o_pro_cuestionario_item_Data = new lc_pro_cuestionario_item_Data();
        public static lc_pro_cuestionario_evaluador_Data o_pro_cuestionario_evaluador_Data = new lc_pro_cuestionario_evaluador_Data();
        public static lc_pro_chkregistro_Data o_pro_chkregistro_Data = new lc_pro_chkregistro_Data();
        public static lc_pro_chkregistro_chkcontrol_Data o_pro_chkregistro_chkcontrol_Data = new lc_pro_chkregistro_chkcontrol_Data();
        public static lc_pro_orden_Data o_pro_orden_Data = new lc_pro_orden_Data();
        public static lc_pro_orden_personal_Data o_pro_orden_personal_Data = new lc_pro_orden_personal_Data();
        public static lc_pro_orden_actividad_Data o_pro_orden_actividad_Data = new lc_pro_orden_actividad_Data();
        public static lc_pro_orden_ubicacion_Data o_pro_orden_ubicacion_Data = new lc_pro_orden_ubicacion_Data();
        public static lc_pro_recoleccion_Data o_pro_recoleccion_Data = new lc_pro_recoleccion_Data();
        public static lc_pro_recoleccion_residuo_Data o_pro_recoleccion_residuo_Data = new lc_pro_recoleccion_residuo_Data();
        public static lc_pro_iperccon_Data o_pro_iperccon_Data = new lc_pro_iperccon_Data();
        public static lc_pro_iperccon_evalua_Data o_pro_iperccon_evalua_Data = new lc_pro_iperccon_evalua_Data();
        public static lc_pro_iperccon_safestart_Data o_pro_iperccon_safestart_Data = new lc_pro_iperccon_safestart_Data();
        public static lc_pro_iperccon_personal_Data o_pro_iperccon_personal_Data = new lc_pro_iperccon_personal_Data();
        public static lc_pro_iperccon_listaiper_Data o_pro_iperccon_listaiper_Data = new lc_pro_iperccon_listaiper_Data();
        public static lc_pro_opt_Data o_pro_opt_Data = new lc_pro_opt_Data();
        public static lc_pro_opt_paso_Data o_pro_opt_paso_Data = new lc_pro_opt_paso_Data();
        public static lc_pro_opt_personal_Data o_pro_opt_personal_Data = new lc_pro_opt_personal_Data();
        public static lc_pro_opt_tblpregunta_Data o_pro_opt_tblpregunta_Data = new lc_pro_opt_tblpregunta_Data();
        public static lc_pro_ias_Data o_pro_ias_Data = new lc_pro_ias_Data();
        public static lc_pro_ias_acto_Data o_pro_ias_acto_Data = new lc_pro_ias_acto_Data();
        public static lc_pro_ias_indacto_Data o_pro_ias_indacto_Data = new lc_pro_ias_indacto_Data();
        public static lc_pro_roc_Data o_pro_roc_Data = new lc_pro_roc_Data();
        public static lc_pro_roc_detalle_Data o_pro_roc_detalle_Data = new lc_pro_roc_detalle_Data();
        public static lc_pro_roc_comportamiento_Data o_pro_roc_comportamiento_Data = new lc_pro_roc_comportamiento_Data();

        /// <summary>
        /// Access object for capacitación rows. onLineProCapacitacion, EliminarCapacitacion and
        /// EliminarProcesosSincronizados use it.
        /// </summary>
        public static lc_pro_capacitacion_Data o_pro_capacitacion_Data = new lc_pro_capacitacion_Data();

        /// <summary>
        /// Access object for the personal rows of a capacitación. It is read only through
        /// FiltroCapacitacion_Personal, when the parent record is about to be posted.
        /// </summary>
        public static lc_pro_capacitacion_personal_Data o_pro_capacitacion_personal_Data = new lc_pro_capacitacion_personal_Data();

        /// <summary>
        /// Shared LocalDB instance. InsertarProHallazgo and InsertarProTarea add rows to its
        /// collections directly and then call SaveChanges on it, instead of going through the data
        /// objects above.
        /// </summary>
        private static LocalDB DB = LocalDB.Instance;
        #endregion "Atributos"

        #region "Guardar"
        /// <summary>
        /// Stores a list of hallazgos together with their children. A hallazgo whose empresa,
        /// unidad and cod_hallazgo triple already exists locally is skipped with all its children,
        /// so loading the same list twice adds nothing the second time. For a new one, its
        /// evidence, coordinate and participant rows are queued first, its tasks go through
        /// InsertarProTarea, and the hallazgo itself is added last. SaveChanges runs once after the
        /// loop. Each child list must be non-null, because its Count is read without a check.
        /// </summary>
        public static void InsertarProHallazgo(List<lc_pro_hallazgo> lista)
        {
            for (int i = 0; i < lista.Count; i++)
            {
                // Listar is called again for every item, so the existence check reads the whole
                // stored table once per hallazgo. The single & operators evaluate all three
                // comparisons. Here that gives the same result as &&, because none of the
                // comparisons has side effects.
                if (o_pro_hallazgo_Data.Listar().Where(x => x.cod_empresa == lista[i].cod_empresa & x.cod_unidad == lista[i].cod_unidad & x.cod_hallazgo == lista[i].cod_hallazgo).Count() == 0)
                {
                    List<lc_pro_evidencia> lc_pro_evidencia = lista[i].lst_lc_pro_evidencia;
                    for (int e = 0; e < lc_pro_evidencia.Count; e++)
                    {
                        DB.lc_pro_evidencia.Add(lc_pro_evidencia[e]);
                    }
                    List<lc_pro_coordenada> lc_pro_coordenada = lista[i].lst_lc_pro_coordenada;
                    for (int c = 0; c < lc_pro_coordenada.Count; c++)
                    {
                        DB.lc_pro_coordenada.Add(lc_pro_coordenada[c]);
                    }
                    List<lc_pro_participante> lc_pro_participante = lista[i].lst_lc_pro_participante;
                    for (int p = 0; p < lc_pro_participante.Count; p++)
                    {
                        DB.lc_pro_participante.Add(lc_pro_participante[p]);
                    }
                    // Tasks are handled before the hallazgo is added. InsertarProTarea applies its
                    // own duplicate check on each task and calls SaveChanges itself before control
                    // returns here.
                    InsertarProTarea(lista[i].lst_lc_pro_tarea);
                    // Derives the display colour from the risk level name. "ALTO" gives "#FF0000"
                    // and "MEDIO" gives "#FF8000". Any other value, null included, falls through
                    // to "#FFBF00". For example, a level name of "BAJO" yields "#FFBF00".
                    lista[i].niv_color = lista[i].nom_tblnivelriesgo == "ALTO" ? "#FF0000" : lista[i].nom_tblnivelriesgo == "MEDIO" ? "#FF8000" : "#FFBF00";
                    DB.lc_pro_hallazgo.Add(lista[i]);
                }
            }
            DB.SaveChanges();
        }
        /// <summary>
        /// Stores tasks the same way as hallazgos. A task whose empresa, unidad and cod_tarea
        /// already exist is skipped entirely, children included. For a new task, its evidence,
        /// avance and estado rows are queued before the task itself. SaveChanges runs once after
        /// the loop, even when the list is empty or every task was a duplicate. All three child
        /// lists must be non-null.
        /// </summary>
        public static void InsertarProTarea(List<lc_pro_tarea> lista)
        {
            for (int i = 0; i < lista.Count; i++)
            {
                if (o_pro_tarea_Data.Listar().Where(x => x.cod_empresa == lista[i].cod_empresa & x.cod_unidad == lista[i].cod_unidad & x.cod_tarea == lista[i].cod_tarea).Count() == 0)
                {
                    List<lc_pro_evidencia> lc_pro_evidencia = lista[i].lst_lc_pro_evidencia;
                    for (int p = 0; p < lc_pro_evidencia.Count; p++)
                    {
                        DB.lc_pro_evidencia.Add(lc_pro_evidencia[p]);
                    }
                    List<lc_pro_avance> lc_pro_avance = lista[i].lst_lc_pro_avance;
                    for (int a = 0; a < lc_pro_avance.Count; a++)
                    {
                        DB.lc_pro_avance.Add(lc_pro_avance[a]);
                    }
                    List<lc_pro_estado> lc_pro_estado = lista[i].lst_lc_pro_estado;
                    for (int e = 0; e < lc_pro_estado.Count; e++)
                    {
                        DB.lc_pro_estado.Add(lc_pro_estado[e]);
                    }
                    DB.lc_pro_tarea.Add(lista[i]);
                }
            }
            DB.SaveChanges();
        }
        /// <summary>
        /// Wipes the access, global and auxiliary lookup tables, one Eliminar call per table.
        /// Nothing is returned, and nothing checks that each table actually ended up empty.
        /// </summary>
        public static void EliminarAuxiliares()
        {
            // Acceso
            o_acc_empresa_Data.Eliminar();
            o_acc_parametro_Data.Eliminar();
            o_acc_menu_Data.Eliminar();
            o_acc_unidad_Data.Eliminar();
            o_acc_unidad_tipoubicacion_Data.Eliminar();
            o_acc_unidad_sisgestion_Data.Eliminar();
            o_acc_unidad_severidadpot_Data.Eliminar();
            o_acc_unidad_severidadreal_Data.Eliminar();
            // Global
            o_glb_hallazgoclase_Data.Eliminar();
            o_glb_inspecciontipo_Data.Eliminar();
            o_glb_tareaflujo_Data.Eliminar();
            // Auxiliar
            o_aux_tbldetalle_Data.Eliminar();
            o_aux_estado_Data.Eliminar();
            o_aux_pertenencia_Data.Eliminar();
            o_aux_incidenteclase_Data.Eliminar();
            o_aux_incidentetipo_Data.Eliminar();
        }
        /// <summary>
        /// Wipes the catalogue tables and their link tables through Eliminar. The misdatos table is
        /// cleared here too, so any of its rows that onLineMisDatos has not yet sent are gone if
        /// this runs first.
        /// </summary>
        public static void EliminarCatalogos()
        {
            // Catalogo
            o_cat_peligro_Data.Eliminar();
            o_cat_riesgo_Data.Eliminar();
            o_cat_veoplantilla_Data.Eliminar();
            o_cat_veoplantilla_lncontrol_Data.Eliminar();
            o_cat_veoplantilla_unidad_Data.Eliminar();
            o_cat_cuestionario_Data.Eliminar();
            o_cat_cuestionario_item_Data.Eliminar();
            o_cat_personal_Data.Eliminar();
            o_cat_misdatos_Data.Eliminar();
            o_cat_ocurrencia_Data.Eliminar();
            o_cat_ocurrencia_sisgestion_Data.Eliminar();
            o_cat_ocurrencia_equipotipo_Data.Eliminar();
            o_cat_ocurrencia_labortipo_Data.Eliminar();
            o_cat_ocurrencia_lugartipo_Data.Eliminar();
            o_cat_labor_Data.Eliminar();
            o_cat_lugar_Data.Eliminar();
            o_cat_equipo_Data.Eliminar();
            o_cat_inspeccionpre_Data.Eliminar();
            o_cat_actividad_Data.Eliminar();
            o_cat_actividad_riesgo_Data.Eliminar();
            o_cat_actividad_equipotipo_Data.Eliminar();
            o_cat_chkplantilla_Data.Eliminar();
            o_cat_chkplantilla_chkcontrol_Data.Eliminar();
        }
        /// <summary>
        /// Clears the process tables whether or not their rows were sent, so unsent work is
        /// discarded if this runs before the upload methods. Evidencia, coordenada and participante
        /// are emptied through EliminarTodo; the others go through Eliminar. Those three tables are
        /// shared by several record kinds through cod_referencia, as the Filtro methods show.
        /// </summary>
        public static void EliminarProcesos()
        {
            // Procesos
            o_pro_hallazgo_Data.Eliminar();
            o_pro_tarea_Data.Eliminar();
            o_pro_evidencia_Data.EliminarTodo();
            o_pro_coordenada_Data.EliminarTodo();
            o_pro_participante_Data.EliminarTodo();
            o_pro_veoregistro_Data.Eliminar();
            o_pro_veoregistro_lncontrol_Data.Eliminar();
            o_pro_inspeccion_Data.Eliminar();
            o_pro_avance_Data.Eliminar();
            o_pro_temperatura_Data.Eliminar();
            o_pro_estado_Data.Eliminar();
            o_pro_incidente_Data.Eliminar();
            o_pro_cuestionario_Data.Eliminar();
            o_pro_chkregistro_Data.Eliminar();
            o_pro_chkregistro_chkcontrol_Data.Eliminar();
            o_pro_elimina_Data.Eliminar();
            o_pro_orden_Data.Eliminar();
            o_pro_orden_actividad_Data.Eliminar();
            o_pro_orden_personal_Data.Eliminar();
            o_pro_orden_ubicacion_Data.Eliminar();
            o_pro_recoleccion_Data.Eliminar();
            o_pro_recoleccion_residuo_Data.Eliminar();
            o_pro_iperccon_Data.Eliminar();
            o_pro_iperccon_evalua_Data.Eliminar();
            o_pro_iperccon_personal_Data.Eliminar();
            o_pro_iperccon_listaiper_Data.Eliminar();
            o_pro_iperccon_safestart_Data.Eliminar();
            o_pro_opt_Data.Eliminar();
            o_pro_opt_paso_Data.Eliminar();
            o_pro_ias_Data.Eliminar();
            o_pro_ias_acto_Data.Eliminar();
            o_pro_ias_indacto_Data.Eliminar();
            o_pro_roc_Data.Eliminar();
            o_pro_roc_detalle_Data.Eliminar();
            o_pro_roc_comportamiento_Data.Eliminar();
        }
        /// <summary>
        /// Returns how many rows still wait to be sent, summing the unsynced rows of ten tables.
        /// For example, 2 unsynced incidentes, 1 hallazgo and 3 tareas, with every other table in
        /// sync, give 6. Each Listar call reads a full table, so the cost grows with the stored
        /// data rather than with the pending count.
        /// </summary>
        public static int CantidadRegistroProceso()
        {
            int iInci = o_pro_incidente_Data.Listar().Where(x => x.sincronizado == false).Count();
            int iInsp = o_pro_inspeccion_Data.Listar().Where(x => x.sincronizado == false).Count();
            int iHall = o_pro_hallazgo_Data.Listar().Where(x => x.sincronizado == false).Count();
            int iTare = o_pro_tarea_Data.Listar().Where(x => x.sincronizado == false).Count();
            int iVeoR = o_pro_veoregistro_Data.Listar().Where(x => x.sincronizado == false).Count();
            int iCues = o_pro_cuestionario_Data.Listar().Where(x => x.sincronizado == false).Count();
            int iorde = o_pro_orden_Data.Listar().Where(x => x.sincronizado == false).Count();
            int iiperc = o_pro_iperccon_Data.Listar().Where(x => x.sincronizado == false).Count();
            int iptoaseg = o_pro_ias_Data.Listar().Where(x => x.sincronizado == false).Count();
            int ivocberro = o_pro_roc_Data.Listar().Where(x => x.sincronizado == false).Count();
            return iInci + iInsp + iHall + iTare + iVeoR + iCues + iorde + iiperc + iptoaseg + ivocberro;
        }
        /// <summary>
        /// Builds a fresh veoregistro to send. It copies the fields the service receives and stamps
        /// the current user and ip from VarGlobal, estado "A" and comando "INS". The copy has no
        /// child lists, so callers attach control lines, participants and coordinates afterwards.
        /// sincronizado is set on the copy, so when a caller later hands this object to Actualizar,
        /// the stored row already reads as sent.
        /// </summary>
        internal static lc_pro_veoregistro CargarVeoRegistro(lc_pro_veoregistro entidad)
        {
            lc_pro_veoregistro modelo = new lc_pro_veoregistro();
            {
                modelo.cod_empresa = entidad.cod_empresa;
                modelo.cod_unidad = entidad.cod_unidad;
                // Trim needs a non-null cod_veoregistro. Callers compare the trimmed value against
                // a length of 12.
                modelo.cod_veoregistro = entidad.cod_veoregistro.Trim();
                // Keeps only the first 19 characters of the stored date. A date string shorter
                // than 19 characters makes Substring throw ArgumentOutOfRangeException, and
                // nothing here catches it, so the calling sync loop stops at that row.
                modelo.fec_veoregistro = entidad.fec_veoregistro.Substring(0, 19);
                modelo.cod_veoplantilla = entidad.cod_veoplantilla;
                modelo.des_veoplantilla = entidad.des_veoplantilla;
                modelo.cod_veoclase = entidad.cod_veoclase;
                modelo.cod_tipoubicacion = entidad.cod_tipoubicacion;
                modelo.cod_sisgestion = entidad.cod_sisgestion;
                modelo.cod_labor = entidad.cod_labor;
                modelo.cod_lugar = entidad.cod_lugar;
                modelo.cod_equipo = entidad.cod_equipo;
                modelo.cod_actividad = entidad.cod_actividad;
                modelo.cod_riesgo = entidad.cod_riesgo;
                modelo.cod_evaluador = entidad.cod_evaluador;
                modelo.cod_tblauxiliar = entidad.cod_tblauxiliar;
                modelo.cum_veoregistro = entidad.cum_veoregistro;
                modelo.noc_veoregistro = entidad.noc_veoregistro;
                modelo.noa_veoregistro = entidad.noa_veoregistro;
                modelo.por_veoregistro = entidad.por_veoregistro;
                modelo.par_veoregistro = entidad.par_veoregistro;
                modelo.com_veoregistro = entidad.com_veoregistro;
                modelo.fil_veoregistro = entidad.fil_veoregistro;
                modelo.usuario = VarGlobal.cod_usuario;
                modelo.ip = VarGlobal.ip;
                modelo.estado = "A";
                modelo.comando = "INS";
                modelo.nom_actividad = entidad.nom_actividad;
                modelo.nom_riesgo = entidad.nom_riesgo;
                modelo.nom_evaluador = entidad.nom_evaluador;
                modelo.nom_equipo = entidad.nom_equipo;
                modelo.nom_labor = entidad.nom_labor;
                modelo.nom_lugar = entidad.nom_lugar;
                modelo.nom_sisgestion = entidad.nom_sisgestion;
                modelo.nom_tipoubicacion = entidad.nom_tipoubicacion;
                modelo.nom_ubicacion = entidad.nom_ubicacion;
                modelo.nom_veoplantilla = entidad.nom_veoplantilla;
                modelo.nom_tblauxiliar = entidad.nom_tblauxiliar;
                modelo.sincronizado = true;
                return modelo;
            }
        }
        #endregion "Guardar"

        #region "Eliminar"
        /// <summary>
        /// Removes each given veoregistro with one EliminarUno call per row; an empty list does
        /// nothing. The callers in this class pass only rows already flagged as sincronizado.
        /// </summary>
        public static void EliminarVeoRegistro(List<lc_pro_veoregistro> lista)
        {
            for (int i = 0; i < lista.Count; i++)
            {
                o_pro_veoregistro_Data.EliminarUno(lista[i]);
            }
        }
        /// <summary>
        /// Per-row removal of incidentes. The extra true argument goes to EliminarUno as given,
        /// just as in EliminarHallazgos and EliminarTareas; the other Eliminar methods call the
        /// one-argument form.
        /// </summary>
        public static void EliminarIncidente(List<lc_pro_incidente> lista)
        {
            for (int i = 0; i < lista.Count; i++)
            {
                o_pro_incidente_Data.EliminarUno(lista[i], true);
            }
        }
        public static void EliminarInspeccion(List<lc_pro_inspeccion> lista)
        {
            for (int i = 0; i < lista.Count; i++)
            {
                o_pro_inspeccion_Data.EliminarUno(lista[i]);
            }
        }
        /// <summary>
        /// Per-row removal of hallazgo groups. Only EliminarProcesosSincronizados calls it, with
        /// groups already flagged as sent.
        /// </summary>
        public static void EliminarHallazgoGrupo(List<lc_pro_hallazgogrupo> lista)
        {
            for (int i = 0; i < lista.Count; i++)
            {
                o_pro_hallazgogrupo_Data.EliminarUno(lista[i]);
            }
        }
        /// <summary>
        /// Per-row removal of hallazgos with the true argument. SubirProHallazgo calls it after its
        /// loop, and EliminarProcesosSincronizados calls it for rows already flagged as sent.
        /// </summary>
        public static void EliminarHallazgos(List<lc_pro_hallazgo> lista)
        {
            for (int i = 0; i < lista.Count; i++)
            {
                o_pro_hallazgo_Data.EliminarUno(lista[i], true);
            }
        }
        /// <summary>
        /// Per-row removal of tareas with the true argument. SubirTareasNuevas,
        /// SubirTareasModificadas and EliminarProcesosSincronizados call it, each with flagged rows
        /// only.
        /// </summary>
        public static void EliminarTareas(List<lc_pro_tarea> lista)
        {
            for (int i = 0; i < lista.Count; i++)
            {
                o_pro_tarea_Data.EliminarUno(lista[i], true);
            }
        }
        public static void EliminarProCuestionario(List<lc_pro_cuestionario> lista)
        {
            for (int i = 0; i < lista.Count; i++)
            {
                o_pro_cuestionario_Data.EliminarUno(lista[i]);
            }
        }
        public static void EliminarChkRegistro(List<lc_pro_chkregistro> lista)
        {
            for (int i = 0; i < lista.Count; i++)
            {
                o_pro_chkregistro_Data.EliminarUno(lista[i]);
            }
        }
        /// <summary>
        /// Per-row removal of temperatura rows. Its only caller is EliminarProcesosSincronizados.
        /// </summary>
        public static void EliminarTemperatura(List<lc_pro_temperatura> lista)
        {
            for (int i = 0; i < lista.Count; i++)
            {
                o_pro_temperatura_Data.EliminarUno(lista[i]);
            }
        }
        public static void EliminarIas(List<lc_pro_ias> lista)
        {
            for (int i = 0; i < lista.Count; i++)
            {
                o_pro_ias_Data.EliminarUno(lista[i]);
            }
        }
        public static void EliminarOpt(List<lc_pro_opt> lista)
        {
            for (int i = 0; i < lista.Count; i++)
            {
                o_pro_opt_Data.EliminarUno(lista[i]);
            }
        }
        public static void EliminarRoc(List<lc_pro_roc> lista)
        {
            for (int i = 0; i < lista.Count; i++)
            {
                o_pro_roc_Data.EliminarUno(lista[i]);
            }
        }

        /// <summary>
        /// Per-row removal of capacitaciones, called from EliminarProcesosSincronizados with rows
        /// already flagged as sent.
        /// </summary>
        public static void EliminarCapacitacion(List<lc_pro_capacitacion> lista)
        {
            for (int i = 0; i < lista.Count; i++)
            {
                o_pro_capacitacion_Data.EliminarUno(lista[i]);
            }
        }

        /// <summary>
        /// Deletes every stored process record already flagged as sent, one table at a time, from
        /// incidentes through capacitaciones. Each line materialises the filtered rows with ToList
        /// before deleting, so EliminarUno never runs while the Listar result is still being
        /// enumerated. Cuestionario, orden, recoleccion and iperccon rows are not touched by this
        /// method.
        /// </summary>
        public static void EliminarProcesosSincronizados()
        {
            EliminarIncidente(o_pro_incidente_Data.Listar().Where(x => x.sincronizado == true).ToList());
            EliminarInspeccion(o_pro_inspeccion_Data.Listar().Where(x => x.sincronizado == true).ToList());
            EliminarHallazgoGrupo(o_pro_hallazgogrupo_Data.Listar().Where(x => x.sincronizado == true).ToList());
            EliminarHallazgos(o_pro_hallazgo_Data.Listar().Where(x => x.sincronizado == true).ToList());
            EliminarTareas(o_pro_tarea_Data.Listar().Where(x => x.sincronizado == true).ToList());
            EliminarChkRegistro(o_pro_chkregistro_Data.Listar().Where(x => x.sincronizado == true).ToList());
            EliminarVeoRegistro(o_pro_veoregistro_Data.Listar().Where(x => x.sincronizado == true).ToList());
            EliminarSafeRegistro(o_pro_saferegistro_Data.Listar().Where(x => x.sincronizado == true).ToList());
            EliminarTemperatura(o_pro_temperatura_Data.Listar().Where(x => x.sincronizado == true).ToList());
            EliminarIas(o_pro_ias_Data.Listar().Where(x => x.sincronizado == true).ToList());
            EliminarOpt(o_pro_opt_Data.Listar().Where(x => x.sincronizado == true).ToList());
            EliminarRoc(o_pro_roc_Data.Listar().Where(x => x.sincronizado == true).ToList());
            EliminarCapacitacion(o_pro_capacitacion_Data.Listar().Where(x => x.sincronizado == true).ToList());
        }
        #endregion "Eliminar"

        #region "Correo"
        /// <summary>
        /// Posts a wa_correo request to the "correo" endpoint through VarGlobal.LoadWebApiPost and
        /// ignores the response, so a failed request is neither retried nor reported. Callers pass
        /// a module code and the returned record code. The s_comando argument carries the "M" or
        /// "N" flag they computed from the record's original code length.
        /// </summary>
        public static void EnviarCorreo(string s_empresa, string s_unidad, string s_modulo, string s_referencia, string s_pare, string s_comando)
        {
            // CORREO
            VarGlobal.LoadWebApiPost("correo", new wa_correo()
            {
                cod_empresa = s_empresa,
                cod_unidad = s_unidad,
                cod_modulo = s_modulo,
                cod_referencia = s_referencia,
                gen_pare = s_pare,
                usuario = VarGlobal.cod_usuario,
                comando = s_comando
            });
        }
        /// <summary>
        /// Sends an error report through the same "correo" endpoint. cod_modulo is fixed to "XX",
        /// the message text travels in cod_referencia, and the device ip travels in gen_pare. Like
        /// EnviarCorreo, it discards the response.
        /// </summary>
        public static void EnviarError(string s_empresa, string s_unidad, string s_mensaje, string s_comando)
        {
            // CORREO
            VarGlobal.LoadWebApiPost("correo", new wa_correo()
            {
                cod_empresa = s_empresa,
                cod_unidad = s_unidad,
                cod_modulo = "XX",
                cod_referencia = s_mensaje,
                gen_pare = VarGlobal.ip,
                usuario = VarGlobal.cod_usuario,
                comando = s_comando
            });
        }
        #endregion "Correo"

        #region "SubirExperimento"

        #region "Metodos"
        /// <summary>
        /// Upload path for incidentes that deletes local rows instead of rewriting them. Each
        /// unsynced row is copied with CargarIncidente, given its unsynced personal rows and its
        /// unsynced "IN" evidence, and posted. On success the row is flagged in memory and its
        /// tasks are sent under the code the service returned. After the loop, every flagged row is
        /// deleted locally. A row whose post fails stays stored and unsynced for the next run.
        /// </summary>
        public static void SubirProIncidente()
        {
            List<lc_pro_incidente> lista = o_pro_incidente_Data.Listar().Where(x => x.sincronizado == false).ToList();
            for (int i = 0; i < lista.Count; i++)
            {
                string s_codigo = lista[i].cod_incidente;
                lc_pro_incidente entidad = CargarIncidente(lista[i]);
                // Personal rows are matched on empresa, unidad and the original local incident
                // code, and must not be synced yet. The single & operators evaluate all four
                // conditions for every row.
                entidad.lst_lc_pro_incidente_personal = o_pro_incidente_personal_Data.Listar().Where(x => x.cod_empresa == lista[i].cod_empresa & x.cod_unidad == lista[i].cod_unidad & x.cod_incidente == s_codigo & !x.sincronizado).ToList();
                entidad.lst_lc_pro_evidencia = FiltroEvidencia(lista[i].cod_empresa, lista[i].cod_unidad, s_codigo, "IN");
                // A code that is not exactly 12 characters long is sent as an empty string.
                // s_codigo keeps the local value, which is still used afterwards to find the tasks
                // linked to this record.
                if (s_codigo.Length != 12)
                {
                    entidad.cod_incidente = "";
                }
                HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_incidente", entidad);
                // .Result blocks until the whole body is read. The body is deserialized before the
                // status is checked, so a body that is not JSON throws here even when the status
                // is an error and the success branch would not run.
                var responseString = response.Content.ReadAsStringAsync().Result;
                lc_pro_incidente body = JsonConvert.DeserializeObject<lc_pro_incidente>(responseString);
                if (response.IsSuccessStatusCode)
                {
                    lista[i].sincronizado = true;
                    // Tasks are found by the original local code with module "IN", and are
                    // re-pointed to body.cod_incidente. The returned body must therefore carry the
                    // code.
                    SubirTareasNuevas(body.cod_incidente, s_codigo, "IN");
                }
            }
            EliminarIncidente(lista.Where(x => x.sincronizado == true).ToList());
        }
        /// <summary>
        /// Same pattern for inspecciones. Participants are attached and the record is posted. On
        /// success, the hallazgos that referenced the local inspection code are uploaded under the
        /// returned code through SubirProHallazgo. The synced inspecciones are deleted after the
        /// loop.
        /// </summary>
        public static void SubirProInspeccion()
        {
            List<lc_pro_inspeccion> lista = o_pro_inspeccion_Data.Listar().Where(x => x.sincronizado == false).ToList();
            for (int i = 0; i < lista.Count; i++)
            {
                string s_codigo = lista[i].cod_inspeccion;
                lc_pro_inspeccion entidad = CargarInspeccion(lista[i]);
                entidad.lst_lc_pro_participante = FiltroParticipante(lista[i].cod_empresa, lista[i].cod_unidad, s_codigo);
                if (s_codigo.Length != 12)
                {
                    entidad.cod_inspeccion = "";
                }
                HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_inspeccion", entidad);
                var responseString = response.Content.ReadAsStringAsync().Result;
                lc_pro_inspeccion body = JsonConvert.DeserializeObject<lc_pro_inspeccion>(responseString);
                if (response.IsSuccessStatusCode)
                {
                    lista[i].sincronizado = true;
                    // SubirProHallazgo selects hallazgos by s_codigo, the local code, and rewrites
                    // their reference to body.cod_inspeccion. This is why both codes are passed.
                    SubirProHallazgo(body.cod_inspeccion, s_codigo);
                }
            }
            EliminarInspeccion(lista.Where(x => x.sincronizado == true).ToList());
        }
        /// <summary>
        /// Uploads the unsynced hallazgos whose cod_referencia equals s_cod_original, rewriting
        /// that reference to s_cod_generado so the service sees the parent's returned code.
        /// Participants, coordinates and every evidence row for the hallazgo are attached. After a
        /// successful post, its "HL" tasks follow and a mail is requested with the returned module
        /// and gen_pare. Successful rows are deleted locally once the loop ends.
        /// </summary>
        public static void SubirProHallazgo(string s_cod_generado, string s_cod_original)
        {
            // Flag that EnviarCorreo receives as comando. It starts as "M" and is set to "N" once
            // a hallazgo whose code is not 12 characters long is met.
            string s = "M";
            List<lc_pro_hallazgo> lista = o_pro_hallazgo_Data.Listar().Where(x => x.sincronizado == false && x.cod_referencia == s_cod_original).ToList();
            for (int i = 0; i < lista.Count; i++)
            {
                string s_codigo = lista[i].cod_hallazgo;
                lc_pro_hallazgo entidad = CargarHallazgo(lista[i]);
                entidad.cod_referencia = s_cod_generado;
                entidad.lst_lc_pro_participante = FiltroParticipante(lista[i].cod_empresa, lista[i].cod_unidad, s_codigo);
                entidad.lst_lc_pro_coordenada = FiltroCoordenada(lista[i].cod_empresa, lista[i].cod_unidad, s_codigo);
                // The three-argument FiltroEvidencia ignores sincronizado and cod_modulo, so every
                // evidence row pointing at this hallazgo code is sent.
                entidad.lst_lc_pro_evidencia = FiltroEvidencia(lista[i].cod_empresa, lista[i].cod_unidad, s_codigo);
                if (s_codigo.Length != 12)
                {
                    entidad.cod_hallazgo = "";
                    s = "N";
                }
                HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_hallazgo", entidad);
                var responseString = response.Content.ReadAsStringAsync().Result;
                lc_pro_hallazgo body = JsonConvert.DeserializeObject<lc_pro_hallazgo>(responseString);

                if (response.IsSuccessStatusCode)
                {
                    lista[i].sincronizado = true;
                    SubirTareasNuevas(body.cod_hallazgo, s_codigo, "HL");
                    EnviarCorreo(body.cod_empresa, body.cod_unidad, body.cod_modulo, body.cod_hallazgo, body.gen_pare, s);
                }
            }
            EliminarHallazgos(lista.Where(x => x.sincronizado == true).ToList());
        }
        /// <summary>
        /// Sends tasks created under a parent record. A task qualifies when it is unsynced, its
        /// trimmed cod_referencia equals the parent's original local code, its cod_modulo equals
        /// s_cod_modulo, and its own code is not 12 characters long. CargarTarea writes
        /// s_cod_generado into cod_referencia, so the task points at the parent's returned code.
        /// Tasks posted successfully are deleted locally after the loop.
        /// </summary>
        public static void SubirTareasNuevas(string s_cod_generado, string s_cod_original, string s_cod_modulo)
        {
            // cod_referencia is trimmed before comparing, so a stored reference with trailing
            // spaces still matches the untrimmed s_cod_original. A null cod_referencia or
            // cod_tarea would throw here.
            List<lc_pro_tarea> lista = o_pro_tarea_Data.Listar().Where(x => x.sincronizado == false && x.cod_referencia.Trim() == s_cod_original && x.cod_modulo == s_cod_modulo && x.cod_tarea.Length != 12).ToList();
            for (int i = 0; i < lista.Count; i++)
            {
                string s_codigo = lista[i].cod_tarea;
                lc_pro_tarea entidad = CargarTarea(lista[i], s_cod_generado);
                entidad.lst_lc_pro_evidencia = FiltroEvidencia(lista[i].cod_empresa, lista[i].cod_unidad, s_codigo, "TR");
                entidad.lst_lc_pro_avance = FiltroAvance(lista[i].cod_empresa, lista[i].cod_unidad, s_codigo, "TR");
                entidad.lst_lc_pro_estado = FiltroEstado(lista[i].cod_empresa, lista[i].cod_unidad, s_codigo, "TR");
                // The selection above already excludes 12-character codes, so this branch runs for
                // every task here and each one is sent with an empty cod_tarea.
                if (s_codigo.Length != 12)
                {
                    entidad.cod_tarea = "";
                }
                HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_tarea", entidad);
                var responseString = response.Content.ReadAsStringAsync().Result;
                lc_pro_tarea body = JsonConvert.DeserializeObject<lc_pro_tarea>(responseString);
                if (response.IsSuccessStatusCode)
                {
                    lista[i].sincronizado = true;
                    // A mail is requested only when the module passed in is "TR".
                    // SubirProIncidente and SubirProHallazgo pass "IN" and "HL", so neither
                    // triggers it through this method.
                    if (s_cod_modulo == "TR")
                    {
                        VarGlobal.LoadWebApiPost("correo", new wa_correo()
                        {
                            cod_empresa = body.cod_empresa,
                            cod_unidad = body.cod_unidad,
                            cod_modulo = body.cod_modulo,
                            cod_referencia = body.cod_tarea,
                            usuario = VarGlobal.cod_usuario
                        });
                    }
                }
            }
            EliminarTareas(lista.Where(x => x.sincronizado == true).ToList());
        }
        /// <summary>
        /// Sends local edits to tasks that already carry a 12-character code. One lc_pro_tarea
        /// instance is reused for every row. Each pass overwrites every field set below, the three
        /// child lists included, before posting with comando "ACT". Evidence, avance and estado
        /// rows are limited to the task's unsynced "TR" rows. On success the task is flagged and a
        /// mail is requested if its module is "TR". Flagged rows are deleted locally at the end.
        /// </summary>
        public static void SubirTareasModificadas()
        {
            lc_pro_tarea lco_tarea = new lc_pro_tarea();
            List<lc_pro_tarea> lista = o_pro_tarea_Data.Listar().Where(x => x.sincronizado == false && x.cod_tarea.Length == 12).ToList();
            for (int i = 0; i < lista.Count; i++)
            {
                string s_codigo = lista[i].cod_tarea;
                lco_tarea.cod_empresa = lista[i].cod_empresa;
                lco_tarea.cod_unidad = lista[i].cod_unidad;
                lco_tarea.cod_tarea = s_codigo;
                lco_tarea.ini_tarea = lista[i].ini_tarea;
                lco_tarea.fin_tarea = lista[i].fin_tarea;
                lco_tarea.cod_periodo = lista[i].cod_periodo;
                lco_tarea.sol_personal = lista[i].sol_personal;
                lco_tarea.eje_personal = lista[i].eje_personal;
                lco_tarea.des_tarea = lista[i].des_tarea;
                lco_tarea.cod_modulo = lista[i].cod_modulo;
                lco_tarea.cod_modulo_2do = lista[i].cod_modulo_2do;
                lco_tarea.cod_referencia = lista[i].cod_referencia;
                lco_tarea.cod_tipoubicacion = lista[i].cod_tipoubicacion;
                lco_tarea.cod_labor = lista[i].cod_labor;
                lco_tarea.cod_lugar = lista[i].cod_lugar;
                lco_tarea.cod_equipo = lista[i].cod_equipo;
                lco_tarea.por_avance = lista[i].por_avance;
                lco_tarea.des_avance = lista[i].des_avance;
                lco_tarea.cod_estado = lista[i].cod_estado;
                lco_tarea.cod_tareatipo = lista[i].cod_tareatipo;
                lco_tarea.cod_tareaflujo = lista[i].cod_tareaflujo;
                lco_tarea.usuario = VarGlobal.cod_usuario;
                lco_tarea.ip = VarGlobal.ip;
                lco_tarea.estado = "A";
                lco_tarea.comando = "ACT";
                // These three queries repeat the four-argument FiltroEvidencia, FiltroAvance and
                // FiltroEstado inline, with the module fixed to "TR".
                List<lc_pro_evidencia> lst_lc_pro_evidencia = o_pro_evidencia_Data.Listar().Where(x => x.cod_empresa == lista[i].cod_empresa && x.cod_unidad == lista[i].cod_unidad && x.cod_referencia == s_codigo && x.sincronizado == false && x.cod_modulo == "TR").ToList();
                lco_tarea.lst_lc_pro_evidencia = lst_lc_pro_evidencia;
                List<lc_pro_avance> lst_lc_pro_avance = o_pro_avance_Data.Listar().Where(x => x.cod_empresa == lista[i].cod_empresa && x.cod_unidad == lista[i].cod_unidad && x.cod_referencia == s_codigo && x.sincronizado == false && x.cod_modulo == "TR").ToList();
                lco_tarea.lst_lc_pro_avance = lst_lc_pro_avance;
                List<lc_pro_estado> lst_lc_pro_estado = o_pro_estado_Data.Listar().Where(x => x.cod_empresa == lista[i].cod_empresa && x.cod_unidad == lista[i].cod_unidad && x.cod_referencia == s_codigo && x.sincronizado == false && x.cod_modulo == "TR").ToList();
                lco_tarea.lst_lc_pro_estado = lst_lc_pro_estado;
                HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_tarea", lco_tarea);
                var responseString = response.Content.ReadAsStringAsync().Result;
                lc_pro_tarea body = JsonConvert.DeserializeObject<lc_pro_tarea>(responseString);
                if (response.IsSuccessStatusCode)
                {
                    lista[i].sincronizado = true;
                    if (lco_tarea.cod_modulo == "TR")
                    {
                        VarGlobal.LoadWebApiPost("correo", new wa_correo()
                        {
                            cod_empresa = lco_tarea.cod_empresa,
                            cod_unidad = lco_tarea.cod_unidad,
                            cod_modulo = lco_tarea.cod_modulo,
                            cod_referencia = lco_tarea.cod_tarea,
                            usuario = VarGlobal.cod_usuario
                        });
                    }
                }
            }
            EliminarTareas(lista.Where(x => x.sincronizado == true).ToList());
        }
        /// <summary>
        /// Sends unsynced veoregistros with PUT rather than POST. The response body is never read,
        /// so only the status decides success. Control lines, participants and coordinates are
        /// looked up under the original code before a code that is not 12 characters long is
        /// blanked. Accepted rows are deleted locally after the loop.
        /// </summary>
        public static void SubirProVeoregistro()
        {
            List<lc_pro_veoregistro> lista = o_pro_veoregistro_Data.Listar().Where(x => x.sincronizado == false).ToList();
            for (int i = 0; i < lista.Count; i++)
            {
                string s_codigo = lista[i].cod_veoregistro;
                lc_pro_veoregistro entidad = CargarVeoRegistro(lista[i]);
                entidad.lst_lc_pro_veoregistro_lncontrol = FiltroVeoRegLC(entidad.cod_empresa, entidad.cod_unidad, s_codigo);
                entidad.lst_lc_pro_participante = FiltroParticipante(entidad.cod_empresa, entidad.cod_unidad, s_codigo);
                entidad.lst_lc_pro_coordenada = FiltroCoordenada(entidad.cod_empresa, entidad.cod_unidad, s_codigo);
                if (s_codigo.Length != 12)
                {
                    entidad.cod_veoregistro = "";
                }
                HttpResponseMessage response = VarGlobal.LoadWebApiPut("pro_veoregistro", entidad);
                if (response.IsSuccessStatusCode)
                {
                    lista[i].sincronizado = true;
                }
            }
            EliminarVeoRegistro(lista.Where(x => x.sincronizado == true).ToList());
        }
        /// <summary>
        /// Same reuse pattern as SubirTareasModificadas. One lc_pro_cuestionario is overwritten for
        /// each row and sent by PUT with comando "INS". Items and evaluators are matched on
        /// cod_cuestregistro alone. Rows accepted by the service are deleted locally after the
        /// loop.
        /// </summary>
        public static void SubirProCuestionario()
        {
            lc_pro_cuestionario lco_cuestionario = new lc_pro_cuestionario();
            List<lc_pro_cuestionario> lista = o_pro_cuestionario_Data.Listar().Where(x => x.sincronizado == false).ToList();
            for (int i = 0; i < lista.Count; i++)
            {
                string s_codigo = lista[i].cod_cuestregistro;
                lco_cuestionario.cod_empresa = lista[i].cod_empresa;
                lco_cuestionario.cod_unidad = lista[i].cod_unidad;
                lco_cuestionario.cod_cuestregistro = s_codigo;
                lco_cuestionario.fec_cuestregistro = lista[i].fec_cuestregistro;
                lco_cuestionario.cod_cuestionario = lista[i].cod_cuestionario;
                lco_cuestionario.cod_tipoubicacion = lista[i].cod_tipoubicacion;
                lco_cuestionario.cod_sisgestion = lista[i].cod_sisgestion;
                lco_cuestionario.cod_labor = lista[i].cod_labor;
                lco_cuestionario.cod_lugar = lista[i].cod_lugar;
                lco_cuestionario.cod_equipo = lista[i].cod_equipo;
                lco_cuestionario.usuario = VarGlobal.cod_usuario;
                lco_cuestionario.ip = VarGlobal.ip;
                lco_cuestionario.estado = "A";
                lco_cuestionario.comando = "INS";
                List<lc_pro_cuestionario_item> lst_lc_pro_cuestionario_item = o_pro_cuestionario_item_Data.Listar().Where(x => x.cod_cuestregistro == s_codigo).ToList();
                lco_cuestionario.lst_lc_pro_cuestionario_item = lst_lc_pro_cuestionario_item;
                List<lc_pro_cuestionario_evaluador> lst_lc_pro_cuestionario_evaluador = o_pro_cuestionario_evaluador_Data.Listar().Where(x => x.cod_cuestregistro == s_codigo).ToList();
                lco_cuestionario.lst_lc_pro_cuestionario_evaluador = lst_lc_pro_cuestionario_evaluador;
                if (s_codigo.Length != 12)
                {
                    lco_cuestionario.cod_cuestregistro = "";
                }
                HttpResponseMessage response = VarGlobal.LoadWebApiPut("pro_cuestionario", lco_cuestionario);
                if (response.IsSuccessStatusCode)
                {
                    lista[i].sincronizado = true;
                }
            }
            EliminarProCuestionario(lista.Where(x => x.sincronizado == true).ToList());
        }
        #endregion "Metodos"
        #endregion "SubirExperimento"

        #region "Filtro"
        
        /// <summary>
        /// Each Filtro method reads the whole table through Listar and filters in memory. It
        /// returns a new list that may be empty but is never null. Callers assign the result
        /// straight to the outgoing entity's child list.
        /// </summary>
        public static List<lc_pro_veoregistro_lncontrol> FiltroVeoRegLC(string s_empresa, string s_unidad, string s_codigo)
        {
            return o_pro_veoregistro_lncontrol_Data.Listar().Where(x => x.cod_empresa == s_empresa && x.cod_unidad == s_unidad && x.cod_veoregistro == s_codigo).ToList();
        }
        

        /// <summary>
        /// Detail lines of a saferegistro, matched on empresa, unidad and cod_saferegistro.
        /// CargarSafeRegistro sums the same rows to fill its totals.
        /// </summary>
        public static List<lc_pro_saferegistro_lndetalle> FiltroSafeRegLC(string s_empresa, string s_unidad, string s_codigo)
        {
            return o_pro_saferegistro_lndetalle_Data.Listar().Where(x => x.cod_empresa == s_empresa && x.cod_unidad == s_unidad && x.cod_saferegistro == s_codigo).ToList();
        }
        /// <summary>
        /// Four-argument overload that keeps only evidence not yet sent and belonging to module
        /// s_modulo. Task uploads use it with "TR" so that evidence already on the service is not
        /// sent again.
        /// </summary>
        public static List<lc_pro_evidencia> FiltroEvidencia(string s_empresa, string s_unidad, string s_codigo, string s_modulo)
        {
            return o_pro_evidencia_Data.Listar().Where(x => x.cod_empresa == s_empresa && x.cod_unidad == s_unidad && x.cod_referencia == s_codigo && x.sincronizado == false && x.cod_modulo == s_modulo).ToList();
        }
        /// <summary>
        /// Three-argument overload that returns every evidence row for the reference code,
        /// regardless of sincronizado or module. onLineEvidencias relies on this: it re-inserts the
        /// already-synced rows locally and posts only the unsynced ones.
        /// </summary>
        public static List<lc_pro_evidencia> FiltroEvidencia(string s_empresa, string s_unidad, string s_codigo)
        {
            return o_pro_evidencia_Data.Listar().Where(x => x.cod_empresa == s_empresa && x.cod_unidad == s_unidad && x.cod_referencia == s_codigo).ToList();
        }
        /// <summary>
        /// Avance rows for a referenced record, limited to unsent rows of the given module.
        /// </summary>
        public static List<lc_pro_avance> FiltroAvance(string s_empresa, string s_unidad, string s_codigo, string s_modulo)
        {
            return o_pro_avance_Data.Listar().Where(x => x.cod_empresa == s_empresa && x.cod_unidad == s_unidad && x.cod_referencia == s_codigo && x.sincronizado == false && x.cod_modulo == s_modulo).ToList();
        }
        /// <summary>
        /// Estado rows, chosen with the same filter as FiltroAvance.
        /// </summary>
        public static List<lc_pro_estado> FiltroEstado(string s_empresa, string s_unidad, string s_codigo, string s_modulo)
        {
            return o_pro_estado_Data.Listar().Where(x => x.cod_empresa == s_empresa && x.cod_unidad == s_unidad && x.cod_referencia == s_codigo && x.sincronizado == false && x.cod_modulo == s_modulo).ToList();
        }
        /// <summary>
        /// Participants are shared by inspecciones, hallazgo groups, hallazgos and veoregistros.
        /// Within an empresa and unidad, only cod_referencia tells them apart.
        /// </summary>
        public static List<lc_pro_participante> FiltroParticipante(string s_empresa, string s_unidad, string s_codigo)
        {
            return o_pro_participante_Data.Listar().Where(x => x.cod_empresa == s_empresa && x.cod_unidad == s_unidad && x.cod_referencia == s_codigo).ToList();
        }
        /// <summary>
        /// Coordinates, linked the same way through cod_referencia. Hallazgos, veoregistros and
        /// chkregistros use them.
        /// </summary>
        public static List<lc_pro_coordenada> FiltroCoordenada(string s_empresa, string s_unidad, string s_codigo)
        {
            return o_pro_coordenada_Data.Listar().Where(x => x.cod_empresa == s_empresa && x.cod_unidad == s_unidad && x.cod_referencia == s_codigo).ToList();
        }
        #endregion "Filtro"

        #region "Consulta"

        #region "Eliminar"

        /// <summary>
        /// Per-row removal of saferegistros, called from EliminarProcesosSincronizados with rows
        /// already flagged as sent.
        /// </summary>
        public static void EliminarSafeRegistro(List<lc_pro_saferegistro> lista)
        {
            for (int i = 0; i < lista.Count; i++)
            {
                o_pro_saferegistro_Data.EliminarUno(lista[i]);
            }
        }
        #endregion "Eliminar"
        #region "Guardar"
        /// <summary>
        /// Builds the outgoing saferegistro and fills the eleven totals s00 to s10 by summing the
        /// matching v00 to v10 columns of its detail lines. For example, two lines with v03 values
        /// 2 and 5 give s03_lndetalle 7. With no detail lines every total is 0, since Sum over an
        /// empty sequence yields zero. The copy is flagged sincronizado for the later Actualizar.
        /// </summary>
        internal static lc_pro_saferegistro CargarSafeRegistro(lc_pro_saferegistro entidad)
        {
            List<lc_pro_saferegistro_lndetalle> lc_pro_saferegistro_lndetalle = o_pro_saferegistro_lndetalle_Data.Listar().Where(x => x.cod_empresa == entidad.cod_empresa && x.cod_unidad == entidad.cod_unidad && x.cod_saferegistro == entidad.cod_saferegistro).ToList();
            lc_pro_saferegistro modelo = new lc_pro_saferegistro();
            {
                modelo.cod_empresa = entidad.cod_empresa;
                modelo.cod_unidad = entidad.cod_unidad;
                // The code must be non-null for Trim, and the date must have at least 19
                // characters for the Substring on the next line.
                modelo.cod_saferegistro = entidad.cod_saferegistro.Trim();
                modelo.fec_saferegistro = entidad.fec_saferegistro.Substring(0, 19);
                modelo.cod_safeplantilla = entidad.cod_safeplantilla;
                modelo.des_safeplantilla = entidad.des_safeplantilla;
                modelo.cod_tipoubicacion = entidad.cod_tipoubicacion;
                modelo.cod_sisgestion = entidad.cod_sisgestion;
                modelo.cod_turno = entidad.cod_turno;
                modelo.cod_labor = entidad.cod_labor;
                modelo.cod_lugar = entidad.cod_lugar;
                modelo.cod_equipo = entidad.cod_equipo;
                modelo.cod_evaluador = entidad.cod_evaluador;
                modelo.s00_lndetalle = lc_pro_saferegistro_lndetalle.Sum(val => val.v00_lndetalle);
                modelo.s01_lndetalle = lc_pro_saferegistro_lndetalle.Sum(val => val.v01_lndetalle);
                modelo.s02_lndetalle = lc_pro_saferegistro_lndetalle.Sum(val => val.v02_lndetalle);
                modelo.s03_lndetalle = lc_pro_saferegistro_lndetalle.Sum(val => val.v03_lndetalle);
                modelo.s04_lndetalle = lc_pro_saferegistro_lndetalle.Sum(val => val.v04_lndetalle);
                modelo.s05_lndetalle = lc_pro_saferegistro_lndetalle.Sum(val => val.v05_lndetalle);
                modelo.s06_lndetalle = lc_pro_saferegistro_lndetalle.Sum(val => val.v06_lndetalle);
                modelo.s07_lndetalle = lc_pro_saferegistro_lndetalle.Sum(val => val.v07_lndetalle);
                modelo.s08_lndetalle = lc_pro_saferegistro_lndetalle.Sum(val => val.v08_lndetalle);
                modelo.s09_lndetalle = lc_pro_saferegistro_lndetalle.Sum(val => val.v09_lndetalle);
                modelo.s10_lndetalle = lc_pro_saferegistro_lndetalle.Sum(val => val.v10_lndetalle);
                modelo.com_saferegistro = entidad.com_saferegistro;
                modelo.fil_saferegistro = entidad.fil_saferegistro;
                modelo.usuario = VarGlobal.cod_usuario;
                modelo.ip = VarGlobal.ip;
                modelo.estado = "A";
                modelo.comando = "INS";
                modelo.nom_evaluador = entidad.nom_evaluador;
                modelo.nom_equipo = entidad.nom_equipo;
                modelo.nom_labor = entidad.nom_labor;
                modelo.nom_lugar = entidad.nom_lugar;
                modelo.nom_sisgestion = entidad.nom_sisgestion;
                modelo.nom_turno = entidad.nom_turno;
                modelo.nom_tipoubicacion = entidad.nom_tipoubicacion;
                modelo.nom_ubicacion = entidad.nom_ubicacion;
                modelo.nom_safeplantilla = entidad.nom_safeplantilla;
                modelo.sincronizado = true;
                return modelo;
            }
        }
        /// <summary>
        /// Copy sent for incidentes. Unlike most Carga methods, it carries no name fields and does
        /// not set sincronizado, so callers flag the stored row themselves. cod_incidente is copied
        /// without trimming, so callers check the length of the raw stored value.
        /// </summary>
        public static lc_pro_incidente CargarIncidente(lc_pro_incidente entidad)
        {
            lc_pro_incidente modelo = new lc_pro_incidente();
            {
                modelo.cod_empresa = entidad.cod_empresa;
                modelo.cod_unidad = entidad.cod_unidad;
                modelo.cod_incidente = entidad.cod_incidente;
                // The stored date must have at least 19 characters, or Substring throws.
                modelo.fec_incidente = entidad.fec_incidente.Substring(0, 19);
                modelo.cod_sisgestion = entidad.cod_sisgestion;
                modelo.cod_severidadreal = entidad.cod_severidadreal;
                modelo.cod_severidadpot = entidad.cod_severidadpot;
                modelo.cod_incidenteclase = entidad.cod_incidenteclase;
                modelo.cod_incidentetipo = entidad.cod_incidentetipo;
                modelo.des_incidente = entidad.des_incidente;
                modelo.cod_tipoubicacion = entidad.cod_tipoubicacion;
                modelo.cod_labor = entidad.cod_labor;
                modelo.cod_lugar = entidad.cod_lugar;
                modelo.cod_equipo = entidad.cod_equipo;
                modelo.cod_personal = entidad.cod_personal;
                modelo.cod_periodo = entidad.cod_periodo;
                modelo.cod_estado = entidad.cod_estado;
                modelo.por_avance = entidad.por_avance;
                modelo.usuario = VarGlobal.cod_usuario;
                modelo.ip = VarGlobal.ip;
                modelo.estado = "A";
                modelo.comando = "INS";
                return modelo;
            }
        }
        /// <summary>
        /// Inspection copy. It appends " 00:00:00" to the stored date instead of cutting it, so a
        /// 10-character date becomes a 19-character date-time string. cod_estado is forced to "01"
        /// and comando is "ACT", whatever the stored values are.
        /// </summary>
        public static lc_pro_inspeccion CargarInspeccion(lc_pro_inspeccion entidad)
        {
            lc_pro_inspeccion modelo = new lc_pro_inspeccion();
            {
                modelo.cod_empresa = entidad.cod_empresa;
                modelo.cod_unidad = entidad.cod_unidad;
                modelo.cod_inspeccion = entidad.cod_inspeccion;
                modelo.fec_inspeccion = entidad.fec_inspeccion + " 00:00:00";
                modelo.cod_inspecciontipo = entidad.cod_inspecciontipo;
                modelo.cod_inspeccionpre = entidad.cod_inspeccionpre;
                modelo.tit_inspeccion = entidad.tit_inspeccion;
                modelo.obj_inspeccion = entidad.obj_inspeccion;
                modelo.cod_personal = entidad.cod_personal;
                modelo.cod_estado = "01";
                modelo.cod_inspeccionprog = entidad.cod_inspeccionprog;
                modelo.cod_sisgestion = entidad.cod_sisgestion;
                modelo.usuario = VarGlobal.cod_usuario;
                modelo.ip = VarGlobal.ip;
                modelo.estado = "A";
                modelo.comando = "ACT";
                return modelo;
            }
        }
        /// <summary>
        /// Hallazgo group copy. Like CargarInspeccion, it appends " 00:00:00" to the date, forces
        /// cod_estado to "01" and uses comando "ACT". onLineProHallazgoGrupo attaches the group's
        /// participants afterwards.
        /// </summary>
        public static lc_pro_hallazgogrupo CargarHallazgoGrupo(lc_pro_hallazgogrupo entidad)
        {
            lc_pro_hallazgogrupo modelo = new lc_pro_hallazgogrupo();
            {
                modelo.cod_empresa = entidad.cod_empresa;
                modelo.cod_unidad = entidad.cod_unidad;
                modelo.cod_hgrupo = entidad.cod_hgrupo;
                modelo.fec_hgrupo = entidad.fec_hgrupo + " 00:00:00";
                modelo.cod_tbltipohgrupo = entidad.cod_tbltipohgrupo;
                modelo.tit_hgrupo = entidad.tit_hgrupo;
                modelo.pro_hgrupo = entidad.pro_hgrupo;
                modelo.cod_periodo = entidad.cod_periodo;
                modelo.cod_personal = entidad.cod_personal;
                modelo.cod_estado = "01";
                modelo.cod_sisgestion = entidad.cod_sisgestion;
                modelo.cod_tipoubicacion = entidad.cod_tipoubicacion;
                modelo.cod_labor = entidad.cod_labor;
                modelo.cod_lugar = entidad.cod_lugar;
                modelo.cod_equipo = entidad.cod_equipo;
                modelo.nom_tbltipohgrupo = entidad.nom_tbltipohgrupo;
                modelo.nom_sisgestion = entidad.nom_sisgestion;
                modelo.nom_tipoubicacion = entidad.nom_tipoubicacion;
                modelo.nom_labor = entidad.nom_labor;
                modelo.nom_lugar = entidad.nom_lugar;
                modelo.nom_equipo = entidad.nom_equipo;
                modelo.nom_personal = entidad.nom_personal;
                modelo.usuario = VarGlobal.cod_usuario;
                modelo.ip = VarGlobal.ip;
                modelo.estado = "A";
                modelo.comando = "ACT";
                return modelo;
            }
        }
        /// <summary>
        /// Hallazgo copy. It stamps both usuario and usu_crea with the current user and keeps
        /// cod_modulo and gen_pare, which the mail request after a successful upload reads back
        /// from the response. sincronizado is set, so the stored row reads as sent once Actualizar
        /// writes it under the returned code. The date must have at least 19 characters.
        /// </summary>
        public static lc_pro_hallazgo CargarHallazgo(lc_pro_hallazgo entidad)
        {
            lc_pro_hallazgo modelo = new lc_pro_hallazgo();
            {
                modelo.cod_empresa = entidad.cod_empresa;
                modelo.cod_unidad = entidad.cod_unidad;
                modelo.cod_hallazgo = entidad.cod_hallazgo;
                modelo.fec_hallazgo = entidad.fec_hallazgo.Substring(0, 19);
                modelo.cod_hallazgoclase = entidad.cod_hallazgoclase;
                modelo.cod_tblnivelriesgo = entidad.cod_tblnivelriesgo;
                modelo.cod_riesgo = entidad.cod_riesgo;
                modelo.nom_riesgo = entidad.nom_riesgo;
                modelo.cod_pertenencia = entidad.cod_pertenencia;
                modelo.cod_periodo = entidad.cod_periodo;
                modelo.cod_estado = entidad.cod_estado;
                modelo.cod_ocurrencia = entidad.cod_ocurrencia;
                modelo.cod_tblocurrenciatipo = entidad.cod_tblocurrenciatipo;
                modelo.des_hallazgo = entidad.des_hallazgo;
                modelo.cod_sisgestion = entidad.cod_sisgestion;
                modelo.cod_tipoubicacion = entidad.cod_tipoubicacion;
                modelo.cod_labor = entidad.cod_labor;
                modelo.cod_lugar = entidad.cod_lugar;
                modelo.cod_equipo = entidad.cod_equipo;
                modelo.cod_personal = entidad.cod_personal;
                modelo.cod_modulo = entidad.cod_modulo;
                modelo.cod_referencia = entidad.cod_referencia;
                modelo.por_avance = entidad.por_avance;
                modelo.gen_pare = entidad.gen_pare;
                modelo.usuario = VarGlobal.cod_usuario;
                modelo.usu_crea = VarGlobal.cod_usuario;
                modelo.ip = VarGlobal.ip;
                modelo.estado = "A";
                modelo.comando = "INS";
                modelo.nom_hallazgoclase = entidad.nom_hallazgoclase;
                modelo.nom_tblnivelriesgo = entidad.nom_tblnivelriesgo;
                modelo.nom_pertenencia = entidad.nom_pertenencia;
                modelo.nom_estado = entidad.nom_estado;
                modelo.nom_ocurrencia = entidad.nom_ocurrencia;
                modelo.nom_tblocurrenciatipo = entidad.nom_tblocurrenciatipo;
                modelo.nom_sisgestion = entidad.nom_sisgestion;
                modelo.nom_tipoubicacion = entidad.nom_tipoubicacion;
                modelo.nom_labor = entidad.nom_labor;
                modelo.nom_lugar = entidad.nom_lugar;
                modelo.nom_equipo = entidad.nom_equipo;
                modelo.nom_ubicacion = entidad.nom_ubicacion;
                modelo.nom_personal = entidad.nom_personal;
                modelo.nom_modulo = entidad.nom_modulo;
                modelo.des_origen = entidad.des_origen;
                modelo.sincronizado = true;
                modelo.ver_clase = entidad.ver_clase;
                modelo.cod_labortipo = entidad.cod_labortipo;
                modelo.cod_lugartipo = entidad.cod_lugartipo;
                modelo.cod_equipotipo = entidad.cod_equipotipo;
                return modelo;
            }
        }
        
        /// <summary>
        /// Task copy whose cod_referencia is replaced by s_cod_generado. That is the parent's
        /// returned code in the "tareas nuevas" paths, and the task's own current reference in
        /// onLineTareasModificadas. cod_tareatipo and cod_estado are forced to "01" and comando is
        /// "ACT". Callers that must keep the stored state copy cod_estado back afterwards. The
        /// child lists are not set here.
        /// </summary>
        public static lc_pro_tarea CargarTarea(lc_pro_tarea entidad, string s_cod_generado)
        {
            lc_pro_tarea modelo = new lc_pro_tarea();
            {
                modelo.cod_empresa = entidad.cod_empresa;
                modelo.cod_unidad = entidad.cod_unidad;
                modelo.cod_tarea = entidad.cod_tarea;
                modelo.ini_tarea = entidad.ini_tarea;
                modelo.fin_tarea = entidad.fin_tarea;
                modelo.cod_periodo = entidad.cod_periodo;
                modelo.sol_personal = entidad.sol_personal;
                modelo.eje_personal = entidad.eje_personal;
                modelo.des_tarea = entidad.des_tarea;
                modelo.cod_modulo = entidad.cod_modulo;
                modelo.cod_modulo_2do = entidad.cod_modulo_2do;
                modelo.cod_referencia = s_cod_generado;
                modelo.num_referencia = entidad.num_referencia;
                modelo.cod_tipoubicacion = entidad.cod_tipoubicacion;
                modelo.cod_labor = entidad.cod_labor;
                modelo.cod_lugar = entidad.cod_lugar;
                modelo.cod_equipo = entidad.cod_equipo;
                modelo.cod_riesgo = entidad.cod_riesgo;
                modelo.cod_tblnivelriesgo = entidad.cod_tblnivelriesgo;
                modelo.cod_lncontrol = entidad.cod_lncontrol;
                modelo.por_avance = entidad.por_avance;
                modelo.des_avance = entidad.des_avance;
                modelo.cod_tareatipo = "01";
                modelo.cod_tareaflujo = entidad.cod_tareaflujo;
                modelo.cod_estado = "01";
                modelo.usuario = VarGlobal.cod_usuario;
                modelo.usu_crea = VarGlobal.cod_usuario;
                modelo.ip = VarGlobal.ip;
                modelo.estado = "A";
                modelo.comando = "ACT";
                modelo.sincronizado = true;
                modelo.dia_tarea = entidad.dia_tarea;
                modelo.nom_periodo = entidad.nom_periodo;
                modelo.nom_sol_personal = entidad.nom_sol_personal;
                modelo.nom_eje_personal = entidad.nom_eje_personal;
                modelo.nom_tareatipo = entidad.nom_tareatipo;
                modelo.nom_tareaflujo = entidad.nom_tareaflujo;
                modelo.nom_modulo = entidad.nom_modulo;
                modelo.nom_tipoubicacion = entidad.nom_tipoubicacion;
                modelo.nom_ubicacion = entidad.nom_ubicacion;
                modelo.nom_labor = entidad.nom_labor;
                modelo.nom_lugar = entidad.nom_lugar;
                modelo.nom_equipo = entidad.nom_equipo;
                modelo.nom_estado = entidad.nom_estado;
                modelo.des_origen = entidad.des_origen;
                modelo.cod_opcion = entidad.cod_opcion;
                modelo.nom_opcion = entidad.nom_opcion;
                modelo.can_opcion = entidad.can_opcion;
                modelo.ver_opcion = entidad.ver_opcion;
                modelo.mis_opcion = entidad.mis_opcion;
                modelo.com_avance = entidad.com_avance;
                modelo.eta_estado = entidad.eta_estado;
                return modelo;
            }
        }
        
        /// <summary>
        /// Temperatura copy. num_temperatura acts as the local key that onLineProTemperatura later
        /// swaps for the number the service returns. The date must have at least 19 characters.
        /// </summary>
        internal static lc_pro_temperatura CargarTemperatura(lc_pro_temperatura entidad)
        {
            lc_pro_temperatura modelo = new lc_pro_temperatura();
            {
                modelo.cod_empresa = entidad.cod_empresa;
                modelo.cod_unidad = entidad.cod_unidad;
                modelo.num_temperatura = entidad.num_temperatura;
                modelo.fec_temperatura = entidad.fec_temperatura.Substring(0, 19);
                modelo.cod_personal = entidad.cod_personal;
                modelo.nom_personal = entidad.nom_personal;
                modelo.val_temperatura = entidad.val_temperatura;
                modelo.usuario = VarGlobal.cod_usuario;
                modelo.ip = VarGlobal.ip;
                modelo.estado = "A";
                modelo.comando = "INS";
                modelo.sincronizado = true;
                return modelo;
            }
        }
        /// <summary>
        /// Orden copy. s_error is reset to "" and the date passes through unchanged. The child
        /// lists come from RecuperandoDetalle_Orden.
        /// </summary>
        public static lc_pro_orden CargarOrden(lc_pro_orden entidad)
        {
            lc_pro_orden modelo = new lc_pro_orden();
            {
                modelo.cod_empresa = entidad.cod_empresa;
                modelo.cod_unidad = entidad.cod_unidad;
                modelo.cod_orden = entidad.cod_orden;
                modelo.fec_orden = entidad.fec_orden;
                modelo.cod_personal = entidad.cod_personal;
                modelo.cod_turno = entidad.cod_turno;
                modelo.cod_tipoubicacion = entidad.cod_tipoubicacion;
                modelo.cod_labor = entidad.cod_labor;
                modelo.cod_lugar = entidad.cod_lugar;
                modelo.cod_equipo = entidad.cod_equipo;
                modelo.cod_actividad = entidad.cod_actividad;
                modelo.cod_periodo = entidad.cod_periodo;
                modelo.cod_estado = entidad.cod_estado;
                modelo.adj_orden = entidad.adj_orden;
                modelo.cod_modulo = entidad.cod_modulo;
                modelo.cod_referencia = entidad.cod_referencia;
                modelo.usuario = VarGlobal.cod_usuario;
                modelo.ip = VarGlobal.ip;
                modelo.estado = "A";
                modelo.comando = "INS";
                modelo.s_error = "";
                modelo.nom_personal = entidad.nom_personal;
                modelo.nom_equipo = entidad.nom_equipo;
                modelo.nom_labor = entidad.nom_labor;
                modelo.nom_lugar = entidad.nom_lugar;
                modelo.nom_tipoubicacion = entidad.nom_tipoubicacion;
                modelo.nom_ubicacion = entidad.nom_ubicacion;
                modelo.nom_turno = entidad.nom_turno;
                modelo.nom_modulo = entidad.nom_modulo;
                modelo.nom_actividad = entidad.nom_actividad;
                modelo.nom_estado = entidad.nom_estado;
                modelo.sincronizado = true;
                return modelo;
            }
        }

        
        /// <summary>
        /// Attaches the actividad, personal and ubicacion rows to the given orden and returns the
        /// same instance, not a copy. Rows are matched on empresa and s_codigo only, so the caller
        /// must pass the original local code rather than a blanked one.
        /// </summary>
        public static lc_pro_orden RecuperandoDetalle_Orden(lc_pro_orden o_entidad, string s_codigo)
        {
            o_entidad.lst_lc_pro_orden_actividad = FiltroOrdenActividad(o_entidad.cod_empresa, s_codigo);
            o_entidad.lst_lc_pro_orden_personal = FiltroOrdenPersonal(o_entidad.cod_empresa, s_codigo);
            o_entidad.lst_lc_pro_orden_ubicacion = FiltroOrdenUbicacion(o_entidad.cod_empresa, s_codigo);

            return o_entidad;
        }
        public static List<lc_pro_orden_actividad> FiltroOrdenActividad(string s_empresa, string s_codigo)
        {
            return o_pro_orden_actividad_Data.Listar().Where(x => x.cod_empresa == s_empresa && x.cod_orden == s_codigo).ToList();
        }
        public static List<lc_pro_orden_personal> FiltroOrdenPersonal(string s_empresa, string s_codigo)
        {
            return o_pro_orden_personal_Data.Listar().Where(x => x.cod_empresa == s_empresa && x.cod_orden == s_codigo).ToList();
        }
        public static List<lc_pro_orden_ubicacion> FiltroOrdenUbicacion(string s_empresa, string s_codigo)
        {
            return o_pro_orden_ubicacion_Data.Listar().Where(x => x.cod_empresa == s_empresa && x.cod_orden == s_codigo).ToList();
        }

        /// <summary>
        /// Recoleccion copy. cod_labor, cod_lugar, cod_equipo and com_recoleccion are turned from
        /// null into "", so the outgoing object never carries null for those four fields. Every
        /// other field passes through as stored.
        /// </summary>
        public static lc_pro_recoleccion CargarRecoleccion(lc_pro_recoleccion entidad)
        {
            lc_pro_recoleccion modelo = new lc_pro_recoleccion();
            {
                modelo.cod_empresa = entidad.cod_empresa;
                modelo.cod_unidad = entidad.cod_unidad;
                modelo.cod_recoleccion = entidad.cod_recoleccion;
                modelo.fec_recoleccion = entidad.fec_recoleccion;
                modelo.tip_recoleccion = entidad.tip_recoleccion;
                modelo.cod_personal = entidad.cod_personal;
                modelo.cod_cliente = entidad.cod_cliente;
                modelo.nom_cliente = entidad.nom_cliente;
                modelo.pun_recoleccion = entidad.pun_recoleccion;
                modelo.nom_entrega = entidad.nom_entrega;
                modelo.pla_vehiculo = entidad.pla_vehiculo;
                modelo.obs_recoleccion = entidad.obs_recoleccion;
                modelo.cod_tipoubicacion = entidad.cod_tipoubicacion;
                modelo.cod_labor = entidad.cod_labor == null ? "" : entidad.cod_labor;
                modelo.cod_lugar = entidad.cod_lugar == null ? "" : entidad.cod_lugar;
                modelo.cod_equipo = entidad.cod_equipo == null ? "" : entidad.cod_equipo;
                modelo.cod_periodo = entidad.cod_periodo;
                modelo.cod_modulo = entidad.cod_modulo;
                modelo.cod_referencia = entidad.cod_referencia;
                modelo.com_recoleccion = entidad.com_recoleccion == null ? "" : entidad.com_recoleccion;
                modelo.usuario = VarGlobal.cod_usuario;
                modelo.ip = VarGlobal.ip;
                modelo.estado = "A";
                modelo.comando = "INS";
                modelo.s_error = "";
                modelo.nom_personal = entidad.nom_personal;
                modelo.nom_equipo = entidad.nom_equipo;
                modelo.nom_labor = entidad.nom_labor;
                modelo.nom_lugar = entidad.nom_lugar;
                modelo.nom_tipoubicacion = entidad.nom_tipoubicacion;
                modelo.nom_ubicacion = entidad.nom_ubicacion;
                modelo.sincronizado = true;
                return modelo;
            }
        }
        /// <summary>
        /// Attaches the residuo rows matched on empresa and the local code, and returns the same
        /// instance it was given.
        /// </summary>
        public static lc_pro_recoleccion RecuperandoDetalle_Recoleccion(lc_pro_recoleccion o_entidad, string s_codigo)
        {
            o_entidad.lst_lc_pro_recoleccion_residuo = FiltroRecoleccionResiduo(o_entidad.cod_empresa, s_codigo);

            return o_entidad;
        }
        public static List<lc_pro_recoleccion_residuo> FiltroRecoleccionResiduo(string s_empresa, string s_codigo)
        {
            return o_pro_recoleccion_residuo_Data.Listar().Where(x => x.cod_empresa == s_empresa && x.cod_recoleccion == s_codigo).ToList();
        }
        
        /// <summary>
        /// IPERC copy. string.IsNullOrEmpty maps null and empty alike to "" for the activity,
        /// people, location text and selection fields; for example, a null cod_supervisor is sent
        /// as "". Fields such as cod_labor and cod_lugar are copied as stored, null included.
        /// </summary>
        public static lc_pro_iperccon CargarIpercCon(lc_pro_iperccon entidad)
        {
            lc_pro_iperccon modelo = new lc_pro_iperccon();
            {
                modelo.cod_empresa = entidad.cod_empresa;
                modelo.cod_unidad = entidad.cod_unidad;
                modelo.cod_iperccon = entidad.cod_iperccon;
                modelo.fec_iperccon = entidad.fec_iperccon;
                modelo.cod_turno = entidad.cod_turno;
                modelo.cod_tipoubicacion = entidad.cod_tipoubicacion;
                modelo.cod_labor = entidad.cod_labor;
                modelo.cod_lugar = entidad.cod_lugar;
                modelo.cod_equipo = entidad.cod_equipo;
                modelo.cod_actividad = string.IsNullOrEmpty(entidad.cod_actividad) ? "" : entidad.cod_actividad;
                modelo.des_actividad = entidad.des_actividad;
                modelo.cod_periodo = entidad.cod_periodo;
                modelo.cod_estado = entidad.cod_estado;
                modelo.cod_personal = string.IsNullOrEmpty(entidad.cod_personal) ? "" : entidad.cod_personal;
                modelo.cod_supervisor = string.IsNullOrEmpty(entidad.cod_supervisor) ? "" : entidad.cod_supervisor;
                modelo.usuario = VarGlobal.cod_usuario;
                modelo.ip = VarGlobal.ip;
                modelo.estado = "A";
                modelo.comando = "INS";
                modelo.s_error = "";
                modelo.nom_estado = entidad.nom_estado;
                modelo.nom_turno = entidad.nom_turno;
                modelo.nom_personal = entidad.nom_personal;
                modelo.nom_supervisor = entidad.nom_supervisor;
                modelo.nom_equipo = entidad.nom_equipo;
                modelo.nom_labor = entidad.nom_labor;
                modelo.nom_lugar = entidad.nom_lugar;
                modelo.nom_tipoubicacion = entidad.nom_tipoubicacion;
                modelo.nom_ubicacion = entidad.nom_ubicacion;
                modelo.des_ubicacion = string.IsNullOrEmpty(entidad.des_ubicacion) ? "" : entidad.des_ubicacion;
                modelo.equ_iperccon = string.IsNullOrEmpty(entidad.equ_iperccon) ? "" : entidad.equ_iperccon;
                modelo.mat_iperccon = string.IsNullOrEmpty(entidad.mat_iperccon) ? "" : entidad.mat_iperccon;
                modelo.her_iperccon = string.IsNullOrEmpty(entidad.her_iperccon) ? "" : entidad.her_iperccon;
                modelo.des_orden = string.IsNullOrEmpty(entidad.des_orden) ? "" : entidad.des_orden;
                modelo.des_tarea = string.IsNullOrEmpty(entidad.des_tarea) ? "" : entidad.des_tarea;
                modelo.cla_tarea = string.IsNullOrEmpty(entidad.cla_tarea) ? "" : entidad.cla_tarea;
                modelo.des_pets = string.IsNullOrEmpty(entidad.des_pets) ? "" : entidad.des_pets;
                modelo.des_elaborar = string.IsNullOrEmpty(entidad.des_elaborar) ? "" : entidad.des_elaborar;
                modelo.sel_requiere = string.IsNullOrEmpty(entidad.sel_requiere) ? "" : entidad.sel_requiere;
                modelo.sel_revision = string.IsNullOrEmpty(entidad.sel_revision) ? "" : entidad.sel_revision;
                modelo.sincronizado = true;
                return modelo;
            }
        }
        /// <summary>
        /// Attaches four child lists (evalua, safestart, personal and listaiper) to the same
        /// instance and returns it. Each list is matched on empresa and the local IPERC code.
        /// </summary>
        public static lc_pro_iperccon RecuperandoDetalle_IpercCon(lc_pro_iperccon o_entidad, string s_codigo)
        {
            o_entidad.lst_lc_pro_iperccon_evalua = FiltroIpercConEvalua(o_entidad.cod_empresa, s_codigo);
            o_entidad.lst_lc_pro_iperccon_safestart = FiltroIpercConSafeStart(o_entidad.cod_empresa, s_codigo);
            o_entidad.lst_lc_pro_iperccon_personal = FiltroIpercConPersonal(o_entidad.cod_empresa, s_codigo);
            o_entidad.lst_lc_pro_iperccon_listaiper = FiltroIpercConListaIper(o_entidad.cod_empresa, s_codigo);

            return o_entidad;
        }
        public static List<lc_pro_iperccon_evalua> FiltroIpercConEvalua(string s_empresa, string s_codigo)
        {
            return o_pro_iperccon_evalua_Data.Listar().Where(x => x.cod_empresa == s_empresa && x.cod_iperccon == s_codigo).ToList();
        }
        public static List<lc_pro_iperccon_safestart> FiltroIpercConSafeStart(string s_empresa, string s_codigo)
        {
            return o_pro_iperccon_safestart_Data.Listar().Where(x => x.cod_empresa == s_empresa && x.cod_iperccon == s_codigo).ToList();
        }
        public static List<lc_pro_iperccon_personal> FiltroIpercConPersonal(string s_empresa, string s_codigo)
        {
            return o_pro_iperccon_personal_Data.Listar().Where(x => x.cod_empresa == s_empresa && x.cod_iperccon == s_codigo).ToList();
        }
        public static List<lc_pro_iperccon_listaiper> FiltroIpercConListaIper(string s_empresa, string s_codigo)
        {
            return o_pro_iperccon_listaiper_Data.Listar().Where(x => x.cod_empresa == s_empresa && x.cod_iperccon == s_codigo).ToList();
        }
        /// <summary>
        /// Repeats SubirProVeoregistro step for step. Unsynced veoregistros are sent by PUT with
        /// their control lines, participants and coordinates, and the ones the service accepts are
        /// deleted locally.
        /// </summary>
        public static void ConsultarVersion()
        {
            List<lc_pro_veoregistro> lista = o_pro_veoregistro_Data.Listar().Where(x => x.sincronizado == false).ToList();
            for (int i = 0; i < lista.Count; i++)
            {
                string s_codigo = lista[i].cod_veoregistro;
                lc_pro_veoregistro entidad = CargarVeoRegistro(lista[i]);
                entidad.lst_lc_pro_veoregistro_lncontrol = FiltroVeoRegLC(entidad.cod_empresa, entidad.cod_unidad, s_codigo);
                entidad.lst_lc_pro_participante = FiltroParticipante(entidad.cod_empresa, entidad.cod_unidad, s_codigo);
                entidad.lst_lc_pro_coordenada = FiltroCoordenada(entidad.cod_empresa, entidad.cod_unidad, s_codigo);
                if (s_codigo.Length != 12)
                {
                    entidad.cod_veoregistro = "";
                }
                HttpResponseMessage response = VarGlobal.LoadWebApiPut("pro_veoregistro", entidad);
                if (response.IsSuccessStatusCode)
                {
                    lista[i].sincronizado = true;
                }
            }
            EliminarVeoRegistro(lista.Where(x => x.sincronizado == true).ToList());
        }
        #endregion "Guardar"
        #endregion "Consulta"

        #region "Proceso Boton"
        /// <summary>
        /// Sends veoregistros that are unsynced or whose trimmed code is shorter than 12
        /// characters, skipping any marked procesando. Each one is first stored with procesando
        /// set. On a success status with b_error false and a 12-character returned code, the row is
        /// rewritten under the returned code, and its tasks, evidence and mail follow. Any other
        /// outcome restores the original code and clears both flags through RecuperarRegVEO, so the
        /// row is tried again on the next run.
        /// </summary>
        public static void onLineProVeoRegistro()
        {
            string vs_correo = "M";
            List<lc_pro_veoregistro> lista = o_pro_veoregistro_Data.Listar().Where(x => x.cod_veoregistro.Trim().Length < 12 || x.sincronizado == false).ToList();
            for (int i = 0; i < lista.Count; i++)
            {
                if (!lista[i].procesando)
                {
                    string vs_codigo = lista[i].cod_veoregistro.Trim();
                    lc_pro_veoregistro entidad = CargarVeoRegistro(lista[i]);
                    // procesando is saved before the post. A second pass that starts before this
                    // one finishes reads the flag in the check above and leaves the row alone.
                    entidad.procesando = true;
                    
                    o_pro_veoregistro_Data.ModificarEstado(entidad);
                    entidad = RecuperandoDetalle_VeoRegistro(entidad, vs_codigo);
                    // Evidence is collected under the original code before that code may be
                    // blanked. It is relinked only after the returned code is known.
                    List<lc_pro_evidencia> lista_evd = FiltroEvidencia(lista[i].cod_empresa, lista[i].cod_unidad, vs_codigo);
                    if (vs_codigo.Length != 12)
                    {
                        entidad.cod_veoregistro = "";
                        vs_correo = "N";
                    }
                    
                    HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_veoregistro", entidad);
                    var responseString = response.Content.ReadAsStringAsync().Result;
                        // The deserialized body must be non-null for the check below. b_error lets
                        // the service reject a record while still answering with a success status.
                        lc_pro_veoregistro body = JsonConvert.DeserializeObject<lc_pro_veoregistro>(responseString);

                    if ((response.IsSuccessStatusCode == true) && (!body.b_error))
                    {
                        // A successful answer without a 12-character code is handled like a
                        // failure and rolled back.
                        if (body.cod_veoregistro.Trim().Length == 12)
                        {
                            entidad.sincronizado = true;

                            // Actualizar receives the entity, now flagged as sent, together with
                            // both the original and the returned code.
                            o_pro_veoregistro_Data.Actualizar(entidad, vs_codigo, body.cod_veoregistro);
                            // Tasks created under this record are found by the original code and
                            // re-pointed to the returned one, with module "VE".
                            onLineTareasNuevas(body.cod_veoregistro, vs_codigo, "VE");
                            if (lista_evd.Count > 0)
                            {
                                onLineEvidencias(lista_evd, body.cod_veoregistro, vs_codigo, "VE");
                            }
                            // The mail is requested only after the row, its tasks and its evidence
                            // have been moved to the returned code.
                            EnviarCorreo(body.cod_empresa, body.cod_unidad, "VE", body.cod_veoregistro, "N", vs_correo);
                        }
                        else
                        {
                            RecuperarRegVEO(entidad, vs_codigo);
                        }
                    }
                    else
                    {
                        RecuperarRegVEO(entidad, vs_codigo);
                    }
                }
            }
        }
        /// <summary>
        /// Rollback after a failed send. The local code is put back, because entidad may hold ""
        /// after blanking. procesando and sincronizado are both cleared and saved, so the row
        /// matches the selection filter again on the next run.
        /// </summary>
        private static void RecuperarRegVEO(lc_pro_veoregistro o_entidad, string s_codigo)
        {
            o_entidad.cod_veoregistro = s_codigo;
            o_entidad.procesando = false;
            o_entidad.sincronizado = false;
            o_pro_veoregistro_Data.ModificarEstado(o_entidad);
        }
        /// <summary>
        /// Attaches control lines, participants and coordinates found under the original code, and
        /// returns the same instance.
        /// </summary>
        private static lc_pro_veoregistro RecuperandoDetalle_VeoRegistro(lc_pro_veoregistro o_entidad, string s_codigo)
        {
            o_entidad.lst_lc_pro_veoregistro_lncontrol = FiltroVeoRegLC(o_entidad.cod_empresa, o_entidad.cod_unidad, s_codigo);
            o_entidad.lst_lc_pro_participante = FiltroParticipante(o_entidad.cod_empresa, o_entidad.cod_unidad, s_codigo);
            o_entidad.lst_lc_pro_coordenada = FiltroCoordenada(o_entidad.cod_empresa, o_entidad.cod_unidad, s_codigo);

            return o_entidad;
        }
        /// <summary>
        /// Same flow as onLineProVeoRegistro for ROC records. Detalle and comportamiento rows are
        /// attached and the mail module is "OC". No tasks or evidence are relinked after a success.
        /// </summary>
        public static void onLineProROC()
        {
            string vs_correo = "M";
            List<lc_pro_roc> lista = o_pro_roc_Data.Listar().Where(x => x.cod_roc.Trim().Length < 12 || x.sincronizado == false).ToList();
            for (int i = 0; i < lista.Count; i++)
            {
                if (!lista[i].procesando)
                {
                    string vs_codigo = lista[i].cod_roc.Trim();
                    lc_pro_roc entidad = CargarROC(lista[i]);
                    entidad.procesando = true;

                    o_pro_roc_Data.ModificarEstado(entidad);
                    entidad = RecuperandoDetalle_ROC(entidad, vs_codigo);
                    FiltroEvidencia(lista[i].cod_empresa, lista[i].cod_unidad, vs_codigo);
                    if (vs_codigo.Length != 12)
                    {
                        entidad.cod_roc = "";
                        vs_correo = "N";
                    }

                    HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_roc", entidad);
                    var responseString = response.Content.ReadAsStringAsync().Result;
                    lc_pro_roc body = JsonConvert.DeserializeObject<lc_pro_roc>(responseString);

                    if ((response.IsSuccessStatusCode == true) && (!body.b_error))
                    {
                        // As with veoregistros, a successful answer whose code is not 12
                        // characters long goes through the rollback path.
                        if (body.cod_roc.Trim().Length == 12)
                        {
                            entidad.sincronizado = true;

                            o_pro_roc_Data.Actualizar(entidad, vs_codigo, body.cod_roc);
                            EnviarCorreo(body.cod_empresa, body.cod_unidad, "OC", body.cod_roc, "N", vs_correo);
                        }
                        else
                        {
                            RecuperarROC(entidad, vs_codigo);
                        }
                    }
                    else
                    {
                        RecuperarROC(entidad, vs_codigo);
                    }
                }
            }
        }
        /// <summary>
        /// Rollback for ROC, mirroring RecuperarRegVEO: the original code is restored, both flags
        /// are cleared, and the row is saved with ModificarEstado.
        /// </summary>
        private static void RecuperarROC(lc_pro_roc o_entidad, string s_codigo)
        {
            o_entidad.cod_roc = s_codigo;
            o_entidad.procesando = false;
            o_entidad.sincronizado = false;
            o_pro_roc_Data.ModificarEstado(o_entidad);
        }
        /// <summary>
        /// Attaches detalle and comportamiento rows matched on empresa, unidad and the original
        /// code, and returns the same instance.
        /// </summary>
        private static lc_pro_roc RecuperandoDetalle_ROC(lc_pro_roc o_entidad, string s_codigo)
        {
            o_entidad.lst_lc_pro_roc_detalle = FiltroROC_Detalle(o_entidad.cod_empresa, o_entidad.cod_unidad, s_codigo);
            o_entidad.lst_lc_pro_roc_comportamiento = FiltroROC_Comportamiento(o_entidad.cod_empresa, o_entidad.cod_unidad, s_codigo);

            return o_entidad;
        }


        /// <summary>
        /// ROC copy that carries the totals tot_a1 to tot_a6 and the level counts unchanged from
        /// the stored row. The code is trimmed and the date is cut to 19 characters, so both must
        /// be present and the date at least that long.
        /// </summary>
        internal static lc_pro_roc CargarROC(lc_pro_roc entidad)
        {
            lc_pro_roc modelo = new lc_pro_roc();
            {
                modelo.cod_empresa = entidad.cod_empresa;
                modelo.cod_unidad = entidad.cod_unidad;
                modelo.cod_roc = entidad.cod_roc.Trim();
                modelo.fec_roc = entidad.fec_roc.Substring(0, 19);
                modelo.cod_evaluador = entidad.cod_evaluador;
                modelo.nom_evaluador = entidad.nom_evaluador;
                modelo.cod_supervisor = entidad.cod_supervisor;
                modelo.nom_supervisor = entidad.nom_supervisor;
                modelo.cod_compania = entidad.cod_compania;
                modelo.nom_compania = entidad.nom_compania;
                modelo.cod_area = entidad.cod_area;
                modelo.nom_area = entidad.nom_area;
                modelo.cod_lugar = entidad.cod_lugar;
                modelo.nom_lugar = entidad.nom_lugar;
                modelo.des_lugar = entidad.des_lugar;
                modelo.des_linea = entidad.des_linea;
                modelo.des_tarea = entidad.des_tarea;
                modelo.cod_turno = entidad.cod_turno;
                modelo.nom_turno = entidad.nom_turno;
                modelo.cod_tercero = entidad.cod_tercero;
                modelo.nom_tercero = entidad.nom_tercero;
                modelo.des_tercero = entidad.des_tercero;
                modelo.cod_cargo = entidad.cod_cargo;
                modelo.nom_cargo = entidad.nom_cargo;
                modelo.des_cargo = entidad.des_cargo;
                modelo.tot_a1 = entidad.tot_a1;
                modelo.tot_a2 = entidad.tot_a2;
                modelo.tot_a3 = entidad.tot_a3;
                modelo.tot_a4 = entidad.tot_a4;
                modelo.tot_a5 = entidad.tot_a5;
                modelo.tot_a6 = entidad.tot_a6;
                modelo.tot_compseguro = entidad.tot_compseguro;
                modelo.tot_bajo = entidad.tot_bajo;
                modelo.tot_medio = entidad.tot_medio;
                modelo.tot_alto = entidad.tot_alto;
                modelo.tot_noaplica = entidad.tot_noaplica;
                modelo.usuario = VarGlobal.cod_usuario;
                modelo.ip = VarGlobal.ip;
                modelo.estado = "A";
                modelo.comando = "INS";
                modelo.sincronizado = true;
                return modelo;
            }
        }
        /// <summary>
        /// Detalle rows of one ROC, matched on empresa, unidad and cod_roc.
        /// </summary>
        public static List<lc_pro_roc_detalle> FiltroROC_Detalle(string s_empresa, string s_unidad, string s_codigo)
        {
            return o_pro_roc_detalle_Data.Listar().Where(x => x.cod_empresa == s_empresa && x.cod_unidad == s_unidad && x.cod_roc == s_codigo).ToList();
        }
        public static List<lc_pro_roc_comportamiento> FiltroROC_Comportamiento(string s_empresa, string s_unidad, string s_codigo)
        {
            return o_pro_roc_comportamiento_Data.Listar().Where(x => x.cod_empresa == s_empresa && x.cod_unidad == s_unidad && x.cod_roc == s_codigo).ToList();
        }

        #region Capacitación
        /// <summary>
        /// Same flow as onLineProVeoRegistro for capacitaciones. Personal rows are attached,
        /// evidence is relinked under "CA" and the mail uses module "CA". There is no task step.
        /// </summary>
        public static void onLineProCapacitacion()
        {
            string vs_correo = "M";
            List<lc_pro_capacitacion> lista = o_pro_capacitacion_Data.Listar().Where(x => x.cod_capacitacion.Trim().Length < 12 || x.sincronizado == false).ToList();
            for (int i = 0; i < lista.Count; i++)
            {
                if (!lista[i].procesando)
                {
                    string vs_codigo = lista[i].cod_capacitacion.Trim();
                    lc_pro_capacitacion entidad = CargarCapacitacion(lista[i]);
                    entidad.procesando = true;

                    o_pro_capacitacion_Data.ModificarEstado(entidad);
                    entidad = RecuperandoDetalle_Capacitacion(entidad, vs_codigo);
                    List<lc_pro_evidencia> lista_evd = FiltroEvidencia(lista[i].cod_empresa, lista[i].cod_unidad, vs_codigo);
                    if (vs_codigo.Length != 12)
                    {
                        entidad.cod_capacitacion = "";
                        vs_correo = "N";
                    }

                    HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_capacitacion", entidad);
                    var responseString = response.Content.ReadAsStringAsync().Result;
                    lc_pro_capacitacion body = JsonConvert.DeserializeObject<lc_pro_capacitacion>(responseString);

                    if ((response.IsSuccessStatusCode == true) && (!body.b_error))
                    {
                        if (body.cod_capacitacion.Trim().Length == 12)
                        {
                            entidad.sincronizado = true;

                            o_pro_capacitacion_Data.Actualizar(entidad, vs_codigo, body.cod_capacitacion);

                            if (lista_evd.Count > 0)
                            {
                                onLineEvidencias(lista_evd, body.cod_capacitacion, vs_codigo, "CA");
                            }
                            EnviarCorreo(body.cod_empresa, body.cod_unidad, "CA", body.cod_capacitacion, "N", vs_correo);
                        }
                        else
                        {
                            RecuperarCapacitacion(entidad, vs_codigo);
                        }
                    }
                    else
                    {
                        RecuperarCapacitacion(entidad, vs_codigo);
                    }
                }
            }
        }
        /// <summary>
        /// Rollback for capacitación, with the same three-step restore and ModificarEstado as the
        /// other record kinds.
        /// </summary>
        private static void RecuperarCapacitacion(lc_pro_capacitacion o_entidad, string s_codigo)
        {
            o_entidad.cod_capacitacion = s_codigo;
            o_entidad.procesando = false;
            o_entidad.sincronizado = false;
            o_pro_capacitacion_Data.ModificarEstado(o_entidad);
        }
        /// <summary>
        /// Attaches the capacitación's personal rows and returns the same instance.
        /// </summary>
        private static lc_pro_capacitacion RecuperandoDetalle_Capacitacion(lc_pro_capacitacion o_entidad, string s_codigo)
        {
            o_entidad.lst_lc_pro_capacitacion_personal = FiltroCapacitacion_Personal(o_entidad.cod_empresa, o_entidad.cod_unidad, s_codigo);

            return o_entidad;
        }


        /// <summary>
        /// Capacitación copy. The code is trimmed, the date is cut to 19 characters, and
        /// sincronizado is preset for the Actualizar that follows a success.
        /// </summary>
        internal static lc_pro_capacitacion CargarCapacitacion(lc_pro_capacitacion entidad)
        {
            lc_pro_capacitacion modelo = new lc_pro_capacitacion();
            {
                modelo.cod_empresa = entidad.cod_empresa;
                modelo.cod_unidad = entidad.cod_unidad;
                modelo.cod_capacitacion = entidad.cod_capacitacion.Trim();
                modelo.fec_capacitacion = entidad.fec_capacitacion.Substring(0, 19);
                modelo.can_tiempo = entidad.can_tiempo;
                modelo.cod_tiempo = entidad.cod_tiempo;
                modelo.nom_tiempo = entidad.nom_tiempo;
                modelo.cod_capacitaciontipo = entidad.cod_capacitaciontipo;
                modelo.nom_capacitaciontipo = entidad.nom_capacitaciontipo;
                modelo.cod_curso = entidad.cod_curso;
                modelo.tit_curso = entidad.tit_curso;
                modelo.tip_instructor = entidad.tip_instructor;
                modelo.cod_instructor = entidad.cod_instructor;
                modelo.nom_instructor = entidad.nom_instructor;
                modelo.ext_instructor = entidad.ext_instructor;
                modelo.com_capacitacion = entidad.com_capacitacion;
                modelo.can_personal = entidad.can_personal;
                modelo.cod_lugar = entidad.cod_lugar;
                modelo.des_lugar = entidad.des_lugar;
                modelo.usuario = VarGlobal.cod_usuario;
                modelo.ip = VarGlobal.ip;
                modelo.estado = "A";
                modelo.comando = "INS";
                modelo.sincronizado = true;
                return modelo;
            }
        }
        public static List<lc_pro_capacitacion_personal> FiltroCapacitacion_Personal(string s_empresa, string s_unidad, string s_codigo)
        {
            return o_pro_capacitacion_personal_Data.Listar().Where(x => x.cod_empresa == s_empresa && x.cod_capacitacion == s_codigo).ToList();
        }
        #endregion
        /// <summary>
        /// Same flow for saferegistros, with mail module "SF". CargarSafeRegistro recomputes the
        /// totals from the detail lines on every attempt, so a retried row sends current sums.
        /// </summary>
        public static void onLineProSafeRegistro()
        {
            string vs_correo = "M";
            List<lc_pro_saferegistro> lista = o_pro_saferegistro_Data.Listar().Where(x => x.cod_saferegistro.Trim().Length < 12 || x.sincronizado == false).ToList();
            for (int i = 0; i < lista.Count; i++)
            {
                if (!lista[i].procesando)
                {
                    string vs_codigo = lista[i].cod_saferegistro.Trim();
                    lc_pro_saferegistro entidad = CargarSafeRegistro(lista[i]);
                    entidad.procesando = true;

                    o_pro_saferegistro_Data.ModificarEstado(entidad);
                    entidad = RecuperandoDetalle_SafeRegistro(entidad, vs_codigo);
                    if (vs_codigo.Length != 12)
                    {
                        entidad.cod_saferegistro = "";
                        vs_correo = "N";
                    }

                    HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_saferegistro", entidad);
                    var responseString = response.Content.ReadAsStringAsync().Result;
                    lc_pro_saferegistro body = JsonConvert.DeserializeObject<lc_pro_saferegistro>(responseString);

                    if ((response.IsSuccessStatusCode == true) && (!body.b_error))
                    {
                        if (body.cod_saferegistro.Trim().Length == 12)
                        {
                            entidad.sincronizado = true;

                            o_pro_saferegistro_Data.Actualizar(entidad, vs_codigo, body.cod_saferegistro);
                            EnviarCorreo(body.cod_empresa, body.cod_unidad, "SF", body.cod_saferegistro, "N", vs_correo);
                        }
                        else
                        {
                            RecuperarRegSAFE(entidad, vs_codigo);
                        }
                    }
                    else
                    {
                        RecuperarRegSAFE(entidad, vs_codigo);
                    }
                }
            }
        }
        /// <summary>
        /// Rollback for saferegistro, restoring the original code and clearing both flags.
        /// </summary>
        private static void RecuperarRegSAFE(lc_pro_saferegistro o_entidad, string s_codigo)
        {
            o_entidad.cod_saferegistro = s_codigo;
            o_entidad.procesando = false;
            o_entidad.sincronizado = false;
            o_pro_saferegistro_Data.ModificarEstado(o_entidad);
        }
        /// <summary>
        /// Attaches the detail lines found under the original code and returns the same instance.
        /// </summary>
        private static lc_pro_saferegistro RecuperandoDetalle_SafeRegistro(lc_pro_saferegistro o_entidad, string s_codigo)
        {
            o_entidad.lst_lc_pro_saferegistro_lndetalle = FiltroSafeRegLC(o_entidad.cod_empresa, o_entidad.cod_unidad, s_codigo);
            return o_entidad;
        }
        
        /// <summary>
        /// OPT upload. Rows marked procesando are excluded in the query itself rather than inside
        /// the loop. The detail lists are attached before Modificar saves the entity with
        /// procesando set. On a success status, no b_error and a 12-character code, the row is
        /// updated and its "PT" tasks and mail follow. Otherwise RecuperarRegOPT restores it.
        /// </summary>
        public static void onLineProOPT()
        {
            string vs_correo = "M";
            List<lc_pro_opt> lista = o_pro_opt_Data.Listar().Where(x => x.sincronizado == false && x.procesando == false).ToList();
            for (int i = 0; i < lista.Count; i++)
            {
                string vs_codigo = lista[i].cod_opt.Trim();
                lc_pro_opt entidad = CargarOPT(lista[i]);
                entidad = RecuperandoDetalle_OPT(entidad, vs_codigo);
                entidad.procesando = true;

                o_pro_opt_Data.Modificar(entidad);

                if (vs_codigo.Length != 12)
                {
                    entidad.cod_opt = "";
                    vs_correo = "N";
                }

                HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_opt", entidad);
                var responseString = response.Content.ReadAsStringAsync().Result;
                lc_pro_opt body = JsonConvert.DeserializeObject<lc_pro_opt>(responseString);

                if ((response.IsSuccessStatusCode == true) && (!body.b_error))
                {
                    if (body.cod_opt.Trim().Length == 12)
                    {
                        entidad.sincronizado = true;

                        o_pro_opt_Data.Actualizar(entidad, vs_codigo, body.cod_opt);
                        onLineTareasNuevas(body.cod_opt, vs_codigo, "PT");
                        EnviarCorreo(body.cod_empresa, body.cod_unidad, "PT", body.cod_opt, "N", vs_correo);
                    }
                    else
                    {
                        RecuperarRegOPT(entidad, vs_codigo);
                    }
                }
                else
                {
                    RecuperarRegOPT(entidad, vs_codigo);
                }
            }
        }
        /// <summary>
        /// Rollback for OPT. It saves through Modificar, as onLineProOPT did when marking the row.
        /// </summary>
        private static void RecuperarRegOPT(lc_pro_opt o_entidad, string s_codigo)
        {
            o_entidad.cod_opt = s_codigo;
            o_entidad.procesando = false;
            o_entidad.sincronizado = false;
            o_pro_opt_Data.Modificar(o_entidad);
        }
        /// <summary>
        /// Attaches the paso rows matched on empresa, unidad and code. Pregunta and personal rows
        /// are matched on empresa and code only.
        /// </summary>
        private static lc_pro_opt RecuperandoDetalle_OPT(lc_pro_opt o_entidad, string s_codigo)
        {
            o_entidad.lst_lc_pro_opt_paso = FiltroOptPaso(o_entidad.cod_empresa, o_entidad.cod_unidad, s_codigo);
            o_entidad.lst_lc_pro_opt_tblpregunta = FiltroOptTblPregunta(o_entidad.cod_empresa, s_codigo);
            o_entidad.lst_lc_pro_opt_personal = FiltroOptPersonal(o_entidad.cod_empresa, s_codigo);

            return o_entidad;
        }


        /// <summary>
        /// OPT copy with trimmed code and the date cut to 19 characters. The counts cum, noc, noa
        /// and por are copied unchanged.
        /// </summary>
        internal static lc_pro_opt CargarOPT(lc_pro_opt entidad)
        {
            lc_pro_opt modelo = new lc_pro_opt();
            {
                modelo.cod_empresa = entidad.cod_empresa;
                modelo.cod_unidad = entidad.cod_unidad;
                modelo.cod_opt = entidad.cod_opt.Trim();
                modelo.fec_opt = entidad.fec_opt.Substring(0, 19);
                modelo.cod_pets = entidad.cod_pets;
                modelo.nom_pets = entidad.nom_pets;
                modelo.cod_turno = entidad.cod_turno;
                modelo.nom_turno = entidad.nom_turno;
                modelo.cer_opt = entidad.cer_opt;
                modelo.cod_tipoubicacion = entidad.cod_tipoubicacion;
                modelo.cod_labor = entidad.cod_labor;
                modelo.cod_lugar = entidad.cod_lugar;
                modelo.cod_equipo = entidad.cod_equipo;
                modelo.tar_observada = entidad.tar_observada;
                modelo.cod_tbltipo = entidad.cod_tbltipo;
                modelo.cod_evaluador = entidad.cod_evaluador;
                modelo.cod_tbltipotarea = entidad.cod_tbltipotarea;
                modelo.cod_tblantecedente = entidad.cod_tblantecedente;
                modelo.cod_tblnivelriesgo = entidad.cod_tblnivelriesgo;
                modelo.cum_opt = entidad.cum_opt;
                modelo.noc_opt = entidad.noc_opt;
                modelo.noa_opt = entidad.noa_opt;
                modelo.por_opt = entidad.por_opt;
                modelo.usuario = VarGlobal.cod_usuario;
                modelo.ip = VarGlobal.ip;
                modelo.estado = "A";
                modelo.comando = "INS";
                modelo.nom_tbltipotarea = entidad.nom_tbltipotarea;
                modelo.nom_tblantecedente = entidad.nom_tblantecedente;
                modelo.nom_tblnivelriesgo = entidad.nom_tblnivelriesgo;
                modelo.nom_evaluador = entidad.nom_evaluador;
                modelo.nom_equipo = entidad.nom_equipo;
                modelo.nom_labor = entidad.nom_labor;
                modelo.nom_lugar = entidad.nom_lugar;
                modelo.nom_tipoubicacion = entidad.nom_tipoubicacion;
                modelo.nom_ubicacion = entidad.nom_ubicacion;
                modelo.sincronizado = true;
                return modelo;
            }
        }
        public static List<lc_pro_opt_paso> FiltroOptPaso(string s_empresa, string s_unidad, string s_codigo)
        {
            return o_pro_opt_paso_Data.Listar().Where(x => x.cod_empresa == s_empresa && x.cod_unidad == s_unidad && x.cod_opt == s_codigo).ToList();
        }

        public static List<lc_pro_opt_personal> FiltroOptPersonal(string s_empresa, string s_codigo)
        {
            return o_pro_opt_personal_Data.Listar().Where(x => x.cod_empresa == s_empresa && x.cod_opt == s_codigo).ToList();
        }
        public static List<lc_pro_opt_tblpregunta> FiltroOptTblPregunta(string s_empresa, string s_codigo)
        {
            return o_pro_opt_tblpregunta_Data.Listar().Where(x => x.cod_empresa == s_empresa && x.cod_opt == s_codigo).ToList();
        }
        /// <summary>
        /// IAS upload, same shape as onLineProOPT, with tasks and mail under "AS". Each acto is
        /// sent with its own indacto rows nested inside it.
        /// </summary>
        public static void onLineProIAS()
        {
            string vs_correo = "M";
            List<lc_pro_ias> lista = o_pro_ias_Data.Listar().Where(x => x.sincronizado == false && x.procesando == false).ToList();
            for (int i = 0; i < lista.Count; i++)
            {
                string vs_codigo = lista[i].cod_ias.Trim();
                lc_pro_ias entidad = CargarIAS(lista[i]);
                entidad = RecuperandoDetalle_IAS(entidad, vs_codigo);
                entidad.procesando = true;

                o_pro_ias_Data.Modificar(entidad);

                if (vs_codigo.Length != 12)
                {
                    entidad.cod_ias = "";
                    vs_correo = "N";
                }

                HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_ias", entidad);
                var responseString = response.Content.ReadAsStringAsync().Result;
                lc_pro_ias body = JsonConvert.DeserializeObject<lc_pro_ias>(responseString);

                if ((response.IsSuccessStatusCode == true) && (!body.b_error))
                {
                    if (body.cod_ias.Trim().Length == 12)
                    {
                        entidad.sincronizado = true;

                        o_pro_ias_Data.Actualizar(entidad, vs_codigo, body.cod_ias);
                        onLineTareasNuevas(body.cod_ias, vs_codigo, "AS");
                        EnviarCorreo(body.cod_empresa, body.cod_unidad, "AS", body.cod_ias, "N", vs_correo);
                    }
                    else
                    {
                        RecuperarRegIAS(entidad, vs_codigo);
                    }
                }
                else
                {
                    RecuperarRegIAS(entidad, vs_codigo);
                }
            }
        }
        /// <summary>
        /// IAS copy. Both ini_ias and fin_ias must have at least 19 characters. usu_crea is copied
        /// from the stored row, while usuario takes the current user.
        /// </summary>
        internal static lc_pro_ias CargarIAS(lc_pro_ias entidad)
        {
            lc_pro_ias modelo = new lc_pro_ias();
            {
                modelo.cod_empresa = entidad.cod_empresa;
                modelo.cod_unidad = entidad.cod_unidad;
                modelo.cod_ias = entidad.cod_ias.Trim();
                modelo.ini_ias = entidad.ini_ias.Substring(0, 19);
                modelo.fin_ias = entidad.fin_ias.Substring(0, 19);
                modelo.cod_ruta = entidad.cod_ruta;
                modelo.nom_ruta = entidad.nom_ruta;
                modelo.res_personal = entidad.res_personal;
                modelo.nom_res_personal = entidad.nom_res_personal;
                modelo.aud_personal = entidad.aud_personal;
                modelo.nom_aud_personal = entidad.nom_aud_personal;
                modelo.par_personal = entidad.par_personal;
                modelo.nom_par_personal = entidad.nom_par_personal;
                modelo.num_con = entidad.num_con;
                modelo.num_emp = entidad.num_emp;
                modelo.usu_crea = entidad.usu_crea;
                modelo.usuario = VarGlobal.cod_usuario;
                modelo.ip = VarGlobal.ip;
                modelo.estado = "A";
                modelo.comando = "INS";
                modelo.sincronizado = true;
                return modelo;
            }
        }
        private static lc_pro_ias RecuperandoDetalle_IAS(lc_pro_ias o_entidad, string s_codigo)
        {
            o_entidad.lst_lc_pro_ias_acto = FiltroIasActo(o_entidad.cod_empresa, s_codigo);
            return o_entidad;
        }
        /// <summary>
        /// Builds a two-level tree in one call: each acto of the IAS gets its indacto rows, matched
        /// on empresa, cod_ias and that acto's num_ias. For example, an IAS with actos numbered 1
        /// and 2 reads the indacto table twice, once per acto.
        /// </summary>
        public static List<lc_pro_ias_acto> FiltroIasActo(string s_empresa, string s_cod_ias)
        {
            List<lc_pro_ias_acto> lista = o_pro_ias_acto_Data.Listar().Where(x => x.cod_empresa == s_empresa && x.cod_ias == s_cod_ias).ToList();
            if (lista.Count > 0)
            {
                for (int i = 0; i < lista.Count; i++)
                {
                    lista[i].lst_lc_pro_ias_indacto = FiltroIasIndActo(s_empresa, s_cod_ias, lista[i].num_ias);
                }
            }
            return lista;
        }
        private static List<lc_pro_ias_indacto> FiltroIasIndActo(string s_empresa, string s_cod_ias, int i_num_ias)
        {
            return o_pro_ias_indacto_Data.Listar().Where(x => x.cod_empresa == s_empresa && x.cod_ias == s_cod_ias && x.num_ias == i_num_ias).ToList();
        }
        /// <summary>
        /// Rollback for IAS through Modificar, restoring the original code and clearing both flags.
        /// </summary>
        private static void RecuperarRegIAS(lc_pro_ias o_entidad, string s_codigo)
        {
            o_entidad.cod_ias = s_codigo;
            o_entidad.procesando = false;
            o_entidad.sincronizado = false;
            o_pro_ias_Data.Modificar(o_entidad);
        }



        /// <summary>
        /// Upload path for chkregistros that sends by PUT. Control rows and coordinates are
        /// attached, only the status is checked, and accepted rows are deleted locally after the
        /// loop.
        /// </summary>
        public static void SubirProChkregistro()
        {
            List<lc_pro_chkregistro> lista = o_pro_chkregistro_Data.Listar().Where(x => x.sincronizado == false).ToList();
            for (int i = 0; i < lista.Count; i++)
            {
                string s_codigo = lista[i].cod_chkregistro;
                lc_pro_chkregistro entidad = CargarChkRegistro(lista[i]);
                entidad.lst_lc_pro_chkregistro_chkcontrol = FiltroChkRegControl(entidad.cod_empresa, s_codigo);
                entidad.lst_lc_pro_coordenada = FiltroCoordenada(entidad.cod_empresa, entidad.cod_unidad, s_codigo);
                if (s_codigo.Length != 12)
                {
                    entidad.cod_chkregistro = "";
                }
                HttpResponseMessage response = VarGlobal.LoadWebApiPut("pro_chkregistro", entidad);
                if (response.IsSuccessStatusCode)
                {
                    lista[i].sincronizado = true;
                }
            }
            EliminarChkRegistro(lista.Where(x => x.sincronizado == true).ToList());
        }
        /// <summary>
        /// Chkregistro upload. On a success status, the stored row lista[i], not the sent copy, is
        /// flagged, given its detail lists again and passed to Actualizar with the old and the
        /// returned code. On failure, the copy gets its original code back with both flags cleared.
        /// Unlike the VEO flow, success depends on the status alone.
        /// </summary>
        public static void onLineProChkRegistro()
        {
            List<lc_pro_chkregistro> lista = o_pro_chkregistro_Data.Listar().Where(x => x.sincronizado == false && x.procesando == false).ToList();
            for (int i = 0; i < lista.Count; i++)
            {
                string s_codigo = lista[i].cod_chkregistro;
                lc_pro_chkregistro entidad = CargarChkRegistro(lista[i]);
                entidad = RecuperandoDetalle_ChkRegistro(entidad, s_codigo);
                entidad.procesando = true;

                o_pro_chkregistro_Data.Modificar(entidad);
                if (s_codigo.Length != 12)
                {
                    entidad.cod_chkregistro = "";
                }
                HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_chkregistro", entidad);
                var responseString = response.Content.ReadAsStringAsync().Result;
                lc_pro_chkregistro body = JsonConvert.DeserializeObject<lc_pro_chkregistro>(responseString);
                if (response.IsSuccessStatusCode)
                {
                    lc_pro_chkregistro modelo = lista[i];
                    modelo.sincronizado = true;
                    modelo = RecuperandoDetalle_ChkRegistro(lista[i], s_codigo);
                    o_pro_chkregistro_Data.Actualizar(modelo, s_codigo, body.cod_chkregistro);
                }
                else
                {
                    entidad.cod_chkregistro = s_codigo;
                    entidad.procesando = false;
                    entidad.sincronizado = false;
                    o_pro_chkregistro_Data.Modificar(entidad);
                }
            }
        }

        /// <summary>
        /// Chkregistro copy. The title fields and val_tmp are kept with the record. The date must
        /// have at least 19 characters.
        /// </summary>
        internal static lc_pro_chkregistro CargarChkRegistro(lc_pro_chkregistro entidad)
        {
            lc_pro_chkregistro modelo = new lc_pro_chkregistro();
            {
                modelo.cod_empresa = entidad.cod_empresa;
                modelo.cod_unidad = entidad.cod_unidad;
                modelo.cod_chkregistro = entidad.cod_chkregistro;
                modelo.fec_chkregistro = entidad.fec_chkregistro.Substring(0, 19);
                modelo.cod_chkplantilla = entidad.cod_chkplantilla;
                modelo.des_chkplantilla = entidad.des_chkplantilla;
                modelo.cod_tipoubicacion = entidad.cod_tipoubicacion;
                modelo.cod_labor = entidad.cod_labor;
                modelo.cod_lugar = entidad.cod_lugar;
                modelo.cod_equipo = entidad.cod_equipo;
                modelo.cod_evaluador = entidad.cod_evaluador;
                modelo.cum_chkregistro = entidad.cum_chkregistro;
                modelo.noc_chkregistro = entidad.noc_chkregistro;
                modelo.noa_chkregistro = entidad.noa_chkregistro;
                modelo.por_chkregistro = entidad.por_chkregistro;
                modelo.par_chkregistro = entidad.par_chkregistro;
                modelo.val_tmp = entidad.val_tmp;
                modelo.cer_chkregistro = entidad.cer_chkregistro;
                modelo.usuario = VarGlobal.cod_usuario;
                modelo.ip = VarGlobal.ip;
                modelo.estado = "A";
                modelo.comando = "INS";
                modelo.nom_evaluador = entidad.nom_evaluador;
                modelo.nom_equipo = entidad.nom_equipo;
                modelo.nom_labor = entidad.nom_labor;
                modelo.nom_lugar = entidad.nom_lugar;
                modelo.nom_tipoubicacion = entidad.nom_tipoubicacion;
                modelo.nom_ubicacion = entidad.nom_ubicacion;
                modelo.nom_chkplantilla = entidad.nom_chkplantilla;
                modelo.ver_ubicacion = entidad.ver_ubicacion;
                modelo.tit_cumple = entidad.tit_cumple;
                modelo.tit_nocumple = entidad.tit_nocumple;
                modelo.tit_noaplica = entidad.tit_noaplica;
                modelo.tit_chkcontrol = entidad.tit_chkcontrol;
                modelo.sincronizado = true;
                return modelo;
            }
        }
        /// <summary>
        /// Attaches control rows matched on empresa and code, and coordinates matched on empresa,
        /// unidad and code, then returns the same instance.
        /// </summary>
        private static lc_pro_chkregistro RecuperandoDetalle_ChkRegistro(lc_pro_chkregistro o_entidad, string s_codigo)
        {
            o_entidad.lst_lc_pro_chkregistro_chkcontrol = FiltroChkRegControl(o_entidad.cod_empresa, s_codigo);
            o_entidad.lst_lc_pro_coordenada = FiltroCoordenada(o_entidad.cod_empresa, o_entidad.cod_unidad, s_codigo);
            return o_entidad;
        }
        public static List<lc_pro_chkregistro_chkcontrol> FiltroChkRegControl(string s_empresa, string s_codigo)
        {
            return o_pro_chkregistro_chkcontrol_Data.Listar().Where(x => x.cod_empresa == s_empresa && x.cod_chkregistro == s_codigo).ToList();
        }

        /// <summary>
        /// Incidente upload. No procesando mark is set. On success the stored row is flagged and
        /// saved with Modificar under its local code, tasks are relinked under "IN", and a mail
        /// with an empty gen_pare is requested. A failed post leaves the row unsynced for the next
        /// run.
        /// </summary>
        public static void onLineProIncidente()
        {
            string vs_correo = "M";
            List<lc_pro_incidente> lista = o_pro_incidente_Data.Listar().Where(x => x.sincronizado == false).ToList();
            for (int i = 0; i < lista.Count; i++)
            {
                string s_codigo = lista[i].cod_incidente;
                lc_pro_incidente entidad = CargarIncidente(lista[i]);
                entidad.lst_lc_pro_incidente_personal = o_pro_incidente_personal_Data.Listar().Where(x => x.cod_empresa == lista[i].cod_empresa & x.cod_unidad == lista[i].cod_unidad & x.cod_incidente == s_codigo & !x.sincronizado).ToList();
                entidad.lst_lc_pro_evidencia = FiltroEvidencia(lista[i].cod_empresa, lista[i].cod_unidad, s_codigo, "IN");
                if (s_codigo.Length != 12)
                {
                    entidad.cod_incidente = "";
                    vs_correo = "N";
                }
                HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_incidente", entidad);
                var responseString = response.Content.ReadAsStringAsync().Result;
                lc_pro_incidente body = JsonConvert.DeserializeObject<lc_pro_incidente>(responseString);
                if (response.IsSuccessStatusCode)
                {
                    lista[i].sincronizado = true;
                    o_pro_incidente_Data.Modificar(lista[i]);
                    onLineTareasNuevas(body.cod_incidente, s_codigo, "IN");
                    EnviarCorreo(body.cod_empresa, body.cod_unidad, "IN", body.cod_incidente, "", vs_correo);
                }
            }
        }
        /// <summary>
        /// Inspección upload. On success the stored row is saved twice: Modificar stores the flag,
        /// then Actualizar receives the original and the returned code. Hallazgos under the
        /// inspection are not sent here.
        /// </summary>
        public static void onLineProInspeccion()
        {
            string vs_correo = "M";
            List<lc_pro_inspeccion> lista = o_pro_inspeccion_Data.Listar().Where(x => x.sincronizado == false).ToList();
            for (int i = 0; i < lista.Count; i++)
            {
                string s_codigo = lista[i].cod_inspeccion;
                lc_pro_inspeccion entidad = CargarInspeccion(lista[i]);
                entidad.lst_lc_pro_participante = FiltroParticipante(lista[i].cod_empresa, lista[i].cod_unidad, s_codigo);
                if (s_codigo.Length != 12)
                {
                    entidad.cod_inspeccion = "";
                    vs_correo = "N";
                }
                HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_inspeccion", entidad);
                var responseString = response.Content.ReadAsStringAsync().Result;
                lc_pro_inspeccion body = JsonConvert.DeserializeObject<lc_pro_inspeccion>(responseString);
                if (response.IsSuccessStatusCode)
                {
                    lista[i].sincronizado = true;
                    o_pro_inspeccion_Data.Modificar(lista[i]);
                    o_pro_inspeccion_Data.Actualizar(lista[i], s_codigo, body.cod_inspeccion);
                    EnviarCorreo(body.cod_empresa, body.cod_unidad, "IP", body.cod_inspeccion, "", vs_correo);
                }
            }
        }
        /// <summary>
        /// Hallazgo group upload. Success needs a success status, no b_error and a 12-character
        /// returned code, all in one test. Actualizar receives entidad, whose cod_hgrupo may have
        /// been blanked; the original and the returned code travel as separate arguments. Failure
        /// restores the code and clears both flags.
        /// </summary>
        public static void onLineProHallazgoGrupo()
        {
            string vs_correo = "M";
            List<lc_pro_hallazgogrupo> lista = o_pro_hallazgogrupo_Data.Listar().Where(x => x.sincronizado == false && x.procesando == false).ToList();
            for (int i = 0; i < lista.Count; i++)
            {
                string s_codigo = lista[i].cod_hgrupo;
                lc_pro_hallazgogrupo entidad = CargarHallazgoGrupo(lista[i]);
                entidad.lst_lc_pro_participante = FiltroParticipante(lista[i].cod_empresa, lista[i].cod_unidad, s_codigo);
                entidad.procesando = true;
                o_pro_hallazgogrupo_Data.Modificar(entidad);
                if (s_codigo.Length != 12)
                {
                    entidad.cod_hgrupo = "";
                    vs_correo = "N";
                }
                HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_hallazgogrupo", entidad);
                var responseString = response.Content.ReadAsStringAsync().Result;
                lc_pro_hallazgogrupo body = JsonConvert.DeserializeObject<lc_pro_hallazgogrupo>(responseString);
                if ((response.IsSuccessStatusCode == true) && (!body.b_error) && (body.cod_hgrupo.Length == 12))
                {
                    lista[i].sincronizado = true;
                    o_pro_hallazgogrupo_Data.Actualizar(entidad, s_codigo, body.cod_hgrupo);
                    EnviarCorreo(body.cod_empresa, body.cod_unidad, "HG", body.cod_hgrupo, "", vs_correo);
                }
                else
                {
                    entidad.cod_hgrupo = s_codigo;
                    entidad.procesando = false;
                    entidad.sincronizado = false;
                    o_pro_hallazgogrupo_Data.Modificar(entidad);
                }
            }
        }
        /// <summary>
        /// Hallazgo upload. Rows are selected only by a trimmed code shorter than 12 characters,
        /// regardless of sincronizado, and rows marked procesando are skipped inside the loop. On
        /// success the row is rewritten under the returned code, its "HL" tasks and evidence are
        /// relinked, and a mail is sent with the returned module and gen_pare.
        /// </summary>
        public static void onLineProHallazgo(string s_cod_generado)
        {
            string vs_correo = "M";
            List<lc_pro_hallazgo> lista = o_pro_hallazgo_Data.Listar().Where(x => x.cod_hallazgo.Trim().Length < 12).ToList();
            for (int i = 0; i < lista.Count; i++)
            {
                if (!lista[i].procesando)
                {
                    string s_codigo = lista[i].cod_hallazgo;
                    lc_pro_hallazgo entidad = CargarHallazgo(lista[i]);
                    entidad.procesando = true;
                    o_pro_hallazgo_Data.ModificarEstado(entidad);
                    entidad.lst_lc_pro_participante = FiltroParticipante(lista[i].cod_empresa, lista[i].cod_unidad, s_codigo);
                    entidad.lst_lc_pro_coordenada = FiltroCoordenada(lista[i].cod_empresa, lista[i].cod_unidad, s_codigo);
                    List<lc_pro_evidencia> lista_evd = FiltroEvidencia(lista[i].cod_empresa, lista[i].cod_unidad, s_codigo);
                    if (s_codigo.Length != 12)
                    {
                        entidad.cod_hallazgo = "";
                        vs_correo = "N";
                    }
                    HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_hallazgo", entidad);
                    var responseString = response.Content.ReadAsStringAsync().Result;
                    lc_pro_hallazgo body = JsonConvert.DeserializeObject<lc_pro_hallazgo>(responseString);
                    if ((response.IsSuccessStatusCode == true) && (!body.b_error))
                    {
                        if (body.cod_hallazgo.Trim().Length == 12)
                        {
                            o_pro_hallazgo_Data.Actualizar(entidad, s_codigo, body.cod_hallazgo);
                            onLineTareasNuevas(body.cod_hallazgo, s_codigo, "HL");
                            if (lista_evd.Count > 0)
                            {
                                onLineEvidencias(lista_evd, body.cod_hallazgo, s_codigo, "HL");
                            }
                            EnviarCorreo(body.cod_empresa, body.cod_unidad, body.cod_modulo, body.cod_hallazgo, body.gen_pare, vs_correo);
                        }
                        else
                        {
                            RecuperarRegHallazgo(entidad, s_codigo);
                        }

                    }
                    else
                    {
                        RecuperarRegHallazgo(entidad, s_codigo);
                    }
                }
            }
        }
        /// <summary>
        /// Rollback for hallazgo through ModificarEstado, matching the call that set procesando.
        /// </summary>
        private static void RecuperarRegHallazgo(lc_pro_hallazgo o_entidad, string s_codigo)
        {
            o_entidad.cod_hallazgo = s_codigo;
            o_entidad.procesando = false;
            o_entidad.sincronizado = false;
            o_pro_hallazgo_Data.ModificarEstado(o_entidad);
        }
        /// <summary>
        /// Moves a record's evidence to its returned code. First every stored evidence row under
        /// the original code, for the empresa and unidad of the first item, is deleted. Then each
        /// item is rebuilt under the returned code with tip_etapa "", num_etapa 0 and id_evidencia
        /// "". Already-synced items are inserted locally without a post. Unsynced items are posted
        /// and inserted only on a success status with an empty s_error. The list must be non-empty,
        /// since lista[0] is read; every caller checks Count first.
        /// </summary>
        private static void onLineEvidencias(List<lc_pro_evidencia> lista, string cod_hallazgo, string s_codigo, string s_modulo)
        {
            lc_pro_evidencia entidad_valor = new lc_pro_evidencia();
            entidad_valor.cod_empresa = lista[0].cod_empresa;
            entidad_valor.cod_unidad = lista[0].cod_unidad;
            entidad_valor.cod_referencia = s_codigo;
            o_pro_evidencia_Data.EliminarOrigen(entidad_valor);
            for (int i = 0; i < lista.Count; i++)
            {
                lc_pro_evidencia entidad = new lc_pro_evidencia();
                entidad.cod_empresa = lista[i].cod_empresa;
                entidad.cod_unidad = lista[i].cod_unidad;
                entidad.cod_referencia = cod_hallazgo;
                entidad.cod_modulo = s_modulo;
                entidad.dat_evidencia = lista[i].dat_evidencia;
                entidad.nom_evidencia = lista[i].nom_evidencia;
                entidad.tip_evidencia = lista[i].tip_evidencia;
                entidad.tam_evidencia = lista[i].tam_evidencia;
                entidad.com_evidencia = lista[i].com_evidencia;
                entidad.tip_etapa = "";
                entidad.num_etapa = 0;
                entidad.id_evidencia = "";
                entidad.comando = "INS";
                entidad.usuario = VarGlobal.cod_usuario;
                entidad.usu_crea = VarGlobal.cod_usuario;
                entidad.ip = VarGlobal.ip;
                entidad.estado = "A";
                entidad.sincronizado = true;
                // For example, with three items where one is synced and one of the two posts
                // fails, two rows end up stored under the returned code.
                if (lista[i].sincronizado)
                {
                    o_pro_evidencia_Data.Insertar(entidad);
                    continue;
                }

                HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_evidencia", entidad);
                var responseString = response.Content.ReadAsStringAsync().Result;
                lc_pro_evidencia body = JsonConvert.DeserializeObject<lc_pro_evidencia>(responseString);
                // The response's s_error must be non-null for Trim to run.
                if (response.IsSuccessStatusCode && body.s_error.Trim().Length == 0)
                {
                    o_pro_evidencia_Data.Insertar(entidad);
                }
            }
        }
        /// <summary>
        /// Sends the tasks created under a parent record. The selection matches SubirTareasNuevas
        /// and also skips rows marked procesando. ModificarCabecera saves the mark before the post.
        /// On success, Actualizar receives the original and the returned code, and the entity is
        /// already flagged sent by CargarTarea. On failure, the code is restored and both flags are
        /// cleared. A mail is requested only for module "TR".
        /// </summary>
        public static void onLineTareasNuevas(string s_cod_generado, string s_cod_original, string s_cod_modulo)
        {
            List<lc_pro_tarea> lista = o_pro_tarea_Data.Listar().Where(x => x.sincronizado == false && x.procesando == false && x.cod_referencia.Trim() == s_cod_original && x.cod_modulo == s_cod_modulo && x.cod_tarea.Length != 12).ToList();
            for (int i = 0; i < lista.Count; i++)
            {
                string s_codigo = lista[i].cod_tarea;
                lc_pro_tarea entidad = CargarTarea(lista[i], s_cod_generado);
                entidad.lst_lc_pro_evidencia = FiltroEvidencia(lista[i].cod_empresa, lista[i].cod_unidad, s_codigo, "TR");
                entidad.lst_lc_pro_avance = FiltroAvance(lista[i].cod_empresa, lista[i].cod_unidad, s_codigo, "TR");
                entidad.lst_lc_pro_estado = FiltroEstado(lista[i].cod_empresa, lista[i].cod_unidad, s_codigo, "TR");
                entidad.procesando = true;
                o_pro_tarea_Data.ModificarCabecera(entidad);
                // The selection already excludes 12-character codes, so every task here is sent
                // with an empty cod_tarea.
                if (s_codigo.Length != 12)
                {
                    entidad.cod_tarea = "";
                }
                HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_tarea", entidad);
                var responseString = response.Content.ReadAsStringAsync().Result;
                lc_pro_tarea body = JsonConvert.DeserializeObject<lc_pro_tarea>(responseString);
                if (response.IsSuccessStatusCode)
                {
                    o_pro_tarea_Data.Actualizar(entidad, s_codigo, body.cod_tarea);
                    if (s_cod_modulo == "TR")
                    {
                        VarGlobal.LoadWebApiPost("correo", new wa_correo()
                        {
                            cod_empresa = body.cod_empresa,
                            cod_unidad = body.cod_unidad,
                            cod_modulo = body.cod_modulo,
                            cod_referencia = body.cod_tarea,
                            usuario = VarGlobal.cod_usuario
                        });
                    }
                }
                else
                {
                    entidad.cod_tarea = s_codigo;
                    entidad.procesando = false;
                    entidad.sincronizado = false;
                    o_pro_tarea_Data.ModificarCabecera(entidad);
                }
            }
        }
        /// <summary>
        /// Sends edits to tasks that already hold a 12-character code. CargarTarea gets the task's
        /// own cod_referencia, so the parent link is unchanged. No procesando mark is used. On
        /// success, Actualizar runs and a mail is always requested. On failure nothing is written,
        /// so the row stays unsynced and is selected again next time.
        /// </summary>
        public static void onLineTareasModificadas()
        {
            List<lc_pro_tarea> lista = o_pro_tarea_Data.Listar().Where(x => x.sincronizado == false && x.cod_tarea.Length == 12).ToList();
            for (int i = 0; i < lista.Count; i++)
            {
                string s_codigo = lista[i].cod_tarea;
                lc_pro_tarea entidad = CargarTarea(lista[i], lista[i].cod_referencia);
                // CargarTarea forces cod_estado to "01", so the stored state is copied back before
                // sending.
                entidad.cod_estado = lista[i].cod_estado;
                entidad.lst_lc_pro_evidencia = FiltroEvidencia(lista[i].cod_empresa, lista[i].cod_unidad, s_codigo, "TR");
                entidad.lst_lc_pro_avance = FiltroAvance(lista[i].cod_empresa, lista[i].cod_unidad, s_codigo, "TR");
                entidad.lst_lc_pro_estado = FiltroEstado(lista[i].cod_empresa, lista[i].cod_unidad, s_codigo, "TR");
                HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_tarea", entidad);
                var responseString = response.Content.ReadAsStringAsync().Result;
                lc_pro_tarea body = JsonConvert.DeserializeObject<lc_pro_tarea>(responseString);
                if (response.IsSuccessStatusCode)
                {
                    o_pro_tarea_Data.Actualizar(entidad, s_codigo, body.cod_tarea);
                    VarGlobal.LoadWebApiPost("correo", new wa_correo()
                    {
                        cod_empresa = entidad.cod_empresa,
                        cod_unidad = entidad.cod_unidad,
                        cod_modulo = entidad.cod_modulo,
                        cod_referencia = entidad.cod_tarea,
                        usuario = VarGlobal.cod_usuario
                    });

                }
            }
        }
        /// <summary>
        /// Sends misdatos rows as stored, without a Carga copy. entidad and modelo are the same
        /// object. On success the saved row therefore has both procesando and sincronizado set. On
        /// failure both flags are cleared and saved.
        /// </summary>
        public static void onLineMisDatos()
        {
            List<lc_cat_misdatos> lista = o_cat_misdatos_Data.Listar().Where(x => x.sincronizado == false && x.procesando == false).ToList();
            for (int i = 0; i < lista.Count; i++)
            {
                lc_cat_misdatos entidad = lista[i];
                entidad.procesando = true;
                o_cat_misdatos_Data.Modificar(entidad);
                HttpResponseMessage response = VarGlobal.LoadWebApiPost("cat_misdatos", entidad);
                var responseString = response.Content.ReadAsStringAsync().Result;
                lc_cat_misdatos body = JsonConvert.DeserializeObject<lc_cat_misdatos>(responseString);
                if (response.IsSuccessStatusCode)
                {
                    lc_cat_misdatos modelo = lista[i];
                    modelo.sincronizado = true;
                    o_cat_misdatos_Data.Modificar(modelo);
                }
                else
                {
                    entidad.procesando = false;
                    entidad.sincronizado = false;
                    o_cat_misdatos_Data.Modificar(entidad);
                }
            }
        }
        /// <summary>
        /// Temperatura upload, keyed by the number num_temperatura. A negative local number is sent
        /// as 0. Success also needs body.sincronizado to be true, and then Actualizar swaps the
        /// local number for the returned one. For example, local row -2 is sent as 0; the service
        /// returns 41 with sincronizado true, and row -2 becomes 41, flagged sent. Every other
        /// outcome restores the local number and clears both flags.
        /// </summary>
        public static void onLineProTemperatura()
        {
            List<lc_pro_temperatura> lista = o_pro_temperatura_Data.Listar().Where(x => x.sincronizado == false && x.procesando == false).ToList();
            for (int i = 0; i < lista.Count; i++)
            {
                int temFrom = lista[i].num_temperatura;
                lc_pro_temperatura entidad = CargarTemperatura(lista[i]);
                entidad.procesando = true;
                o_pro_temperatura_Data.Modificar(entidad);
                // temFrom keeps the local number so that it can be restored or replaced after the
                // call.
                if (temFrom < 0)
                {
                    entidad.num_temperatura = 0;
                }
                HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_temperatura", entidad);
                var responseString = response.Content.ReadAsStringAsync().Result;
                lc_pro_temperatura body = JsonConvert.DeserializeObject<lc_pro_temperatura>(responseString);
                if (response.IsSuccessStatusCode)
                {
                    // A success status alone is not enough here: the returned body must report
                    // sincronizado as true.
                    if (body.sincronizado)
                    {
                        lc_pro_temperatura modelo = lista[i];
                        modelo.sincronizado = true;
                        o_pro_temperatura_Data.Actualizar(modelo, temFrom, body.num_temperatura);
                    }
                    else
                    {
                        entidad.num_temperatura = temFrom;
                        entidad.procesando = false;
                        entidad.sincronizado = false;
                        o_pro_temperatura_Data.Modificar(entidad);
                    }
                }
                else
                {
                    entidad.num_temperatura = temFrom;
                    entidad.procesando = false;
                    entidad.sincronizado = false;
                    o_pro_temperatura_Data.Modificar(entidad);
                }

            }
        }
        /// <summary>
        /// Orden upload. Success needs a success status and an empty s_error, which must be
        /// non-null for Trim. On success the stored row is flagged, takes adj_orden from the
        /// response, gets its detail lists attached again and goes to Actualizar with the original
        /// and the returned code. Failure restores the code and clears both flags.
        /// </summary>
        public static void onLineProOrden()
        {
            List<lc_pro_orden> lista = o_pro_orden_Data.Listar().Where(x => x.sincronizado == false && x.procesando == false).ToList();
            for (int i = 0; i < lista.Count; i++)
            {
                string s_codigo = lista[i].cod_orden;
                lc_pro_orden entidad = CargarOrden(lista[i]);
                entidad = RecuperandoDetalle_Orden(entidad, s_codigo);
                entidad.procesando = true;
                o_pro_orden_Data.Modificar(entidad);
                if (s_codigo.Length != 12)
                {
                    entidad.cod_orden = "";
                }
                HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_orden", entidad);
                var responseString = response.Content.ReadAsStringAsync().Result;
                lc_pro_orden body = JsonConvert.DeserializeObject<lc_pro_orden>(responseString);
                if (response.IsSuccessStatusCode && body.s_error.Trim().Length == 0)
                {
                    lc_pro_orden modelo = lista[i];
                    modelo.sincronizado = true;
                    modelo.adj_orden = body.adj_orden;
                    // RecuperandoDetalle_Orden returns the instance it is given, so modelo still
                    // holds the flag and adj_orden set just above.
                    modelo = RecuperandoDetalle_Orden(lista[i], s_codigo);
                    o_pro_orden_Data.Actualizar(modelo, s_codigo, body.cod_orden);

                }
                else
                {
                    entidad.cod_orden = s_codigo;
                    entidad.procesando = false;
                    entidad.sincronizado = false;
                    o_pro_orden_Data.Modificar(entidad);
                }
            }
        }
        /// <summary>
        /// Recoleccion upload, same shape as onLineProOrden. On success, evidence collected under
        /// the original code is relinked under "GR". No mail is requested.
        /// </summary>
        public static void onLineProRecoleccion()
        {
            List<lc_pro_recoleccion> lista = o_pro_recoleccion_Data.Listar().Where(x => x.sincronizado == false && x.procesando == false).ToList();
            for (int i = 0; i < lista.Count; i++)
            {
                string s_codigo = lista[i].cod_recoleccion;
                lc_pro_recoleccion entidad = CargarRecoleccion(lista[i]);
                entidad = RecuperandoDetalle_Recoleccion(entidad, s_codigo);
                List<lc_pro_evidencia> lista_evd = FiltroEvidencia(lista[i].cod_empresa, lista[i].cod_unidad, s_codigo);
                entidad.procesando = true;
                o_pro_recoleccion_Data.Modificar(entidad);
                if (s_codigo.Length != 12)
                {
                    entidad.cod_recoleccion = "";
                }
                HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_recoleccion", entidad);
                var responseString = response.Content.ReadAsStringAsync().Result;
                lc_pro_recoleccion body = JsonConvert.DeserializeObject<lc_pro_recoleccion>(responseString);
                if (response.IsSuccessStatusCode && body.s_error.Trim().Length == 0)
                {
                    lc_pro_recoleccion modelo = lista[i];
                    modelo.sincronizado = true;
                    modelo = RecuperandoDetalle_Recoleccion(lista[i], s_codigo);
                    o_pro_recoleccion_Data.Actualizar(modelo, s_codigo, body.cod_recoleccion);
                    if (lista_evd.Count > 0)
                    {
                        onLineEvidencias(lista_evd, body.cod_recoleccion, s_codigo, "GR");
                    }
                }
                else
                {
                    entidad.cod_recoleccion = s_codigo;
                    entidad.procesando = false;
                    entidad.sincronizado = false;
                    o_pro_recoleccion_Data.Modificar(entidad);
                }
            }
        }
        /// <summary>
        /// IPERC upload. Rows are selected when their trimmed code is shorter than 12 characters or
        /// they are unsynced; rows already marked procesando are not skipped. Success needs a
        /// success status and an empty s_error. The stored row then takes adj_iperccon from the
        /// response, gets its details attached again and is updated under the returned code, with a
        /// mail for module "IC". Failure restores the code and clears both flags.
        /// </summary>
        public static void onLineProIpercCon()
        {
            string vs_correo = "M";
            List<lc_pro_iperccon> lista = o_pro_iperccon_Data.Listar().Where(x => x.cod_iperccon.Trim().Length < 12 || x.sincronizado == false).ToList();
            for (int i = 0; i < lista.Count; i++)
            {
                string s_codigo = lista[i].cod_iperccon;
                lc_pro_iperccon entidad = CargarIpercCon(lista[i]);
                entidad = RecuperandoDetalle_IpercCon(entidad, s_codigo);
                entidad.procesando = true;
                o_pro_iperccon_Data.Modificar(entidad);
                if (s_codigo.Length != 12)
                {
                    entidad.cod_iperccon = "";
                    vs_correo = "N";
                }
                HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_iperccon", entidad);
                var responseString = response.Content.ReadAsStringAsync().Result;
                lc_pro_iperccon body = JsonConvert.DeserializeObject<lc_pro_iperccon>(responseString);
                // body.s_error must be non-null for Trim. A non-empty message counts as a failure
                // even when the status is a success.
                if (response.IsSuccessStatusCode && body.s_error.Trim().Length == 0)
                {
                    lc_pro_iperccon modelo = lista[i];
                    modelo.sincronizado = true;
                    modelo.adj_iperccon = body.adj_iperccon;
                    modelo = RecuperandoDetalle_IpercCon(lista[i], s_codigo);
                    o_pro_iperccon_Data.Actualizar(modelo, s_codigo, body.cod_iperccon);
                    EnviarCorreo(body.cod_empresa, body.cod_unidad, "IC", body.cod_iperccon, "N", vs_correo);
                }
                else
                {
                    entidad.cod_iperccon = s_codigo;
                    entidad.procesando = false;
                    entidad.sincronizado = false;
                    o_pro_iperccon_Data.Modificar(entidad);
                }
            }
        }
        #endregion "Proceso Boton"
    }
}
