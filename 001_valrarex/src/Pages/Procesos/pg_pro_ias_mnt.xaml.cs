/*
 * Drives a Xamarin.Forms form for creating or editing the record held in VarGlobal.pro_ias. The
 * constructor's command ("N" new, "B" or "M" existing) decides how the labels are filled from that
 * shared record. The user's list of acts is drawn as rows, each with its own delete button.
 * Pickers and counters write their changes straight back into VarGlobal.pro_ias, and the start
 * timestamp ini_ias is patched at fixed character positions. Saving validates the form, asks for
 * confirmation, assigns a code on first save, stores the record through lc_pro_ias_Data.Modificar
 * and returns to MasterDetailPage1.
 */
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Pages;
using valrarex.Pages.Busquedas;
using valrarex.Pages.MasterMenu;
using valrarex.Pages.Popup;
using valrarex.Recursos;
using Plugin.Iconize;
using Rg.Plugins.Popup.Extensions;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Procesos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [XamlFilePath("Pages\\Procesos\\pg_pro_ias_mnt.xaml")]
    public partial class pg_pro_ias_mnt : ContentPage
    {
        /// <summary>
        /// Busy popup shared by the save and exit handlers, each of which pushes it and removes it
        /// again.
        /// </summary>
        public pg_Loading loadingPage;

        public static int count_coord;

        /// <summary>
        /// Holds "N" or "M" from the last LoadComando call; a "B" load leaves the earlier value in
        /// place.
        /// </summary>
        public static string s_comando;
        
        public static string ubicacion;

        /// <summary>
        /// Receives "N", "B" or "M", which selects the branch in LoadComando.
        /// </summary>
        public pg_pro_ias_mnt(string comando)
        {
            loadingPage = new pg_Loading();
            InitializeComponent();
            base.OnBackButtonPressed();
            NavigationPage.SetHasBackButton(this, false);
            CargarFontSize();
            VerParametro();
            // CargarVariables runs before LoadComando, so company, unit and user are stamped on
            // the shared record whatever the command is.
            CargarVariables();
            LoadComando(comando);
            // Must run after LoadComando, because the "N" branch replaces the act list with an
            // empty one before the rows are drawn.
            MostrarListaActo();
        }

        private void VerParametro()
        {
        }

        private void CargarFontSize()
        {
            // Titles use VarGlobal.i_etiqueta and values use VarGlobal.i_contenido, so the form
            // follows the global text sizes.
            lbFechaLabel.FontSize = VarGlobal.i_etiqueta;
            dpFechaLabel.FontSize = VarGlobal.i_contenido;
            lbHoraLabel.FontSize = VarGlobal.i_etiqueta;
            pkHoraLabel.FontSize = VarGlobal.i_contenido;
            lbMinutoLabel.FontSize = VarGlobal.i_etiqueta;
            pkMinutoLabel.FontSize = VarGlobal.i_contenido;
            lbTitRuta.FontSize = VarGlobal.i_etiqueta;
            lbNomRuta.FontSize = VarGlobal.i_contenido;
            lbTitResponsable.FontSize = VarGlobal.i_etiqueta;
            lbNomResponsable.FontSize = VarGlobal.i_contenido;
            lbTitPriAuditor.FontSize = VarGlobal.i_etiqueta;
            lbNomPriAuditor.FontSize = VarGlobal.i_contenido;
            lbTitSegAuditor.FontSize = VarGlobal.i_etiqueta;
            lbNomSegAuditor.FontSize = VarGlobal.i_contenido;
            lbTitTraContrata.FontSize = VarGlobal.i_etiqueta;
            lbNomTraContrata.FontSize = VarGlobal.i_contenido;
            lbTitTraEmpresa.FontSize = VarGlobal.i_etiqueta;
            lbNomTraEmpresa.FontSize = VarGlobal.i_contenido;
            lblActo.FontSize = VarGlobal.i_contenido;
        }

        private void LoadComando(string comando)
        {
            // For "N", the date label is seeded from the picker's current date, and the hour and
            // minute are seeded from the device clock.
            DateTime fecha = dpFecha.Date;
            // TimeOfDay.ToString() has the form "HH:mm:ss.fffffff", for example
            // "14:05:33.1234567", so Substring(0, 2) gives "14" and Substring(3, 2) gives "05".
            string hora = DateTime.Now.TimeOfDay.ToString();

            switch (comando)
            {
                case "N":
                    VarGlobal.pro_ias.cod_empresa = VarGlobal.cod_empresa;
                    VarGlobal.pro_ias.cod_unidad = VarGlobal.cod_unidad;
                    // A new record starts with an empty act list, which drops any acts left in the
                    // shared record from an earlier form.
                    VarGlobal.pro_ias.lst_lc_pro_ias_acto = new List<lc_pro_ias_acto>();
                    dpFechaLabel.Text = fecha.ToString("dd/MM/yyyy");
                    pkHoraLabel.Text = hora.Substring(0, 2);
                    pkMinutoLabel.Text = hora.Substring(3, 2);
                    // On a new record the signed-in user is shown as first auditor, and their code
                    // is kept in lbl_cod_personal for saving.
                    lbNomPriAuditor.Text = VarGlobal.nom_personal;
                    lbl_cod_personal.Text = VarGlobal.cod_personal;
                    s_comando = "N";
                    break;

                case "B":
                    // ini_ias is read as "dd/MM/yyyy HH:mm": characters 0-9 hold the date, 11-12
                    // the hour and 14-15 the minute.
                    dpFechaLabel.Text = VarGlobal.pro_ias.ini_ias.Substring(0, 10);
                    pkHoraLabel.Text = VarGlobal.pro_ias.ini_ias.Substring(11, 2);
                    pkMinutoLabel.Text = VarGlobal.pro_ias.ini_ias.Substring(14, 2);
                    lbNomRuta.Text = VarGlobal.pro_ias.nom_ruta;
                    lbNomResponsable.Text = VarGlobal.pro_ias.nom_res_personal;
                    lbNomSegAuditor.Text = VarGlobal.pro_ias.nom_par_personal;
                    lbNomTraContrata.Text = VarGlobal.pro_ias.num_con.ToString().Trim();
                    lbNomTraEmpresa.Text = VarGlobal.pro_ias.num_emp.ToString().Trim();

                    // When the stored record has no auditor code, the current user is shown as
                    // first auditor; otherwise the stored auditor name and code are shown.
                    if (string.IsNullOrEmpty(VarGlobal.pro_ias.aud_personal))
                    {
                        lbNomPriAuditor.Text = VarGlobal.nom_personal;
                        lbl_cod_personal.Text = VarGlobal.cod_personal;
                    }
                    else
                    {
                        lbNomPriAuditor.Text = VarGlobal.pro_ias.nom_aud_personal;
                        lbl_cod_personal.Text = VarGlobal.pro_ias.aud_personal;
                    }
                    break;

                // Fills the labels the same way as "B"; the only difference is that this branch
                // records "M" in s_comando.
                case "M":
                    dpFechaLabel.Text = VarGlobal.pro_ias.ini_ias.Substring(0, 10);
                    pkHoraLabel.Text = VarGlobal.pro_ias.ini_ias.Substring(11, 2);
                    pkMinutoLabel.Text = VarGlobal.pro_ias.ini_ias.Substring(14, 2);
                    lbNomRuta.Text = VarGlobal.pro_ias.nom_ruta;
                    lbNomResponsable.Text = VarGlobal.pro_ias.nom_res_personal;
                    lbNomSegAuditor.Text = VarGlobal.pro_ias.nom_par_personal;
                    lbNomTraContrata.Text = VarGlobal.pro_ias.num_con.ToString().Trim();
                    lbNomTraEmpresa.Text = VarGlobal.pro_ias.num_emp.ToString().Trim();
                    
                    if (string.IsNullOrEmpty(VarGlobal.pro_ias.aud_personal))
                    {
                        lbNomPriAuditor.Text = VarGlobal.nom_personal;
                        lbl_cod_personal.Text = VarGlobal.cod_personal;
                    }
                    else
                    {
                        lbNomPriAuditor.Text = VarGlobal.pro_ias.nom_aud_personal;
                        lbl_cod_personal.Text = VarGlobal.pro_ias.aud_personal;
                    }

                    s_comando = "M";
                    break;
                default:
                    break;
            }
        }

        private void CargarVariables()
        {
            VarGlobal.pro_ias.cod_empresa = VarGlobal.cod_empresa;
            VarGlobal.pro_ias.cod_unidad = VarGlobal.cod_unidad;
            VarGlobal.pro_ias.usuario = VarGlobal.cod_usuario;
        }

        /// <summary>
        /// Evento de cierre del botón 'atrás'
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }

        /// <summary>
        /// The controls are disabled while the act page is opened, so a second tap cannot start a
        /// second navigation.
        /// </summary>
        private async void btnAddActo_Clicked(object sender, EventArgs e)
        {
            Content.IsEnabled = false;
            // This local popup hides the loadingPage field, so this handler shows and removes its
            // own instance.
            pg_Loading loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);
            VarGlobal.pro_ias_acto = new lc_pro_ias_acto();
            VarGlobal.pro_ias_acto.num_ias = 0;
            VarGlobal.pro_ias_acto.titulo = "Nuevo Acto Inseguro";
            // The retorno value tells the act page which page to go back to.
            VarGlobal.pro_ias_acto.retorno = "pg_pro_ias_mnt";
            await Navigation.PushAsync(new pg_pro_ias_acto("N") { Title = VarGlobal.pro_ias_acto.titulo });
            await Navigation.RemovePopupPageAsync(loadingPage);
            Content.IsEnabled = true;
        }

        /// <summary>
        /// Each act in the shared list becomes a horizontal row: a ban icon, its obs_ias text and a
        /// red delete button. The title shows the count, for example "Actos Inseguros (3)". When
        /// the list is null, nothing is drawn.
        /// </summary>
        private void MostrarListaActo()
        {
            List<lc_pro_ias_acto> data = VarGlobal.pro_ias.lst_lc_pro_ias_acto;

            if(data != null)
            {
                lblActo.Text = "Actos Inseguros (" + data.Count.ToString().Trim() + ")";

                for (int i = 0; i < data.Count; i++)
                {
                    IconButton btnEliActo = new IconButton()
                    {
                        WidthRequest = 40,
                        Text = "fas-times",
                        BackgroundColor = Color.Transparent,
                        HorizontalOptions = LayoutOptions.Center,
                        FontSize = 20,
                        TextColor = Color.FromHex("#B40404"),
                        CommandParameter = data[i].num_ias
                    };
                    btnEliActo.Clicked += btnEliActoClicked;

                    StackLayout desAccidente = new StackLayout()
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.Fill,
                        Margin = new Thickness(0, 0, 0, 1),
                        Padding = new Thickness(10, 0, 10, 0),
                        BackgroundColor = Color.White,
                        Children =
                        {
                            new IconImage
                            {
                                Icon= "fas-ban",
                                IconColor = Color.Black,
                                VerticalOptions = LayoutOptions.Center,
                                IconSize =20
                                ,WidthRequest = 30,
                                HeightRequest = 30
                            },
                            new Label
                            {
                                Text = data[i].obs_ias,
                                TextColor = Color.Black,
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.Center,
                                FontSize = VarGlobal.i_etiqueta,
                                FontFamily = "Asap-Regular.ttf#Asap-Regular"
                            }
                        }
                    };

                    desAccidente.Children.Add(btnEliActo);

                    stDetActo.Children.Add(desAccidente);
                }
            }
        }

        /// <summary>
        /// Loads every stored act, keeps those whose company and cod_ias match the current record,
        /// and sets that list as the record's act list.
        /// </summary>
        private void CargarActo()
        {
            lc_pro_ias_acto_Data act_data = new lc_pro_ias_acto_Data();
            List<lc_pro_ias_acto> data = act_data.Listar().Where(x => x.cod_empresa == VarGlobal.pro_ias.cod_empresa
                                                                 && x.cod_ias == VarGlobal.pro_ias.cod_ias).ToList();
            VarGlobal.pro_ias.lst_lc_pro_ias_acto = data;
        }

        private void btnEliActoClicked(object sender, EventArgs e)
        {
            // The parameter and each act's num_ias are compared as trimmed strings, so the type of
            // the boxed number does not matter.
            object num_ias = ((Button)sender).CommandParameter;            
            List<lc_pro_ias_acto> lstActos = VarGlobal.pro_ias.lst_lc_pro_ias_acto;

            // Removes every act with a matching num_ias, not only the first. The i-- step makes
            // the loop test the item that slides into the freed index, so two neighbouring matches
            // are both removed.
            for (int i = 0; i < lstActos.Count; i++)
            {
                if (lstActos[i].num_ias.ToString().Trim() == num_ias.ToString().Trim())
                {
                    lstActos.RemoveAt(i);
                    i--;
                }
            }

            VarGlobal.pro_ias.lst_lc_pro_ias_acto = lstActos;
            stDetActo.Children.Remove(stDetActo);
            // The list is redrawn by pushing a fresh copy of this page in "B" mode, which rebuilds
            // the labels and act rows from the changed shared record.
            Navigation.PushAsync(new pg_pro_ias_mnt("B") { Title = VarGlobal.pro_ias.titulo });
        }

        private async void btnGrabar_Clicked(object sender, EventArgs e)
        {
            // ValidarRegistro returns true when a check fails, so the confirmation is asked for
            // only when the form is valid.
            if (!ValidarRegistro())
            {
                pg_confirmacion v = new pg_confirmacion(new ent_mensaje() { tip_mensaje= "INF", tit_mensaje= "Indice de Acto Seguro", tex_mensaje= "¿Desea Grabar Registro?"});
                var result = await v.Show();

                // The busy popup is shown whether or not the user confirmed, and it is removed at
                // the end in both cases.
                await Navigation.PushPopupAsync(loadingPage);

                if (result)
                {
                    lc_pro_ias_Data c = new lc_pro_ias_Data();

                    // An empty cod_ias means the record has not been saved yet, so a code is made
                    // and the creating user and first auditor are stored.
                    if (string.IsNullOrEmpty(VarGlobal.pro_ias.cod_ias))
                    {
                        var lista = c.Listar();
                        // The code is "AS" + last two digits of the year + month + "-" + number.
                        // Characters 8-9 of ini_ias give the year digits and 3-4 the month. With 5
                        // stored records, year digits 24 and month 03, the first try is
                        // "AS2403-6", and the number goes up until no stored record has that code.
                        int num = lista.Count + 1;
                        string aa = VarGlobal.pro_ias.ini_ias.Substring(8, 2);
                        string mm = VarGlobal.pro_ias.ini_ias.Substring(3, 2);
                        while (lista.Any(x => x.cod_ias == "AS" + aa + mm + "-" + num.ToString())) num++;
                        string ias = "AS" + aa + mm + "-" + num.ToString();
                        VarGlobal.pro_ias.cod_ias = ias;
                        VarGlobal.pro_ias.usu_crea = VarGlobal.cod_usuario;
                        VarGlobal.pro_ias.aud_personal = lbl_cod_personal.Text;
                        VarGlobal.pro_ias.nom_aud_personal = lbNomPriAuditor.Text;
                    }

                    // The worker counts are read back from their labels, so the saved values match
                    // what the form shows.
                    VarGlobal.pro_ias.num_con = Convert.ToInt32(lbNomTraContrata.Text);
                    VarGlobal.pro_ias.num_emp = Convert.ToInt32(lbNomTraEmpresa.Text);
                    // Both flags are reset on every save, new or existing.
                    VarGlobal.pro_ias.sincronizado = false;
                    VarGlobal.pro_ias.procesando = false;
                   
                    // Modificar is called for both new and existing records.
                    c.Modificar(VarGlobal.pro_ias);

                    Retornar();
                }

                await Navigation.RemovePopupPageAsync(loadingPage);
            }
        }

        private void btnSelRuta_Clicked(object sender, EventArgs e)
        {
            // Sets the "AS" module key before opening the route search, so the search knows which
            // form to return its choice to.
            VarGlobal.cod_modulo_ret = "AS";
            Navigation.PushAsync(new pg_ruta() { Title="Seleccionar" });
           
        }

        private void btnSelPersona_Clicked(object sender, EventArgs e)
        {
            // The button's CommandParameter chooses the role ("Resp", "PriA" or "SegA") passed to
            // the staff search; any other value opens nothing.
            string parametro = ((Button)sender).CommandParameter as string;

            switch (parametro)
            {
                case "Resp":                   
                    Navigation.PushAsync(new pg_personal("AS", "Resp", "") { Title = "Seleccionar" });
                    break;

                case "PriA":                    
                    Navigation.PushAsync(new pg_personal("AS", "PriA", "") { Title = "Seleccionar" });
                    break;

                case "SegA":
                    Navigation.PushAsync(new pg_personal("AS", "SegA", "") { Title = "Seleccionar" });
                    break;
            }
        }

        private void btnTrabContrata_Clicked(object sender, EventArgs e)
        {
            // The label text is the current count and is parsed on every tap, so the label and the
            // record's count move together.
            int num = Convert.ToInt32(lbNomTraContrata.Text);

            string parametro = ((Button)sender).CommandParameter as string;
            switch (parametro)
            {
                case "Menos":

                    // The count stops at zero: "Menos" at zero shows an error popup with an empty
                    // message and changes nothing.
                    if (num > 0)
                    {
                        lbNomTraContrata.Text = (num - 1).ToString().Trim();
                        VarGlobal.pro_ias.num_con = (num - 1);
                    }
                    else
                    {
                        VarGlobal._mensaje = new pg_mensaje(new ent_mensaje() { tip_mensaje = "ERR", tit_mensaje = "Error de validación", tex_mensaje = "" });
                        Navigation.PushPopupAsync(VarGlobal._mensaje, true);
                    }

                    break;

                case "Mas":

                    lbNomTraContrata.Text = (num + 1).ToString().Trim();
                    VarGlobal.pro_ias.num_con = (num + 1);

                    break;
            }
        }

        private void btnTrabEmpresa_Clicked(object sender, EventArgs e)
        {
            // Same counter logic as the contractor handler, applied to the company worker count
            // and num_emp.
            int num = Convert.ToInt32(lbNomTraEmpresa.Text);

            string parametro = ((Button)sender).CommandParameter as string;
            switch (parametro)
            {
                case "Menos":
                    
                    if(num > 0)
                    {
                        lbNomTraEmpresa.Text = (num - 1).ToString().Trim();
                        VarGlobal.pro_ias.num_emp = (num - 1);
                    }
                    else
                    {
                        VarGlobal._mensaje = new pg_mensaje(new ent_mensaje() { tip_mensaje = "ERR", tit_mensaje = "Error de validación", tex_mensaje = "" });
                        Navigation.PushPopupAsync(VarGlobal._mensaje, true);
                    }

                    break;

                case "Mas":
                    
                    lbNomTraEmpresa.Text = (num + 1).ToString().Trim();
                    VarGlobal.pro_ias.num_emp = (num + 1);
                    
                    break;
            }
        }

        /// <summary>
        /// Runs the checks in order, and the !x guards keep the message of the first failing check.
        /// Returns true when the form is invalid, after showing that message in a popup.
        /// </summary>
        private bool ValidarRegistro()
        {
            bool x = false;
            string sms = "";

            // Both counts are added, so one of them may be zero as long as the other is not.
            int cant_trabajador = Convert.ToInt32(lbNomTraContrata.Text) + Convert.ToInt32(lbNomTraEmpresa.Text);

            if (string.IsNullOrEmpty(lbNomRuta.Text))
            {
                x = true;
                sms = "Seleccionar Ruta...";
            }

            if (string.IsNullOrEmpty(lbNomResponsable.Text) && !x)
            {
                x = true;
                sms = "Seleccionar Responsable...";
            }

            if (string.IsNullOrEmpty(lbNomPriAuditor.Text) && !x)
            {
                x = true;
                sms = "Seleccionar primer Auditor...";
            }

            if (string.IsNullOrEmpty(lbNomSegAuditor.Text) && !x)
            {
                x = true;
                sms = "Seleccionar segundo Auditor...";
            }

            // The two auditors are compared by displayed name, not by code.
            if(lbNomPriAuditor.Text == lbNomSegAuditor.Text && !x)
            {
                x = true;
                sms = "Auditores no pueden ser iguales...";
            }

            if (cant_trabajador == 0 && !x)
            {
                x = true;
                sms = "Asignar cantidad de Trabajadores de contratista o de empresa...";
            }

            // A record must have at least one act before it can be saved.
            if (VarGlobal.pro_ias.lst_lc_pro_ias_acto.Count == 0 && !x)
            {
                x = true;
                sms = "Asignar actos inseguros...";
            }

            if (x)
            {
                VarGlobal._mensaje = new pg_mensaje(new ent_mensaje() { tip_mensaje = "ERR", tit_mensaje = "Error de validación", tex_mensaje = sms });
                Navigation.PushPopupAsync(VarGlobal._mensaje, true);
            }

            return x;
        }

        private async void btnSalir_Clicked(object sender, EventArgs e)
        {
            pg_confirmacion v = new pg_confirmacion(new ent_mensaje() { tip_mensaje = "WAR", tit_mensaje = "IAS", tex_mensaje = "¿Seguro que deseas salir?" });
            var result = await v.Show();

            // The busy popup is shown whether or not the user confirmed the exit.
            await Navigation.PushPopupAsync(loadingPage);

            if (result)
            {
                // Both branches open MasterDetailPage1 with ret_ias_hijo. This branch awaits the
                // push, while Retornar is async void, so the popup removal below may run before
                // its push has finished.
                if (VarGlobal.cod_modulo == "OB")
                {
                    await Navigation.PushModalAsync(new MasterDetailPage1(VarGlobal.ret_ias_hijo, null));
                }
                else
                {
                    Retornar();
                }
            }

            await Navigation.RemovePopupPageAsync(loadingPage);
        }

        /// <summary>
        /// Callers do not await this method. It opens MasterDetailPage1 modally, using the return
        /// key stored in VarGlobal.ret_ias_hijo.
        /// </summary>
        private async void Retornar()
        {
            string ret = VarGlobal.ret_ias_hijo;
            await Navigation.PushModalAsync(new MasterDetailPage1(ret, null));
        }

        private void dpFechaLabel_Tapped(object sender, EventArgs e)
        {
            // The date is shown in a label; tapping it gives focus to the date picker, which opens
            // its selector.
            dpFecha.Focus();
        }

        private void dpFecha_DateSelected(object sender, DateChangedEventArgs e)
        {
            DateTime dt = ((DatePicker)sender).Date;
            dpFechaLabel.Text = dt.ToString("dd/MM/yyyy");
            // Replaces only the first 10 characters of ini_ias with the chosen date and keeps the
            // time part from position 10 onward. ini_ias must already hold at least 10 characters.
            VarGlobal.pro_ias.ini_ias = dt.ToString("dd/MM/yyyy") + VarGlobal.pro_ias.ini_ias.Substring(10);
        }

        private void pkHora_SelectedIndexChanged(object sender, EventArgs e)
        {
            Picker picker = (Picker)sender;
            object Ciudad = picker.SelectedItem;
            pkHoraLabel.Text = Ciudad.ToString();
            // Builds "HH:mm" from both labels, so a new hour keeps the minute already shown.
            VarGlobal.pro_ias.hora = pkHoraLabel.Text + ":" + pkMinutoLabel.Text;
            // Splices the new time into positions 11-15 of ini_ias. For example, "15/03/2024
            // 08:30:00" with hour "09" becomes "15/03/2024 09:30:00". ini_ias must hold at least
            // 16 characters.
            VarGlobal.pro_ias.ini_ias = VarGlobal.pro_ias.ini_ias.Substring(0, 11) + VarGlobal.pro_ias.hora + VarGlobal.pro_ias.ini_ias.Substring(16);
        }

        private void pkMinuto_SelectedIndexChanged(object sender, EventArgs e)
        {
            Picker picker = (Picker)sender;
            object selectedItem = picker.SelectedItem;
            pkMinutoLabel.Text = selectedItem.ToString();
            // Same splice as the hour handler, driven by a new minute. The hour shown in
            // pkHoraLabel is kept.
            VarGlobal.pro_ias.hora = pkHoraLabel.Text + ":" + pkMinutoLabel.Text;
            VarGlobal.pro_ias.ini_ias = VarGlobal.pro_ias.ini_ias.Substring(0, 11) + VarGlobal.pro_ias.hora + VarGlobal.pro_ias.ini_ias.Substring(16);
        }

        private void pkHoraLabel_Tapped(object sender, EventArgs e)
        {
            pkHora.Focus();
        }

        private void pkMinutoLabel_Tapped(object sender, EventArgs e)
        {
            pkMinuto.Focus();
        }
    }
}
