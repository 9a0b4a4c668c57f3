/*
 * Drives a form for creating, editing or re-showing one collection record, which lives entirely in
 * the shared VarGlobal.pro_recoleccion object rather than in page fields. The constructor sets
 * font sizes, stamps company and unit onto the record, fills the fields for the requested mode,
 * and then builds the residue and evidence cards from the record's lists. Text and picker handlers
 * write each edit straight back into that shared record. Child pages are pushed to add residues,
 * evidence, people or order data. Deleting a residue or evidence removes it from the record's list
 * and pushes a fresh instance of this page in "B" mode to redraw. Saving assigns a code on first
 * save, marks the record unsynchronized and persists it through the local data layer.
 */
using valrarex.Data.ORM;
using valrarex.Pages.Busquedas;
using valrarex.Pages.MasterMenu;
using valrarex.Pages.Popup;
using valrarex.Recursos;
using Plugin.Iconize;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Procesos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_internamiento_mnt : ContentPage
    {
        #region Definición de Variables

        public static string ubicacion;
        /// <summary>
        /// Holds the mode of the last page instance loaded as "N" or "M"; it is static, so it is
        /// shared by every instance, and the "B" mode leaves whatever value was set before.
        /// </summary>
        public static string s_comando;

        #endregion Definición de Variables

        #region Constructor
        /// <summary>
        /// The comando argument selects the mode: "N" starts a new record, "M" loads an existing
        /// one with its residues and evidence from local storage, and "B" redraws from the
        /// in-memory record after a deletion. Any other value leaves the fields empty. The order
        /// matters: CargarVariables must set company and unit before LoadComando, because "M"
        /// filters stored residues by company, and LoadComando must run before the Mostrar methods,
        /// since it replaces the lists they draw.
        /// </summary>
        public pg_pro_internamiento_mnt(string comando)
        {
            InitializeComponent();
            OnBackButtonPressed();
            Xamarin.Forms.NavigationPage.SetHasBackButton(this, false);
            // Sizes come from VarGlobal, so every label and content control follows the app-wide
            // text settings.
            CargarFontSize();
            CargarVariables();
            LoadComando(comando);
            MostrarResiduo();
            MostrarEvidencias();
        }
        #endregion Constructor

        #region PopUp
        /// <summary>
        /// A single loading popup is reused by every handler here; each push is paired with a
        /// RemovePopupPageAsync at the end of the handler.
        /// </summary>
        public pg_Loading loadingPage = new pg_Loading();
        #endregion PopUp

        #region Funcion
        private void CargarFontSize()
        {
            lbFechaLabel.FontSize = VarGlobal.i_etiqueta;
            dpFechaLabel.FontSize = VarGlobal.i_contenido;

            eti_cliente.FontSize = VarGlobal.i_etiqueta;
            lbl_cliente.FontSize = VarGlobal.i_contenido;

            eti_recibido.FontSize = VarGlobal.i_etiqueta;
            lbl_recibido.FontSize = VarGlobal.i_contenido;

            // Residuos
            lbTitPunto.FontSize = VarGlobal.i_etiqueta;
            lbDesPunto.FontSize = VarGlobal.i_contenido;

            lbTitEntregado.FontSize = VarGlobal.i_etiqueta;
            lbDesEntregado.FontSize = VarGlobal.i_contenido;

            lbTitPlaca.FontSize = VarGlobal.i_etiqueta;
            lbDesPlaca.FontSize = VarGlobal.i_contenido;

            lbTitObservacion.FontSize = VarGlobal.i_etiqueta;
            lbDesObservacion.FontSize = VarGlobal.i_contenido;

            lbHoraLabel.FontSize = VarGlobal.i_etiqueta;
            pkHoraLabel.FontSize = VarGlobal.i_contenido;

            lbMinutoLabel.FontSize = VarGlobal.i_contenido;
            pkMinutoLabel.FontSize = VarGlobal.i_contenido;

            //consolidado
            lbl_residuo.FontSize = VarGlobal.i_contenido;
            lbl_evidencia.FontSize = VarGlobal.i_contenido;
        }

        private void LoadComando(string comando)
        {
            // The date comes from the page's date picker and the time from the device clock.
            // TimeOfDay.ToString() yields "hh:mm:ss" with an optional fraction, so its first two
            // characters are the hour and characters 3–4 are the minutes.
            DateTime dFecSys = dpFecha.Date;
            string hora = DateTime.Now.TimeOfDay.ToString();
            switch (comando)
            {
                case "N"://Nuevo
                    VarGlobal.pro_recoleccion.cod_recoleccion = "";
                    // The stored timestamp keeps a fixed layout: 10 date characters "dd/MM/yyyy",
                    // a space, and 8 time characters, which makes 19. Other code depends on these
                    // positions: hour at 11–12, minutes at 14–15, the year's last two digits at
                    // 8–9 and the month at 3–4.
                    VarGlobal.pro_recoleccion.fec_recoleccion = (dFecSys.ToString("dd/MM/yyyy") + " " + hora).Substring(0, 19);
                    // A new record starts with an empty residue list, so MostrarResiduo shows
                    // "Residuos (0)".
                    VarGlobal.pro_recoleccion.lst_lc_pro_recoleccion_residuo = new List<lc_pro_recoleccion_residuo>();

                    dpFechaLabel.Text = dFecSys.ToString("dd/MM/yyyy");
                    pkHoraLabel.Text = hora.Substring(0, 2);
                    pkMinutoLabel.Text = hora.Substring(3, 2);

                    // The signed-in user becomes the default receiver, both on screen and in the
                    // record.
                    lbl_recibido.Text = VarGlobal.nom_personal;
                    lbl_cod_recibido.Text = VarGlobal.cod_personal;
                    VarGlobal.pro_recoleccion.cod_personal = VarGlobal.cod_personal;
                    VarGlobal.pro_recoleccion.nom_personal = VarGlobal.nom_personal;
                    s_comando = "N";
                    break;
                case "B"://Borrar
                    // In "B" mode the date label is taken from the date picker, while hour and
                    // minute are sliced from the stored timestamp. The stored lists are not
                    // reloaded here, so the redraw shows the in-memory residues and evidence after
                    // a deletion.
                    dpFechaLabel.Text = dFecSys.ToString("dd/MM/yyyy");
                    pkHoraLabel.Text = VarGlobal.pro_recoleccion.fec_recoleccion.Substring(11, 2);
                    pkMinutoLabel.Text = VarGlobal.pro_recoleccion.fec_recoleccion.Substring(14, 2);
                    lbDesPunto.Text = VarGlobal.pro_recoleccion.pun_recoleccion;
                    lbDesEntregado.Text = VarGlobal.pro_recoleccion.nom_entrega;
                    lbDesPlaca.Text = VarGlobal.pro_recoleccion.pla_vehiculo;
                    lbDesObservacion.Text = VarGlobal.pro_recoleccion.obs_recoleccion;

                    lbl_cliente.Text = VarGlobal.pro_recoleccion.nom_cliente;
                    lbl_cod_cliente.Text = VarGlobal.pro_recoleccion.cod_cliente;
                    // If the record has no receiver yet, the signed-in user is shown instead. This
                    // only changes the labels; the record itself is updated when a new record is
                    // saved.
                    if (string.IsNullOrEmpty(VarGlobal.pro_recoleccion.nom_personal))
                    {
                        lbl_recibido.Text = VarGlobal.nom_personal;
                        lbl_cod_recibido.Text = VarGlobal.cod_personal;
                    }
                    else
                    {
                        lbl_recibido.Text = VarGlobal.pro_recoleccion.nom_personal;
                        lbl_cod_recibido.Text = VarGlobal.pro_recoleccion.cod_personal;
                    }
                   
                    break;
                case "M"://Modificar
                    // All display values are sliced from the stored "dd/MM/yyyy HH:mm:ss"
                    // timestamp. A timestamp shorter than 16 characters would make Substring
                    // throw.
                    dpFechaLabel.Text = VarGlobal.pro_recoleccion.fec_recoleccion.Substring(0, 10);
                    pkHoraLabel.Text = VarGlobal.pro_recoleccion.fec_recoleccion.Substring(11, 2);
                    pkMinutoLabel.Text = VarGlobal.pro_recoleccion.fec_recoleccion.Substring(14, 2);
                    lbDesPunto.Text = VarGlobal.pro_recoleccion.pun_recoleccion;
                    lbDesEntregado.Text = VarGlobal.pro_recoleccion.nom_entrega;
                    lbDesPlaca.Text = VarGlobal.pro_recoleccion.pla_vehiculo;
                    lbDesObservacion.Text = VarGlobal.pro_recoleccion.obs_recoleccion;
                    lbl_cod_recibido.Text = VarGlobal.pro_recoleccion.cod_personal;
                    lbl_recibido.Text = VarGlobal.pro_recoleccion.nom_personal;
                    lbl_cliente.Text = VarGlobal.pro_recoleccion.nom_cliente;
                    lbl_cod_cliente.Text = VarGlobal.pro_recoleccion.cod_cliente;
                    // In "M" mode the stored residues and evidence replace the in-memory lists
                    // before MostrarResiduo and MostrarEvidencias run in the constructor.
                    CargarResiduo();
                    CargarEvidencias();
                    s_comando = "M";
                    break;
            }
        }
        private void CargarVariables()
        {
            VarGlobal.pro_recoleccion.cod_empresa = VarGlobal.cod_empresa;
            VarGlobal.pro_recoleccion.cod_unidad = VarGlobal.cod_unidad;
        }
        private void CargarResiduo()
        {
            // Reads every stored residue row and filters in memory by company and collection code.
            // On a new record the code is "", so only rows stored with an empty code would match.
            var lstActual = new valrarex.Data.DataLite.lc_pro_recoleccion_residuo_Data().Listar();
            var lst = lstActual.Where(x =>
                x.cod_empresa == VarGlobal.pro_recoleccion.cod_empresa &&
                x.cod_recoleccion == VarGlobal.pro_recoleccion.cod_recoleccion
            ).ToList();
            VarGlobal.pro_recoleccion.lst_lc_pro_recoleccion_residuo = lst;
        }
        private void MostrarResiduo()
        {
            var lst = VarGlobal.pro_recoleccion.lst_lc_pro_recoleccion_residuo;
            if (lst != null)
            {
                // The header shows the count, for example "Residuos (3)" for three residues.
                lbl_residuo.Text = "Residuos (" + lst.Count.ToString().Trim() + ")";
                // For each residue, one white card is built with three rows: a delete button with
                // the name, the quantity, and the comments.
                for (int i = 0; i < lst.Count; i++)
                {
                    Label btn = new Label()
                    {
                        Text = Convert.ToString(lst[i].cod_residuo),
                        TextColor = Color.Black,
                        IsVisible = false
                    };

                    StackLayout _st2 = new StackLayout()
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.Fill,
                        Margin = new Thickness(0, 0, 0, 1),
                        Padding = new Thickness(20, 0, 10, 0),
                        BackgroundColor = Color.White,
                        Children =
                        {
                            new Label()
                            {
                                Text = "Cantidad",
                                TextColor = Color.FromHex("#5F6A6A"),
                                VerticalOptions = LayoutOptions.Center,
                                FontSize = 12
                            },
                            new Label()
                            {
                                Text = Convert.ToString(lst[i].can_residuo),
                                TextColor=Color.Black,
                                FontSize=VarGlobal.i_contenido,
                                HorizontalOptions=LayoutOptions.FillAndExpand,
                                VerticalOptions= LayoutOptions.Center
                            }
                        }
                    };
                    StackLayout _st3 = new StackLayout()
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.Fill,
                        Margin = new Thickness(0, 0, 0, 1),
                        Padding = new Thickness(20, 0, 10, 0),
                        BackgroundColor = Color.White,
                        Children =
                        {
                            new Label()
                            {
                                Text = "Comentarios",
                                TextColor = Color.FromHex("#5F6A6A"),
                                VerticalOptions = LayoutOptions.Center,
                                FontSize = 12
                            },
                            new Label()
                            {
                                Text = Convert.ToString(lst[i].com_residuo),
                                TextColor=Color.Black,
                                FontSize=VarGlobal.i_contenido,
                                HorizontalOptions=LayoutOptions.FillAndExpand,
                                VerticalOptions= LayoutOptions.Center
                            }
                        }
                    };
                    // The delete button carries the residue code in CommandParameter;
                    // btnEliSegregacionClicked reads it back to find which rows to remove.
                    IconButton btnEli = new IconButton
                    {
                        WidthRequest=40,
                        Text="fas-times",
                        BackgroundColor=Color.Transparent,
                        HorizontalOptions=LayoutOptions.Center,
                        FontSize=20,
                        TextColor=Color.FromHex("#B40404"),
                        CommandParameter = lst[i].cod_residuo
                    };
                    btnEli.Clicked += btnEliSegregacionClicked;
                    StackLayout _st4 = new StackLayout()
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.Fill,
                        Margin = new Thickness(0, 0, 0, 1),
                        Padding = new Thickness(0, 0, 10, 0),
                        BackgroundColor = Color.White,
                        Children =
                        {
                            btnEli,
                            new Label()
                            {
                                Text = lst[i].nom_residuo,
                                TextColor = Color.Black,
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions= LayoutOptions.Center,
                                FontSize = 12
                            }
                        }
                    };
                    StackLayout _st1 = new StackLayout()
                    {
                        Orientation = StackOrientation.Vertical,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(0, 5, 0, 2),
                        BackgroundColor = Color.White,
                        WidthRequest = App.ScreenSize.Width * 0.8,
                        Children = {
                            _st4,_st2,_st3
                        }
                    };
                    stDetRes.Children.Add(_st1);

                }
            }
        }
        /// <summary>
        /// The Entry's Placeholder is used as the key: it must hold the residue code whose quantity
        /// is being edited. Text that Convert.ToDecimal cannot parse, such as "" or "abc", sets the
        /// quantity to 0. Parsing uses the device culture, so "1,5" and "1.5" may read differently.
        /// </summary>
        private void EdCantidad_TextChanged(object sender, EventArgs e)
        {
            var placeholder = ((Entry)sender).Placeholder;
            decimal d_canRes;
            try
            {
                d_canRes = Convert.ToDecimal(((Entry)sender).Text);
            }
            catch (Exception)
            {
                d_canRes = Convert.ToDecimal("0");
            }
            var lst = VarGlobal.pro_recoleccion.lst_lc_pro_recoleccion_residuo;
            // Every residue whose code equals the placeholder is updated, so duplicate codes all
            // receive the same quantity.
            for (int i = 0; i < lst.Count; i++)
            {
                if (placeholder == lst[i].cod_residuo)
                {
                    lst[i].can_residuo = d_canRes;
                }
            }
            VarGlobal.pro_recoleccion.lst_lc_pro_recoleccion_residuo = new List<lc_pro_recoleccion_residuo>();
            VarGlobal.pro_recoleccion.lst_lc_pro_recoleccion_residuo = lst;
        }

        /// <summary>
        /// Works like EdCantidad_TextChanged: the placeholder names the residue, and the entry text
        /// becomes its comment without any check.
        /// </summary>
        private void EdComentario_TextChanged(object sender, EventArgs e)
        {
            var placeholder = ((Entry)sender).Placeholder;
            var s_comen = ((Entry)sender).Text;
            var lst = VarGlobal.pro_recoleccion.lst_lc_pro_recoleccion_residuo;
            for (int i = 0; i < lst.Count; i++)
            {
                if (placeholder == lst[i].cod_residuo)
                {
                    lst[i].com_residuo = s_comen;
                }
            }
            VarGlobal.pro_recoleccion.lst_lc_pro_recoleccion_residuo = new List<lc_pro_recoleccion_residuo>();
            VarGlobal.pro_recoleccion.lst_lc_pro_recoleccion_residuo = lst;
        }

        /// <summary>
        /// Each of these Editor handlers copies the text straight into the matching field of the
        /// shared record, so what ValidarRecoleccion checks on screen and what gets saved stay in
        /// step.
        /// </summary>
        private void lbDesPunto_TextChanged(object sender, TextChangedEventArgs e)
        {
            var entry = ((Editor)sender).Text;
            VarGlobal.pro_recoleccion.pun_recoleccion = entry;
        }

        private void lbDesEntregado_TextChanged(object sender, TextChangedEventArgs e)
        {
            var entry = ((Editor)sender).Text;
            VarGlobal.pro_recoleccion.nom_entrega = entry;
        }

        private void lbDesPlaca_TextChanged(object sender, TextChangedEventArgs e)
        {
            var entry = ((Editor)sender).Text;
            VarGlobal.pro_recoleccion.pla_vehiculo = entry;
        }
        private void lbDesObservacion_TextChanged(object sender, TextChangedEventArgs e)
        {
            var entry = ((Editor)sender).Text;
            VarGlobal.pro_recoleccion.obs_recoleccion = entry;
        }
        #endregion Funcion

        #region Eventos
        /// <summary>
        /// The loading popup is shown after the answer and removed whether or not the user
        /// confirmed. On confirmation, Retornar is started but not awaited.
        /// </summary>
        private async void btn_salir_Clicked(object sender, EventArgs e)
        {
            var entMens = new ent_mensaje()
            {
                tip_mensaje = "WAR",
                tit_mensaje = "Recolección",
                tex_mensaje = "¿Seguro que deseas salir?",
            };
            bool r = await (new pg_confirmacion(entMens)).Show();
            await Navigation.PushPopupAsync(loadingPage);
            if (r)
            {
                Retornar();
            }
            await Navigation.RemovePopupPageAsync(loadingPage);
        }
        /// <summary>
        /// Goes back to the grid menu when VarGlobal.retorno is "pg_gridmenu", and to the query
        /// page otherwise. It does so by pushing a new modal MasterDetailPage1 with that name.
        /// </summary>
        private async void Retornar()
        {
            string s_reto = "";
            if (VarGlobal.retorno == "pg_gridmenu")
            {
                s_reto = "pg_gridmenu";
            }
            else
            {
                s_reto = "pg_pro_internamiento_qry";
            }
            await Navigation.PushModalAsync(new MasterDetailPage1(s_reto));
        }
        private async void btn_grabar_Clicked(object sender, EventArgs e)
        {
            // ValidarRecoleccion returns true when something is missing, so saving continues only
            // on false. In that case the validation popup has already been shown.
            var result = ValidarRecoleccion();
            if (!result)
            {
                var entMens = new ent_mensaje()
                {
                    tip_mensaje = "INF",
                    tit_mensaje = "Recoleccion",
                    tex_mensaje = "¿Desea Grabar Registro?",
                };
                bool r = await (new pg_confirmacion(entMens)).Show();
                await Navigation.PushPopupAsync(loadingPage);
                if (r)
                {
                    var data = new valrarex.Data.DataLite.lc_pro_recoleccion_Data();
                    // A code is generated only the first time a record is saved. Edited records
                    // keep their existing code.
                    if (string.IsNullOrEmpty(VarGlobal.pro_recoleccion.cod_recoleccion))
                    {
                        var lista = data.Listar();
                        // The code is built as module + YY + MM + "-" + number, where the number
                        // starts at the stored count plus one and grows until it is unused. For
                        // example, with 5 stored records and the code ending in "-6" already
                        // taken, the result ends in "-7". Only the local table is checked.
                        var correlativo = lista.Count + 1;
                        var anio = VarGlobal.pro_recoleccion.fec_recoleccion.Substring(8, 2);
                        var mes = VarGlobal.pro_recoleccion.fec_recoleccion.Substring(3, 2);
                        while (lista.Any(x => x.cod_recoleccion == VarGlobal.cod_modulo + anio + mes + "-" + correlativo)) correlativo++;
                        var estructura = VarGlobal.cod_modulo + anio + mes + "-" + correlativo;
                        VarGlobal.pro_recoleccion.cod_recoleccion = estructura;
                        // The receiver is taken from the labels at save time, so a person picked
                        // on another page is kept if it was written to those labels.
                        VarGlobal.pro_recoleccion.cod_personal = lbl_cod_recibido.Text;
                        VarGlobal.pro_recoleccion.nom_personal = lbl_recibido.Text;
                    }

                    // Every save, new or edited, goes through Modificar with sincronizado set to
                    // false, which flags the record for the next sync.
                    VarGlobal.pro_recoleccion.sincronizado = false;
                    data.Modificar(VarGlobal.pro_recoleccion);
                    Retornar();
                }
                await Navigation.RemovePopupPageAsync(loadingPage);
            }
        }
        /// <summary>
        /// Asks the web API for orders of this company and unit with state "02" and status "A",
        /// then lists them for the user to pick one. An empty result or a failed HTTP status shows
        /// a warning or error popup instead. The response body is read synchronously with .Result.
        /// </summary>
        private async void btn_origen_Clicked(object sender, EventArgs e)
        {
            bool b_error = false;
            var orS = new valrarex.Data.DataLite.lc_pro_orden_Data();
            var orU = new valrarex.Data.DataLite.lc_pro_orden_ubicacion_Data();

            var lst_orden = new List<lc_pro_orden>();
            var body = new lc_pro_orden()
            {
                cod_empresa = VarGlobal.cod_empresa,
                cod_unidad = VarGlobal.cod_unidad,
                cod_estado = "02",
                estado = "A"
            };
            var response = VarGlobal.LoadWebApiPost("rep_orden", body);
            if (response.IsSuccessStatusCode)
            {
                lst_orden = Newtonsoft.Json.JsonConvert.DeserializeObject<List<lc_pro_orden>>(response.Content.ReadAsStringAsync().Result);
                if (lst_orden.Count > 0)
                {
                    List<ent_mensaje> lstMen = new List<ent_mensaje>();
                    VarGlobal.tit_mensaje = "OT FIRMADAS";
                    for (int i = 0; i < lst_orden.Count; i++)
                    {
                        lstMen.Add(new ent_mensaje
                        {
                            cod_mensaje = lst_orden[i].cod_orden,
                            ico_mensaje = "fas-check",
                            tex_mensaje = lst_orden[i].cod_orden + " - (" + lst_orden[i].fec_orden + ")"
                        });
                    }
                    // pg_lista returns the chosen cod_mensaje, which holds the order code, or null
                    // if nothing was picked.
                    string s_reto = await (new pg_lista(lstMen)).Show();
                    if (s_reto != null)
                    {
                        // Picking an order links the record to it through module "OT" and the
                        // order code, writes a generated comment, and opens the order's locations
                        // page. The full fetched list is passed to that page, not only the chosen
                        // order.
                        VarGlobal.pro_recoleccion.cod_modulo = "OT";
                        VarGlobal.pro_recoleccion.cod_referencia = s_reto;
                        VarGlobal.pro_recoleccion.com_recoleccion = "Recolección generada desde la OT N." + s_reto;
                        await Navigation.PushAsync(new pg_ordenubi(lst_orden) { Title = "Ubicaciones OT N°: " + VarGlobal.pro_recoleccion.cod_referencia });
                    }
                }
                else
                {
                    b_error = true;
                    VarGlobal._mensaje = new pg_mensaje(new ent_mensaje()
                    {
                        tip_mensaje = "WAR",
                        tit_mensaje = "Advertencia",
                        tex_mensaje = "No existen OT Firmadas"
                    });
                }
            }
            else
            {
                b_error = true;
                VarGlobal._mensaje = new pg_mensaje(new ent_mensaje()
                {
                    tip_mensaje = "ERR",
                    tit_mensaje = "Error",
                    tex_mensaje = "Problemas con la señal de internet"
                });
            }
            if (b_error)
            {
                await Navigation.PushPopupAsync(VarGlobal._mensaje);
            }
        }

        /// <summary>
        /// Records this page as the return target and opens the person picker. CommandParameter
        /// "Reci" chooses the receiver and "Cli" chooses the client; any other value, or a sender
        /// that is not a Button carrying a string, does nothing.
        /// </summary>
        private void btn_participante_Clicked(object sender, EventArgs e)
        {
            VarGlobal.retorno = "pg_pro_internamiento_mnt";
            switch ((sender as Button).CommandParameter as string)
            {
                case "Reci":
                    Navigation.PushAsync(new pg_personal("GR", "Reci", "") { Title = "Seleccionar" });
                    break;
                case "Cli":
                    Navigation.PushAsync(new pg_personal("GR", "Cli", "N") { Title = "Seleccionar" });
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Checks run in a fixed order: receiver, client, collection point, delivered-by. The
        /// !b_error guard keeps the message of the first failure, so at most one message is shown.
        /// The popup is pushed without awaiting, and the method returns true when invalid.
        /// </summary>
        private bool ValidarRecoleccion()
        {
            bool b_error = false;
            string mensaje = "";
            if (string.IsNullOrEmpty(lbl_recibido.Text) && !b_error)
            {
                b_error = true;
                mensaje = "Seleccionar Responsable...";
            }
            if (string.IsNullOrEmpty(lbl_cliente.Text) && !b_error)
            {
                b_error = true;
                mensaje = "Seleccionar Cliente...";
            }
            if (string.IsNullOrEmpty(lbDesPunto.Text) && !b_error)
            {
                b_error = true;
                mensaje = "Ingresar Punto de Acopio...";
            }
            if (string.IsNullOrEmpty(lbDesEntregado.Text) && !b_error)
            {
                b_error = true;
                mensaje = "Ingresar Entregado por...";
            }
            if (b_error)
            {
                VarGlobal._mensaje = new pg_mensaje(new ent_mensaje()
                {
                    tip_mensaje = "ERR",
                    tit_mensaje = "Error de validación",
                    tex_mensaje = mensaje
                });
                Navigation.PushPopupAsync(VarGlobal._mensaje);
            }
            return b_error;
        }
        private void dpFecha_DateSelected(object sender, DateChangedEventArgs e)
        {
            var picker = (DatePicker)sender;
            var Fecha = picker.Date;
            dpFechaLabel.Text = Fecha.ToString("dd/MM/yyyy");
            // Replaces only the first 10 date characters and keeps everything from index 10 on,
            // the space and the time. This relies on fec_recoleccion already holding at least 10
            // characters.
            VarGlobal.pro_recoleccion.fec_recoleccion = Fecha.ToString("dd/MM/yyyy") + VarGlobal.pro_recoleccion.fec_recoleccion.Substring(10);
        }

        private void dpFechaLabel_Tapped(object sender, EventArgs e)
        {
            dpFecha.Focus();
        }
        /// <summary>
        /// Hour and minute changes update only hor_recoleccion as "HH:mm", built from both labels.
        /// They do not touch the time portion of fec_recoleccion.
        /// </summary>
        private void pkHora_SelectedIndexChanged(object sender, EventArgs e)
        {
            var picker = (Picker)sender;
            var Fecha = picker.SelectedItem;
            pkHoraLabel.Text = Fecha.ToString();
            VarGlobal.pro_recoleccion.hor_recoleccion = pkHoraLabel.Text + ":" + pkMinutoLabel.Text;
        }

        private void pkMinuto_SelectedIndexChanged(object sender, EventArgs e)
        {
            var picker = (Picker)sender;
            var Fecha = picker.SelectedItem;
            pkMinutoLabel.Text = Fecha.ToString();
            VarGlobal.pro_recoleccion.hor_recoleccion = pkHoraLabel.Text + ":" + pkMinutoLabel.Text;
        }
        /// <summary>
        /// The visible labels act as taps that give focus to the matching picker, which opens its
        /// selector.
        /// </summary>
        private void pkHoraLabel_Tapped(object sender, EventArgs e)
        {
            pkHora.Focus();
        }
        private void pkMinutoLabel_Tapped(object sender, EventArgs e)
        {
            pkMinuto.Focus();
        }

        //INFORMACION DE LOS RESIDUOS
        private void btn_Segrega_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new pg_segregacion() { Title = "Registrando Residuo" });
        }
        /// <summary>
        /// Removes every residue with the button's code. The i-- step re-examines the index that
        /// the next item shifted into, so consecutive matches are not skipped. The page is then
        /// rebuilt by pushing a new instance in "B" mode, which redraws from the updated list.
        /// </summary>
        private void btnEliSegregacionClicked(object sender, EventArgs e)
        {
            var _cod = ((Button)sender).CommandParameter.ToString().Trim();
            var lst = VarGlobal.pro_recoleccion.lst_lc_pro_recoleccion_residuo;
            for (int i = 0; i < lst.Count; i++)
            {
                if (lst[i].cod_residuo == _cod)
                {
                    lst.RemoveAt(i);
                    i--;
                }
            }
            VarGlobal.pro_recoleccion.lst_lc_pro_recoleccion_residuo = lst;
            stDetRes.Children.Remove(stDetRes);
            Navigation.PushAsync(new pg_pro_internamiento_mnt("B") { Title = VarGlobal.pro_recoleccion.titulo });
        }
        //EVIDENCIAS
        private void IconButton_Clicked(object sender, EventArgs e)
        {
            VarGlobal.cod_modulo_ret = "GR";
            Navigation.PushAsync(new pg_evidencia { Title = "Agregar Evidencia" });
        }

        private void CargarEvidencias()
        {
            // Loads all stored evidence and keeps only rows for this company, unit, module "GR"
            // and collection code.
            var lstActual = new valrarex.Data.DataLite.lc_pro_evidencia_Data().Listar();
            var lst = lstActual.Where(x =>
                x.cod_empresa == VarGlobal.pro_recoleccion.cod_empresa &&
                x.cod_unidad == VarGlobal.pro_recoleccion.cod_unidad &&
                x.cod_modulo == "GR" &&
                x.cod_referencia == VarGlobal.pro_recoleccion.cod_recoleccion
            ).ToList();
            VarGlobal.pro_recoleccion.lst_lc_pro_evidencia = lst;
        }
        private void MostrarEvidencias()
        {
            var lst = VarGlobal.pro_recoleccion.lst_lc_pro_evidencia;
            if (lst != null)
            {
                lbl_evidencia.Text = "Evidencias (" + lst.Count.ToString().Trim() + ")";
                for (int i = 0; i < lst.Count; i++)
                {
                    var btn = new IconButton
                    {
                        WidthRequest = 40,
                        Text = "fas-times",
                        BackgroundColor = Color.Transparent,
                        HorizontalOptions = LayoutOptions.EndAndExpand,
                        FontSize = 20,
                        TextColor = Color.FromHex("#B40404"),
                        CommandParameter = lst[i].num_evidencia
                    };
                    btn.Clicked += btnEliImagenClicked;

                    // Each image is backed by a MemoryStream over the stored bytes. The factory
                    // lambda returns that same stream object each time it is called.
                    var stream = new System.IO.MemoryStream(lst[i].dat_evidencia);
                    var img = new Image
                    {
                        Source = ImageSource.FromStream(() => stream),
                        WidthRequest = 150,
                        HeightRequest = 150
                    };
                    var obs = new Label
                    {
                        Text = lst[i].com_evidencia,
                        TextColor = Color.Black,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        FontSize = VarGlobal.i_etiqueta,
                        FontFamily = "Asap-Regular.ttf#Asap-Regular"
                    };

                    var sl2 = new StackLayout
                    {
                        Orientation = StackOrientation.Vertical,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Margin = new Thickness(0, 0, 0, 1),
                        BackgroundColor = Color.White,
                        Spacing = 0,
                        Children = { btn, obs }
                    };
                    var sl1 = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.Fill,
                        Margin = new Thickness(0, 0, 0, 1),
                        Padding = new Thickness(10, 10, 10, 10),
                        BackgroundColor = Color.White,
                        Children = { img, sl2 }
                    };
                    stDetEvi.Children.Add(sl1);
                }
            }
        }
        /// <summary>
        /// Asks for confirmation first. After a yes, it removes every evidence whose number equals
        /// the button's CommandParameter converted to int, using the same i-- step as residue
        /// deletion. It then pushes a new "B" instance of this page to redraw the list.
        /// </summary>
        private async void btnEliImagenClicked(object sender, EventArgs e)
        {
            var entMens = new ent_mensaje()
            {
                tip_mensaje = "INF",
                tit_mensaje = "Evidencias",
                tex_mensaje = "¿Desea Eliminar Evidencia?",
            };
            bool r = await (new pg_confirmacion(entMens)).Show();
            await Navigation.PushPopupAsync(loadingPage);
            if (r)
            {
                var btnSender = ((Button)sender).CommandParameter;

                var lst = VarGlobal.pro_recoleccion.lst_lc_pro_evidencia;
                for (int i = 0; i < lst.Count; i++)
                {
                    if (lst[i].num_evidencia == Convert.ToInt32(btnSender))
                    {
                        lst.RemoveAt(i);
                        i--;
                    }
                }
                VarGlobal.pro_recoleccion.lst_lc_pro_evidencia = lst;
                stDetEvi.Children.Remove(stDetEvi);

                await Navigation.PushAsync(new pg_pro_internamiento_mnt("B") { Title = VarGlobal.pro_recoleccion.titulo });
            }
            await Navigation.RemovePopupPageAsync(loadingPage);
        }
        #endregion Eventos
    }
}
