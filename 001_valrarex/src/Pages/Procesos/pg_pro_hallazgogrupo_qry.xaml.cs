/*
 * Shows the current user's open inspection groups (state "01") for the active company and unit,
 * read from local data, and hands the tapped one to other pages. ListarInspecciones fills each
 * row's progress-bar widths, sync colour and findings count. Every button handler stores its row's
 * record in VarGlobal before navigating, because the next page takes its record from VarGlobal and
 * not from a parameter. The constructor fills the list first, then starts Sincronizar, which fills
 * it again once a background sync finishes.
 */
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Pages.MasterMenu;
using valrarex.Pages.Popup;
using valrarex.Pages.Procesos;
using valrarex.Recursos;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Procesos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class pg_pro_hallazgogrupo_qry : ContentPage
    {
        /// <summary>
        /// Shared loading popup: the detail, new, edit and delete handlers show and remove this
        /// same instance.
        /// </summary>
        public pg_Loading loadingPage = new pg_Loading();
        public pg_pro_hallazgogrupo_qry()
        {
            InitializeComponent();
            ListarInspecciones();
            Sincronizar();
        }

        private void ListarInspecciones()
        {
            lc_pro_hallazgo_Data data = new lc_pro_hallazgo_Data();
            lc_pro_hallazgogrupo_Data data2 = new lc_pro_hallazgogrupo_Data();
            // Filters on company, unit, state "01" and the logged-in person. An empty result shows
            // the slMensaje notice at the next line.
            List<lc_pro_hallazgogrupo> lista = data2.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad && x.cod_estado == "01" && x.cod_personal == VarGlobal.cod_personal).ToList();
            slMensaje.IsVisible = lista.Count <= 0;

            for (int i = 0; i < lista.Count; i++)
            {
                lista[i].i_avance = Convert.ToInt32(lista[i].por_avance);
                // Usable bar width is the screen width less 40. The two bar segments below split
                // it by percentage.
                int iScrSize = Convert.ToInt32(App.ScreenSize.Width) - 40;
                // With a 400-wide screen (360 usable) and por_avance 25, the filled part is
                // 360*25/100 = 90 and the remainder at the next line is 360*75/100 = 270.
                lista[i].i_avance_ini = Convert.ToInt32(iScrSize * lista[i].por_avance / 100);
                lista[i].i_avance_fin = Convert.ToInt32(iScrSize * (100 - lista[i].por_avance) / 100);

                // Green marks rows already synchronised and red marks pending ones. The sync popup
                // in TapGestureRecognizer_Tapped_sincro uses the same two colours.
                if (lista[i].sincronizado)
                {
                    lista[i].sincr_color = "#04B404";
                }
                else
                {
                    lista[i].sincr_color = "#DF0101";
                }

                lista[i].int_etiqueta = VarGlobal.i_etiqueta;
                lista[i].int_contenido = VarGlobal.i_contenido;

                // Counts findings whose cod_referencia equals this group's code. The findings list
                // is read again on every iteration.
                lista[i].num_hallazgo = data.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad && x.cod_referencia == lista[i].cod_hgrupo).Count();
                lista[i].ver_hallazgo = lista[i].num_hallazgo > 0;
                // Builds the label from the count: 1 gives "1 Hallazgo", 3 gives "3 Hallazgos", 0
                // gives "Sin Hallazgos".
                lista[i].txt_hallazgo = lista[i].num_hallazgo > 0 ? lista[i].num_hallazgo.ToString().Trim() + " Hallazgo" + (lista[i].num_hallazgo == 1 ? "" : "s") : "Sin Hallazgos";

            }

            // Newest-first by ordinal string order of cod_hgrupo, not by numeric value.
            HgrupolistView.ItemsSource = lista.OrderByDescending(x => x.cod_hgrupo).ToList();
        }

        /// <summary>
        /// Opens the findings list for the tapped group. It first builds a new finding with module
        /// "HG", whose reference is the group code and whose location, labour, equipment and
        /// management-system fields are copied from the group.
        /// </summary>
        private async void btnHall_Clicked(object sender, EventArgs e)
        {
            var elem = (Button)sender;
            VarGlobal.pro_hallazgogrupo = elem.CommandParameter as lc_pro_hallazgogrupo;

            VarGlobal.pro_hallazgo = new lc_pro_hallazgo();
            VarGlobal.pro_hallazgo.cod_modulo = "HG";
            VarGlobal.pro_hallazgo.cod_referencia = VarGlobal.pro_hallazgogrupo.cod_hgrupo;
            VarGlobal.pro_hallazgo.cod_personal = VarGlobal.pro_hallazgogrupo.cod_personal;

            VarGlobal.pro_hallazgo.cod_tipoubicacion = VarGlobal.pro_hallazgogrupo.cod_tipoubicacion;
            VarGlobal.pro_hallazgo.nom_tipoubicacion = VarGlobal.pro_hallazgogrupo.nom_tipoubicacion;

            VarGlobal.pro_hallazgo.cod_lugar = VarGlobal.pro_hallazgogrupo.cod_lugar;
            VarGlobal.pro_hallazgo.nom_lugar = VarGlobal.pro_hallazgogrupo.nom_lugar;

            VarGlobal.pro_hallazgo.cod_labor = VarGlobal.pro_hallazgogrupo.cod_labor;
            VarGlobal.pro_hallazgo.nom_labor = VarGlobal.pro_hallazgogrupo.nom_labor;

            VarGlobal.pro_hallazgo.cod_equipo = VarGlobal.pro_hallazgogrupo.cod_equipo;
            VarGlobal.pro_hallazgo.nom_equipo = VarGlobal.pro_hallazgogrupo.nom_equipo;

            VarGlobal.pro_hallazgo.cod_sisgestion = VarGlobal.pro_hallazgogrupo.cod_sisgestion;
            VarGlobal.pro_hallazgo.nom_sisgestion = VarGlobal.pro_hallazgogrupo.nom_sisgestion;

            // The title, type and ret_hallazgo_padre (this page's class name) are left in
            // VarGlobal for the findings page to read.
            VarGlobal.tit_inspeccion_hall = VarGlobal.pro_hallazgogrupo.tit_hgrupo;
            VarGlobal.tip_inspeccion_hall = VarGlobal.pro_hallazgogrupo.nom_tbltipohgrupo;
            VarGlobal.ret_hallazgo_padre = "pg_pro_hallazgogrupo_qry";

            await Navigation.PushModalAsync(new MasterDetailPage1("pg_pro_hallazgo_qry"));
        }

        private async void btnMas_Clicked(object sender, EventArgs e)
        {
            // Content is disabled while the loading popup is up, so a second tap can't push
            // another page. It is enabled again once navigation returns.
            this.Content.IsEnabled = false;
            await Navigation.PushPopupAsync(loadingPage, true);
            var elem = (Button)sender;
            VarGlobal.pro_hallazgogrupo = elem.CommandParameter as lc_pro_hallazgogrupo;
            await Navigation.PushAsync(new pg_pro_hallazgogrupo_det() { Title = "Inspección: " + VarGlobal.pro_hallazgogrupo.cod_hgrupo });
            await Navigation.RemovePopupPageAsync(loadingPage, true);
            this.Content.IsEnabled = true;
        }

        private async void btnNuevo_Clicked(object sender, EventArgs e)
        {
            this.Content.IsEnabled = false;
            await Navigation.PushPopupAsync(loadingPage, true);
            // A fresh record with an empty code, opened in mode "N". The edit handler below uses
            // "M" with an existing row.
            VarGlobal.pro_hallazgogrupo = new lc_pro_hallazgogrupo();
            VarGlobal.pro_hallazgogrupo.titulo = "Nueva Inspección";
            VarGlobal.pro_hallazgogrupo.cod_hgrupo = "";
            await Navigation.PushAsync(new pg_pro_hallazgogrupo_mnt("N") { Title = VarGlobal.pro_hallazgogrupo.titulo });
            await Navigation.RemovePopupPageAsync(loadingPage, true);
            this.Content.IsEnabled = true;
        }

        private async void btnMod_Clicked(object sender, EventArgs e)
        {
            this.Content.IsEnabled = false;
            await Navigation.PushPopupAsync(loadingPage, true);
            var elem = (Button)sender;
            VarGlobal.pro_hallazgogrupo = elem.CommandParameter as lc_pro_hallazgogrupo;
            // Sets the title on the list item itself, since CommandParameter is the bound row
            // object.
            VarGlobal.pro_hallazgogrupo.titulo = "Modificar Inspección";
            await Navigation.PushAsync(new pg_pro_hallazgogrupo_mnt("M") { Title = VarGlobal.pro_hallazgogrupo.titulo });
            await Navigation.RemovePopupPageAsync(loadingPage, true);
            this.Content.IsEnabled = true;
        }

        private async void btnEli_Clicked(object sender, EventArgs e)
        {
            this.Content.IsEnabled = false;
            var elem = (Button)sender;
            VarGlobal.pro_hallazgogrupo = elem.CommandParameter as lc_pro_hallazgogrupo;

            // Deleting is allowed only when progress is zero, the state is still "01" and the
            // current user created the record. Anything else shows the validation error popup.
            if (VarGlobal.pro_hallazgogrupo.por_avance == 0 && VarGlobal.pro_hallazgogrupo.cod_estado == "01" && VarGlobal.pro_hallazgogrupo.usu_crea == VarGlobal.cod_usuario)
            {
                pg_confirmacion pg = new pg_confirmacion(new ent_mensaje() { tip_mensaje = "WAR", tit_mensaje = "Inspección", tex_mensaje = "¿Desea Eliminar Registro?" });
                bool result = await pg.Show();
                await Navigation.PushPopupAsync(loadingPage, true);
                if (result)
                {
                    lc_pro_hallazgogrupo_Data data = new lc_pro_hallazgogrupo_Data();
                    // The local row is removed and the list refilled before the deletion log step.
                    // That step still reads the removed record from VarGlobal.
                    data.EliminarUno(VarGlobal.pro_hallazgogrupo);
                    ListarInspecciones();
                    // Only codes exactly 12 characters long also get an lc_pro_elimina entry,
                    // holding company, unit, module, reference and device IP.
                    if (VarGlobal.pro_hallazgogrupo.cod_hgrupo.Length == 12)
                    {
                        lc_pro_elimina_Data data2 = new lc_pro_elimina_Data();
                        data2.Insertar(new lc_pro_elimina() { cod_empresa = VarGlobal.cod_empresa, cod_unidad = VarGlobal.cod_unidad, cod_modulo = VarGlobal.cod_modulo, cod_referencia = VarGlobal.pro_hallazgogrupo.cod_hgrupo, ip = VarGlobal.ip });
                    } 
                }
                await Navigation.RemovePopupPageAsync(loadingPage, true);
            }
            else
            {
                VarGlobal._mensaje = new pg_mensaje(new ent_mensaje() { tip_mensaje = "ERR", tit_mensaje = "Error de validación", tex_mensaje = "No se puede eliminar Inspección" });
                await Navigation.PushPopupAsync(VarGlobal._mensaje, true);
            }
            this.Content.IsEnabled = true;
        }

        private void HgrupolistView_Refreshing(object sender, EventArgs e)
        {
            ListarInspecciones();
            // The list is refilled synchronously, so the refresh spinner is cleared straight
            // after.
            HgrupolistView.IsRefreshing = false;
        }

        private void TapGestureRecognizer_Tapped_sincro(object sender, EventArgs e)
        {
            var elem = (Label)sender;
            // The record comes from the label's first gesture recognizer's CommandParameter, so
            // the label must have that recognizer at index 0.
            VarGlobal.pro_hallazgogrupo = (elem.GestureRecognizers[0] as TapGestureRecognizer).CommandParameter as lc_pro_hallazgogrupo;
            VarGlobal._mensaje = new pg_mensaje(new ent_mensaje() { ico_mensaje = "fas-cloud-upload-alt", tit_mensaje = "Sincronizado", tex_mensaje = VarGlobal.pro_hallazgogrupo.sincronizado ? "Registro Sincronizado" : "Registro NO Sincronizado", col_mensaje = VarGlobal.pro_hallazgogrupo.sincronizado ? "#04B404" : "#DF0101" });
            // Not awaited, so the handler returns before the popup has opened.
            Navigation.PushPopupAsync(VarGlobal._mensaje, true);
        }

        private async void btnMenu_Clicked(object sender, EventArgs e)
        {
            // A local loading page that hides the shared field. It opens the master-detail page on
            // "pg_factores".
            pg_Loading loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage, true);
            await Navigation.PushModalAsync(new MasterDetailPage1("pg_factores"));
            await Navigation.RemovePopupPageAsync(loadingPage, true);
        }

        void Sincronizar()
        {
            // Does nothing offline: no popup, no sync and no refill.
            if (CrossConnectivity.Current.IsConnected)
            {
                pg_Loading loadingPage = new pg_Loading();

                Navigation.PushPopupAsync(loadingPage, true);
                lc_pro_hallazgogrupo_Data dataHallazgogrupo = new lc_pro_hallazgogrupo_Data();

                // Snapshot of records neither synchronised nor in progress, taken before the sync
                // runs. It decides later whether the list needs a refill.
                List<lc_pro_hallazgogrupo> lista = dataHallazgogrupo.Listar().Where(x => !x.sincronizado && !x.procesando).ToList();

                // Syncr.onLineProHallazgoGrupo runs off the UI thread. ContinueWith runs whether
                // the task succeeded or faulted, so the popup is removed either way.
                System.Threading.Tasks.Task.Run(() =>
                {
                    Syncr.onLineProHallazgoGrupo();
                }).ContinueWith(t =>
                {
                    // List and popup changes must happen on the main thread, hence the marshal
                    // back from the continuation.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // If nothing was pending at the start, the list is left as the constructor
                        // built it.
                        if (lista.Count > 0)
                        {
                            ListarInspecciones();
                        }

                        Navigation.RemovePopupPageAsync(loadingPage, true);
                    });
                });
            }
        }
    }

}
