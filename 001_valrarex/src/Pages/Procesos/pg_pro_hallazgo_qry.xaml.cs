/*
 * Lists observations or findings from local storage for one module and an optional reference, and
 * prepares new ones. The static pro_hallazgo_padre keeps that scope between page instances: the
 * constructor derives it from VarGlobal.pro_hallazgo, then NuevoHallazgo overwrites
 * VarGlobal.pro_hallazgo with a copy of the scope for the "Nuevo" button of the pg_btn popup.
 * OnAppearing pushes a new pg_btn each time, and it is removed before navigating away or after the
 * page disappears. Row buttons open the detail page, delete the user's own untouched records and
 * show sync state.
 */
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Pages.MasterMenu;
using valrarex.Pages.Popup;
using valrarex.Recursos;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZALREVIA.Infraestructura.Parametros;

namespace valrarex.Pages.Procesos
{
    // Observaciones (OB), o los hallazgos de una inspección (IP) o de una inspección grupal (HG):
    // el registro que deja quien abre la lista en VarGlobal.pro_hallazgo da el módulo y la referencia
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_hallazgo_qry : ContentPage
    {
        /// <summary>
        /// One loading popup is reused by every handler, pushed before slow work and removed after
        /// it.
        /// </summary>
        public pg_Loading loadingPage = new pg_Loading();
        /// <summary>
        /// Static so the scope survives when this page is rebuilt after returning from the form or
        /// the detail page.
        /// </summary>
        public static lc_pro_hallazgo pro_hallazgo_padre;
        private pg_btn botones;

        public pg_pro_hallazgo_qry()
        {
            InitializeComponent();
            // un registro ya grabado (vuelve del formulario o del detalle) no es padre: sigue el de su módulo y referencia, o uno en blanco
            if (pro_hallazgo_padre == null || string.IsNullOrEmpty(VarGlobal.pro_hallazgo.cod_hallazgo)
                || pro_hallazgo_padre.cod_modulo != VarGlobal.pro_hallazgo.cod_modulo || pro_hallazgo_padre.cod_referencia != (VarGlobal.pro_hallazgo.cod_referencia ?? ""))
            {
                // A blank record (no cod_hallazgo) becomes the parent itself; a saved one gives
                // only its module and reference, so coming back from a saved IP finding with
                // reference R keeps the scope IP/R but drops its field values.
                pro_hallazgo_padre = string.IsNullOrEmpty(VarGlobal.pro_hallazgo.cod_hallazgo) ? VarGlobal.pro_hallazgo
                    : new lc_pro_hallazgo { cod_modulo = VarGlobal.pro_hallazgo.cod_modulo, cod_referencia = VarGlobal.pro_hallazgo.cod_referencia };
                if (string.IsNullOrEmpty(pro_hallazgo_padre.cod_modulo))
                {
                    // With no module the list falls back to plain observations.
                    pro_hallazgo_padre.cod_modulo = "OB";
                }
                // A null reference becomes empty, which ListarHallazgos reads as no reference
                // filter and the title line reads as no header; the condition above compares with
                // ?? "" for the same reason.
                pro_hallazgo_padre.cod_referencia = pro_hallazgo_padre.cod_referencia ?? "";
            }
            // The header text comes from VarGlobal values set by whoever opened the list;
            // pg_pro_inspeccion_qry, for instance, sets the type to "Inspección" and the title to
            // the inspection's title.
            lbTitulo.Text = pro_hallazgo_padre.cod_referencia == "" ? "" : VarGlobal.tip_inspeccion_hall + ": " + VarGlobal.tit_inspeccion_hall;
            lbTitulo.IsVisible = lbTitulo.Text != "";
            NuevoHallazgo();
            ListarHallazgos();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // A new pg_btn is built on every appearance because the previous one is taken off the
            // stack when the page is left.
            botones = new pg_btn("pg_pro_hallazgo_qry");
            Navigation.PushPopupAsync(botones);
        }

        // pg_btn se quita a sí mismo con sus botones; si la página se deja por otro camino (el menú lateral) se quita después
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Removal is queued on the main thread, and OnDisappearing returns without waiting for
            // it.
            Device.BeginInvokeOnMainThread(async () => await QuitarBotones());
        }

