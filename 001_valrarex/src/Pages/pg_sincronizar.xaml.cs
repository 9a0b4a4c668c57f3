/*
 * Sets up the synchronization page, holding one DataLite access object per local table plus the
 * counters and table lists that track a download. On construction it counts pending local process
 * records and switches the page to upload-only or download-only mode. After a connectivity check,
 * the download button resets and resubmits pending records, clears processes and downloads company
 * and parameter data. It then builds the list of tables to fetch for the first stored company and
 * starts progress through Contador. The loading popup, counters and table lists are fields shared
 * with the methods in the other half of this partial class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZALREVIA.Infraestructura.Parametros;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static valrarex.Recursos.Syncr;
using static ZALREVIA.Infraestructura.Parametros.Param_sync;

namespace valrarex.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_sincronizar : ContentPage
    {
        #region Variables
        /// <summary>
        /// A single loading popup instance, pushed by both the download and the upload button.
        /// </summary>
        public pg_Loading loadingPage = new pg_Loading();
        /// <summary>
        /// Tables to fetch for the current download, each starting with sincronizado set to 0;
        /// btnBAJAR_Clicked appends to it.
        /// </summary>
        List<syn_tablas> p_sync_tabla = new List<syn_tablas>();
        /// <summary>
        /// Replaced with an empty list each time a download starts.
        /// </summary>
        List<syn_tablas> p_sync_ok = new List<syn_tablas>();
        #endregion

        #region Data Lite
        /// <summary>
        /// Data-access objects, one per local table, created with the page. The download and
        /// verification methods in this class use several of them to list, clear and insert rows.
        /// </summary>
        public Data.DataLite.lc_acc_empresa_Data o_acc_empresa_Data = new Data.DataLite.lc_acc_empresa_Data();
        public Data.DataLite.lc_acc_unidad_Data o_acc_unidad_Data = new Data.DataLite.lc_acc_unidad_Data();
        public Data.DataLite.lc_acc_parametro_Data o_acc_parametro_Data = new Data.DataLite.lc_acc_parametro_Data();
        public Data.DataLite.lc_acc_menu_Data o_acc_menu_Data = new Data.DataLite.lc_acc_menu_Data();
        public Data.DataLite.lc_acc_usuario_Data o_acc_usuario_Data = new Data.DataLite.lc_acc_usuario_Data();
        public Data.DataLite.lc_acc_unidad_tipoubicacion_Data o_acc_unidad_tipoubicacion_Data = new Data.DataLite.lc_acc_unidad_tipoubicacion_Data();
        public Data.DataLite.lc_acc_unidad_sisgestion_Data o_acc_unidad_sisgestion_Data = new Data.DataLite.lc_acc_unidad_sisgestion_Data();
        public Data.DataLite.lc_acc_unidad_severidadpot_Data o_acc_unidad_severidadpot_Data = new Data.DataLite.lc_acc_unidad_severidadpot_Data();
        public Data.DataLite.lc_acc_unidad_severidadreal_Data o_acc_unidad_severidadreal_Data = new Data.DataLite.lc_acc_unidad_severidadreal_Data();
        public Data.DataLite.lc_glb_hallazgoclase_Data o_glb_hallazgoclase_Data = new Data.DataLite.lc_glb_hallazgoclase_Data();
        public Data.DataLite.lc_glb_inspecciontipo_Data o_glb_inspecciontipo_Data = new Data.DataLite.lc_glb_inspecciontipo_Data();
        public Data.DataLite.lc_glb_tareaflujo_Data o_glb_tareaflujo_Data = new Data.DataLite.lc_glb_tareaflujo_Data();
        public Data.DataLite.lc_glb_tiempo_Data o_glb_tiempo_Data = new Data.DataLite.lc_glb_tiempo_Data();
        public Data.DataLite.lc_aux_tbldetalle_Data o_aux_tbldetalle_Data = new Data.DataLite.lc_aux_tbldetalle_Data();
        public Data.DataLite.lc_aux_estado_Data o_aux_estado_Data = new Data.DataLite.lc_aux_estado_Data();
        public Data.DataLite.lc_aux_incidenteclase_Data o_aux_incidenteclase_Data = new Data.DataLite.lc_aux_incidenteclase_Data();
        public Data.DataLite.lc_aux_incidentetipo_Data o_aux_incidentetipo_Data = new Data.DataLite.lc_aux_incidentetipo_Data();
        public Data.DataLite.lc_aux_pertenencia_Data o_aux_pertenencia_Data = new Data.DataLite.lc_aux_pertenencia_Data();
        public Data.DataLite.lc_aux_cargo_Data o_aux_cargo_Data = new Data.DataLite.lc_aux_cargo_Data();
        public Data.DataLite.lc_aux_area_Data o_aux_area_Data = new Data.DataLite.lc_aux_area_Data();
        public Data.DataLite.lc_aux_capacitaciontipo_Data o_aux_capacitaciontipo_Data = new Data.DataLite.lc_aux_capacitaciontipo_Data();
        public Data.DataLite.lc_cat_equipo_Data o_cat_equipo_Data = new Data.DataLite.lc_cat_equipo_Data();
        public Data.DataLite.lc_cat_labor_Data o_cat_labor_Data = new Data.DataLite.lc_cat_labor_Data();
        public Data.DataLite.lc_cat_lugar_Data o_cat_lugar_Data = new Data.DataLite.lc_cat_lugar_Data();
        public Data.DataLite.lc_cat_peligro_Data o_cat_peligro_Data = new Data.DataLite.lc_cat_peligro_Data();
        public Data.DataLite.lc_cat_riesgo_Data o_cat_riesgo_Data = new Data.DataLite.lc_cat_riesgo_Data();
        public Data.DataLite.lc_cat_residuo_Data o_cat_residuo_Data = new Data.DataLite.lc_cat_residuo_Data();
        public Data.DataLite.lc_cat_actividad_Data o_cat_actividad_Data = new Data.DataLite.lc_cat_actividad_Data();
        public Data.DataLite.lc_cat_actividad_riesgo_Data o_cat_actividad_riesgo_Data = new Data.DataLite.lc_cat_actividad_riesgo_Data();
        public Data.DataLite.lc_cat_actividad_equipotipo_Data o_cat_actividad_equipotipo_Data = new Data.DataLite.lc_cat_actividad_equipotipo_Data();
        public Data.DataLite.lc_cat_ocurrencia_Data o_cat_ocurrencia_Data = new Data.DataLite.lc_cat_ocurrencia_Data();
        public Data.DataLite.lc_cat_ocurrencia_sisgestion_Data o_cat_ocurrencia_sisgestion_Data = new Data.DataLite.lc_cat_ocurrencia_sisgestion_Data();
        public Data.DataLite.lc_cat_ocurrencia_lugartipo_Data o_cat_ocurrencia_lugartipo_Data = new Data.DataLite.lc_cat_ocurrencia_lugartipo_Data();
        public Data.DataLite.lc_cat_ocurrencia_labortipo_Data o_cat_ocurrencia_labortipo_Data = new Data.DataLite.lc_cat_ocurrencia_labortipo_Data();
        public Data.DataLite.lc_cat_ocurrencia_equipotipo_Data o_cat_ocurrencia_equipotipo_Data = new Data.DataLite.lc_cat_ocurrencia_equipotipo_Data();
        public Data.DataLite.lc_cat_curso_Data o_cat_curso_Data = new Data.DataLite.lc_cat_curso_Data();
        public Data.DataLite.lc_cat_personal_Data o_cat_personal_Data = new Data.DataLite.lc_cat_personal_Data();
        public Data.DataLite.lc_cat_misdatos_Data o_cat_misdatos_Data = new Data.DataLite.lc_cat_misdatos_Data();
        public Data.DataLite.lc_cat_inspeccionpre_Data o_cat_inspeccionpre_Data = new Data.DataLite.lc_cat_inspeccionpre_Data();
        public Data.DataLite.lc_cat_veoplantilla_Data o_cat_veoplantilla_Data = new Data.DataLite.lc_cat_veoplantilla_Data();
        public Data.DataLite.lc_cat_veoplantilla_lncontrol_Data o_cat_veoplantilla_lncontrol_Data = new Data.DataLite.lc_cat_veoplantilla_lncontrol_Data();
        public Data.DataLite.lc_cat_veoplantilla_unidad_Data o_cat_veoplantilla_unidad_Data = new Data.DataLite.lc_cat_veoplantilla_unidad_Data();
        public Data.DataLite.lc_cat_cuestionario_Data o_cat_cuestionario_Data = new Data.DataLite.lc_cat_cuestionario_Data();
        public Data.DataLite.lc_cat_cuestionario_item_Data o_cat_cuestionario_item_Data = new Data.DataLite.lc_cat_cuestionario_item_Data();
        public Data.DataLite.lc_cat_chkplantilla_Data o_cat_chkplantilla_Data = new Data.DataLite.lc_cat_chkplantilla_Data();
        public Data.DataLite.lc_cat_chkplantilla_chkcontrol_Data o_cat_chkplantilla_chkcontrol_Data = new Data.DataLite.lc_cat_chkplantilla_chkcontrol_Data();
        public Data.DataLite.lc_cat_pets_Data o_cat_pets_Data = new Data.DataLite.lc_cat_pets_Data();
        public Data.DataLite.lc_cat_pets_paso_Data o_cat_pets_paso_Data = new Data.DataLite.lc_cat_pets_paso_Data();
        public Data.DataLite.lc_cat_ruta_Data o_cat_ruta_Data = new Data.DataLite.lc_cat_ruta_Data();
        public Data.DataLite.lc_cat_indacto_Data o_cat_indacto_Data = new Data.DataLite.lc_cat_indacto_Data();
        public Data.DataLite.lc_cat_listaiper_Data o_cat_listaiper_Data = new Data.DataLite.lc_cat_listaiper_Data();
        public Data.DataLite.lc_cat_safeplantilla_Data o_cat_safeplantilla_Data = new Data.DataLite.lc_cat_safeplantilla_Data();
        public Data.DataLite.lc_cat_safeplantilla_lndetalle_Data o_cat_safeplantilla_lndetalle_Data = new Data.DataLite.lc_cat_safeplantilla_lndetalle_Data();
        public Data.DataLite.lc_cat_compania_Data o_cat_compania_Data = new Data.DataLite.lc_cat_compania_Data();
        public Data.DataLite.lc_cat_comportamiento_Data o_cat_comportamiento_Data = new Data.DataLite.lc_cat_comportamiento_Data();
        public Data.DataLite.lc_pro_hallazgogrupo_Data o_pro_hallazgogrupo_Data = new Data.DataLite.lc_pro_hallazgogrupo_Data();
        public Data.DataLite.lc_pro_hallazgo_Data o_pro_hallazgo_Data = new Data.DataLite.lc_pro_hallazgo_Data();
        public Data.DataLite.lc_pro_coordenada_Data o_pro_coordenada_Data = new Data.DataLite.lc_pro_coordenada_Data();
        public Data.DataLite.lc_pro_tarea_Data o_pro_tarea_Data = new Data.DataLite.lc_pro_tarea_Data();
        public Data.DataLite.lc_pro_evidencia_Data o_pro_evidencia_Data = new Data.DataLite.lc_pro_evidencia_Data();
        public Data.DataLite.lc_pro_participante_Data o_pro_participante_Data = new Data.DataLite.lc_pro_participante_Data();
        public Data.DataLite.lc_pro_veoregistro_Data o_pro_veoregistro_Data = new Data.DataLite.lc_pro_veoregistro_Data();
        public Data.DataLite.lc_pro_veoregistro_lncontrol_Data o_pro_veoregistro_lncontrol_Data = new Data.DataLite.lc_pro_veoregistro_lncontrol_Data();
        public Data.DataLite.lc_pro_saferegistro_Data o_pro_saferegistro_Data = new Data.DataLite.lc_pro_saferegistro_Data();
        public Data.DataLite.lc_pro_saferegistro_lndetalle_Data o_pro_saferegistro_lndetalle_Data = new Data.DataLite.lc_pro_saferegistro_lndetalle_Data();
        public Data.DataLite.lc_pro_inspeccion_Data o_pro_inspeccion_Data = new Data.DataLite.lc_pro_inspeccion_Data();
        public Data.DataLite.lc_pro_avance_Data o_pro_avance_Data = new Data.DataLite.lc_pro_avance_Data();
        public Data.DataLite.lc_pro_incidente_Data o_pro_incidente_Data = new Data.DataLite.lc_pro_incidente_Data();
        public Data.DataLite.lc_pro_incidente_personal_Data o_pro_incidente_personal_Data = new Data.DataLite.lc_pro_incidente_personal_Data();
        public Data.DataLite.lc_pro_temperatura_Data o_pro_temperatura_Data = new Data.DataLite.lc_pro_temperatura_Data();
        public Data.DataLite.lc_pro_estado_Data o_pro_estado_Data = new Data.DataLite.lc_pro_estado_Data();
        public Data.DataLite.lc_pro_elimina_Data o_pro_elimina_Data = new Data.DataLite.lc_pro_elimina_Data();
        public Data.DataLite.lc_pro_cuestionario_Data o_pro_cuestionario_Data = new Data.DataLite.lc_pro_cuestionario_Data();
        public Data.DataLite.lc_pro_cuestionario_item_Data o_pro_cuestionario_item_Data = new Data.DataLite.lc_pro_cuestionario_item_Data();
        public Data.DataLite.lc_pro_cuestionario_evaluador_Data o_pro_cuestionario_evaluador_Data = new Data.DataLite.lc_pro_cuestionario_evaluador_Data();
        public Data.DataLite.lc_pro_chkregistro_Data o_pro_chkregistro_Data = new Data.DataLite.lc_pro_chkregistro_Data();
        public Data.DataLite.lc_pro_chkregistro_chkcontrol_Data o_pro_chkregistro_chkcontrol_Data = new Data.DataLite.lc_pro_chkregistro_chkcontrol_Data();
        public Data.DataLite.lc_pro_orden_Data o_pro_orden_Data = new Data.DataLite.lc_pro_orden_Data();
        public Data.DataLite.lc_pro_orden_actividad_Data o_pro_orden_actividad_Data = new Data.DataLite.lc_pro_orden_actividad_Data();
        public Data.DataLite.lc_pro_orden_personal_Data o_pro_orden_personal_Data = new Data.DataLite.lc_pro_orden_personal_Data();
        public Data.DataLite.lc_pro_orden_ubicacion_Data o_pro_orden_ubicacion_Data = new Data.DataLite.lc_pro_orden_ubicacion_Data();
        public Data.DataLite.lc_pro_recoleccion_Data o_pro_recoleccion_Data = new Data.DataLite.lc_pro_recoleccion_Data();
        public Data.DataLite.lc_pro_recoleccion_residuo_Data o_pro_recoleccion_residuo_Data = new Data.DataLite.lc_pro_recoleccion_residuo_Data();
        public Data.DataLite.lc_pro_iperccon_Data o_pro_iperccon_Data = new Data.DataLite.lc_pro_iperccon_Data();
        public Data.DataLite.lc_pro_iperccon_evalua_Data o_pro_iperccon_evalua_Data = new Data.DataLite.lc_pro_iperccon_evalua_Data();
        public Data.DataLite.lc_pro_iperccon_personal_Data o_pro_iperccon_personal_Data = new Data.DataLite.lc_pro_iperccon_personal_Data();
        public Data.DataLite.lc_pro_iperccon_listaiper_Data o_pro_iperccon_listaiper_Data = new Data.DataLite.lc_pro_iperccon_listaiper_Data();
        public Data.DataLite.lc_pro_opt_Data o_pro_opt_Data = new Data.DataLite.lc_pro_opt_Data();
        public Data.DataLite.lc_pro_opt_paso_Data o_pro_opt_paso_Data = new Data.DataLite.lc_pro_opt_paso_Data();
        public Data.DataLite.lc_pro_ias_Data o_pro_ias_Data = new Data.DataLite.lc_pro_ias_Data();
        public Data.DataLite.lc_pro_ias_acto_Data o_pro_ias_acto_Data = new Data.DataLite.lc_pro_ias_acto_Data();
        public Data.DataLite.lc_pro_roc_Data o_pro_roc_Data = new Data.DataLite.lc_pro_roc_Data();
        public Data.DataLite.lc_pro_roc_comportamiento_Data o_pro_roc_comportamiento_Data = new Data.DataLite.lc_pro_roc_comportamiento_Data();
        public Data.DataLite.lc_pro_capacitacion_Data o_pro_capacitacion_Data = new Data.DataLite.lc_pro_capacitacion_Data();
        public Data.DataLite.lc_pro_capacitacion_personal_Data o_pro_capacitacion_personal_Data = new Data.DataLite.lc_pro_capacitacion_personal_Data();

        #endregion

        #region Variables
        /// <summary>
        /// Progress totals. btnBAJAR_Clicked overwrites d_tabla and d_conta with the number of
        /// tables to fetch, while the _subir pair keeps its initial value in this class.
        /// </summary>
        public double d_tabla = 41, d_conta = 41, d_tabla_subir = 8, d_conta_subir = 8;
        #endregion

        #region Constructor
        /// <summary>
        /// Builds the page and sets its mode.
        /// </summary>
        public pg_sincronizar()
        {
            InitializeComponent();

            IsBusy = false;
            // Must follow InitializeComponent because it writes to controls declared in the XAML.
            ContarRegistros();
        }
        #endregion

        #region Funciones

        /// <summary>
        /// Chooses the page mode from Syncr.CantidadRegistroProceso(). When the count is above
        /// zero, only upload is enabled and the download frame is greyed; at zero, the reverse.
        /// Example: a count of 3 shows 3 and leaves only the upload action available.
        /// </summary>
        void ContarRegistros()
        {
            var i_cant = Recursos.Syncr.CantidadRegistroProceso();
            lb_numeric.Text = Convert.ToString(i_cant).Trim();

            if (i_cant > 0)
            {
                fm_Bajar.IsEnabled = false;
                fm_Subir.IsEnabled = true;
                fm_Bajar.BackgroundColor = Color.FromHex("#A6ACAA");
                sl_Bajar.IsVisible = false;
                sl_Subir.IsVisible = true;
            }
            else
            {
                fm_Bajar.IsEnabled = true;
                fm_Subir.IsEnabled = false;
                fm_Subir.BackgroundColor = Color.FromHex("#A6ACAA");
                sl_Bajar.IsVisible = true;
                sl_Subir.IsVisible = false;
            }
        }
        #endregion

        #region Eventos

        /// <summary>
        /// Starts a full download after a connectivity check; without a connection, only the error
        /// popup is shown.
        /// </summary>
        private async void btnBAJAR_Clicked(object sender, EventArgs e)
        {
            if (VerificarConexion() == true)
            {
                // These reset and resubmit pending records. Their upload tasks are not awaited, so
                // they run alongside the download that follows.
                VerificaVeoRegistro();
                VerificaSafeRegistro();
                VerificaHallazgos();

                await Navigation.PushPopupAsync(loadingPage);

                // The download methods post VarGlobal.cod_usuario, so it is set from the stored
                // user before any of them runs.
                Recursos.VarGlobal.cod_usuario = o_acc_usuario_Data.ListarUno().cod_usuario;
                lblNum.Text = "Limpiando Procesos ...";
                // Clearing runs on the thread pool and is awaited, so the downloads below start
                // only after local processes are removed.
                await Task.Run(() =>
                {
                    Recursos.Syncr.EliminarProcesos();
                });

                // Company data is fetched before the table list is built, because that list is
                // built from the first stored company.
                Bajar_Empresa();
                Bajar_Parametro();

                /*bajada sync*/
                var p_cod_empresa_sync = o_acc_empresa_Data.Listar().FirstOrDefault().cod_empresa;
                // The company code selects the table list from _TablasSync. Each entry becomes a
                // syn_tablas with sincronizado 0, appended to p_sync_tabla.
                List<sync_base> params_sync = new List<sync_base>();
                params_sync = _TablasSync(p_cod_empresa_sync);

                for (int i = 0; i < params_sync.Count; i++)
                {
                    p_sync_tabla.Add(new syn_tablas
                    {
                        tabla = params_sync[i].tabla,
                        modulo = params_sync[i].modulo,
                        sincronizado = 0
                    });
                }

                // Both counters start at the table count; for example, 30 tables set d_tabla and
                // d_conta to 30.
                d_tabla = params_sync.Count;
                d_conta = params_sync.Count;
                p_sync_ok = new List<syn_tablas>();

                // The first Contador call runs on a thread-pool thread and is awaited. Its
                // placeholder key and message start the progress sequence.
                await Task.Run(() =>
                {
                    Contador("...", "Iniciando Sincronización ...", "");
                });
            }
            else
            {
                MostrarPopup();
            }
        }

        #endregion
    }
}
