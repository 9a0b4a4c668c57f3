/*
 * Lists the locally stored temperature records for the current company and unit on one day, and
 * lets the user step between days, start a new record, delete one or check whether it has been
 * uploaded. The day being shown is kept only as the text of lbFec in dd/MM/yyyy form, which both
 * Listar and CambiarFecha parse. Other pages get their data through Recursos.VarGlobal: a new
 * record is placed in pro_temperatura before the edit page is pushed. The new-record and delete
 * actions disable Content and show a loading popup until they finish.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Plugin.Connectivity;
using Plugin.Iconize;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Procesos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_temperatura_qry : ContentPage
    {
        public pg_pro_temperatura_qry()
        {
            InitializeComponent();
            BindingContext = this;
            // Both the list filter and the day stepping depend on this exact format, so changing
            // it here means changing them too.
            lbFec.Text = DateTime.Now.ToString("dd/MM/yyyy").Trim();
            // The local list is filled first, so the page shows stored data before the background
            // upload starts.
            Listar();
            Sincronizar();
        }

        private void Listar()
        {
            string s_fec = lbFec.Text.Trim();
            Data.DataLite.lc_pro_temperatura_Data l = new Data.DataLite.lc_pro_temperatura_Data();
            // Records match when the first 10 characters of fec_temperatura equal the label text,
            // so stored dates must start in the same dd/MM/yyyy form; a value shorter than 10
            // characters makes Substring throw.
            List<Data.ORM.lc_pro_temperatura> le = l.Listar()
                .Where(x => x.cod_empresa == Recursos.VarGlobal.cod_empresa)
                .Where(x => x.cod_unidad == Recursos.VarGlobal.cod_unidad)
                .Where(x => x.fec_temperatura.Substring(0, 10) == s_fec)
                .ToList();
            lbiMensaje.Text = "No tiene Registros";
            // The empty message is shown only when no record matched the filters.
            slMensaje.IsVisible = le.Count <= 0;
            for (int i = 0; i < le.Count; i++)
            {
                double i_w = Convert.ToInt32(App.ScreenSize.Width);
                // Green marks an uploaded record and red a pending one; the sync popup uses the
                // same two colours.
                if (le[i].sincronizado)
                {
                    le[i].sincr_color = "#04B404";
                }
                else
                {
                    le[i].sincr_color = "#DF0101";
                }

                // The global label and content sizes are copied onto each item so the row template
                // can bind to them.
                le[i].int_etiqueta = Recursos.VarGlobal.i_etiqueta;
                le[i].int_contenido = Recursos.VarGlobal.i_contenido;
            }
            // Records with the highest num_temperatura are shown first.
            lvLista.ItemsSource = le.OrderByDescending(x => x.num_temperatura).ToList();
        }

        private void lvLista_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {

        }

        private async void btnNue_Clicked(object sender, EventArgs e)
        {
            Content.IsEnabled = false;
            var loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);

            // The edit page opened in "N" mode reads this record from VarGlobal, so it must be set
            // before the push; retorno names this page.
            Recursos.VarGlobal.pro_temperatura = new Data.ORM.lc_pro_temperatura()
            {
                titulo = "Nuevo",
                retorno = nameof(pg_pro_temperatura_qry),
                cod_personal = Recursos.VarGlobal.cod_personal,
                nom_personal = Recursos.VarGlobal.nom_personal,
                num_temperatura = 0
            };

            await Navigation.PushAsync(new pg_pro_temperatura_mnt("N") { Title = Recursos.VarGlobal.pro_temperatura.titulo });

            // The popup is removed only after the push has finished, so the page stays disabled
            // while the edit page loads.
            await Navigation.RemovePopupPageAsync(loadingPage);
            Content.IsEnabled = true;
        }

        private async void btnElim_Clicked(object sender, EventArgs e)
        {
            // The button's CommandParameter carries the row's bound record.
            Data.ORM.lc_pro_temperatura o_Entidad = (sender as Button).CommandParameter as Data.ORM.lc_pro_temperatura;
            if (await DisplayAlert(o_Entidad.nom_personal, "¿Desea Eliminar Evaluación?", "Si", "No"))
            {
                Eliminar(o_Entidad);
            }
        }

        private async void Eliminar(Data.ORM.lc_pro_temperatura o_Entidad)
        {
            Content.IsEnabled = false;
            var loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);

            Data.DataLite.lc_pro_temperatura_Data l = new Data.DataLite.lc_pro_temperatura_Data();
            // After the local delete, the record's number is logged as text in the deletion store,
            // together with company, unit, module and ip.
            l.EliminarUno(o_Entidad);

            Data.DataLite.lc_pro_elimina_Data le = new Data.DataLite.lc_pro_elimina_Data();
            le.Insertar(new Data.ORM.lc_pro_elimina
            {
                cod_empresa = Recursos.VarGlobal.cod_empresa,
                cod_unidad = Recursos.VarGlobal.cod_unidad,
                cod_modulo = Recursos.VarGlobal.cod_modulo,
                cod_referencia = o_Entidad.num_temperatura.ToString(),
                ip = Recursos.VarGlobal.ip
            });

            // The list is reloaded so the deleted row disappears.
            Listar();

            await Navigation.RemovePopupPageAsync(loadingPage);
            Content.IsEnabled = true;
        }

        private void lvLista_Refreshing(object sender, EventArgs e)
        {
            Listar();
            // Listar runs synchronously, so the pull-to-refresh spinner can be cleared right away.
            lvLista.IsRefreshing = false;
        }

        private void TapGestureRecognizer_Tapped_sincro(object sender, EventArgs e)
        {
            // The record comes from the CommandParameter of the first gesture recognizer on the
            // tapped label.
            Recursos.VarGlobal.pro_temperatura = (((sender as Label).GestureRecognizers[0]) as TapGestureRecognizer).CommandParameter as Data.ORM.lc_pro_temperatura;
            Recursos.VarGlobal._mensaje = new Pages.Popup.pg_mensaje(
            new Pages.Popup.ent_mensaje
            {
                ico_mensaje = "fas-cloud-upload-alt",
                tit_mensaje = "Sincronizado",
                tex_mensaje = Recursos.VarGlobal.pro_temperatura.sincronizado ? "Registro Sincronizado" : "Registro NO Sincronizado",
                col_mensaje = Recursos.VarGlobal.pro_temperatura.sincronizado ? "#04B404" : "#DF0101"
            });
            Navigation.PushPopupAsync(Recursos.VarGlobal._mensaje);
        }

        private async void btnMenu_Clicked(object sender, EventArgs e)
        {
            var loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);
            await Navigation.PushModalAsync(new Pages.MasterMenu.MasterDetailPage1("pg_factores", null));
            await Navigation.RemovePopupPageAsync(loadingPage);
        }

        private void DiaAnterior_Clicked(object sender, EventArgs e)
        {
            CambiarFecha(-1);
            Listar();
        }

        private void DiaSiguiente_Clicked(object sender, EventArgs e)
        {
            CambiarFecha(1);
            Listar();
        }

        private void CambiarFecha(int i_dia)
        {
            string fec_llegada = lbFec.Text.Trim();
            // The date is rebuilt from fixed positions in dd/MM/yyyy; AddDays handles month and
            // year rollover, so stepping forward from the last day of a month gives the first day
            // of the next.
            string anio = fec_llegada.Substring(6, 4);
            string mes = fec_llegada.Substring(3, 2);
            string dia = fec_llegada.Substring(0, 2);
            DateTime fec = DateTime.ParseExact(dia + "/" + mes + "/" + anio, "dd/MM/yyyy", CultureInfo.InvariantCulture);
            lbFec.Text = fec.AddDays(i_dia).ToString("dd/MM/yyyy").Trim();
        }

        private void Sincronizar()
        {
            // An upload is started only when a connection is reported, and it runs on a background
            // task so the constructor does not wait for it.
            if (CrossConnectivity.Current.IsConnected)
            {
                System.Threading.Tasks.Task.Run(() =>
                {
                    Recursos.Syncr.onLineProTemperatura();
                });
            }
        }
    }
}