        private async System.Threading.Tasks.Task QuitarBotones()
        {
            // Buttons are removed only if they are still on the popup stack, since pg_btn may
            // already have removed itself.
            if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Contains(botones))
            {
                await Navigation.RemovePopupPageAsync(botones);
            }
        }

        // el registro que abre pg_btn "Nuevo" (pg_pro_hallazgo_mnt): el módulo, la referencia y lo que la inspección ya fija
        private void NuevoHallazgo()
        {
            // The JSON round trip gives an independent copy, so later changes to
            // VarGlobal.pro_hallazgo leave pro_hallazgo_padre untouched.
            VarGlobal.pro_hallazgo = JsonConvert.DeserializeObject<lc_pro_hallazgo>(JsonConvert.SerializeObject(pro_hallazgo_padre));
            VarGlobal.pro_hallazgo.titulo = Param_pro_hallazgo.sTitNuevo(VarGlobal.cod_empresa, VarGlobal.pro_hallazgo.cod_tblocurrenciatipo);
            VarGlobal.ret_hallazgo_hijo = "pg_pro_hallazgo_qry";
        }

        private void ListarHallazgos()
        {
            // Same company and unit, same module, and the parent's reference unless that is empty,
            // in which case every reference in the module is listed.
            List<lc_pro_hallazgo> lista = new lc_pro_hallazgo_Data().Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad
                && x.cod_modulo == pro_hallazgo_padre.cod_modulo && (pro_hallazgo_padre.cod_referencia == "" || x.cod_referencia == pro_hallazgo_padre.cod_referencia)).ToList();
            slMensaje.IsVisible = lista.Count <= 0;
            for (int i = 0; i < lista.Count; i++)
            {
                lista[i].int_etiqueta = VarGlobal.i_etiqueta;
                lista[i].int_contenido = VarGlobal.i_contenido;
                // The risk level is shown with an "NR: " prefix on the listed objects.
                lista[i].nom_tblnivelriesgo = "NR: " + lista[i].nom_tblnivelriesgo;
            }
            HallazgolistView.ItemsSource = lista.OrderByDescending(x => x.fec_hallazgo).ToList();
        }

        private async void btnMas_Clicked(object sender, EventArgs e)
        {
            // The page is disabled while navigating so repeated taps start nothing else.
            this.Content.IsEnabled = false;
            // The buttons popup is removed first so that it does not stay over the detail page.
            await QuitarBotones();
            await Navigation.PushPopupAsync(loadingPage, true);
            var hallazgo = (sender as Button).CommandParameter as lc_pro_hallazgo;
            // The tapped row is read again from storage by company, unit and code, so the detail
            // page gets the stored record and not the list object with its "NR: " prefix; First
            // throws if no record matches.
            VarGlobal.pro_hallazgo = new lc_pro_hallazgo_Data().Listar().First(x => x.cod_empresa == hallazgo.cod_empresa && x.cod_unidad == hallazgo.cod_unidad && x.cod_hallazgo == hallazgo.cod_hallazgo);
            await Navigation.PushAsync(new pg_pro_hallazgo_det() { Title = "Observación: " + hallazgo.cod_hallazgo });
            await Navigation.RemovePopupPageAsync(loadingPage, true);
            this.Content.IsEnabled = true;
        }

        private async void btnEli_Clicked(object sender, EventArgs e)
        {
            this.Content.IsEnabled = false;
            var hallazgo = (sender as Button).CommandParameter as lc_pro_hallazgo;

            // Deletion needs progress 0, status code "01" and the current user as the reporter;
            // anything else shows the validation error.
            if (hallazgo.por_avance == 0 && hallazgo.cod_estado == "01" && hallazgo.cod_personal == VarGlobal.cod_personal)
            {
                bool result = await new pg_confirmacion(new ent_mensaje() { tip_mensaje = "WAR", tit_mensaje = "Observación", tex_mensaje = "¿Desea Eliminar Registro?" }).Show();
                if (result)
                {
                    new lc_pro_hallazgo_Data().EliminarUno(hallazgo, true);
                    // Only codes exactly 12 characters long also get a lc_pro_elimina entry with
                    // module, code and ip.
                    if (hallazgo.cod_hallazgo.Length == 12)
                    {
                        new lc_pro_elimina_Data().Insertar(new lc_pro_elimina() { cod_empresa = VarGlobal.cod_empresa, cod_unidad = VarGlobal.cod_unidad, cod_modulo = hallazgo.cod_modulo, cod_referencia = hallazgo.cod_hallazgo, ip = VarGlobal.ip });
                    }
                    ListarHallazgos();
                }
            }
            else
            {
                VarGlobal._mensaje = new pg_mensaje(new ent_mensaje() { tip_mensaje = "ERR", tit_mensaje = "Error de validación", tex_mensaje = "No se puede eliminar Observación" });
                await Navigation.PushPopupAsync(VarGlobal._mensaje, true);
            }
            this.Content.IsEnabled = true;
        }

        private void HallazgolistView_Refreshing(object sender, EventArgs e)
        {
            ListarHallazgos();
            // The reload is synchronous, so the refresh indicator can be cleared right after it.
            HallazgolistView.IsRefreshing = false;
        }

        private void TapGestureRecognizer_Tapped_sincro(object sender, EventArgs e)
        {
            // The record is the CommandParameter of the first gesture recognizer on the tapped
            // view.
            var hallazgo = ((sender as View).GestureRecognizers[0] as TapGestureRecognizer).CommandParameter as lc_pro_hallazgo;
            // The popup is green with "Registro Sincronizado" when the record is synced and red
            // otherwise.
            VarGlobal._mensaje = new pg_mensaje(new ent_mensaje() { ico_mensaje = "fas-cloud-upload-alt", tit_mensaje = "Sincronizado", tex_mensaje = hallazgo.sincronizado ? "Registro Sincronizado" : "Registro NO Sincronizado", col_mensaje = hallazgo.sincronizado ? "#04B404" : "#DF0101" });
            Navigation.PushPopupAsync(VarGlobal._mensaje, true);
        }

        private async void btnMenu_Clicked(object sender, EventArgs e)
        {
            await QuitarBotones();
            await Navigation.PushPopupAsync(loadingPage, true);
            await Navigation.PushModalAsync(new MasterDetailPage1("pg_factores"));
            await Navigation.RemovePopupPageAsync(loadingPage, true);
        }

        private async void btnSincro_Clicked(object sender, EventArgs e)
        {
            // Without a connection the tap does nothing.
            if (CrossConnectivity.Current.IsConnected)
            {
                await Navigation.PushPopupAsync(loadingPage, true);
                // The sync runs on a worker thread while the loading popup shows, and the list
                // reloads after it returns.
                await System.Threading.Tasks.Task.Run(() =>
                {
                    Syncr.onLineProHallazgo("");
                });
                ListarHallazgos();
                await Navigation.RemovePopupPageAsync(loadingPage, true);
            }
        }
    }
}
