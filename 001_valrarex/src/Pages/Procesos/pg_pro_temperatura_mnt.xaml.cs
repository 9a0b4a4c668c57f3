/*
 * Edits one temperature reading kept in the shared VarGlobal.pro_temperatura object, which the
 * handlers read and write directly instead of through a local copy. The constructor stores the
 * mode, applies font sizes, lets LoadComando fill defaults for a new record and then copies the
 * record into the labels. That order matters because CargarCabecera and the picker handlers slice
 * fec_temperatura at fixed positions. The date, hour and minute pickers splice their values into
 * that string, and the plus and minus buttons step the value by 0.5. Saving gives the record a new
 * negative number, stores it as unsynchronised and opens the page named in retorno.
 */
using valrarex.Data.DataLite;
using valrarex.Pages.Busquedas;
using valrarex.Pages.MasterMenu;
using valrarex.Pages.Popup;
using valrarex.Recursos;
using Plugin.Iconize;
using Rg.Plugins.Popup.Extensions;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace valrarex.Pages.Procesos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_temperatura_mnt : ContentPage
    {
        /// <summary>
        /// Static, so every instance of this page shares it. "N" starts a new record, and "B" is
        /// turned into "N" or "M" by LoadComando.
        /// </summary>
        public static string s_comando;
        public pg_Loading loadingPage;
        public pg_pro_temperatura_mnt(string comando)
        {
            loadingPage = new pg_Loading();
            InitializeComponent();
            OnBackButtonPressed();
            NavigationPage.SetHasBackButton(this, false);

            s_comando = comando;

            CargarFontSize();
            LoadComando();
            CargarCabecera();
        }

        private void LoadComando()
        {
            var dtFecha = dpFecha.Date;
            var tmHora = DateTime.Now.TimeOfDay;

            switch (s_comando)
            {
                case "N":
                    // The date part has 10 characters, then a space, then TimeSpan text in the
                    // form hh:mm:ss.fffffff. Cutting at 19 leaves "dd/MM/yyyy hh:mm:ss", with the
                    // hour at index 11 and the minute at index 14.
                    VarGlobal.pro_temperatura.fec_temperatura = (dtFecha.ToString("dd/MM/yyyy") + " " + tmHora.ToString()).Substring(0, 19);
                    VarGlobal.pro_temperatura.hora = tmHora.ToString();
                    VarGlobal.pro_temperatura.cod_empresa = VarGlobal.cod_empresa;
                    VarGlobal.pro_temperatura.cod_unidad = VarGlobal.cod_unidad;
                    // Default reading for a new record, and the starting point for the 0.5 steps.
                    VarGlobal.pro_temperatura.val_temperatura = Convert.ToDecimal(36.50);
                    lbl_evaluado.Text = VarGlobal.nom_personal;
                    lbl_cod_personal.Text = VarGlobal.cod_personal;
                    break;
                case "B":
                    // A record that has never been saved still has number 0 and stays new; any
                    // other number means the record is being modified.
                    s_comando = (VarGlobal.pro_temperatura.num_temperatura == 0) ? "N" : "M";

                    // Shows the record's own person when it has one, otherwise the logged-in user.
                    if (string.IsNullOrEmpty(VarGlobal.pro_temperatura.nom_personal))
                    {
                        lbl_evaluado.Text = VarGlobal.nom_personal;
                        lbl_cod_personal.Text = VarGlobal.cod_personal;
                    }
                    else
                    {
                        lbl_evaluado.Text = VarGlobal.pro_temperatura.nom_personal;
                        lbl_cod_personal.Text = VarGlobal.pro_temperatura.cod_personal;
                    }
                    break;
                default:
                    break;

            }
        }

        private void CargarFontSize()
        {
            lbFechaLabel.FontSize = VarGlobal.i_etiqueta;
            dpFechaLabel.FontSize = VarGlobal.i_contenido;
            lbHoraLabel.FontSize = VarGlobal.i_etiqueta;
            pkHoraLabel.FontSize = VarGlobal.i_contenido;
            lbMinutoLabel.FontSize = VarGlobal.i_contenido;
            pkMinutoLabel.FontSize = VarGlobal.i_contenido;
            lbTitValor.FontSize = VarGlobal.i_etiqueta;
            lbVal.FontSize = VarGlobal.i_contenido;
            lb_evaluado.FontSize = VarGlobal.i_etiqueta;
            lbl_evaluado.FontSize = VarGlobal.i_contenido;
        }

        private void CargarCabecera()
        {
            // Needs fec_temperatura to be at least 16 characters in the layout built for mode "N";
            // a shorter string makes Substring throw.
            dpFechaLabel.Text = VarGlobal.pro_temperatura.fec_temperatura.Substring(0, 10);
            pkHoraLabel.Text = VarGlobal.pro_temperatura.fec_temperatura.Substring(11, 2);
            pkMinutoLabel.Text = VarGlobal.pro_temperatura.fec_temperatura.Substring(14, 2);
            lbVal.Text = VarGlobal.pro_temperatura.val_temperatura.ToString().Trim();
            lbl_evaluado.Text = VarGlobal.pro_temperatura.nom_personal;
        }

        #region Evaluado
        private void btn_Evaluado_Clicked(object sender, EventArgs e)
        {
            pg_personal Page = new pg_personal("TT", "Temperatura", "") { Title = "Seleccionar" };
            Navigation.PushAsync(Page);
        }
        #endregion

        #region temperatura
        private void Menos_Clicked(object sender, EventArgs e)
        {
            CambiarValor(-1);
        }

        private void Mas_Clicked(object sender, EventArgs e)
        {
            CambiarValor(1);
        }

        private void CambiarValor(int i_num)
        {
            // Gives -0.5 for the minus button and +0.5 for plus, so a value of 36.5 becomes 37.0
            // or 36.0.
            decimal dec_cambio = Convert.ToDecimal(0.50 * i_num);

            // The label text, not the stored field, is the source value. It is parsed with the
            // current culture, so the text must use that culture's decimal separator.
            decimal dec_valor = Convert.ToDecimal(lbVal.Text.Trim());

            VarGlobal.pro_temperatura.val_temperatura = dec_valor + dec_cambio;

            lbVal.Text = (dec_valor + dec_cambio).ToString().Trim();
        }
        #endregion

        #region Fecha

        private void dpFecha_DateSelected(object sender, DateChangedEventArgs e)
        {
            var dt_temp = ((DatePicker)sender).Date;
            dpFechaLabel.Text = dt_temp.ToString("dd/MM/yyyy");
            // Replaces only the first ten characters and keeps the space and time part from index
            // 10 onward.
            VarGlobal.pro_temperatura.fec_temperatura = dt_temp.ToString("dd/MM/yyyy") + VarGlobal.pro_temperatura.fec_temperatura.Substring(10);
        }

        private void dpFechaLabel_Tapped(object sender, EventArgs e)
        {
            dpFecha.Focus();
        }

        #endregion

        #region Hora

        private void pkHora_SelectedIndexChanged(object sender, EventArgs e)
        {
            var temp = ((Picker)sender).SelectedItem;
            pkHoraLabel.Text = temp.ToString();
            VarGlobal.pro_temperatura.hora = pkHoraLabel.Text + ":" + pkMinutoLabel.Text;
            // Rebuilds the string as the date and space (the first 11 characters), then "HH:mm",
            // then the text from index 16 (":ss"). For example, time 08:15:42 with hour 09 becomes
            // 09:15:42. The positions stay fixed only while both picker labels hold two
            // characters.
            VarGlobal.pro_temperatura.fec_temperatura = VarGlobal.pro_temperatura.fec_temperatura.Substring(0, 11) + VarGlobal.pro_temperatura.hora + VarGlobal.pro_temperatura.fec_temperatura.Substring(16);
        }

        private void pkMinuto_SelectedIndexChanged(object sender, EventArgs e)
        {
            var temp = ((Picker)sender).SelectedItem;
            pkMinutoLabel.Text = temp.ToString();
            VarGlobal.pro_temperatura.hora = pkHoraLabel.Text + ":" + pkMinutoLabel.Text;
            VarGlobal.pro_temperatura.fec_temperatura = VarGlobal.pro_temperatura.fec_temperatura.Substring(0, 11) + VarGlobal.pro_temperatura.hora + VarGlobal.pro_temperatura.fec_temperatura.Substring(16);
        }

        private void pkHoraLabel_Tapped(object sender, EventArgs e)
        {
            pkHora.Focus();
        }

        private void pkMinutoLabel_Tapped(object sender, EventArgs e)
        {
            pkMinuto.Focus();
        }

        #endregion

        #region Botonera

        private async void btn_Grabar_Clicked(object sender, EventArgs e)
        {
            // Validar returns true when there is an error, so saving goes ahead only when
            // validation passes.
            if (!Validar())
            {
                pg_confirmacion pg = new pg_confirmacion(new ent_mensaje
                {
                    tip_mensaje = "INF",
                    tit_mensaje = "Temperatura",
                    tex_mensaje = "¿Desea Grabar Registro?"
                });

                var result = await pg.Show();
                // The loading popup opens whatever the user answers, and it is removed after the
                // if block.
                await Navigation.PushPopupAsync(loadingPage);

                if (result)
                {
                    lc_pro_temperatura_Data obj_Data = new lc_pro_temperatura_Data();

                    var lista = obj_Data.Listar();
                    // With 3 stored rows the first candidate is -4. The number then goes down
                    // until no stored row uses it, so new numbers stay negative and unique in the
                    // list.
                    VarGlobal.pro_temperatura.num_temperatura = -1 * (lista.Count + 1);
                    while (lista.Exists(x => x.num_temperatura == VarGlobal.pro_temperatura.num_temperatura)) VarGlobal.pro_temperatura.num_temperatura--;
                    VarGlobal.pro_temperatura.sincronizado = false;

                    // Any row that EliminarUno matches for this record is removed before the fresh
                    // insert.
                    obj_Data.EliminarUno(VarGlobal.pro_temperatura);
                    obj_Data.Insertar(VarGlobal.pro_temperatura);

                    // Retornar is async void and is not awaited, so the popup removal below can
                    // run before the modal push finishes.
                    Retornar();
                }

                await Navigation.RemovePopupPageAsync(loadingPage);
            }
        }
        private bool Validar()
        {
            bool validar = false;
            string mensaje = "";

            // The only check is that a person being evaluated is shown. The !validar guard keeps
            // the first message if more checks are added.
            if (string.IsNullOrEmpty(lbl_evaluado.Text) && !validar) { validar = true; mensaje = "Ingresar Evaluado..."; }

            if (validar)
            {
                VarGlobal._mensaje = new pg_mensaje(new ent_mensaje
                {

                    tip_mensaje = "ERR",
                    tit_mensaje = "Error de validación",
                    tex_mensaje = mensaje
                });

                // Not awaited, so Validar returns while the message popup is still opening.
                Navigation.PushPopupAsync(VarGlobal._mensaje);
            }

            return validar;
        }

        private async void btn_salir_Clicked(object sender, EventArgs e)
        {
            pg_confirmacion pg = new pg_confirmacion(new ent_mensaje
            {
                tip_mensaje = "WAR",
                tit_mensaje = "Evaluación.",
                tex_mensaje = "¿Seguro que deseas salir?"
            });

            var result = await pg.Show();
            await Navigation.PushPopupAsync(loadingPage);

            if (result)
            {
                // retorno names the page that MasterDetailPage1 reopens when the user leaves
                // without saving.
                var paginaOrigen = VarGlobal.pro_temperatura.retorno;
                await Navigation.PushModalAsync(new MasterDetailPage1(paginaOrigen, null));
            }
            await Navigation.RemovePopupPageAsync(loadingPage);
        }

        private async void Retornar()
        {
            var paginaOrigen = VarGlobal.pro_temperatura.retorno;

            await Navigation.PushModalAsync(new MasterDetailPage1(paginaOrigen, null));

        }
        #endregion
    }
}
