/*
 * Lists the incidents of the current company and unit from local storage, highest code first, and
 * handles new, delete, refresh, menu and sync actions. "Nuevo" resets VarGlobal.pro_incidente to a
 * blank record, titled from Param_pro_incidente, before opening pg_pro_incidente_mnt in mode "N".
 * Deletion needs an unsynced record owned by the current user plus a confirmation. The slow
 * actions show the shared loading popup and remove it once they finish.
 */
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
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
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_incidente_qry : ContentPage
    {
        /// <summary>
        /// One loading popup is shared by every handler on this page.
        /// </summary>
        public pg_Loading loadingPage = new pg_Loading();

        public pg_pro_incidente_qry()
        {
            InitializeComponent();
            ListarIncidentes();
        }

        private void ListarIncidentes()
        {
            // Filtered only by company and unit, so incidents of every user are listed; ownership
            // is checked only when deleting.
            List<lc_pro_incidente> lista = new lc_pro_incidente_Data().Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad).ToList();
            slMensaje.IsVisible = lista.Count <= 0;
            for (int i = 0; i < lista.Count; i++)
            {
                lista[i].int_etiqueta = VarGlobal.i_etiqueta;
                lista[i].int_contenido = VarGlobal.i_contenido;
            }
            // Sorted by cod_incidente descending.
            IncidentelistView.ItemsSource = lista.OrderByDescending(x => x.cod_incidente).ToList();
        }

        private async void btnNuevo_Clicked(object sender, EventArgs e)
        {
            // The page is disabled until the form is pushed, so a second tap cannot open another
            // one.
            this.Content.IsEnabled = false;
            await Navigation.PushPopupAsync(loadingPage, true);
            VarGlobal.pro_incidente = new lc_pro_incidente();
            // The title is "Nuevo " plus the incident label configured for the company.
            VarGlobal.pro_incidente.titulo = "Nuevo " + Param_pro_incidente.sTexTitulo(VarGlobal.cod_empresa);
            VarGlobal.pro_incidente.cod_incidente = "";
            VarGlobal.pro_incidente.retorno = "pg_pro_incidente_qry";
            await Navigation.PushAsync(new pg_pro_incidente_mnt("N") { Title = VarGlobal.pro_incidente.titulo });
            // The loading popup is removed only after the form has been pushed.
            await Navigation.RemovePopupPageAsync(loadingPage, true);
            this.Content.IsEnabled = true;
        }

        private async void btnEli_Clicked(object sender, EventArgs e)
        {
            var incidente = (sender as Button).CommandParameter as lc_pro_incidente;
            // Only an unsynced record reported by the current user can be deleted; any other case
            // shows an error popup.
            if (!incidente.sincronizado && incidente.cod_personal == VarGlobal.cod_personal)
            {
                // Show completes with the user's answer, and a false answer leaves the record in
                // place.
                bool result = await new pg_confirmacion(new ent_mensaje() { tip_mensaje = "WAR", tit_mensaje = Param_pro_incidente.sTexTitulo(VarGlobal.cod_empresa), tex_mensaje = "¿Desea Eliminar Registro?" }).Show();
                if (result)
                {
                    new lc_pro_incidente_Data().EliminarUno(incidente, true);
                    // The list is rebuilt from storage so the deleted row disappears.
                    ListarIncidentes();
                }
            }
            else
            {
                VarGlobal._mensaje = new pg_mensaje(new ent_mensaje() { tip_mensaje = "ERR", tit_mensaje = "Error de validación", tex_mensaje = "No se puede eliminar " + Param_pro_incidente.sTexTitulo(VarGlobal.cod_empresa) });
                await Navigation.PushPopupAsync(VarGlobal._mensaje, true);
            }
        }

        private void IncidentelistView_Refreshing(object sender, EventArgs e)
        {
            ListarIncidentes();
            // The reload is synchronous, so the refresh indicator can be cleared right after it.
            IncidentelistView.IsRefreshing = false;
        }

        private async void btnMenu_Clicked(object sender, EventArgs e)
        {
            // The loading popup covers the building of the menu page.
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
                    Syncr.onLineProIncidente();
                });
                ListarIncidentes();
                await Navigation.RemovePopupPageAsync(loadingPage, true);
            }
        }
    }
}
