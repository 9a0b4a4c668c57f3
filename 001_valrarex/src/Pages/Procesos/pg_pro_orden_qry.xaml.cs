/*
 * Lists the work orders stored on the device for the current VarGlobal company, unit and staff
 * code, and lets the user create, modify, sign, share or delete them. Every refresh reads all
 * orders through lc_pro_orden_Data, filters them, sets per-row display flags and binds them newest
 * first. Each action first stores the chosen order in VarGlobal.pro_orden, which the edit page and
 * the store calls then read. When the device is online, Sincronizar runs Syncr.onLineProOrden in
 * the background and reloads the list afterwards; the constructor and the sign action both call
 * it.
 */
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Pages.MasterMenu;
using valrarex.Pages.Popup;
using valrarex.Recursos;
using ZALREVIA.Infraestructura.Parametros;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Procesos
{
#pragma warning disable XAMLC
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_orden_qry : ContentPage
    {
        /// <summary>
        /// Loading popup shared by the new, modify, sign and delete handlers, which push it and
        /// remove it again; btnMenu_Clicked and Sincronizar create their own instances instead.
        /// </summary>
        public pg_Loading loadingPage = new pg_Loading();

        public pg_pro_orden_qry()
        {
            InitializeComponent();
            BindingContext = this;
            NavigationPage.SetHasBackButton(this, false);

            // Sincronizar is async void and is not awaited, so ListarOrdenes shows local data at
            // once, and Sincronizar lists again when it finishes if the device is online.
            Sincronizar();
            ListarOrdenes();
        }

        private void ListarOrdenes()
        {
            var Base = new lc_pro_orden_Data().Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa
                                                            && x.cod_unidad == VarGlobal.cod_unidad
                                                            && x.cod_personal == VarGlobal.cod_personal).ToList();

            // Shows the empty-list message only when the filter leaves no rows.
            slMensaje.IsVisible = Base.Count <= 0;
            List<lc_pro_orden> lst_Base = RecorrerLista(Base);

            // cod_orden is a string, so the descending order compares the codes as text.
            OrdenlistView.ItemsSource = lst_Base.OrderByDescending(x => x.cod_orden).ToList();
        }

        private List<lc_pro_orden> RecorrerLista(List<lc_pro_orden> lst_Base)
        {
            for (int i = 0; i < lst_Base.Count; i++)
            {
                // These three header flags depend only on the company but are still looked up
                // again for every row.
                lst_Base[i].ver_ubicacion = Param_pro_orden.bVerCabUbicacion(VarGlobal.cod_empresa);
                lst_Base[i].ver_actividad = Param_pro_orden.bVerCabActividad(VarGlobal.cod_empresa);
                lst_Base[i].ver_origen = Param_pro_orden.bVerModulo(VarGlobal.cod_empresa);

                // Only orders in state "01" can be modified, deleted or signed; after signing, the
                // state is "02" and all three buttons are hidden.
                lst_Base[i].ver_modificar = lst_Base[i].cod_estado == "01";
                lst_Base[i].ver_eliminar = lst_Base[i].cod_estado == "01";
                lst_Base[i].ver_firmar = lst_Base[i].cod_estado == "01";
                lst_Base[i].ver_adjunto = !String.IsNullOrEmpty(lst_Base[i].adj_orden);

                // Green marks a row already synced, and red marks one still pending upload.
                if (lst_Base[i].sincronizado)
                { lst_Base[i].sincr_color = "#04B404"; }
                else
                { lst_Base[i].sincr_color = "#DF0101"; }

                lst_Base[i].int_etiqueta = VarGlobal.i_etiqueta;
                lst_Base[i].int_contenido = VarGlobal.i_contenido;
            }

            return lst_Base;
        }

        private async void btnNuevo_Clicked(object sender, EventArgs e)
        {
            Content.IsEnabled = false;
            await Navigation.PushPopupAsync(loadingPage);

            // A new order starts with an empty code, and the edit page gets mode "N" and reads the
            // order from VarGlobal.pro_orden.
            VarGlobal.pro_orden = new lc_pro_orden();
            VarGlobal.pro_orden.titulo = "Nueva Orden";
            VarGlobal.pro_orden.cod_orden = "";
            await Navigation.PushAsync(new pg_pro_orden_mnt("N") { Title = VarGlobal.pro_orden.titulo });

            await Navigation.RemovePopupPageAsync(loadingPage);
            Content.IsEnabled = true;
        }

        private async void btnMod_Clicked(object sender, EventArgs e)
        {
            Content.IsEnabled = false;
            await Navigation.PushPopupAsync(loadingPage);

            // Each row's button carries its order as CommandParameter, and that same object goes
            // to the edit page with mode "M".
            VarGlobal.pro_orden = (sender as Button).CommandParameter as lc_pro_orden;
            VarGlobal.pro_orden.titulo = "Modificar Orden";
            await Navigation.PushAsync(new pg_pro_orden_mnt("M") { Title = VarGlobal.pro_orden.titulo });

            await Navigation.RemovePopupPageAsync(loadingPage);
            Content.IsEnabled = true;
        }

        private async void btnFir_Clicked(object sender, EventArgs e)
        {
            Content.IsEnabled = false;

            pg_confirmacion PopupPage = new pg_confirmacion(
                new ent_mensaje
                {
                    tip_mensaje = "INF",
                    tit_mensaje = "Firmar OT",
                    tex_mensaje = "¿Desea Firmar Registro?"
                });

            // The loading popup and the following Sincronizar and ListarOrdenes calls run whether
            // the user answered yes or no.
            bool answer = await PopupPage.Show();
            await Navigation.PushPopupAsync(loadingPage);

            if (answer)
            {
                var lc_pro_orden_Data = new lc_pro_orden_Data();

                VarGlobal.pro_orden = (sender as Button).CommandParameter as lc_pro_orden;
                // Signing sets state "02" and clears sincronizado, so the next sync counts the
                // order as pending.
                VarGlobal.pro_orden.cod_estado = "02";
                VarGlobal.pro_orden.nom_estado = "FIRMADO";
                VarGlobal.pro_orden.sincronizado = false;
                lc_pro_orden_Data.Modificar(VarGlobal.pro_orden);
            }

            Sincronizar();
            ListarOrdenes();

            await Navigation.RemovePopupPageAsync(loadingPage);
            Content.IsEnabled = true;
        }

        private async void btnCompartir_Clicked(object sender, EventArgs e)
        {
            // Shares the order's adj_orden text; the list shows this button only when adj_orden is
            // not empty.
            VarGlobal.pro_orden = (sender as Button).CommandParameter as lc_pro_orden;

            ShareTextRequest request = new ShareTextRequest
            {
                Text = VarGlobal.pro_orden.adj_orden.Trim(),
                Title = "Compartir Orden de Trabajo"
            };

            await Share.RequestAsync(request);
        }

        private async void btnEli_Clicked(object sender, EventArgs e)
        {
            Content.IsEnabled = false;
            VarGlobal.pro_orden = (sender as Button).CommandParameter as lc_pro_orden;

            pg_confirmacion PopupPage = new pg_confirmacion(
                new ent_mensaje
                {
                    tip_mensaje = "WAR",
                    tit_mensaje = "Orden",
                    tex_mensaje = "¿Desea Eliminar Registro?"
                });

            bool answer = await PopupPage.Show();
            await Navigation.PushPopupAsync(loadingPage);

            if (answer)
            {
                var lc_pro_orden_Data = new lc_pro_orden_Data();
                // The order is removed from local storage before the deletion record is written.
                lc_pro_orden_Data.EliminarUno(VarGlobal.pro_orden);

                // Only codes exactly 12 characters long get an lc_pro_elimina record, keyed by
                // company, unit, module and order code; other codes are only deleted locally.
                if (VarGlobal.pro_orden.cod_orden.Length == 12)
                {
                    var lc_pro_elimina_Data = new lc_pro_elimina_Data();
                    lc_pro_elimina_Data.Insertar(
                        new lc_pro_elimina
                        {
                            cod_empresa = VarGlobal.cod_empresa,
                            cod_unidad = VarGlobal.cod_unidad,
                            cod_modulo = VarGlobal.cod_modulo,
                            cod_referencia = VarGlobal.pro_orden.cod_orden,
                            ip = VarGlobal.ip
                        });
                }
            }

            // The list reloads even if the user declined the deletion.
            ListarOrdenes();
            await Navigation.RemovePopupPageAsync(loadingPage);
            Content.IsEnabled = true;
        }

        private void OrdenlistView_Refreshing(object sender, EventArgs e)
        {
            ListarOrdenes();
            // ListarOrdenes is synchronous, so the pull-to-refresh spinner can be stopped right
            // after it returns.
            OrdenlistView.IsRefreshing = false;
        }

        private void TapGestureRecognizer_Tapped_sincro(object sender, EventArgs e)
        {
            // The tapped label's first gesture recognizer carries the row's order in its
            // CommandParameter.
            VarGlobal.pro_orden = ((sender as Label).GestureRecognizers[0] as TapGestureRecognizer).CommandParameter as lc_pro_orden;

            VarGlobal._mensaje = new pg_mensaje(
                new ent_mensaje
                {
                    ico_mensaje = "fas-cloud-upload-alt",
                    tit_mensaje = "Sincronizado",
                    tex_mensaje = VarGlobal.pro_orden.sincronizado ? "Registro Sincronizado" : "Registro NO Sincronizado",
                    col_mensaje = VarGlobal.pro_orden.sincronizado ? "#04B404" : "#DF0101"
                });

            // The push is not awaited, so the handler returns while the popup showing the sync
            // status opens.
            Navigation.PushPopupAsync(VarGlobal._mensaje);
        }

        private async void btnMenu_Clicked(object sender, EventArgs e)
        {
            // This local popup hides the loadingPage field inside this handler.
            pg_Loading loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);

            await Navigation.PushModalAsync(new MasterDetailPage1("pg_factores", null));

            await Navigation.RemovePopupPageAsync(loadingPage);
        }

        private async void Sincronizar()
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                var LoadingPage = new pg_Loading();
                // The push is not awaited, so the code goes on while the popup opens.
                Navigation.PushPopupAsync(LoadingPage);

                var lc_pro_orden_Data = new lc_pro_orden_Data();
                // Pending rows are those not yet synced and not marked as processing.
                var lst_Base = lc_pro_orden_Data.Listar().Where(x => x.sincronizado == false && x.procesando == false).ToList();

                // The upload task always starts, but the method waits for it only when there were
                // pending rows; otherwise the popup is removed and the list reloaded while the
                // task may still be running.
                var task = Task.Run(() => { Syncr.onLineProOrden(); });

                if (lst_Base.Count > 0)
                {
                    await task;
                }

                await Navigation.RemovePopupPageAsync(LoadingPage);
                // Reloads the list after the loading popup closes, so the rows show their
                // sincronizado values as stored at that point.
                ListarOrdenes();
            }
        }
    }
#pragma warning restore XAMLC
}
