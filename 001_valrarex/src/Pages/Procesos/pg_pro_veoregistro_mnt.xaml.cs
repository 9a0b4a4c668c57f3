/*
 * Form for one V.E.O. record kept in VarGlobal.pro_veoregistro, opened with "N" (new), "M"
 * (stored) or "B" (return to the record being edited). The constructor reads company parameters,
 * prepares or reloads the record, shows its sections and header, builds the evaluator rows, and
 * totals the control lines. The selection buttons open chooser pages or list popups that write
 * their choice into the shared record. Saving validates the header and every control line,
 * recomputes the totals, then replaces the stored copy. Leaving without saving deletes the
 * record's unsynchronised tasks and clears its lists.
 */
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Pages.Busquedas;
using valrarex.Pages.MasterMenu;
using valrarex.Pages.Popup;
using valrarex.Recursos;
using ZALREVIA.Infraestructura.Parametros;
using Plugin.Iconize;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Procesos
{
    //... Formulario VEO (N/B/M) sobre VarGlobal.pro_veoregistro, como pg_pro_veopets_mnt
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_veoregistro_mnt : ContentPage
    {
        /// <summary>
        /// Static and shared by every instance; "B" is rewritten to "M" or "N" by LoadComando.
        /// </summary>
        public static string s_comando = "";
        public pg_Loading loadingPage;

        public pg_pro_veoregistro_mnt(string comando)
        {
            loadingPage = new pg_Loading();
            InitializeComponent();
            NavigationPage.SetHasBackButton(this, false);

            s_comando = comando;

            VerParametro();
            // LoadComando must run before MostrarEvaluadores and CalcularCumplimiento, because "M"
            // replaces the participant and control-line lists that those methods read.
            LoadComando();
            CargarVariables();
            CargarCabecera();
            MostrarEvaluadores();
            MostrarUbicacion();
            CalcularCumplimiento();
        }

        /// <summary>
        /// Company-specific switches: whether an evaluator can be picked, the comment caption, and
        /// whether the comment block is shown.
        /// </summary>
        void VerParametro()
        {
            btEvaluador.IsEnabled = Param_pro_veoregistro.bActivarReportante(VarGlobal.cod_empresa);
            lbTitComentario.Text = Param_pro_veoregistro.sEtiquetaComentario(VarGlobal.cod_empresa);
            slComentario.IsVisible = Param_pro_veoregistro.bVerComentario(VarGlobal.cod_empresa);
        }

        /// <summary>
        /// A section is shown only when its flag is exactly "S"; null or any other value hides it.
        /// ValidarVEO checks the location only while stUbi is visible.
        /// </summary>
        void CargarVariables()
        {
            stPri.IsVisible = VarGlobal.pro_veoregistro.eva_personal == "S";
            stInf.IsVisible = VarGlobal.pro_veoregistro.eva_personal == "S";
            stAct.IsVisible = VarGlobal.pro_veoregistro.ver_actividad == "S";
            stRie.IsVisible = VarGlobal.pro_veoregistro.ver_riesgo == "S";
            stUbi.IsVisible = VarGlobal.pro_veoregistro.ver_ubicacion == "S";
            stAux.IsVisible = VarGlobal.pro_veoregistro.ver_tblauxiliar == "S";
        }

        void LoadComando()
        {
            switch (s_comando)
            {
                case "N":
                    VarGlobal.pro_veoregistro.lst_lc_pro_coordenada = new List<lc_pro_coordenada>();
                    VarGlobal.pro_veoregistro.fec_veoregistro = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
                    VarGlobal.pro_veoregistro.hora = DateTime.Now.TimeOfDay.ToString();
                    VarGlobal.pro_veoregistro.cod_empresa = VarGlobal.cod_empresa;
                    VarGlobal.pro_veoregistro.cod_unidad = VarGlobal.cod_unidad;
                    // Presets each control line from cod_mejorsi: "C" gives cum 1 / noc 0, and any
                    // other value, null included, gives cum 0 / noc 1. noa_lncontrol is left
                    // unchanged.
                    var _lncontrol = VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol;
                    for (int i = 0; i < _lncontrol.Count; i++)
                    {
                        _lncontrol[i].cum_lncontrol = (_lncontrol[i].cod_mejorsi == "C") ? 1 : 0;
                        _lncontrol[i].noc_lncontrol = (_lncontrol[i].cod_mejorsi != "C") ? 1 : 0;
                    }
                    break;
                case "B":
                    // Only the command changes; the lists are not reloaded from storage, so edits
                    // held in memory survive (for example, a participant just removed in
                    // btnEliInfractorClicked).
                    s_comando = VarGlobal.pro_veoregistro.cod_veoregistro.Length == 12 ? "M" : "N";
                    lbDesComentario.Text = VarGlobal.pro_veoregistro.com_veoregistro;
                    break;
                case "M":
                    lbDesComentario.Text = VarGlobal.pro_veoregistro.com_veoregistro;
                    // Overwrites the in-memory lists with the stored rows that match company, unit
                    // and record code; only participants of type "E" are taken.
                    VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol = new lc_pro_veoregistro_lncontrol_Data().Listar().Where(x =>
                        x.cod_empresa == VarGlobal.pro_veoregistro.cod_empresa && x.cod_unidad == VarGlobal.pro_veoregistro.cod_unidad &&
                        x.cod_veoregistro == VarGlobal.pro_veoregistro.cod_veoregistro).ToList();
                    VarGlobal.pro_veoregistro.lst_lc_pro_participante = new lc_pro_participante_Data().Listar().Where(x =>
                        x.cod_empresa == VarGlobal.pro_veoregistro.cod_empresa && x.cod_unidad == VarGlobal.pro_veoregistro.cod_unidad &&
                        x.cod_referencia == VarGlobal.pro_veoregistro.cod_veoregistro && x.tip_participante == "E").ToList();
                    break;
            }
        }

        void CargarCabecera()
        {
            dpFechaLabel.Text = VarGlobal.pro_veoregistro.fec_veoregistro;
            lbl_nomplantilla.Text = VarGlobal.pro_veoregistro.nom_veoplantilla;
            lbNomEvaluador.Text = VarGlobal.pro_veoregistro.nom_evaluador;
            // Optional names fall back to an empty string. The date, template and evaluator are
            // shown as they are, and ValidarVEO tests those labels for emptiness.
            lblActividad.Text = VarGlobal.pro_veoregistro.nom_actividad ?? "";
            lblRiesgo.Text = VarGlobal.pro_veoregistro.nom_riesgo ?? "";
            pkTipoUbicacion.Text = VarGlobal.pro_veoregistro.nom_tipoubicacion ?? "";
            lblAuxiliar.Text = VarGlobal.pro_veoregistro.nom_tblauxiliar ?? "";
        }

        void MostrarEvaluadores()
        {
            var _lst = VarGlobal.pro_veoregistro.lst_lc_pro_participante;
            // Adds one row per participant, each with a delete button that carries the person's
            // code. Rows are appended to stInf, so the list is built once for each page instance.
            for (int i = 0; i < _lst.Count; i++)
            {
                IconButton _btn = new IconButton
                {
                    WidthRequest = 40,
                    Text = "far-trash-alt",
                    BackgroundColor = Color.Transparent,
                    FontSize = 20,
                    TextColor = Color.FromHex("#B40404"),
                    CommandParameter = _lst[i].cod_personal,
                };
                _btn.Clicked += btnEliInfractorClicked;
                stInf.Children.Add(new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Margin = new Thickness(0, 0, 0, 1),
                    Padding = new Thickness(10, 0, 10, 0),
                    BackgroundColor = Color.White,
                    Children =
                    {
                        new Label { HorizontalOptions = LayoutOptions.FillAndExpand, FontSize = 12, Text = _lst[i].nom_personal, TextColor = Color.Black },
                        _btn
                    }
                });
            }
        }

        private void btnEliInfractorClicked(object sender, EventArgs e)
        {
            string cod_personal = ((Button)sender).CommandParameter.ToString();
            // Removes every participant with that code, duplicates included. The form is then
            // rebuilt by pushing a fresh page in "B" mode, which redraws the rows from the edited
            // list.
            VarGlobal.pro_veoregistro.lst_lc_pro_participante.RemoveAll(x => x.cod_personal == cod_personal);
            Navigation.PushAsync(new pg_pro_veoregistro_mnt("B") { Title = VarGlobal.pro_veoregistro.titulo });
        }

        private void MostrarUbicacion()
        {
            // Only "E", "I" and "S" map to equipment, work-site and place names; any other type
            // leaves the label unchanged.
            switch (VarGlobal.pro_veoregistro.cod_tipoubicacion)
            {
                case "E": lbNomUbicacion.Text = VarGlobal.pro_veoregistro.nom_equipo; break;
                case "I": lbNomUbicacion.Text = VarGlobal.pro_veoregistro.nom_labor; break;
                case "S": lbNomUbicacion.Text = VarGlobal.pro_veoregistro.nom_lugar; break;
            }
        }

        private void btEvaluador_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new pg_personal("VE", "VEO_Evaluador", "") { Title = "Seleccionar" });
        }

        private void btEvaluado_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new pg_personal("VE", "VEO_Evaluado", "") { Title = "Seleccionar" });
        }

        private void btnSelUbicacion_Clicked(object sender, EventArgs e)
        {
            // The module code "VE" is set before the chooser opens; a type other than "E", "I" or
            // "S" opens nothing.
            VarGlobal.cod_modulo_ret = "VE";
            switch (VarGlobal.pro_veoregistro.cod_tipoubicacion)
            {
                case "E": Navigation.PushAsync(new pg_equipo() { Title = "Seleccionar" }); break;
                case "I": Navigation.PushAsync(new pg_labor() { Title = "Seleccionar" }); break;
                case "S": Navigation.PushAsync(new pg_lugar() { Title = "Seleccionar" }); break;
            }
        }

        private void btn_Actividad_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new pg_actividad("VE") { Title = "Seleccionar" });
        }

        private async void btn_Riesgo_Clicked(object sender, EventArgs e)
        {
            // Offers only the risks linked to the record's current activity for this company. The
            // popup title goes through VarGlobal.tit_mensaje, set just before the popup is built.
            var lst_riesgo = new lc_cat_actividad_riesgo_Data().Listar().Where(x =>
                x.cod_empresa == VarGlobal.cod_empresa && x.cod_actividad == VarGlobal.pro_veoregistro.cod_actividad).ToList();
            VarGlobal.tit_mensaje = "RIESGOS";
            string result = await new pg_lista(lst_riesgo.Select(x => new ent_mensaje
            {
                cod_mensaje = x.cod_riesgo, ico_mensaje = "fas-check", tex_mensaje = x.nom_riesgo
            }).ToList()).Show();
            // A null result means nothing was chosen and the record is left as it is. First throws
            // InvalidOperationException if the returned code is not in lst_riesgo.
            if (result != null)
            {
                VarGlobal.pro_veoregistro.cod_riesgo = result;
                VarGlobal.pro_veoregistro.nom_riesgo = lst_riesgo.First(x => x.cod_riesgo == result).nom_riesgo;
                lblRiesgo.Text = VarGlobal.pro_veoregistro.nom_riesgo;
            }
        }

        private async void btn_Auxiliar_Clicked(object sender, EventArgs e)
        {
            // Same pick-and-store flow as the risk button, over detail rows of auxiliary group
            // "V01".
            var lst_aux = new lc_aux_tbldetalle_Data().Listar().Where(x =>
                x.cod_empresa == VarGlobal.cod_empresa && x.cod_tblgrupo == "V01").ToList();
            VarGlobal.tit_mensaje = "MOMENTO";
            string result = await new pg_lista(lst_aux.Select(x => new ent_mensaje
            {
                cod_mensaje = x.cod_tbldetalle, ico_mensaje = "fas-check", tex_mensaje = x.nom_tbldetalle
            }).ToList()).Show();
            if (result != null)
            {
                VarGlobal.pro_veoregistro.cod_tblauxiliar = result;
                VarGlobal.pro_veoregistro.nom_tblauxiliar = lst_aux.First(x => x.cod_tbldetalle == result).nom_tbldetalle;
                lblAuxiliar.Text = VarGlobal.pro_veoregistro.nom_tblauxiliar;
            }
        }

        private void lbDesComentario_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Writes straight into the shared record, which is why LoadComando puts
            // com_veoregistro back into this editor for "B" and "M".
            VarGlobal.pro_veoregistro.com_veoregistro = ((Editor)sender).Text;
        }

        private async void lncontrol_Clicked(object sender, EventArgs e)
        {
            // ValidarVEO returns true when something is missing, so the control-line page opens
            // only for a valid header.
            if (!ValidarVEO())
            {
                VarGlobal.cod_modulo = "VE";
                await Navigation.PushAsync(new pg_lnControl(s_comando, 1) { Title = "Lineas de Control" });
            }
        }

        private async void btn_Grabar_Clicked(object sender, EventArgs e)
        {
            if (ValidarVEO()) { return; }

            var lst = VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol;
            for (int i = 0; i < lst.Count; i++)
            {
                // A line passes when its mark agrees with cod_mejorsi (cum 1 with "C", or noc 1
                // with "N"), or it has a comment, or it is marked not applicable. For example, a
                // "C" line marked noc 1 with no comment and noa 0 stops the save, naming that
                // line. Only the first failing line is reported.
                if (!((lst[i].cum_lncontrol == 1 && lst[i].cod_mejorsi == "C") || (lst[i].noc_lncontrol == 1 && lst[i].cod_mejorsi == "N")) &&
                    string.IsNullOrEmpty(lst[i].com_lncontrol) && lst[i].noa_lncontrol != 1)
                {
                    VarGlobal._mensaje = new pg_mensaje(new ent_mensaje()
                    {
                        tip_mensaje = "ERR",
                        tit_mensaje = "Error de validación",
                        tex_mensaje = "Ingresar COMENTARIO en LC: " + lst[i].nom_lncontrol.Trim()
                    });
                    await Navigation.PushPopupAsync(VarGlobal._mensaje);
                    return;
                }
            }

            var result = await new pg_confirmacion(new ent_mensaje()
            {
                tip_mensaje = "INF",
                tit_mensaje = "V.E.O.",
                tex_mensaje = "¿Desea Grabar Registro?"
            }).Show();

            if (result)
            {
                await Navigation.PushPopupAsync(loadingPage);
                lc_pro_veoregistro_Data _Data = new lc_pro_veoregistro_Data();
                // The record is marked unsynchronised and its totals are recomputed, so the stored
                // figures match the lines. Deleting before inserting makes the insert replace any
                // stored copy.
                VarGlobal.pro_veoregistro.sincronizado = false;
                CalcularCumplimiento();
                _Data.EliminarUno(VarGlobal.pro_veoregistro);
                _Data.Insertar(VarGlobal.pro_veoregistro);
                await Navigation.RemovePopupPageAsync(loadingPage);
                Retornar();
            }
        }

        /// <summary>
        /// Runs the checks in order and reports only the first failure, in a popup it does not wait
        /// for. Returns true when something is missing.
        /// </summary>
        private bool ValidarVEO()
        {
            string mensaje = "";
            if (stUbi.IsVisible && string.IsNullOrEmpty(lbNomUbicacion.Text)) { mensaje = "Seleccionar Ubicación..."; }
            else if (string.IsNullOrEmpty(lbl_nomplantilla.Text)) { mensaje = "Ingresar Plantilla..."; }
            else if (string.IsNullOrEmpty(lbNomEvaluador.Text)) { mensaje = "Ingresar Evaluador..."; }
            else if (VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol.Count == 0) { mensaje = "Ingresar Líneas de Control..."; }

            if (mensaje != "")
            {
                VarGlobal._mensaje = new pg_mensaje(new ent_mensaje()
                {
                    tip_mensaje = "ERR",
                    tit_mensaje = "Error de validación",
                    tex_mensaje = mensaje
                });
                Navigation.PushPopupAsync(VarGlobal._mensaje);
            }
            return mensaje != "";
        }

        private async void btn_salir_Clicked(object sender, EventArgs e)
        {
            var result = await new pg_confirmacion(new ent_mensaje()
            {
                tip_mensaje = "WAR",
                tit_mensaje = "V.E.O.",
                tex_mensaje = "¿Seguro que deseas salir?"
            }).Show();

            if (result)
            {
                // Only unsynchronised tasks for this record whose code is not 12 characters long
                // are deleted; tasks with a 12-character code stay. Both lists are then emptied
                // without saving.
                EliminarTareas();
                VarGlobal.pro_veoregistro.lst_lc_pro_participante = new List<lc_pro_participante>();
                VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol = new List<lc_pro_veoregistro_lncontrol>();
                Retornar();
            }
        }

        private void EliminarTareas()
        {
            lc_pro_tarea_Data _Data = new lc_pro_tarea_Data();
            var arrTareas = _Data.Listar().Where(x => !x.sincronizado && x.cod_referencia.Trim() == VarGlobal.pro_veoregistro.cod_veoregistro && x.cod_tarea.Length != 12).ToList();
            for (int i = 0; i < arrTareas.Count; i++)
            {
                _Data.EliminarUno(arrTareas[i], true);
            }
        }

        private async void Retornar()
        {
            // Returns through a new modal menu page keyed by the record's retorno value.
            await Navigation.PushModalAsync(new MasterDetailPage1(VarGlobal.pro_veoregistro.retorno, null));
        }

        // C / NC / NA y por = C / (C + NC)
        private void CalcularCumplimiento()
        {
            var lst = VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol;
            int cum = lst.Sum(x => x.cum_lncontrol), noc = lst.Sum(x => x.noc_lncontrol), noa = lst.Sum(x => x.noa_lncontrol);
            VarGlobal.pro_veoregistro.cum_veoregistro = cum;
            VarGlobal.pro_veoregistro.noc_veoregistro = noc;
            VarGlobal.pro_veoregistro.noa_veoregistro = noa;
            // Not-applicable lines are excluded from the ratio, and a zero divisor is replaced by
            // 1. For example, 3 C, 1 NC and 2 NA give 3/4 = 0.75, while no C or NC lines give 0.
            VarGlobal.pro_veoregistro.por_veoregistro = Convert.ToDecimal(cum) / Convert.ToDecimal(cum + noc == 0 ? 1 : cum + noc);
            lblLinea.Text = VarGlobal.pro_veoregistro.tit_cumple + ": " + cum + "  " + VarGlobal.pro_veoregistro.tit_nocumple + ": " + noc + "  " + VarGlobal.pro_veoregistro.tit_noaplica + ": " + noa;
        }
    }
}
