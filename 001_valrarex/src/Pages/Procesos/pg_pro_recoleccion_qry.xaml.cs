/*
 * Lists type "R" collection records for the company, unit and staff member held in
 * Recursos.VarGlobal, and lets the user create, edit, delete or check the sync state of each one.
 * On construction the page loads the local list and, when a connection is present, runs an online
 * sync that reloads the list once it ends. Create and edit put the chosen record in
 * Recursos.VarGlobal.pro_recoleccion and then open pg_pro_recoleccion_mnt with mode "N" or "M".
 * Delete removes the local row and, for 12-character codes, also inserts an lc_pro_elimina entry.
 */
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Procesos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_recoleccion_qry : ContentPage
    {
        /// <summary>
        /// Loading popup shared by the new, edit and delete handlers, which each push it before
        /// their work and remove it afterwards.
        /// </summary>
        public pg_Loading loadingPage = new pg_Loading();

        public pg_pro_recoleccion_qry()
        {
            InitializeComponent();

            // Sincronizar is async void and is not awaited, so ListarRecoleccion below runs first
            // on local data. The sync reloads the list again when it finishes.
            Sincronizar();
            ListarRecoleccion();
        }

        private void ListarRecoleccion()
        {
            Data.DataLite.lc_pro_recoleccion_Data pro = new Data.DataLite.lc_pro_recoleccion_Data();
            // All rows are loaded first, then filtered in memory by the current company, unit and
            // staff member, keeping only type "R".
            List<Data.ORM.lc_pro_recoleccion> list = pro.Listar().Where(x => x.cod_empresa == Recursos.VarGlobal.cod_empresa
                                                                                       && x.cod_unidad == Recursos.VarGlobal.cod_unidad
                                                                                       && x.tip_recoleccion == "R"
                                                                                       && x.cod_personal == Recursos.VarGlobal.cod_personal).ToList();

            // Shows the empty-state message when the filter leaves no rows.
            slMensaje.IsVisible = list.Count <= 0;

            List<Data.ORM.lc_pro_recoleccion> listok = RecorrerLista(list);
            RecoleccionlistView.ItemsSource = listok.OrderByDescending(x => x.cod_recoleccion).ToList();
        }

        private List<Data.ORM.lc_pro_recoleccion> RecorrerLista(List<Data.ORM.lc_pro_recoleccion> lista)
        {
            // Changes the rows in place and returns the same list. Synced rows get green "#04B404"
            // and unsynced rows get red "#DF0101".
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
            // The page is disabled while navigation is in progress so repeated taps can't push the
            // target page twice.
            Content.IsEnabled = false;
            await Navigation.PushPopupAsync(loadingPage);

            Recursos.VarGlobal.pro_recoleccion = new Data.ORM.lc_pro_recoleccion();
            Recursos.VarGlobal.pro_recoleccion.titulo = "Nueva Recoleccion";

            // A new record starts with an empty code and type "R" and opens in mode "N".
            Recursos.VarGlobal.pro_recoleccion.cod_recoleccion = "";
            Recursos.VarGlobal.pro_recoleccion.tip_recoleccion = "R";

            await Navigation.PushAsync(new pg_pro_recoleccion_mnt("N") { Title = Recursos.VarGlobal.pro_recoleccion.titulo });

            await Navigation.RemovePopupPageAsync(loadingPage);
            Content.IsEnabled = true;
        }

        private async void btnMod_Clicked(object sender, EventArgs e)
        {
            Content.IsEnabled = false;
            await Navigation.PushPopupAsync(loadingPage);

            // The record bound to the tapped row's button becomes the global selection before the
            // edit page opens in mode "M".
            Recursos.VarGlobal.pro_recoleccion = (sender as Button).CommandParameter as Data.ORM.lc_pro_recoleccion;
            Recursos.VarGlobal.pro_recoleccion.titulo = "Modificar Recoleccion";

            await Navigation.PushAsync(new pg_pro_recoleccion_mnt("M") { Title = Recursos.VarGlobal.pro_recoleccion.titulo });

            await Navigation.RemovePopupPageAsync(loadingPage);
            Content.IsEnabled = true;
        }

        private async void btnEli_Clicked(object sender, EventArgs e)
        {
            Content.IsEnabled = false;

            Recursos.VarGlobal.pro_recoleccion = (sender as Button).CommandParameter as Data.ORM.lc_pro_recoleccion;

            Pages.Popup.pg_confirmacion ventana = new Pages.Popup.pg_confirmacion(new Pages.Popup.ent_mensaje()
            {
                tip_mensaje = "WAR",
                tit_mensaje = "Recoleccion",
                tex_mensaje = "¿Desea Eliminar Registro?"
            });

            // The loading popup and the list reload below run whether the user confirms or
            // cancels.
            bool resp = await ventana.Show();

            await Navigation.PushPopupAsync(loadingPage);

            if (resp)
            {
                Data.DataLite.lc_pro_recoleccion_Data pro = new Data.DataLite.lc_pro_recoleccion_Data();
                pro.EliminarUno(Recursos.VarGlobal.pro_recoleccion);

                // Only codes of exactly 12 characters get a deletion entry with company, unit,
                // module, code and ip. Any other code, such as an empty one, is removed locally
                // only.
                if (Recursos.VarGlobal.pro_recoleccion.cod_recoleccion.Length == 12)
                {
                    Data.DataLite.lc_pro_elimina_Data elimino = new Data.DataLite.lc_pro_elimina_Data();
                    elimino.Insertar(new Data.ORM.lc_pro_elimina()
                    {
                        cod_empresa = Recursos.VarGlobal.cod_empresa,
                        cod_unidad = Recursos.VarGlobal.cod_unidad,
                        cod_modulo = Recursos.VarGlobal.cod_modulo,
                        cod_referencia = Recursos.VarGlobal.pro_recoleccion.cod_recoleccion,
                        ip = Recursos.VarGlobal.ip
                    });
                }
            }

            ListarRecoleccion();

            await Navigation.RemovePopupPageAsync(loadingPage);

            Content.IsEnabled = true;
        }

        private void RecoleccionlistView_Refreshing(object sender, EventArgs e)
        {
            ListarRecoleccion();
            // The reload is synchronous, so the pull-to-refresh spinner is stopped right after it.
            RecoleccionlistView.IsRefreshing = false;
        }

        private async void btnMenu_Clicked(object sender, EventArgs e)
        {
            // This local popup hides the field of the same name, so the shared one is left
            // untouched.
            pg_Loading loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);

            await Navigation.PushModalAsync(new Pages.MasterMenu.MasterDetailPage1("pg_factores"));

            await Navigation.RemovePopupPageAsync(loadingPage);
        }

        private void TapGestureRecognizer_Tapped_sincro(object sender, EventArgs e)
        {
            // The record comes from the CommandParameter of the first gesture recognizer on the
            // tapped label.
            Recursos.VarGlobal.pro_recoleccion = ((sender as Label).GestureRecognizers[0] as TapGestureRecognizer).CommandParameter as Data.ORM.lc_pro_recoleccion;

            Recursos.VarGlobal._mensaje = new Popup.pg_mensaje(new Popup.ent_mensaje()
            {
                ico_mensaje = "fas-cloud-upload-alt",
                tit_mensaje = "Sincronizado",
                tex_mensaje = Recursos.VarGlobal.pro_recoleccion.sincronizado ? "Registro Sincronizado" : "Registro NO Sincronizado",
                col_mensaje = Recursos.VarGlobal.pro_recoleccion.sincronizado ? "#04B404" : "#DF0101"
            });

            // The popup push is not awaited, so the handler returns straight away.
            Navigation.PushPopupAsync(Recursos.VarGlobal._mensaje);
        }

        private async void Sincronizar()
        {
            // With no connection nothing happens, and the list already loaded from local data
            // stays as it is.
            if (CrossConnectivity.Current.IsConnected)
            {
                pg_Loading loadingPage = new pg_Loading();
                await Navigation.PushPopupAsync(loadingPage);

                // The sync runs on a thread-pool thread, so the UI is free while it runs. Removing
                // the popup and reloading the list happen after it completes.
                await Task.Run(() => Recursos.Syncr.onLineProRecoleccion());

                await Navigation.RemovePopupPageAsync(loadingPage);
                ListarRecoleccion();
            }
        }
    }
}
