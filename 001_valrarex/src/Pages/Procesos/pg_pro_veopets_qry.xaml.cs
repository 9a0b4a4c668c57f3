/*
 * Shows the locally stored VEO records of class "PT" for the current company and unit. Each record
 * gets progress-bar widths, a sync colour and location and activity text, and the list is bound
 * newest code first. On construction the page starts a background sync of pending records and
 * lists what is stored locally. Buttons create a new record code and open an equipment-type
 * search, open an editable record, or delete an open record. The chosen record is passed to other
 * pages through Recursos.VarGlobal.pro_veoregistro, which the new, edit and sync-tap handlers
 * overwrite.
 */
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Pages.Busquedas;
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
    public partial class pg_pro_veopets_qry : ContentPage
    {
        public pg_pro_veopets_qry()
        {
            InitializeComponent();
            BindingContext = this;
            // Sincronizar is async void and not awaited, so ListarVeos below runs at once with
            // local data; Sincronizar lists again after its sync only when there were pending
            // records.
            Sincronizar();
            ListarVeos();
        }

        private void ListarVeos()
        {
            lc_pro_veoregistro_Data _Data = new lc_pro_veoregistro_Data();

            List<lc_pro_veoregistro> list = _Data.Listar().Where(x =>
                x.cod_empresa == Recursos.VarGlobal.cod_empresa &&
                x.cod_unidad == Recursos.VarGlobal.cod_unidad &&
                x.cod_veoclase == "PT"
                ).ToList();

            lbiMensaje.Text = "No tiene Evaluaciones PETS";
            slMensaje.IsVisible = list.Count <= 0;

            for (int i = 0; i < list.Count; ++i)
            {
                // When ver_cumplimiento is "S", por_veoregistro is read as a fraction and scaled
                // to a percentage, for example 0.75 becomes 75; otherwise the bar shows a full
                // 100.
                list[i].i_avance = list[i].ver_cumplimiento == "S" ? Convert.ToInt32(list[i].por_veoregistro * 100) : 100;
                int avan = list[i].i_avance;
                int width = Convert.ToInt32(App.ScreenSize.Width) - 20;
                // The bar width is split into a filled part and a remaining part. Example: screen
                // width 380 gives width 360, and avan 75 gives i_avance_ini 270 and i_avance_fin
                // 90.
                list[i].i_avance_ini = Convert.ToInt32(width * avan / 100.0);
                list[i].i_avance_fin = Convert.ToInt32(width * (100 - avan) / 100.0);

                if (list[i].sincronizado == true)
                {
                    list[i].sincr_color = "#04B404";
                }
                else
                {
                    list[i].sincr_color = "#DF0101";
                }

                list[i].nom_ubicacion =
                    list[i].cod_tipoubicacion == "E" ? list[i].ver_ubicacion == "S" ? list[i].nom_equipo : "*Sin Ubicación." :
                    list[i].cod_tipoubicacion == "I" ? list[i].ver_ubicacion == "S" ? list[i].nom_labor : "*Sin Ubicación." :
                    list[i].cod_tipoubicacion == "S" ? list[i].ver_ubicacion == "S" ? list[i].nom_lugar : "*Sin Ubicación." : list[i].nom_ubicacion;

                list[i].nom_actividad = list[i].ver_actividad == "S" ? list[i].nom_actividad : "*Sin Actividad.";

                list[i].int_etiqueta = Recursos.VarGlobal.i_etiqueta;
                list[i].int_contenido = Recursos.VarGlobal.i_contenido;
            }

            // Sorting compares cod_veoregistro as strings, not by the numeric suffix.
            lvLista.ItemsSource = list.OrderByDescending(x => x.cod_veoregistro).ToList();
        }

        private void lvLista_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
        }

        private async void btnNue_Clicked(object sender, EventArgs e)
        {
            // Disabling the content while the loading popup shows keeps the user from tapping
            // other buttons during navigation.
            Content.IsEnabled = false;

            Pages.pg_Loading loadingPage = new Pages.pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);

            Recursos.VarGlobal.pro_veoregistro = new lc_pro_veoregistro();
            Recursos.VarGlobal.pro_veoregistro.titulo = "Nueva Evaluación PETS";
            Recursos.VarGlobal.pro_veoregistro.retorno = "pg_pro_veopets_qry";

            lc_pro_veoregistro_Data _Data = new lc_pro_veoregistro_Data();
            // The counter starts from the count of every stored record, unfiltered by class,
            // company or unit, and the loop below bumps it until the code is unused.
            int num = _Data.Listar().Count + 1;

            string fe = DateTime.Now.ToString("dd/MM/yyyy");
            // With the "dd/MM/yyyy" format, characters 8–9 are the two-digit year and 3–4 the
            // month. For 07/05/2024 with 12 stored records, the first candidate is "VE2405-13".
            string anio = fe.Substring(8, 2), mes = fe.Substring(3, 2);
            List<lc_pro_veoregistro> existentes = _Data.Listar();
            while (existentes.Any(x => x.cod_veoregistro == "VE" + anio + mes + "-" + num.ToString())) { ++num; }

            string cod_veoregistro = "VE" + anio + mes + "-" + num.ToString();
            Recursos.VarGlobal.pro_veoregistro.cod_veoregistro = cod_veoregistro;

            Recursos.VarGlobal.pro_veoregistro.nom_ubicacion = "";
            Recursos.VarGlobal.pro_veoregistro.nom_labor = "";
            Recursos.VarGlobal.pro_veoregistro.nom_lugar = "";
            Recursos.VarGlobal.pro_veoregistro.nom_equipo = "";

            // The loading popup is removed only after the search page has been pushed.
            await Navigation.PushAsync(new Busquedas.pg_equipotipo("qry") { Title = "Seleccionar" });
            await Navigation.RemovePopupPageAsync(loadingPage);

            Content.IsEnabled = true;
        }

        private async void btnModi_Clicked(object sender, EventArgs e)
        {
            Content.IsEnabled = false;

            Pages.pg_Loading loadingPage = new Pages.pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);

            Button button = (Button)sender;
            // The tapped button's CommandParameter carries the bound record, which replaces the
            // global current record before the closed check.
            Recursos.VarGlobal.pro_veoregistro = button.CommandParameter as lc_pro_veoregistro;

            // A record with cer_veoregistro "S" only gets an alert and is not opened.
            if (Recursos.VarGlobal.pro_veoregistro.cer_veoregistro == "S")
            {
                await DisplayAlert("Validación", "El VEO no se puede modificar...", "Aceptar");
            }
            else
            {
                Recursos.VarGlobal.pro_veoregistro.titulo = "Modificar V.E.O.";
                Recursos.VarGlobal.pro_veoregistro.retorno = "pg_pro_veopets_qry";

                await Navigation.PushAsync(new pg_pro_veoregistro_mnt("M") { Title = Recursos.VarGlobal.pro_veoregistro.titulo });
            }

            await Navigation.RemovePopupPageAsync(loadingPage);

            Content.IsEnabled = true;
        }

        private async void btnElim_Clicked(object sender, EventArgs e)
        {
            Button btnSender = (Button)sender;
            var _Entidad = btnSender.CommandParameter as lc_pro_veoregistro;

            var eliminar = await DisplayAlert(_Entidad.nom_veoplantilla, "¿Desea Eliminar VEO?", "Si", "No");
            // EliminarVEO is async void, so this handler returns without waiting for the deletion
            // to finish.
            if (eliminar) { EliminarVEO(_Entidad); }
        }

        private async void EliminarVEO(lc_pro_veoregistro o_Entidad)
        {
            Content.IsEnabled = false;

            Pages.pg_Loading loadingPage = new Pages.pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);

            // Only records marked "N" are deleted; any other value, including null, shows the
            // closed-state error popup.
            if (o_Entidad.cer_veoregistro == "N")
            {
                lc_pro_veoregistro_Data _Data = new lc_pro_veoregistro_Data();
                _Data.EliminarUno(o_Entidad);
                // The list is rebuilt right after the local delete so the removed row disappears
                // before the deletion entry is written.
                ListarVeos();
                // Codes of exactly 12 characters also get an lc_pro_elimina entry with company,
                // unit, module, the code and ip; other codes are only removed locally.
                if (o_Entidad.cod_veoregistro.Length == 12)
                {
                    lc_pro_elimina_Data _Elimina = new lc_pro_elimina_Data();

                    lc_pro_elimina _Entidad = new lc_pro_elimina();
                    _Entidad.cod_empresa = Recursos.VarGlobal.cod_empresa;
                    _Entidad.cod_unidad = Recursos.VarGlobal.cod_unidad;
                    _Entidad.cod_modulo = Recursos.VarGlobal.cod_modulo;
                    _Entidad.cod_referencia = o_Entidad.cod_veoregistro;
                    _Entidad.ip = Recursos.VarGlobal.ip;

                    _Elimina.Insertar(_Entidad);
                }
            }
            else
            {
                Recursos.VarGlobal._mensaje = new Popup.pg_mensaje(new Popup.ent_mensaje
                {
                    tip_mensaje = "ERR",
                    tit_mensaje = "Error de validación",
                    tex_mensaje = "VEO se encuentra en estado cerrado..."
                });

                await Navigation.PushPopupAsync(Recursos.VarGlobal._mensaje);
            }

            await Navigation.RemovePopupPageAsync(loadingPage);

            Content.IsEnabled = true;
        }

        private void lvLista_Refreshing(object sender, EventArgs e)
        {
            ListarVeos();
            // ListarVeos runs synchronously, so the refresh indicator is cleared only after the
            // list has been rebuilt.
            lvLista.IsRefreshing = false;
        }

        private void TapGestureRecognizer_Tapped_sincro(object sender, EventArgs e)
        {
            var sincr = (Label)sender;
            // This relies on the label's first gesture recognizer being the tap recognizer that
            // carries the record as its CommandParameter.
            TapGestureRecognizer tapGestureRecognizer = (TapGestureRecognizer)sincr.GestureRecognizers[0];

            Recursos.VarGlobal.pro_veoregistro = tapGestureRecognizer.CommandParameter as lc_pro_veoregistro;

            Recursos.VarGlobal._mensaje = new Popup.pg_mensaje(new Popup.ent_mensaje
            {
                ico_mensaje = "fas-cloud-upload-alt",
                tit_mensaje = "Sincronizado",
                tex_mensaje =
                    Recursos.VarGlobal.pro_veoregistro.sincronizado == true ? "Registro Sincronizado" :
                    "Registro NO Sincronizado",
                col_mensaje =
                    Recursos.VarGlobal.pro_veoregistro.sincronizado == true ? "#04B404" : "#DF0101",
            });

            // The popup push is not awaited, so the handler returns immediately.
            Navigation.PushPopupAsync(Recursos.VarGlobal._mensaje);
        }

        private async void btnMenu_Clicked(object sender, EventArgs e)
        {
            Pages.pg_Loading loadingPage = new Pages.pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);

            // The menu is pushed as a modal page, given "pg_factores" as its argument.
            await Navigation.PushModalAsync(new Pages.MasterMenu.MasterDetailPage1("pg_factores"));

            await Navigation.RemovePopupPageAsync(loadingPage);
        }

        private async void Sincronizar()
        {
            // When there is no connection, nothing is synced and the constructor's ListarVeos call
            // alone fills the list.
            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                Pages.pg_Loading loadingPage = new Pages.pg_Loading();
                // The popup push and the later removal are not awaited.
                Navigation.PushPopupAsync(loadingPage);

                lc_pro_veoregistro_Data _Data = new lc_pro_veoregistro_Data();
                List<lc_pro_veoregistro> list = _Data.Listar().Where(x => x.sincronizado == false && x.procesando == false).ToList();

                // The sync task is always started. It is awaited, and the list refreshed, only
                // when some records are neither synchronized nor processing; otherwise it keeps
                // running in the background and the list is not refreshed by it.
                Task tarea = Task.Run(() => Recursos.Syncr.onLineProVeoRegistro());
                if (list.Count > 0) { await tarea; ListarVeos(); }

                Navigation.RemovePopupPageAsync(loadingPage);
            }
        }
    }
}
