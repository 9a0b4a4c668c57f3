/*
 * Edits one inspection record held in the shared VarGlobal.pro_saferegistro object. The record has
 * a header (date, hour, minute, shift, template, evaluator) and a list of detail lines, each
 * scored by picking one of eleven values from 0 to 10. The constructor adjusts the shared record
 * for the command it receives, fills the header labels and builds the detail rows in code. Date
 * and time live together in the fec_saferegistro string at fixed character positions, which the
 * header loader and the date and picker handlers slice and splice. Tapping a value icon rewrites
 * that line's flags and redraws every row. Saving validates, asks for confirmation, replaces the
 * stored record and opens the master page chosen by the record's retorno value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using valrarex.Data.ORM;
using valrarex.Pages.Popup;


using valrarex.Pages.MasterMenu;
using valrarex.Recursos;
using valrarex.Pages.Busquedas;
using valrarex.Data.DataLite;
using Rg.Plugins.Popup.Extensions;
using static valrarex.Pages.MasterMenu.MasterDetailPage1;
using Plugin.Iconize;
using Plugin.Connectivity;

using Xamarin.Forms.Internals;

namespace valrarex.Pages.Procesos

{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_saferegistro_mnt : ContentPage
    {
        /// <summary>
        /// Command passed to the constructor ("N", "B" or "M"). It is static, so every instance
        /// shares it. LoadComando may overwrite it before lndetalle_Clicked forwards it to the
        /// lines page.
        /// </summary>
        public static string s_comando;
        /// <summary>
        /// Loading popup created once per page. The save and exit handlers push it and then remove
        /// it around their work.
        /// </summary>
        public pg_Loading loadingPage;
        public pg_pro_saferegistro_mnt(string comando)
        {
            loadingPage = new pg_Loading();
            InitializeComponent();
            OnBackButtonPressed();
            NavigationPage.SetHasBackButton(this, false);
            s_comando = comando;
            // The order matters. Font sizes come first, then LoadComando, which for "N" writes
            // fec_saferegistro and for "M" loads the detail lines. Only after that can
            // CargarCabecera slice that string and MostrarLnDetalle draw those lines.
            CargarFontSize();
            LoadComando();
            CargarVariables();
            CargarCabecera();
            MostrarLnDetalle();
        }
        private void CargarVariables()
        {
        }
        /// <summary>
        /// Prepares the shared record for the current command. dpFecha.Date is read here so a new
        /// record starts with the picker's current date combined with the device's current time of
        /// day.
        /// </summary>
        private void LoadComando()
        {
            DateTime dt_fecha = dpFecha.Date;
            TimeSpan horaActual;
            var diaActual = System.DateTime.Now;
            horaActual = diaActual.TimeOfDay;

            // Each case handles one command and the default case does nothing, so an unknown
            // command leaves the shared record as it arrived.
            switch (s_comando)
            {
                case "N":
                    // Joins "dd/MM/yyyy", a space and the TimeSpan text, then keeps 19 characters:
                    // 10 for the date, 1 for the space and 8 for hh:mm:ss. Any fractional seconds
                    // such as ".1234567" are dropped. The hour then sits at index 11 and the
                    // minute at 14, which CargarCabecera and the picker handlers rely on.
                    VarGlobal.pro_saferegistro.fec_saferegistro = (dt_fecha.ToString("dd/MM/yyyy") + " " + horaActual.ToString()).Substring(0, 19);
                    // hora receives the full time-of-day text here, which can include fractional
                    // seconds. The hour and minute pickers later store it as "HH:MM" instead.
                    VarGlobal.pro_saferegistro.hora = (horaActual.ToString());
                    VarGlobal.pro_saferegistro.cod_empresa = (VarGlobal.cod_empresa);
                    VarGlobal.pro_saferegistro.cod_unidad = (VarGlobal.cod_unidad);
                    // A new record shows the logged-in user as evaluator.
                    lbNomEvaluador.Text = VarGlobal.nom_personal;
                    lb_cod_personal.Text = VarGlobal.cod_personal;
                    // Looks up the template row by company and trimmed template code. Trim needs
                    // cod_safeplantilla to be set on the shared record before the page opens with
                    // "N".
                    lc_cat_safeplantilla_Data vr_cat_safeplantilla = new lc_cat_safeplantilla_Data();
                    vr_cat_safeplantilla.ListarUno(new lc_cat_safeplantilla
                    {
                        cod_empresa = VarGlobal.cod_empresa,
                        cod_safeplantilla = VarGlobal.pro_saferegistro.cod_safeplantilla.Trim()
                    }).FirstOrDefault();
                    break;
                case "B":
                    // "B" is turned into a working command based on the record code. A
                    // 12-character code becomes "M" and anything else becomes "N". Only s_comando
                    // changes: the "N" and "M" branches of this switch do not run for it, so the
                    // date is not reset and lines are not reloaded.
                    s_comando = VarGlobal.pro_saferegistro.cod_saferegistro.Length == 12 ? "M" : "N";
                    // Keeps an evaluator already on the record. The logged-in user fills the
                    // labels only when nom_evaluador is null or empty.
                    if (string.IsNullOrEmpty(VarGlobal.pro_saferegistro.nom_evaluador))
                    {
                        lbNomEvaluador.Text = VarGlobal.nom_personal;
                        lb_cod_personal.Text = VarGlobal.cod_personal;
                    }
                    else
                    {
                        lbNomEvaluador.Text = VarGlobal.pro_saferegistro.nom_evaluador;
                        lb_cod_personal.Text = VarGlobal.pro_saferegistro.cod_evaluador;
                    }
                    break;
                case "M":
                    // For an existing record, reloads its detail lines from local storage so
                    // MostrarLnDetalle shows the saved values.
                    CargarLineasDetalle();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Applies the shared label size (i_etiqueta) to captions and the content size
        /// (i_contenido) to values.
        /// </summary>
        private void CargarFontSize()
        {
            lbFechaLabel.FontSize = VarGlobal.i_etiqueta;
            dpFechaLabel.FontSize = VarGlobal.i_contenido;
            lbHoraLabel.FontSize = VarGlobal.i_etiqueta;
            pkHoraLabel.FontSize = VarGlobal.i_contenido;
            lbMinutoLabel.FontSize = VarGlobal.i_contenido + 0;
            pkMinutoLabel.FontSize = VarGlobal.i_contenido;
            et_TurnoLabel.FontSize = VarGlobal.i_etiqueta;
            pk_TurnoLabel.FontSize = VarGlobal.i_contenido;
            lb_nomplantilla.FontSize = VarGlobal.i_etiqueta;
            lbl_nomplantilla.FontSize = VarGlobal.i_contenido;
            lbTitEvaluador.FontSize = VarGlobal.i_etiqueta;
            lbNomEvaluador.FontSize = VarGlobal.i_contenido;
            lbLinea.FontSize = VarGlobal.i_etiqueta;
        }
        /// <summary>
        /// Replaces the shared record's detail list with the stored lines that match its company,
        /// unit and record code.
        /// </summary>
        private void CargarLineasDetalle()
        {
            lc_pro_saferegistro_lndetalle_Data lc_pro_saferegistro_lndetalle_data = new lc_pro_saferegistro_lndetalle_Data();
            // Listar returns all stored lines and the filter runs in memory. With no match the
            // result is an empty list, not null, and ValidarSAFE then reports the details as
            // missing.
            var lst_data = lc_pro_saferegistro_lndetalle_data.Listar().Where(x => x.cod_empresa == VarGlobal.pro_saferegistro.cod_empresa &&
                x.cod_unidad == VarGlobal.pro_saferegistro.cod_unidad &&
                x.cod_saferegistro == VarGlobal.pro_saferegistro.cod_saferegistro).ToList();
            VarGlobal.pro_saferegistro.lst_lc_pro_saferegistro_lndetalle = lst_data;
        }
        /// <summary>
        /// Fills the header from the shared record. fec_saferegistro must have at least 16
        /// characters in the dd/MM/yyyy hh:mm layout, or Substring throws.
        /// </summary>
        private void CargarCabecera()
        {
            // Characters 0–9 are the date, 11–12 the hour and 14–15 the minute, matching the
            // layout written in LoadComando.
            dpFechaLabel.Text = VarGlobal.pro_saferegistro.fec_saferegistro.Substring(0, 10);
            pkHoraLabel.Text = VarGlobal.pro_saferegistro.fec_saferegistro.Substring(11, 2);
            pkMinutoLabel.Text = VarGlobal.pro_saferegistro.fec_saferegistro.Substring(14, 2);      
            pk_TurnoLabel.Text = VarGlobal.pro_saferegistro.nom_turno;
            // Runs after LoadComando, so the label shows the record's nom_evaluador and replaces
            // whatever LoadComando placed there.
            lbNomEvaluador.Text = VarGlobal.pro_saferegistro.nom_evaluador;
            lbMensaje.Text = VarGlobal.pro_saferegistro.des_safeplantilla;

            // ValidarSAFE reads this label to decide whether a template is set.
            lbl_nomplantilla.Text = VarGlobal.pro_saferegistro.nom_safeplantilla;
        }
        /// <summary>
        /// Opens the personnel selection page with the "SF" and "SAFE_Evaluador" arguments. The
        /// push is not awaited.
        /// </summary>
        private void btEvaluador_Clicked(object sender, EventArgs e)
        {

            Navigation.PushAsync(new pg_personal("SF", "SAFE_Evaluador", "") { Title = "Seleccionar" });
        }
        /// <summary>
        /// Offers two shifts in a list popup: D for DIA and N for NOCHE. The chosen code and name
        /// are stored on the shared record.
        /// </summary>
        private async void pkTurnoLabel_Tapped(object sender, EventArgs e)
        {           
            List<ent_mensaje> lst_tipo = new List<ent_mensaje>();
            lst_tipo.Add(new ent_mensaje { cod_mensaje = "D", tit_mensaje = "DIA" });
            lst_tipo.Add(new ent_mensaje { cod_mensaje = "N", tit_mensaje = "NOCHE" });

            List<ent_mensaje> lst_combo = new List<ent_mensaje>();
            VarGlobal.tit_mensaje = "TURNO";
            // Copies each option into the popup format, with the same check icon for every entry
            // and the option title as the shown text.
            for (int i = 0; i < lst_tipo.Count; i++)
            {
                lst_combo.Add(new ent_mensaje
                {
                    cod_mensaje = lst_tipo[i].cod_mensaje,
                    ico_mensaje = "fas-check",
                    tex_mensaje = lst_tipo[i].tit_mensaje,
                });
            }
            var popup = new pg_lista(lst_combo);               
            string result = await popup.Show();             

            // A null result leaves the shift as it was.
            if (result != null)
            {                
                VarGlobal.pro_saferegistro.cod_turno = result;
                // The name is looked up from the returned code, so a result of "N" stores "NOCHE".
                VarGlobal.pro_saferegistro.nom_turno = lst_tipo.Where(x => x.cod_mensaje == result).FirstOrDefault().tit_mensaje.ToString();
                // This label is also what ValidarSAFE checks to see whether a shift was chosen.
                pk_TurnoLabel.Text = VarGlobal.pro_saferegistro.nom_turno;
            }

        }
        /// <summary>
        /// Replaces only the date part of fec_saferegistro and its label.
        /// </summary>
        private void dpFecha_DateSelected(object sender, DateChangedEventArgs e)
        {
            var date = ((DatePicker)sender).Date;
            dpFechaLabel.Text = date.ToString("dd/MM/yyyy");
            // Substring(10) keeps everything from the space after the date onward, so the hour and
            // minute already chosen stay unchanged.
            VarGlobal.pro_saferegistro.fec_saferegistro = date.ToString("dd/MM/yyyy") + VarGlobal.pro_saferegistro.fec_saferegistro.Substring(10);
        }
        private void dpFechaLabel_Tapped(object sender, EventArgs e)
        {
            // Tapping the label focuses the date picker, which opens its dialog.
            dpFecha.Focus();
        }
        /// <summary>
        /// Rebuilds hora as "HH:MM" from the two labels and splices it into fec_saferegistro.
        /// </summary>
        private void pkHora_SelectedIndexChanged(object sender, EventArgs e)
        {
            var date = ((Picker)sender).SelectedItem;
            pkHoraLabel.Text = date.ToString();
            VarGlobal.pro_saferegistro.hora = pkHoraLabel.Text + ":" + pkMinutoLabel.Text;
            // Keeps the first 11 characters (date and space), inserts the 5-character HH:MM and
            // appends everything from index 16, which keeps the seconds. For hour 08 and minute
            // 30, the time part becomes 08:30 followed by the old ":ss".
            VarGlobal.pro_saferegistro.fec_saferegistro = VarGlobal.pro_saferegistro.fec_saferegistro.Substring(0, 11) + VarGlobal.pro_saferegistro.hora + VarGlobal.pro_saferegistro.fec_saferegistro.Substring(16);
        }
        /// <summary>
        /// Same splice as the hour handler, using the newly chosen minute and the current hour
        /// label.
        /// </summary>
        private void pkMinuto_SelectedIndexChanged(object sender, EventArgs e)
        {
            var date = ((Picker)sender).SelectedItem;
            pkMinutoLabel.Text = date.ToString();
            VarGlobal.pro_saferegistro.hora = pkHoraLabel.Text + ":" + pkMinutoLabel.Text;
            VarGlobal.pro_saferegistro.fec_saferegistro = VarGlobal.pro_saferegistro.fec_saferegistro.Substring(0, 11) + VarGlobal.pro_saferegistro.hora + VarGlobal.pro_saferegistro.fec_saferegistro.Substring(16);
        }
        /// <summary>
        /// Tapping the hour or minute label focuses the matching picker so its list opens.
        /// </summary>
        private void pkHoraLabel_Tapped(object sender, EventArgs e)
        {
            pkHora.Focus();
        }
        private void pkMinutoLabel_Tapped(object sender, EventArgs e)
        {
            pkMinuto.Focus();
        }
        /// <summary>
        /// Opens the personnel selection page with the "VE" and "VEO_Evaluado" arguments. The push
        /// is not awaited.
        /// </summary>
        private void btEvaluado_Clicked(object sender, EventArgs e)
        {

            Navigation.PushAsync(new pg_personal("VE", "VEO_Evaluado", "") { Title = "Seleccionar" });
        }      

        /// <summary>
        /// Saves only when ValidarSAFE finds nothing missing. That method returns true on an error
        /// and shows its own message.
        /// </summary>
        private async void btn_Grabar_Clicked(object sender, EventArgs e)
        {
            if (!ValidarSAFE())
            {
                ent_mensaje mensaje = new ent_mensaje
                {
                    tip_mensaje = "INF",
                    tit_mensaje = "SAFE START",
                    tex_mensaje = "¿Desea Grabar Registro?"
                };
                pg_confirmacion pgConfirmacion = new pg_confirmacion(mensaje);
                bool result = await pgConfirmacion.Show();
                // The loading popup is pushed after the answer, whether yes or no, and removed at
                // the end in both cases.
                await Rg.Plugins.Popup.Extensions.NavigationExtension.PushPopupAsync(Navigation, loadingPage, true);
                if (result)
                {
                    lc_pro_saferegistro_Data _lc_pro_SafeRegistro_Data = new lc_pro_saferegistro_Data();

                    // Marks the record being saved as not synchronized.
                    VarGlobal.pro_saferegistro.sincronizado = false;
                    // EliminarUno is called before Insertar, so the save acts as a replace of this
                    // record rather than an addition.
                    _lc_pro_SafeRegistro_Data.EliminarUno(VarGlobal.pro_saferegistro);
                    _lc_pro_SafeRegistro_Data.Insertar(VarGlobal.pro_saferegistro);

                    // Retornar is async void and is not awaited, so the popup removal below does
                    // not wait for the navigation to finish.
                    Retornar();
                }      
                await Rg.Plugins.Popup.Extensions.NavigationExtension.RemovePopupPageAsync(Navigation, loadingPage, true);

            }


        }


        /// <summary>
        /// Returns true when something is missing and false when the page can proceed. The checks
        /// run in a fixed order and the !b_valida guard keeps only the first failure. For example,
        /// with no shift and no template the message is "Seleccionar Turno...".
        /// </summary>
        private bool ValidarSAFE()
        {
            bool b_valida = false;
            string s_mensaje = "";
            
            if ((string.IsNullOrEmpty(pk_TurnoLabel.Text)) && (!b_valida))
            {
                b_valida = true;
                s_mensaje = "Seleccionar Turno...";
            }
            
            if ((string.IsNullOrEmpty(lbl_nomplantilla.Text)) && (!b_valida))
            {
                b_valida = true;
                s_mensaje = "Ingresar Plantilla...";
            }
            
            if ((string.IsNullOrEmpty(lbNomEvaluador.Text)) && (!b_valida))
            {
                b_valida = true;
                s_mensaje = "Ingresar Evaluador...";
            }  
            
            // The detail list must not be null here. An empty list counts as missing details.
            if ((VarGlobal.pro_saferegistro.lst_lc_pro_saferegistro_lndetalle.Count == 0) && (!b_valida))
            {
                b_valida = true;
                s_mensaje = "Ingresar Detalles...";
            }

            // The error popup is shown here and its push is not awaited, so callers only use the
            // returned flag.
            if (b_valida)
            {
                ent_mensaje mensaje1 = new ent_mensaje
                {
                    tip_mensaje = "ERR",
                    tit_mensaje = "Error de validación",
                    tex_mensaje = s_mensaje
                };
                VarGlobal._mensaje = new pg_mensaje(mensaje1);
                Rg.Plugins.Popup.Extensions.NavigationExtension.PushPopupAsync(Navigation, VarGlobal._mensaje, true);

            }
            // Callers treat true as "stop" and false as "continue".
            return b_valida;

        }

        /// <summary>
        /// Asks before leaving. On yes, the shared detail list is reset and the master page is
        /// opened modally with the record's retorno value.
        /// </summary>
        private async void btn_salir_Clicked(object sender, EventArgs e)
        {
           
            ent_mensaje mensaje = new ent_mensaje
            {
                tip_mensaje = "WAR",
                tit_mensaje = "SAFE START",
                tex_mensaje = "¿Seguro que deseas salir?"
            };
            pg_confirmacion pgConfirmacion = new pg_confirmacion(mensaje);
            bool result = await pgConfirmacion.Show();
            // As in the save handler, the loading popup covers both answers.
            await Rg.Plugins.Popup.Extensions.NavigationExtension.PushPopupAsync(Navigation, loadingPage, true);
            if (result)
            {
                // Leaves the shared record with an empty detail list on exit.
                VarGlobal.pro_saferegistro.lst_lc_pro_saferegistro_lndetalle = new List<lc_pro_saferegistro_lndetalle>();

                var retorno = VarGlobal.pro_saferegistro.retorno;
                await Navigation.PushModalAsync(new MasterDetailPage1(retorno,null));
                
            }

            await Rg.Plugins.Popup.Extensions.NavigationExtension.RemovePopupPageAsync(Navigation, loadingPage, true);

        }
        /// <summary>
        /// Opens the master page modally, passing the retorno value stored on the shared record and
        /// null.
        /// </summary>
        private async void Retornar()
        {            
            var retorno = VarGlobal.pro_saferegistro.retorno;
            await Navigation.PushModalAsync(new MasterDetailPage1(retorno, null));
        }
        /// <summary>
        /// Opens the control-lines page only when validation passes, which includes having at least
        /// one detail line. Content is disabled while the loading popup is shown, so further taps
        /// are ignored until the push completes.
        /// </summary>
        private async void lndetalle_Clicked(object sender, EventArgs e)
        {



            if (!ValidarSAFE())
            {
                Content.IsEnabled = false;
                var page = new pg_Loading();
                await Rg.Plugins.Popup.Extensions.NavigationExtension.PushPopupAsync(Navigation, page, true);
                // Passes the current s_comando, which for "B" has already been turned into "M" or
                // "N".
                await Navigation.PushAsync(new pg_lnControl(s_comando, 1) { Title = "Lineas de Control" });
                await Rg.Plugins.Popup.Extensions.NavigationExtension.RemovePopupPageAsync(Navigation, page, true);
                Content.IsEnabled = true;
                
            }
        }

        /// <summary>
        /// Builds one row per detail line of the shared record and appends it to stItem. It does
        /// not clear stItem, so callers that redraw must clear it first, as OnLabelClicked does. A
        /// null list draws nothing.
        /// </summary>
        private void MostrarLnDetalle()
        {
            List<lc_pro_saferegistro_lndetalle> lst_data = VarGlobal.pro_saferegistro.lst_lc_pro_saferegistro_lndetalle;
            if (lst_data != null)
            {
                for (int i = 0; i < lst_data.Count; i++)
                {
                    // Resets per-line flags and derives each icon name from its value. A value of
                    // 1 gives far-check-square and anything else gives far-square.
                    lst_data[i].b_com_lndetalle = false;
                    lst_data[i].s_v00_lndetalle = lst_data[i].v00_lndetalle == 1 ? "far-check-square" : "far-square";   
                    lst_data[i].s_v01_lndetalle = lst_data[i].v01_lndetalle == 1 ? "far-check-square" : "far-square";
                    lst_data[i].s_v02_lndetalle = lst_data[i].v02_lndetalle == 1 ? "far-check-square" : "far-square";
                    lst_data[i].s_v03_lndetalle = lst_data[i].v03_lndetalle == 1 ? "far-check-square" : "far-square";
                    lst_data[i].s_v04_lndetalle = lst_data[i].v04_lndetalle == 1 ? "far-check-square" : "far-square";
                    lst_data[i].s_v05_lndetalle = lst_data[i].v05_lndetalle == 1 ? "far-check-square" : "far-square";
                    lst_data[i].s_v06_lndetalle = lst_data[i].v06_lndetalle == 1 ? "far-check-square" : "far-square";
                    lst_data[i].s_v07_lndetalle = lst_data[i].v07_lndetalle == 1 ? "far-check-square" : "far-square";
                    lst_data[i].s_v08_lndetalle = lst_data[i].v08_lndetalle == 1 ? "far-check-square" : "far-square";
                    lst_data[i].s_v09_lndetalle = lst_data[i].v09_lndetalle == 1 ? "far-check-square" : "far-square";
                    lst_data[i].s_v10_lndetalle = lst_data[i].v10_lndetalle == 1 ? "far-check-square" : "far-square";
                    // b_disabled feeds IsEnabled on the icons below, so setting it to true leaves
                    // every value icon tappable.
                    lst_data[i].b_disabled = true;
                    lst_data[i].b_val_lndetalle = false;
                    // Hidden label that carries ord_lndetalle. The tap handlers read its text to
                    // find which line was tapped.
                    Label lb_id = new Label { Text = Convert.ToString(lst_data[i].ord_lndetalle), TextColor = Color.Black, IsVisible = false };
                    StackLayout itemStackLayout = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Margin = new Thickness(0, 0, 0, 1),
                        BackgroundColor = Color.White,
                    };
                    // Vertical block holding, in order: the line name, an empty buttons row, the
                    // 0–10 numbers row and the icon row, as added further down.
                    StackLayout itemDetalleStackLayout = new StackLayout
                    {
                        Orientation = StackOrientation.Vertical,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(10, 2, 10, 2),
                        BackgroundColor = Color.White,
                        Children ={
                            new Label
                            {
                                Text = lst_data[i].nom_lndetalle,
                                TextColor = Color.Black,
                                FontFamily = "Asap-Regular.ttf#Asap-Regular",
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.Center,
                                FontSize = VarGlobal.i_contenido,
                            }
                       }
                    };
                    // Horizontal row for the number captions 0–10.
                    StackLayout itemAccionDetalleStackLayout = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(0, 5, 0, 0),
                        BackgroundColor = Color.White,
                    };

                    // Number captions shown above the icons. 0–2 are red and 3–10 orange-red. Each
                    // is 8% of screen width, except "10", which is 9%.
                    Label btn_v00_lndetalle = new Label { Text = "0", TextColor = Color.Red, HorizontalOptions = LayoutOptions.FillAndExpand, WidthRequest = App.ScreenSize.Width * 0.08,  FontFamily = "Asap-Regular.ttf#Asap-Regular", FontSize = 10, }; 
                    Label btn_v01_lndetalle = new Label { Text = "1", TextColor = Color.Red, HorizontalOptions = LayoutOptions.FillAndExpand, WidthRequest = App.ScreenSize.Width * 0.08,  FontFamily = "Asap-Regular.ttf#Asap-Regular", FontSize = 10, }; 
                    Label btn_v02_lndetalle = new Label { Text = "2", TextColor = Color.Red, HorizontalOptions = LayoutOptions.FillAndExpand, WidthRequest = App.ScreenSize.Width * 0.08, FontFamily = "Asap-Regular.ttf#Asap-Regular", FontSize = 10, }; 
                    Label btn_v03_lndetalle = new Label { Text = "3", TextColor = Color.OrangeRed, HorizontalOptions = LayoutOptions.FillAndExpand, FontFamily = "Asap-Regular.ttf#Asap-Regular", WidthRequest = App.ScreenSize.Width * 0.08, FontSize = 10, }; 
                    Label btn_v04_lndetalle = new Label { Text = "4", TextColor = Color.OrangeRed, HorizontalOptions = LayoutOptions.FillAndExpand, FontFamily = "Asap-Regular.ttf#Asap-Regular", WidthRequest = App.ScreenSize.Width * 0.08, FontSize = 10, }; 
                    Label btn_v05_lndetalle = new Label { Text = "5", TextColor = Color.OrangeRed, HorizontalOptions = LayoutOptions.FillAndExpand,  FontFamily = "Asap-Regular.ttf#Asap-Regular", WidthRequest = App.ScreenSize.Width * 0.08, FontSize = 10, }; 
                    Label btn_v06_lndetalle = new Label { Text = "6", TextColor = Color.OrangeRed, HorizontalOptions = LayoutOptions.FillAndExpand,  FontFamily = "Asap-Regular.ttf#Asap-Regular", WidthRequest = App.ScreenSize.Width * 0.08, FontSize = 10, }; 
                    Label btn_v07_lndetalle = new Label { Text = "7", TextColor = Color.OrangeRed, HorizontalOptions = LayoutOptions.FillAndExpand,  FontFamily = "Asap-Regular.ttf#Asap-Regular", WidthRequest = App.ScreenSize.Width * 0.08, FontSize = 10, }; 
                    Label btn_v08_lndetalle = new Label { Text = "8", TextColor = Color.OrangeRed, HorizontalOptions = LayoutOptions.FillAndExpand,  FontFamily = "Asap-Regular.ttf#Asap-Regular", WidthRequest = App.ScreenSize.Width * 0.08, FontSize = 10, }; 
                    Label btn_v09_lndetalle = new Label { Text = "9", TextColor = Color.OrangeRed, HorizontalOptions = LayoutOptions.FillAndExpand,  FontFamily = "Asap-Regular.ttf#Asap-Regular", WidthRequest = App.ScreenSize.Width * 0.08, FontSize = 10, }; 
                    Label btn_v10_lndetalle = new Label { Text = "10", TextColor = Color.OrangeRed, HorizontalOptions = LayoutOptions.FillAndExpand,  FontFamily = "Asap-Regular.ttf#Asap-Regular", WidthRequest = App.ScreenSize.Width * 0.09, FontSize = 10, };
                   
                    // Horizontal row that will hold the eleven tappable icons.
                    StackLayout itemAccionStackLayout = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(0, 0, 0, 0),
                        BackgroundColor = Color.White,                        
                    };

                    // No children are added to this 80%-wide row, so it contributes only its
                    // padding and width to the block.
                    StackLayout itemAccionBotonesStackLayout = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(0, 5, 0, 2),
                        BackgroundColor = Color.White,
                        WidthRequest = App.ScreenSize.Width * 0.8,
                    };
                 
                    // One icon per value from 0 to 10, showing the derived icon name, each 8% of
                    // screen width. Only the first two set HorizontalOptions to Center.
                    IconLabel il_v00 = new IconLabel { Text = lst_data[i].s_v00_lndetalle, BackgroundColor = Color.White, TextColor = Color.Black, FontSize = (VarGlobal.i_contenido + 10), WidthRequest = App.ScreenSize.Width * 0.08, IsEnabled = lst_data[i].b_disabled, HorizontalOptions = LayoutOptions.Center, };
                    // Each lambda captures the icon and lb_id declared in this iteration, so a tap
                    // always refers to its own line after the loop moves on.
                    il_v00.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => { OnLabelClicked(il_v00, lb_id, "v00"); }) });
                    IconLabel il_v01 = new IconLabel { Text = lst_data[i].s_v01_lndetalle, BackgroundColor = Color.White, TextColor = Color.Black, FontSize = (VarGlobal.i_contenido + 10), WidthRequest = App.ScreenSize.Width * 0.08, IsEnabled = lst_data[i].b_disabled, HorizontalOptions = LayoutOptions.Center };
                    il_v01.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => { OnLabelClicked(il_v01, lb_id, "v01"); }) });
                    IconLabel il_v02 = new IconLabel { Text = lst_data[i].s_v02_lndetalle, BackgroundColor = Color.White, TextColor = Color.Black, FontSize = (VarGlobal.i_contenido + 10), WidthRequest = App.ScreenSize.Width * 0.08, IsEnabled = lst_data[i].b_disabled };
                    il_v02.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => { OnLabelClicked(il_v02, lb_id, "v02"); }) });
                    IconLabel il_v03 = new IconLabel { Text = lst_data[i].s_v03_lndetalle, BackgroundColor = Color.White, TextColor = Color.Black, FontSize = (VarGlobal.i_contenido + 10), WidthRequest = App.ScreenSize.Width * 0.08, IsEnabled = lst_data[i].b_disabled };
                    il_v03.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => { OnLabelClicked(il_v03, lb_id, "v03"); }) });
                    IconLabel il_v04 = new IconLabel { Text = lst_data[i].s_v04_lndetalle, BackgroundColor = Color.White, TextColor = Color.Black, FontSize = (VarGlobal.i_contenido + 10), WidthRequest = App.ScreenSize.Width * 0.08, IsEnabled = lst_data[i].b_disabled };
                    il_v04.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => { OnLabelClicked(il_v04, lb_id, "v04"); }) });
                    IconLabel il_v05 = new IconLabel { Text = lst_data[i].s_v05_lndetalle, BackgroundColor = Color.White, TextColor = Color.Black, FontSize = (VarGlobal.i_contenido + 10), WidthRequest = App.ScreenSize.Width * 0.08, IsEnabled = lst_data[i].b_disabled };
                    il_v05.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => { OnLabelClicked(il_v05, lb_id, "v05"); }) });
                    IconLabel il_v06 = new IconLabel { Text = lst_data[i].s_v06_lndetalle, BackgroundColor = Color.White, TextColor = Color.Black, FontSize = (VarGlobal.i_contenido + 10), WidthRequest = App.ScreenSize.Width * 0.08, IsEnabled = lst_data[i].b_disabled };
                    il_v06.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => { OnLabelClicked(il_v06, lb_id, "v06"); }) });
                    IconLabel il_v07 = new IconLabel { Text = lst_data[i].s_v07_lndetalle, BackgroundColor = Color.White, TextColor = Color.Black, FontSize = (VarGlobal.i_contenido + 10), WidthRequest = App.ScreenSize.Width * 0.08, IsEnabled = lst_data[i].b_disabled };
                    il_v07.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => { OnLabelClicked(il_v07, lb_id, "v07"); }) });
                    IconLabel il_v08 = new IconLabel { Text = lst_data[i].s_v08_lndetalle, BackgroundColor = Color.White, TextColor = Color.Black, FontSize = (VarGlobal.i_contenido + 10), WidthRequest = App.ScreenSize.Width * 0.08, IsEnabled = lst_data[i].b_disabled };
                    il_v08.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => { OnLabelClicked(il_v08, lb_id, "v08"); }) });
                    IconLabel il_v09 = new IconLabel { Text = lst_data[i].s_v09_lndetalle, BackgroundColor = Color.White, TextColor = Color.Black, FontSize = (VarGlobal.i_contenido + 10), WidthRequest = App.ScreenSize.Width * 0.08, IsEnabled = lst_data[i].b_disabled };
                    il_v09.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => { OnLabelClicked(il_v09, lb_id, "v09"); }) });
                    IconLabel il_v10 = new IconLabel { Text = lst_data[i].s_v10_lndetalle, BackgroundColor = Color.White, TextColor = Color.Black, FontSize = (VarGlobal.i_contenido + 10), WidthRequest = App.ScreenSize.Width * 0.08, IsEnabled = lst_data[i].b_disabled };
                    il_v10.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => { OnLabelClicked(il_v10, lb_id, "v10"); }) });

                    // Captions and icons are added in the same 0–10 order so each number sits
                    // above its icon.
                    itemAccionDetalleStackLayout.Children.Add(btn_v00_lndetalle);
                    itemAccionDetalleStackLayout.Children.Add(btn_v01_lndetalle);
                    itemAccionDetalleStackLayout.Children.Add(btn_v02_lndetalle);
                    itemAccionDetalleStackLayout.Children.Add(btn_v03_lndetalle);
                    itemAccionDetalleStackLayout.Children.Add(btn_v04_lndetalle);
                    itemAccionDetalleStackLayout.Children.Add(btn_v05_lndetalle);
                    itemAccionDetalleStackLayout.Children.Add(btn_v06_lndetalle);
                    itemAccionDetalleStackLayout.Children.Add(btn_v07_lndetalle);
                    itemAccionDetalleStackLayout.Children.Add(btn_v08_lndetalle);
                    itemAccionDetalleStackLayout.Children.Add(btn_v09_lndetalle);
                    itemAccionDetalleStackLayout.Children.Add(btn_v10_lndetalle);

                    itemAccionStackLayout.Children.Add(il_v00);
                    itemAccionStackLayout.Children.Add(il_v01);
                    itemAccionStackLayout.Children.Add(il_v02);
                    itemAccionStackLayout.Children.Add(il_v03);
                    itemAccionStackLayout.Children.Add(il_v04);
                    itemAccionStackLayout.Children.Add(il_v05);
                    itemAccionStackLayout.Children.Add(il_v06);
                    itemAccionStackLayout.Children.Add(il_v07);
                    itemAccionStackLayout.Children.Add(il_v08);
                    itemAccionStackLayout.Children.Add(il_v09);
                    itemAccionStackLayout.Children.Add(il_v10);

                    // Adds the three rows under the line name in their display order.
                    itemDetalleStackLayout.Children.Add(itemAccionBotonesStackLayout);
                    itemDetalleStackLayout.Children.Add(itemAccionDetalleStackLayout);
                    itemDetalleStackLayout.Children.Add(itemAccionStackLayout);
                    itemStackLayout.Children.Add(itemDetalleStackLayout);
                    // Attaches the finished row to stItem, in list order.
                    stItem.Children.Add(itemStackLayout);
                                         
                }
            }
        }
      
        /// <summary>
        /// Selects one value on a line: the tapped icon's value becomes 1, the other ten become 0,
        /// and the whole list is redrawn. For example, tapping "v07" on the line whose
        /// ord_lndetalle is 3 sets v07_lndetalle to 1 and every other vNN to 0. Only the icon under
        /// 7 then shows a checked square.
        /// </summary>
        private void OnLabelClicked(IconLabel btn, Label id, string s_nom)
        {
            // The text always comes from the ord_lndetalle written into lb_id by MostrarLnDetalle.
            var ln = Convert.ToInt32(id.Text);
            // Nothing changes while the header is incomplete or there are no lines. ValidarSAFE
            // shows the reason.
            if (ValidarSAFE()) { return; }           
            var lst_data = VarGlobal.pro_saferegistro.lst_lc_pro_saferegistro_lndetalle;
            for (int i = 0; i < lst_data.Count; i++)
            {

                // Every line with this order number is updated, so lines sharing an ord_lndetalle
                // change together.
                if (ln == lst_data[i].ord_lndetalle)
                {
                    // Exactly one of the eleven value fields ends at 1, keeping each line to a
                    // single chosen value.
                    lst_data[i].v00_lndetalle = s_nom == "v00" ? 1 : 0;
                    lst_data[i].v01_lndetalle = s_nom == "v01" ? 1 : 0;
                    lst_data[i].v02_lndetalle = s_nom == "v02" ? 1 : 0;
                    lst_data[i].v03_lndetalle = s_nom == "v03" ? 1 : 0;
                    lst_data[i].v04_lndetalle = s_nom == "v04" ? 1 : 0;
                    lst_data[i].v05_lndetalle = s_nom == "v05" ? 1 : 0;
                    lst_data[i].v06_lndetalle = s_nom == "v06" ? 1 : 0;
                    lst_data[i].v07_lndetalle = s_nom == "v07" ? 1 : 0;
                    lst_data[i].v08_lndetalle = s_nom == "v08" ? 1 : 0;
                    lst_data[i].v09_lndetalle = s_nom == "v09" ? 1 : 0;
                    lst_data[i].v10_lndetalle = s_nom == "v10" ? 1 : 0;

                    // Choosing a value also clears the line's comment.
                    lst_data[i].com_lndetalle = "";
                    // Icon names are set to match the values just written, so the redraw shows the
                    // new choice.
                    lst_data[i].s_v00_lndetalle = s_nom == "v00" ? "far-check-square" : "far-square";
                    lst_data[i].s_v01_lndetalle = s_nom == "v01" ? "far-check-square" : "far-square";
                    lst_data[i].s_v02_lndetalle = s_nom == "v02" ? "far-check-square" : "far-square";
                    lst_data[i].s_v03_lndetalle = s_nom == "v03" ? "far-check-square" : "far-square";
                    lst_data[i].s_v04_lndetalle = s_nom == "v04" ? "far-check-square" : "far-square";
                    lst_data[i].s_v05_lndetalle = s_nom == "v05" ? "far-check-square" : "far-square";
                    lst_data[i].s_v06_lndetalle = s_nom == "v06" ? "far-check-square" : "far-square";
                    lst_data[i].s_v07_lndetalle = s_nom == "v07" ? "far-check-square" : "far-square";
                    lst_data[i].s_v08_lndetalle = s_nom == "v08" ? "far-check-square" : "far-square";
                    lst_data[i].s_v09_lndetalle = s_nom == "v09" ? "far-check-square" : "far-square";
                    lst_data[i].s_v10_lndetalle = s_nom == "v10" ? "far-check-square" : "far-square";
                }
            }          

            // Rows are built with fixed texts, so the view is rebuilt from scratch. Clearing first
            // stops MostrarLnDetalle from appending a second copy of every row.
            stItem.Children.Clear();
            VarGlobal.pro_saferegistro.lst_lc_pro_saferegistro_lndetalle = new List<lc_pro_saferegistro_lndetalle>();
            // The shared record ends up holding the same list object that was just edited.
            VarGlobal.pro_saferegistro.lst_lc_pro_saferegistro_lndetalle = lst_data;
            MostrarLnDetalle();
        }

         


    }

        
}
