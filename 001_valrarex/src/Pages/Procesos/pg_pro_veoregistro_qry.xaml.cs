/*
 * Lists the VEO records of the selected company and unit, giving each row a progress bar, a sync
 * color and a location name, and lets the user create, modify or delete records. The constructor
 * first starts Sincronizar and then calls ListarVeos. ListarVeos runs again after a deletion, on
 * pull-to-refresh and after a sync that had pending records. The New and Modify buttons do not
 * pass the record to the next page directly: they place it in VarGlobal.pro_veoregistro and then
 * push that page, so the record must be set before the push.
 */
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Recursos;
using ZALREVIA.Infraestructura.Parametros;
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
    //... Lista de los VEO de la unidad (la entrada "VEO PETS" del menú)
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_veoregistro_qry : ContentPage
    {
        public pg_pro_veoregistro_qry()
        {
            InitializeComponent();
            BindingContext = this;
            Sincronizar();
            ListarVeos();
        }

        /// <summary>
        /// Reloads every stored record, keeps only the current company and unit, and works out the
        /// display fields before binding the list.
        /// </summary>
        private void ListarVeos()
        {
            List<lc_pro_veoregistro> list = new lc_pro_veoregistro_Data().Listar().Where(x =>
                x.cod_empresa == VarGlobal.cod_empresa &&
                x.cod_unidad == VarGlobal.cod_unidad).ToList();

            // The message and its panel show only when no record matches.
            lbiMensaje.Text = "No tiene " + Param_pro_veoregistro.sTitPlural(VarGlobal.cod_empresa);
            slMensaje.IsVisible = list.Count <= 0;

            for (int i = 0; i < list.Count; ++i)
            {
                // Progress is por_veoregistro scaled to a percentage when ver_cumplimiento is "S"
                // (0.75 gives 75), and a full 100 otherwise.
                list[i].i_avance = list[i].ver_cumplimiento == "S" ? Convert.ToInt32(list[i].por_veoregistro * 100) : 100;
                // The two bar segments split the screen width less 20. On a 360-wide screen at 75
                // percent, that is 340, split as 255 for the done part and 85 for the rest.
                int width = Convert.ToInt32(App.ScreenSize.Width) - 20;
                list[i].i_avance_ini = Convert.ToInt32(width * list[i].i_avance / 100.0);
                list[i].i_avance_fin = Convert.ToInt32(width * (100 - list[i].i_avance) / 100.0);
                list[i].sincr_color = list[i].sincronizado ? "#04B404" : "#DF0101";
                list[i].nom_ubicacion =
                    list[i].cod_tipoubicacion == "E" ? list[i].nom_equipo :
                    list[i].cod_tipoubicacion == "I" ? list[i].nom_labor :
                    list[i].cod_tipoubicacion == "S" ? list[i].nom_lugar : list[i].nom_ubicacion;
                list[i].int_etiqueta = VarGlobal.i_etiqueta;
                list[i].int_contenido = VarGlobal.i_contenido;
            }

            // Newest codes come first, but the order compares the codes as text, not as numbers.
            lvLista.ItemsSource = list.OrderByDescending(x => x.cod_veoregistro).ToList();
        }

        /// <summary>
        /// Builds a new record with a free code and opens template selection. The page stays
        /// disabled behind a loading popup until that push completes.
        /// </summary>
        private async void btnNue_Clicked(object sender, EventArgs e)
        {
            Content.IsEnabled = false;
            var loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);

            List<lc_pro_veoregistro> regs = new lc_pro_veoregistro_Data().Listar();
            // The code is "VE", then the last two year digits (from positions 8-9 of dd/MM/yyyy),
            // the two month digits (positions 3-4), a dash and a number. The number starts at the
            // count of all stored records plus one and goes up until no record has that code, so
            // with 4 records it tries 5 first.
            int num = regs.Count + 1;
            string fe = DateTime.Now.ToString("dd/MM/yyyy");
            while (regs.Any(x => x.cod_veoregistro == "VE" + fe.Substring(8, 2) + fe.Substring(3, 2) + "-" + num.ToString())) { ++num; }
            VarGlobal.pro_veoregistro = new lc_pro_veoregistro
            {
                titulo = "Nuevo " + Param_pro_veoregistro.sTitSingular(VarGlobal.cod_empresa),
                retorno = "pg_pro_veoregistro_qry",
                cod_veoregistro = "VE" + fe.Substring(8, 2) + fe.Substring(3, 2) + "-" + num.ToString(),
                nom_ubicacion = "", nom_labor = "", nom_lugar = "", nom_equipo = ""
            };

            await Navigation.PushAsync(new Busquedas.pg_plantillaveo("qry") { Title = "Seleccionar" });
            await Navigation.RemovePopupPageAsync(loadingPage);
            Content.IsEnabled = true;
        }

        private async void btnModi_Clicked(object sender, EventArgs e)
        {
            VarGlobal.pro_veoregistro = (sender as Button).CommandParameter as lc_pro_veoregistro;

            // A record with cer_veoregistro "S" is refused here, before any title or return page
            // is written onto the shared record.
            if (VarGlobal.pro_veoregistro.cer_veoregistro == "S")
            {
                await DisplayAlert("Validación", "El VEO no se puede modificar...", "Aceptar");
                return;
            }
            VarGlobal.pro_veoregistro.titulo = "Modificar " + Param_pro_veoregistro.sTitSingular(VarGlobal.cod_empresa);
            VarGlobal.pro_veoregistro.retorno = "pg_pro_veoregistro_qry";
            await Navigation.PushAsync(new pg_pro_veoregistro_mnt("M") { Title = VarGlobal.pro_veoregistro.titulo });
        }

        /// <summary>
        /// After the user confirms, only a record whose cer_veoregistro is exactly "N" is deleted.
        /// Any other value shows the error popup. The list is reloaded in both cases, but not when
        /// the user answers No.
        /// </summary>
        private async void btnElim_Clicked(object sender, EventArgs e)
        {
            var _Entidad = (sender as Button).CommandParameter as lc_pro_veoregistro;

            if (!await DisplayAlert(_Entidad.nom_veoplantilla, "¿Desea Eliminar VEO?", "Si", "No")) { return; }

            if (_Entidad.cer_veoregistro == "N")
            {
                new lc_pro_veoregistro_Data().EliminarUno(_Entidad);
                // A deletion entry for module "VE" is queued only for codes exactly 12 characters
                // long. A code built by btnNue_Clicked, such as prefix-and-month plus "-5", has 8
                // characters and is removed only locally.
                if (_Entidad.cod_veoregistro.Length == 12)
                {
                    new lc_pro_elimina_Data().Insertar(new lc_pro_elimina
                    {
                        cod_empresa = VarGlobal.cod_empresa,
                        cod_unidad = VarGlobal.cod_unidad,
                        cod_modulo = "VE",
                        cod_referencia = _Entidad.cod_veoregistro,
                        ip = VarGlobal.ip
                    });
                }
            }
            else
            {
                VarGlobal._mensaje = new Popup.pg_mensaje(new Popup.ent_mensaje
                {
                    tip_mensaje = "ERR",
                    tit_mensaje = "Error de validación",
                    tex_mensaje = "VEO se encuentra en estado cerrado..."
                });
                await Navigation.PushPopupAsync(VarGlobal._mensaje);
            }
            ListarVeos();
        }

        private void lvLista_Refreshing(object sender, EventArgs e)
        {
            ListarVeos();
            lvLista.IsRefreshing = false;
        }

        private void TapGestureRecognizer_Tapped_sincro(object sender, EventArgs e)
        {
            // The record comes from the CommandParameter of the label's first gesture recognizer,
            // so that recognizer must be the one carrying it.
            var entidad = ((TapGestureRecognizer)((Label)sender).GestureRecognizers[0]).CommandParameter as lc_pro_veoregistro;
            VarGlobal._mensaje = new Popup.pg_mensaje(new Popup.ent_mensaje
            {
                ico_mensaje = "fas-cloud-upload-alt",
                tit_mensaje = "Sincronizado",
                tex_mensaje = entidad.sincronizado ? "Registro Sincronizado" : "Registro NO Sincronizado",
                col_mensaje = entidad.sincronizado ? "#04B404" : "#DF0101",
            });
            Navigation.PushPopupAsync(VarGlobal._mensaje);
        }

        private async void btnMenu_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushModalAsync(new MasterMenu.MasterDetailPage1("pg_factores"));
        }

        /// <summary>
        /// Runs only when the device is online. It starts Syncr.onLineProVeoRegistro on the thread
        /// pool every time, but waits for it and reloads the list only if some record is neither
        /// synchronized nor being processed. Because the constructor does not await it, the first
        /// ListarVeos can run before the sync ends.
        /// </summary>
        private async void Sincronizar()
        {
            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                var loadingPage = new pg_Loading();
                Navigation.PushPopupAsync(loadingPage);

                List<lc_pro_veoregistro> list = new lc_pro_veoregistro_Data().Listar().Where(x => x.sincronizado == false && x.procesando == false).ToList();

                Task tarea = Task.Run(() => Syncr.onLineProVeoRegistro());
                if (list.Count > 0) { await tarea; ListarVeos(); }

                await Navigation.RemovePopupPageAsync(loadingPage);
            }
        }
    }
}
