/*
 * Edits one checklist record held in VarGlobal.pro_chkregistro. The constructor starts a new
 * record or loads an existing one according to the command, fills the header, location and control
 * rows, and computes the totals. The date and time live in fec_chkregistro as a fixed "dd/MM/yyyy
 * HH:mm:ss" string, which the header and the date and time pickers read and splice by position.
 * Saving validates the header and each control's comment rule, asks for confirmation, replaces the
 * stored record and then returns to the menu page named by the record's retorno.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Iconize;
using valrarex.Recursos;
using Rg.Plugins.Popup.Services;
using valrarex.Data.DataLite;


namespace valrarex.Pages.Procesos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_chkregistro_mnt : ContentPage
    {
        /// <summary>
        /// This field is static, so every instance of the page shares the command. LoadComando may
        /// rewrite it, and chkcontrol_Clicked passes it on.
        /// </summary>
        public static string s_comando;
        /// <summary>
        /// One loading popup is reused by save and exit; chkcontrol_Clicked creates its own.
        /// </summary>
        public pg_Loading loadingPage;
        private void VerParametros()
        {
            //Muestra chkTemperatura
            slTmp.IsVisible = ZALREVIA.Infraestructura.Parametros.Param_pro_chkregistro.bVerTemperatura(VarGlobal.cod_empresa);
        }
        private void CargarVariables()
        {
            // The location block is shown only when ver_ubicacion is "S"; a null value throws on
            // Trim.
            stUbi.IsVisible = VarGlobal.pro_chkregistro.ver_ubicacion.Trim() == "S" ? true: false;
        }
        /// <summary>
        /// "N" sets up a new record and "M" loads the stored controls. "B" only chooses between "N"
        /// and "M" from cod_chkregistro and sets the evaluator labels, without loading anything.
        /// </summary>
        private void LoadComando()
        {
            switch (s_comando)
            {
                case "N": //Nuevo
                    VarGlobal.pro_chkregistro.lst_lc_pro_coordenada = new List<Data.ORM.lc_pro_coordenada>();
                    var dia = dpFecha.Date;
                    TimeSpan ahora = DateTime.Now.TimeOfDay;

                    // Joins the date, a space and the time of day, then cuts the result to 19
                    // characters to drop the fraction, so 14:07:09.1234567 becomes 14:07:09.
                    // CargarCabecera and the pickers depend on this exact layout.
                    VarGlobal.pro_chkregistro.fec_chkregistro = (dia.ToString("dd/MM/yyyy") + " " + ahora.ToString()).Substring(0,19);
                    VarGlobal.pro_chkregistro.hora = ahora.ToString();
                    VarGlobal.pro_chkregistro.cod_empresa = VarGlobal.cod_empresa;
                    VarGlobal.pro_chkregistro.cod_unidad = VarGlobal.cod_unidad;
                    VarGlobal.pro_chkregistro.val_tmp = 0;

                    lbl_evaluador.Text = VarGlobal.nom_personal;
                    lbl_cod_personal.Text = VarGlobal.cod_personal;

                    var lc_cat_chkplantilla_Data = new Data.DataLite.lc_cat_chkplantilla_Data();
                    // The template fields are copied only when a template row is found; otherwise
                    // the record keeps its earlier titles and flags.
                    Data.ORM.lc_cat_chkplantilla l_chkplantilla = lc_cat_chkplantilla_Data.ListarUno(new Data.ORM.lc_cat_chkplantilla
                    {
                        cod_empresa = VarGlobal.cod_empresa,
                        cod_chkplantilla = VarGlobal.pro_chkregistro.cod_chkplantilla.Trim()
                    }).FirstOrDefault();
                    if (l_chkplantilla != null)
                    {
                        VarGlobal.pro_chkregistro.eva_personal = l_chkplantilla.eva_personal;
                        VarGlobal.pro_chkregistro.ver_ubicacion = l_chkplantilla.ver_ubicacion;
                        VarGlobal.pro_chkregistro.tit_cumple = l_chkplantilla.tit_cumple;
                        VarGlobal.pro_chkregistro.tit_nocumple = l_chkplantilla.tit_nocumple;
                        VarGlobal.pro_chkregistro.tit_noaplica = l_chkplantilla.tit_noaplica;
                        VarGlobal.pro_chkregistro.tit_chkcontrol = l_chkplantilla.tit_chkcontrol;
                    }

                    var l_chkregistro_chkcontrol = VarGlobal.pro_chkregistro.lst_lc_pro_chkregistro_chkcontrol;
                    // Sets the first marks of a new record. A cod_mejorsi of "C" starts as met and
                    // any other code starts as failed, whatever the data type; noa keeps its
                    // existing value.
                    for (int i=0; i < VarGlobal.pro_chkregistro.lst_lc_pro_chkregistro_chkcontrol.Count; i++)
                    {
                        if(l_chkregistro_chkcontrol[i].cod_tipodato == "01")
                        {
                            l_chkregistro_chkcontrol[i].cum_chkcontrol = (l_chkregistro_chkcontrol[i].cod_mejorsi == "C") ? 1 : 0;
                            l_chkregistro_chkcontrol[i].noc_chkcontrol = (l_chkregistro_chkcontrol[i].cod_mejorsi != "C") ? 1 : 0;
                        }
                        else
                        {
                            l_chkregistro_chkcontrol[i].cum_chkcontrol = (l_chkregistro_chkcontrol[i].cod_mejorsi == "C") ? 1 : 0;
                            l_chkregistro_chkcontrol[i].noc_chkcontrol = (l_chkregistro_chkcontrol[i].cod_mejorsi != "C") ? 1 : 0;
                        }
                    }
                    break;
                case "M":   //Modificar
                    CargarControles();
                    break;
                case "B":
                    // An empty cod_chkregistro means the record has not been saved yet. A stored
                    // evaluator takes priority over the current user when one is present.
                    s_comando = VarGlobal.pro_chkregistro.cod_chkregistro == "" ? "N" : "M";
                    if (string.IsNullOrEmpty(VarGlobal.pro_chkregistro.nom_evaluador))
                    {
                        lbl_evaluador.Text = VarGlobal.nom_personal;
                        lbl_cod_personal.Text = VarGlobal.cod_personal;
                    }
                    else
                    {
                        lbl_evaluador.Text = VarGlobal.pro_chkregistro.nom_evaluador;
                        lbl_cod_personal.Text = VarGlobal.pro_chkregistro.cod_evaluador;
                    }
                    break;
            }
        }
        /// <summary>
        /// The order matters. LoadComando must fill in the date, template titles and controls
        /// before CargarVariables, CargarCabecera and MostrarControles read them, and
        /// CalcularCumplimiento needs the marks that MostrarControles derives.
        /// </summary>
        public pg_pro_chkregistro_mnt(string comando)
        {
            loadingPage = new pg_Loading();
            InitializeComponent();

            OnBackButtonPressed();
            NavigationPage.SetHasBackButton(this, false);
            s_comando = comando;
            CargarFontSize();
            LoadComando();
            CargarVariables();
            CargarCabecera();
            MostrarUbicacion();
            MostrarControles();
            CalcularCumplimiento();
            VerParametros();
        }
        private void CargarFontSize()
        {
            lbFechaLabel.FontSize = VarGlobal.i_etiqueta;
            dpFechaLabel.FontSize = VarGlobal.i_contenido;
            lbHoraLabel.FontSize = VarGlobal.i_etiqueta;
            pkHoraLabel.FontSize = VarGlobal.i_contenido;
            lbMinutoLabel.FontSize = VarGlobal.i_contenido;
            pkMinutoLabel.FontSize = VarGlobal.i_contenido;

            lb_nomplantilla.FontSize = VarGlobal.i_etiqueta;
            lbl_nomplantilla.FontSize = VarGlobal.i_contenido;

            lbl_ubicacion.FontSize = VarGlobal.i_etiqueta;
            UbicacionLabel.FontSize = VarGlobal.i_contenido;
            lb_evaluador.FontSize = VarGlobal.i_etiqueta;
            lbl_evaluador.FontSize = VarGlobal.i_contenido;
            lbTitValor.FontSize = VarGlobal.i_etiqueta;
            ed_ValTmp.FontSize = VarGlobal.i_contenido;
            lbLinea.FontSize = VarGlobal.i_contenido;
        }
        private void CargarControles()
        {
            var data = new lc_pro_chkregistro_chkcontrol_Data();
            // Reads every control row, then filters in memory by company and record code; the
            // result replaces the record's control list.
            List<Data.ORM.lc_pro_chkregistro_chkcontrol> l_chkcontrol = data.Listar()
                .Where(x => x.cod_empresa == VarGlobal.pro_chkregistro.cod_empresa
                       && x.cod_chkregistro == VarGlobal.pro_chkregistro.cod_chkregistro
                    ).ToList();
            VarGlobal.pro_chkregistro.lst_lc_pro_chkregistro_chkcontrol = l_chkcontrol;
        }
        private void CargarCabecera()
        {
            // Characters 0–9 hold the date, 11–12 the hour and 14–15 the minute. A string shorter
            // than 16 characters throws.
            dpFechaLabel.Text = VarGlobal.pro_chkregistro.fec_chkregistro.Substring(0, 10);
            pkHoraLabel.Text = VarGlobal.pro_chkregistro.fec_chkregistro.Substring(11, 2);
            pkMinutoLabel.Text = VarGlobal.pro_chkregistro.fec_chkregistro.Substring(14, 2);
            lbl_nomplantilla.Text = VarGlobal.pro_chkregistro.nom_chkplantilla;
            lbl_evaluador.Text = VarGlobal.pro_chkregistro.nom_evaluador;
            lbl_ubicacion.Text = VarGlobal.pro_chkregistro.nom_tipoubicacion;
            ed_ValTmp.Text = VarGlobal.pro_chkregistro.val_tmp.ToString().Trim();
        }
        private void btn_Evaluador_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new Busquedas.pg_personal("VM", "CHK_Evaluador", "")
            {
                Title = "Seleccionar"
            });
        }
        /// <summary>
        /// For each location type only the matching name is shown, and the names and codes of the
        /// other two kinds are blanked on the record. An unknown type leaves both the label and the
        /// fields unchanged.
        /// </summary>
        private void MostrarUbicacion()
        {
            switch(VarGlobal.pro_chkregistro.cod_tipoubicacion)
            {
                case "E":   //Equipo
                    UbicacionLabel.Text = VarGlobal.pro_chkregistro.nom_equipo;
                    VarGlobal.pro_chkregistro.cod_labor = "";
                    VarGlobal.pro_chkregistro.nom_labor = "";
                    VarGlobal.pro_chkregistro.cod_lugar = "";
                    VarGlobal.pro_chkregistro.nom_lugar = "";
                    break;
                case "I":   //Itinerario
                    UbicacionLabel.Text = VarGlobal.pro_chkregistro.nom_labor;
                    VarGlobal.pro_chkregistro.cod_lugar = "";
                    VarGlobal.pro_chkregistro.nom_lugar = "";
                    VarGlobal.pro_chkregistro.cod_equipo = "";
                    VarGlobal.pro_chkregistro.nom_equipo = "";
                    break;
                case "S":   //Lugar
                    UbicacionLabel.Text = VarGlobal.pro_chkregistro.nom_lugar;
                    VarGlobal.pro_chkregistro.cod_labor = "";
                    VarGlobal.pro_chkregistro.nom_labor = "";
                    VarGlobal.pro_chkregistro.cod_equipo = "";
                    VarGlobal.pro_chkregistro.nom_equipo = "";
                    break;
            }
        }
        private void dpFecha_DateSelected(object sender, DateChangedEventArgs e)
        {
            DatePicker DP = (DatePicker)sender;
            DateTime d = DP.Date;
            dpFechaLabel.Text = d.ToString("dd/MM/yyyy");
            // Replaces the first 10 characters with the new date and keeps the rest, including the
            // space and the time.
            VarGlobal.pro_chkregistro.fec_chkregistro = d.ToString("dd/MM/yyyy") + VarGlobal.pro_chkregistro.fec_chkregistro.Substring(10);
        }
        private void dpFechaLabel_Tapped(object sender, EventArgs e)
        {
            dpFecha.Focus();
        }
        private void pkHora_SelectedIndexChanged(object sender, EventArgs e)
        {
            var picker = (Picker)sender;
            object item = picker.SelectedItem;

            pkHoraLabel.Text = item.ToString();
            VarGlobal.pro_chkregistro.hora = pkHoraLabel.Text + ":" + pkMinutoLabel.Text;
            // Keeps the first 11 characters (the date and the space) and everything from index 16
            // (":ss"), with hora placed between them. Hora must be five characters: hour "09" and
            // minute "07" turn "dd/MM/yyyy 14:07:09" into "dd/MM/yyyy 09:07:09".
            VarGlobal.pro_chkregistro.fec_chkregistro = VarGlobal.pro_chkregistro.fec_chkregistro.Substring(0, 11) + VarGlobal.pro_chkregistro.hora + VarGlobal.pro_chkregistro.fec_chkregistro.Substring(16);
        }
        private void pkMinuto_SelectedIndexChanged(object sender, EventArgs e)
        {
            var picker = (Picker)sender;
            object item = picker.SelectedItem;

            pkMinutoLabel.Text = item.ToString();
            VarGlobal.pro_chkregistro.hora = pkHoraLabel.Text + ":" + pkMinutoLabel.Text;
            VarGlobal.pro_chkregistro.fec_chkregistro = VarGlobal.pro_chkregistro.fec_chkregistro.Substring(0, 11) + VarGlobal.pro_chkregistro.hora + VarGlobal.pro_chkregistro.fec_chkregistro.Substring(16);
        }
        private void pkHoraLabel_Tapped(object sender, EventArgs e)
        {
            pkHora.Focus();
        }
        private void pkMinutoLabel_Tapped(object sender, EventArgs e)
        {
            pkMinuto.Focus();
        }
        private void UbicacionLabel_Tapped(object sender, EventArgs e)
        {
            // Sets the return module before pushing the search page that matches the location
            // type.
            VarGlobal.cod_modulo_ret = "VM";
            switch (VarGlobal.pro_chkregistro.cod_tipoubicacion)
            {
                case "E":   //Equipo
                    Navigation.PushAsync(new Busquedas.pg_equipo()
                    {
                        Title = "Seleccionar"
                    });
                    break;
                case "I":   //Itinerario
                    Navigation.PushAsync(new Busquedas.pg_labor()
                    {
                        Title = "Seleccionar"
                    });
                    break;
                case "S":   //Lugar
                    Navigation.PushAsync(new Busquedas.pg_lugar()
                    {
                        Title = "Seleccionar"
                    });
                    break;
            }
        }
        /// <summary>
        /// Saving goes through header validation, then the per-control comment rule, then
        /// confirmation. The loading popup is shown after the answer whatever it is, and removed at
        /// the end.
        /// </summary>
        private async void btn_Grabar_Clicked(object sender, EventArgs e)
        {
            if (ValidarVEO() == false)
            {
                List<Data.ORM.lc_pro_chkregistro_chkcontrol> l_chkregistro_chkcontrol = VarGlobal.pro_chkregistro.lst_lc_pro_chkregistro_chkcontrol;
                for (int i = 0; i < l_chkregistro_chkcontrol.Count; i++)
                {
                    // A control passes if it is met with cod_mejorsi "C", failed with "N", has a
                    // comment, or is not applicable. Example: a failed control with "C" and no
                    // comment stops the save, and the message names that control.
                    if (l_chkregistro_chkcontrol[i].cum_chkcontrol == 1 && l_chkregistro_chkcontrol[i].cod_mejorsi == "C" ||
                        l_chkregistro_chkcontrol[i].noc_chkcontrol == 1 && l_chkregistro_chkcontrol[i].cod_mejorsi == "N" ||
                        l_chkregistro_chkcontrol[i].com_chkcontrol.Length > 0 ||
                        l_chkregistro_chkcontrol[i].noa_chkcontrol == 1) continue;
                    VarGlobal._mensaje = new Pages.Popup.pg_mensaje(new Pages.Popup.ent_mensaje
                    {
                        tip_mensaje = "ERR",
                        tit_mensaje = "Error de validación",
                        tex_mensaje = "Ingresar COMENTARIO en Control: " + l_chkregistro_chkcontrol[i].nom_chkcontrol.Trim()
                    });
                    await Rg.Plugins.Popup.Extensions.NavigationExtension.PushPopupAsync(Navigation, VarGlobal._mensaje, true);
                    return;
                }
                var pg_confirmacion = new Pages.Popup.pg_confirmacion(new Pages.Popup.ent_mensaje
                {
                    tip_mensaje = "INF",
                    tit_mensaje = "Chequeo",
                    tex_mensaje = "¿Desea Grabar Registro?"
                });
                var rptaConfirma = await pg_confirmacion.Show();
                await Rg.Plugins.Popup.Extensions.NavigationExtension.PushPopupAsync(Navigation, loadingPage, true);
                if (rptaConfirma)
                {
                    var data = new lc_pro_chkregistro_Data();
                    VarGlobal.pro_chkregistro.sincronizado = false;
                    // The totals are recomputed here from the current marks. The ratio is met over
                    // met plus failed, or 0 when both are zero: 3 met and 1 failed give 0.75.
                    int cum = VarGlobal.pro_chkregistro.lst_lc_pro_chkregistro_chkcontrol.Sum(x => x.cum_chkcontrol);                    
                    int noc = VarGlobal.pro_chkregistro.lst_lc_pro_chkregistro_chkcontrol.Sum(x => x.noc_chkcontrol);
                    int noa = VarGlobal.pro_chkregistro.lst_lc_pro_chkregistro_chkcontrol.Sum(x => x.noa_chkcontrol);

                    VarGlobal.pro_chkregistro.cum_chkregistro = cum;
                    VarGlobal.pro_chkregistro.noc_chkregistro = noc;
                    VarGlobal.pro_chkregistro.noa_chkregistro = noa;
                    VarGlobal.pro_chkregistro.por_chkregistro = (cum + noc) == 0 ? 0 : Convert.ToDecimal((cum * 1.00) / (cum + noc));

                    //eliminamos los registros
                    data.EliminarUno(VarGlobal.pro_chkregistro);
                    //insertamos los registros
                    data.Insertar(VarGlobal.pro_chkregistro);
                    Retornar();
                }
                await Rg.Plugins.Popup.Extensions.NavigationExtension.RemovePopupPageAsync(Navigation, loadingPage, true);
            }
        }
        /// <summary>
        /// The checks run in order, and each one is skipped once an earlier check has set error, so
        /// only the first failure's message appears. The popup is pushed without being awaited, and
        /// a return value of true means invalid.
        /// </summary>
        private bool ValidarVEO()
        {
            bool error = false;
            string mesagge = "";

            // A location is required only while its block is visible.
            if (stUbi.IsVisible && string.IsNullOrEmpty(UbicacionLabel.Text))
            {
                error = true;
                mesagge = "Seleccionar Detalle ubicación...";
            }

            if (string.IsNullOrEmpty(lbl_nomplantilla.Text) && error == false)
            {
                error = true;
                mesagge = "Ingresar Plantilla...";
            }

            if (string.IsNullOrEmpty(lbl_evaluador.Text) && error == false)
            {
                error = true;
                mesagge = "Ingresar Evaluador...";
            }

            if (VarGlobal.pro_chkregistro.lst_lc_pro_chkregistro_chkcontrol.Count == 0 && error == false)
            {
                error = true;
                mesagge = "Ingresar Controles...";
            }

            if (error == true)
            {
                VarGlobal._mensaje = new Pages.Popup.pg_mensaje(new Pages.Popup.ent_mensaje
                {
                    tip_mensaje = "ERR",
                    tit_mensaje = "Error de validación",
                    tex_mensaje = mesagge
                });
                Rg.Plugins.Popup.Extensions.NavigationExtension.PushPopupAsync(Navigation, VarGlobal._mensaje, true);
            }
            return error;
        }
        private async void btn_salir_Clicked(object sender, EventArgs e)
        {
            var pg_confirmacion = new Pages.Popup.pg_confirmacion(new Pages.Popup.ent_mensaje
            {
                tip_mensaje = "WAR",
                tit_mensaje = "Evaluación.",
                tex_mensaje = "¿Seguro que deseas salir?"
            });
            bool rptaConfirma = await pg_confirmacion.Show();
            
            await Rg.Plugins.Popup.Extensions.NavigationExtension.PushPopupAsync(Navigation, loadingPage, true);
            if (rptaConfirma)
            {
                // The control list is emptied before leaving, so the record leaves this page with
                // no controls.
                VarGlobal.pro_chkregistro.lst_lc_pro_chkregistro_chkcontrol = new List<Data.ORM.lc_pro_chkregistro_chkcontrol>();
                String retorno = VarGlobal.pro_chkregistro.retorno;
                await Navigation.PushModalAsync(new MasterMenu.MasterDetailPage1(retorno, null));
            }
            await Rg.Plugins.Popup.Extensions.NavigationExtension.RemovePopupPageAsync(Navigation, loadingPage, true);
        }
        private async void Retornar()
        {
            String retorno = VarGlobal.pro_chkregistro.retorno;
            await Navigation.PushModalAsync(new MasterMenu.MasterDetailPage1(retorno, null));
        }
        private async void chkcontrol_Clicked(object sender, EventArgs e)
        {
            if (ValidarVEO() == false)
            {
                // The page is disabled while the control-line page is pushed; that page receives
                // the current command and 1.
                Content.IsEnabled = false;
                var loadingPage = new pg_Loading();
                await Rg.Plugins.Popup.Extensions.NavigationExtension.PushPopupAsync(Navigation, loadingPage, true);
                await Navigation.PushAsync(new Busquedas.pg_lnControl(s_comando, 1)
                {
                    Title = "Lineas de Control"
                });
                await Rg.Plugins.Popup.Extensions.NavigationExtension.RemovePopupPageAsync(Navigation, loadingPage, true);
                Content.IsEnabled = true;
            }
        }
    }
}
