/*
 * A Xamarin.Forms page that lists the current user's internment records (type "I") from local
 * storage and colors each one by its sync state. It also opens the new, edit and delete flows. On
 * construction it starts a background upload of unsynced records when a connection exists, and it
 * fills the list. New and edit both store a record in VarGlobal.pro_recoleccion before pushing
 * pg_pro_internamiento_mnt with mode "N" or "M". While each async step runs, Content is disabled
 * and a loading popup is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using valrarex.Data.ORM;
using valrarex.Data.DataLite;
using valrarex.Recursos;
using valrarex.Pages.Popup;
using Rg.Plugins.Popup.Pages;

namespace valrarex.Pages.Procesos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_internamiento_qry : ContentPage
    {

        /// <summary>
        /// Loading popup shared by the new, edit and delete handlers; btnMenu_Clicked and
        /// Sincronizar create their own.
        /// </summary>
        public pg_Loading loadingPage = new pg_Loading();

        public pg_pro_internamiento_qry()
        {
            InitializeComponent();
            // Sincronizar is async void, so the constructor does not wait for it; the list is
            // first filled from current local data and reloaded after the upload only if records
            // were pending.
            Sincronizar();
            ListarInternamiento();
        }

        private void ListarInternamiento()
        {
            lc_pro_recoleccion_Data recoleccionData = new lc_pro_recoleccion_Data();
            // Keeps only records of type "I" for the current company, unit and staff member.
            List<lc_pro_recoleccion> recoleccion = recoleccionData.Listar().Where(x=>x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad && x.tip_recoleccion == "I" && x.cod_personal == VarGlobal.cod_personal).ToList();
            // The empty-list message shows exactly when the filtered count is zero.
            slMensaje.IsVisible = recoleccion.Count <= 0?true:false;
            List<lc_pro_recoleccion> newRecoleccion = RecorrerLista(recoleccion);
            // Sorts by cod_recoleccion as a string, descending, so new records with an empty code
            // sort last.
            RecoleccionlistView.ItemsSource = newRecoleccion.OrderByDescending(x=>x.cod_recoleccion).ToList();
        }

        /// <summary>
        /// Sets sincr_color in place on the same objects and returns the same list: green for
        /// synced records, red for all others.
        /// </summary>
        private List<lc_pro_recoleccion> RecorrerLista(List<lc_pro_recoleccion> lista)
        {
            for (int i = 0; i < lista.Count; i++)
            {
                if (lista[i].sincronizado)
                {
                    lista[i].sincr_color = "#04B404";
                }
                else
                {
                    lista[i].sincr_color = "#DF0101";
                }
            }

            return lista;
        }

        private async void btnNuevo_Clicked(object sender, EventArgs e)
        {
            Content.IsEnabled = false;
            await Navigation.PushPopupAsync(loadingPage);
            VarGlobal.pro_recoleccion = new lc_pro_recoleccion();
            VarGlobal.pro_recoleccion.titulo = "Nuevo Internamiento";
            // An empty code together with mode "N" marks a record not yet saved.
            VarGlobal.pro_recoleccion.cod_recoleccion = "";
            VarGlobal.pro_recoleccion.tip_recoleccion = "I";
            await Navigation.PushAsync(new pg_pro_internamiento_mnt("N") { Title = VarGlobal.pro_recoleccion.titulo });
            await Navigation.RemovePopupPageAsync(loadingPage);
            Content.IsEnabled = true;
        }

        private async void btnMod_Clicked(object sender, EventArgs e)
        {
            Content.IsEnabled = false;
            await Navigation.PushPopupAsync(loadingPage);
            // The button's CommandParameter holds the row's record object, cast by reference
            // rather than copied.
            VarGlobal.pro_recoleccion = ((Button)sender).CommandParameter as lc_pro_recoleccion;
            VarGlobal.pro_recoleccion.titulo = "Modificar Internamiento";
            await Navigation.PushAsync(new pg_pro_internamiento_mnt("M") { Title = VarGlobal.pro_recoleccion.titulo });
            await Navigation.RemovePopupPageAsync(loadingPage);
            Content.IsEnabled = true;
        }

        private async void btnEli_Clicked(object sender, EventArgs e)
        {
            Content.IsEnabled = false;
            VarGlobal.pro_recoleccion = ((Button)sender).CommandParameter as lc_pro_recoleccion;
            ent_mensaje mens = new ent_mensaje() { tip_mensaje = "WAR", tit_mensaje = "Recoleccion", tex_mensaje = "¿Desea Eliminar Registro?" };
            pg_confirmacion confirmacionPopup = new pg_confirmacion(mens);
            var resp = await confirmacionPopup.Show();
            // The popup is shown and the list reloaded whether or not the user confirmed.
            await Navigation.PushPopupAsync(loadingPage);
            if (resp)
            {
                lc_pro_recoleccion_Data recoleccionData = new lc_pro_recoleccion_Data();
                recoleccionData.EliminarUno(VarGlobal.pro_recoleccion);
                // Only codes of exactly 12 characters also get an lc_pro_elimina row carrying
                // company, unit, module, code and ip; any other code is only removed locally.
                if (VarGlobal.pro_recoleccion.cod_recoleccion.Length == 12)
                {
                    lc_pro_elimina_Data eliminaData = new lc_pro_elimina_Data();
                    eliminaData.Insertar(new lc_pro_elimina()
                    {
                        cod_empresa = VarGlobal.cod_empresa,
                        cod_unidad = VarGlobal.cod_unidad,
                        cod_modulo = VarGlobal.cod_modulo,
                        cod_referencia = VarGlobal.pro_recoleccion.cod_recoleccion,
                        ip = VarGlobal.ip
                    });
                }
            }
            ListarInternamiento();
            await Navigation.RemovePopupPageAsync(loadingPage);
            Content.IsEnabled = true;
        }

        private void RecoleccionlistView_Refreshing(object sender, EventArgs e)
        {
            ListarInternamiento();
            // The reload is synchronous, so the pull-to-refresh spinner can be stopped right after
            // it.
            RecoleccionlistView.IsRefreshing = false;
        }

        private void TapGestureRecognizer_Tapped_sincro(object sender, EventArgs e)
        {
            // The label's first gesture recognizer carries the record as its CommandParameter.
            VarGlobal.pro_recoleccion = ((TapGestureRecognizer)((Label)sender).GestureRecognizers[0]).CommandParameter as lc_pro_recoleccion;
            ent_mensaje mens = new ent_mensaje() { ico_mensaje = "fas-cloud-upload-alt", tit_mensaje = "Sincronizado", tex_mensaje = VarGlobal.pro_recoleccion.sincronizado ? "Registro Sincronizado" : "Registro NO Sincronizado", col_mensaje = VarGlobal.pro_recoleccion.sincronizado ? "#04B404" : "#DF0101" };
            VarGlobal._mensaje = new pg_mensaje(mens);
            // Not awaited; the popup opens without the handler waiting for it.
            Navigation.PushPopupAsync(VarGlobal._mensaje);
        }

        private async void btnMenu_Clicked(object sender, EventArgs e)
        {
            pg_Loading loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);
            await Navigation.PushModalAsync(new MasterMenu.MasterDetailPage1("pg_factores", null));
            await Navigation.RemovePopupPageAsync(loadingPage);
        }

        private async void Sincronizar()
        {
            bool conectadoWifi = CrossConnectivity.Current.IsConnected;
            if (conectadoWifi)
            {
                pg_Loading loadingPage = new pg_Loading();
                Navigation.PushPopupAsync(loadingPage);
                lc_pro_recoleccion_Data recoleccionData = new lc_pro_recoleccion_Data();
                // Pending records are counted before the upload starts, across all companies and
                // types, skipping those marked as processing.
                List<lc_pro_recoleccion> registros = recoleccionData.Listar().Where(x=>!x.sincronizado && !x.procesando).ToList();
                Task tarea = Task.Run(() =>
                {
                    Syncr.onLineProRecoleccion();
                });
                // With no pending records the upload task still runs but is not awaited, and the
                // popup is removed at once.
                if (registros.Count > 0)
                {
                    await tarea;
                    ListarInternamiento();
                }
                Navigation.RemovePopupPageAsync(loadingPage);
            }
        }
    }
}
