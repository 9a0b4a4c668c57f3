/*
 * Builds a form page in code for entering one report: date, hour and minute, observer, supervisor,
 * company, area, place, specific place, an optional task, and a behaviors header. OnAppearing
 * fills titles from Gl.ListaMaestros and loads the place picker from the persistent master list,
 * while each chevron button opens a PopupListBuscar with its own mode number. Saving checks the
 * fields in a fixed order, then races genJson against a 10 second delay. genJson builds a ROC
 * object, uploads every pending image, and posts the JSON through PostData, uploading the JSON as
 * a file if that post fails. Much of the shared state lives in static Gl members, and leaving goes
 * through OnSalir, which pops the modal page.
 */
using valrarex.Repositories.Tables;
using valrarex.Classes;
using valrarex.Pages;
using valrarex.Repositories.Maestro;
using valrarex.Repositories.Operaciones.IPersistentVariables;
using valrarex.CommonGeolocation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
using valrarex.View.Lista;
using valrarex.Repositories.Operaciones.IPaginationFilter;
using Plugin.Iconize;
using Plugin.Permissions.Abstractions;
using Plugin.Permissions;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using valrarex.Pages.Procesos.Popups;
using valrarex.Repositories.Parametros;
using ZALREVIA.Infraestructura.Parametros;
using System.Net.Http;
using System.Net;
using Newtonsoft.Json;
using System.Net.Http.Headers;

namespace valrarex.Pages.Procesos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_roc_mnt : ContentPage
    {
        #region Atributos

        Repositories.Tables.ROC listROC { get; set; }
        /// <summary>
        /// Holds the whole master list loaded by listarLugar, which reads only the rows titled
        /// DS0033_LUGAR from it.
        /// </summary>
        List<PAR_DS0006_MAESTRO> Maestros { set; get; }

        #endregion

        #region Controles

        /// <summary>
        /// The save and exit toolbar items call btGrabar_Clicked and btSalir_Clicked; Priority 0
        /// and 1 set their order.
        /// </summary>
        IconToolbarItem btGrabar;
        IconToolbarItem btSalir;
        AbsoluteLayout absLayout;
        /// <summary>
        /// The date picker, and the hour and minute pickers below, are never shown; the label next
        /// to each one shows the value, and tapping that label passes focus to the picker.
        /// </summary>
        DatePicker dpFecha;
        Label lbFechaLabel;
        Label dpFechaLabel;
        Picker pkHora;
        Picker pkMinuto;
        Label lbHoraLabel;
        Label pkHoraLabel;
        Label lbMinutoLabel;
        Label pkMinutoLabel;
        /// <summary>
        /// Hidden label that holds the chosen observer code as text; saving needs it non-empty, and
        /// genJson turns it into an int for D20_cod.
        /// </summary>
        Label lb_cod_observador;
        Label lbTitObservador;
        Label lbNomObservador;
        IconButton btObservador;
        /// <summary>
        /// Hidden label for the supervisor code, checked and converted the same way as the observer
        /// code and sent as D115_cod.
        /// </summary>
        Label lb_cod_supervisor;
        Label lbTitSupervisor;
        Label lbNomSupervisor;
        IconButton btSupervisor;
        Label lbTitCompania;
        Label lbNomCompania;
        IconButton btCompania;
        Label lbTitArea;
        Label lbNomArea;
        Label lbTitLugar;
        Label lbNomLugar;
        StackLayout slDesLugar;
        Label lbTitDesLugar;
        /// <summary>
        /// Free-text editor for the specific place; every text change runs lbDesLugar_TextChanged,
        /// which can open a search popup.
        /// </summary>
        Editor lbDesLugar;
        StackLayout slTarea;
        Label lbTitTarea;
        /// <summary>
        /// Task text is required on save only when the DS0120_GESTION_TAREAS_EJECUTADAS flag reads
        /// 1.
        /// </summary>
        Editor lbDesTarea;
        StackLayout slComportamiento;
        Label lbComportamiento;
        /// <summary>
        /// Empty container under the behaviors header, with an empty-string BindingContext; nothing
        /// shown here adds children to it.
        /// </summary>
        StackLayout stItem;

        #endregion

        #region Constructor
        /// <summary>
        /// Builds the UI first, then sets global page state: the page title, the page the back
        /// action returns to, and a reset photo-capture flag.
        /// </summary>
        public pg_pro_roc_mnt()
        {
            InitializeComponent();
            // Joins two application properties with a comma and a space, so "A" and "B" give "A,
            // B"; a missing key makes the Properties indexer throw.
            Gl.TituloPaginaActual = Application.Current.Properties["Encabezado001"].ToString()+ ", " + Application.Current.Properties["Encabezado002"].ToString();
            // Records the list page key as the previous page for the global back handling.
            Gl.Variables["BotonAnterior"] = "PAG_PRO_ROC_LST";

            this.Title = Gl.ListaVariablesEncabezado["DO1059"];

            // Resets the photo-capture validation flag to "0" every time this page is built.
            Gl.ListaVariablesStaticPages["validacionCapturaFoto"] = "0";
        }
        #endregion

        #region Diseño

        /// <summary>
        /// Builds the whole view tree in code. A proportional AbsoluteLayout (bounds 0,0,1,1 with
        /// AbsoluteLayoutFlags.All) holds a ScrollView that fills the page. The scroll holds
        /// slPrincipal, whose WidthRequest is bound to the layout's Width so the rows do not scroll
        /// sideways. The rows stack in this order: date and time, observer, supervisor, company,
        /// area, place, specific place, task, behaviors header, item area. The task row starts
        /// hidden until OnAppearing reads the flag, and the hour and minute pickers are filled with
        /// "00" to "23" and "00" to "59".
        /// </summary>
        private void InitializeComponent()
        {
            string fuente = (string)Application.Current.Resources["AsapFont"];
            Color colorTitulo = Color.FromRgb(0x5F, 0x6A, 0x6A);
            Color colorFondo = Color.FromRgb(0xE6, 0xE6, 0xE6);

            btGrabar = new IconToolbarItem { Priority = 0, Icon = "far-save", IconColor = Color.White };
            btGrabar.Clicked += btGrabar_Clicked;
            ToolbarItems.Add(btGrabar);

            btSalir = new IconToolbarItem { Priority = 1, Icon = "fas-reply", IconColor = Color.White };
            btSalir.Clicked += btSalir_Clicked;
            ToolbarItems.Add(btSalir);

            absLayout = new AbsoluteLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            // Fecha
            dpFecha = new DatePicker { IsVisible = false };
            dpFecha.DateSelected += dpFecha_DateSelected;

            lbFechaLabel = new Label { Text = "Fecha", TextColor = colorTitulo, Margin = new Thickness(0, 5, 0, 0), FontFamily = fuente };

            dpFechaLabel = new Label { TextColor = Color.Black, FontFamily = fuente };
            var tapFecha = new TapGestureRecognizer();
            tapFecha.Tapped += dpFechaLabel_Tapped;
            dpFechaLabel.GestureRecognizers.Add(tapFecha);

            var slFecha = new StackLayout
            {
                Spacing = 0,
                Children =
                {
                    dpFecha,
                    new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Spacing = 0,
                        Margin = new Thickness(0, 5, 0, 10),
                        Children = { lbFechaLabel, dpFechaLabel }
                    }
                }
            };

            // Hora y minuto
            pkHora = new Picker { IsVisible = false };
            pkHora.SelectedIndexChanged += pkHora_SelectedIndexChanged;
            for (int hora = 0; hora < 24; hora++)
            {
                pkHora.Items.Add(hora.ToString("00"));
            }

            pkMinuto = new Picker { IsVisible = false };
            pkMinuto.SelectedIndexChanged += pkMinuto_SelectedIndexChanged;
            for (int minuto = 0; minuto < 60; minuto++)
            {
                pkMinuto.Items.Add(minuto.ToString("00"));
            }

            lbHoraLabel = new Label { Text = "Hora", TextColor = colorTitulo, Margin = new Thickness(0, 5, 0, 0), FontFamily = fuente };

            pkHoraLabel = new Label { TextColor = Color.Black, HorizontalOptions = LayoutOptions.CenterAndExpand, FontFamily = fuente };
            var tapHora = new TapGestureRecognizer();
            tapHora.Tapped += pkHoraLabel_Tapped;
            pkHoraLabel.GestureRecognizers.Add(tapHora);

            lbMinutoLabel = new Label { Text = ":", TextColor = Color.Black, HorizontalOptions = LayoutOptions.CenterAndExpand, FontFamily = fuente };

            pkMinutoLabel = new Label { TextColor = Color.Black, HorizontalOptions = LayoutOptions.CenterAndExpand, FontFamily = fuente };
            var tapMinuto = new TapGestureRecognizer();
            tapMinuto.Tapped += pkMinutoLabel_Tapped;
            pkMinutoLabel.GestureRecognizers.Add(tapMinuto);

            var slHora = new StackLayout
            {
                Margin = new Thickness(50, 0, 0, 0),
                Spacing = 0,
                Children =
                {
                    pkHora,
                    pkMinuto,
                    new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Spacing = 0,
                        Margin = new Thickness(0, 5, 0, 10),
                        Children =
                        {
                            lbHoraLabel,
                            new StackLayout
                            {
                                Orientation = StackOrientation.Horizontal,
                                Children = { pkHoraLabel, lbMinutoLabel, pkMinutoLabel }
                            }
                        }
                    }
                }
            };

            var slFechaHora = CrearFila();
            slFechaHora.Children.Add(slFecha);
            slFechaHora.Children.Add(slHora);

            // Observador
            lb_cod_observador = CrearCodigo();
            lbTitObservador = CrearTitulo("Observador", colorTitulo, fuente);
            lbNomObservador = CrearNombre(fuente);
            btObservador = CrearBotonSeleccion(btObservador_Clicked);

            // Supervisor
            lb_cod_supervisor = CrearCodigo();
            lbTitSupervisor = CrearTitulo("Supervisor", colorTitulo, fuente);
            lbNomSupervisor = CrearNombre(fuente);
            btSupervisor = CrearBotonSeleccion(btSupervisor_Clicked);

            // Empresa
            lbTitCompania = CrearTitulo("Empresa", colorTitulo, fuente);
            lbNomCompania = CrearNombre(fuente);
            btCompania = CrearBotonSeleccion(btCompania_Clicked);

            // Área
            lbTitArea = CrearTitulo("Área", colorTitulo, fuente);
            lbNomArea = CrearNombre(fuente);

            // Lugar
            lbTitLugar = CrearTitulo("Lugar", colorTitulo, fuente);
            lbNomLugar = CrearNombre(fuente);

            // Lugar específico
            lbTitDesLugar = new Label { Text = "Lugar Específico", TextColor = colorTitulo, Margin = new Thickness(0, 5, 0, 0), FontFamily = fuente };
            lbDesLugar = new Editor { TextColor = Color.Black, FontFamily = fuente };
            lbDesLugar.TextChanged += lbDesLugar_TextChanged;
            slDesLugar = new StackLayout
            {
                Spacing = 0,
                BackgroundColor = Color.White,
                Margin = new Thickness(0, 2, 0, 0),
                Padding = new Thickness(10, 0, 10, 0),
                Children = { lbTitDesLugar, lbDesLugar }
            };

            // Tarea
            lbTitTarea = new Label { Text = "Tarea", TextColor = colorTitulo, Margin = new Thickness(0, 5, 0, 0), FontFamily = fuente };
            lbDesTarea = new Editor { TextColor = Color.Black, FontFamily = fuente };
            lbDesTarea.TextChanged += lbDesTarea_TextChanged;
            slTarea = new StackLayout
            {
                Spacing = 0,
                BackgroundColor = Color.White,
                Margin = new Thickness(0, 2, 0, 0),
                Padding = new Thickness(10, 0, 10, 0),
                IsVisible = false,
                Children = { lbTitTarea, lbDesTarea }
            };

            // Comportamientos
            lbComportamiento = new Label
            {
                Text = "Comportamientos",
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 15, 0, 15),
                FontFamily = fuente
            };
            slComportamiento = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromRgb(0x2E, 0xDA, 0xC0),
                Margin = new Thickness(0, 2, 0, 0),
                Padding = new Thickness(10, 0, 10, 0),
                Children = { lbComportamiento }
            };

            stItem = new StackLayout
            {
                Margin = new Thickness(0, 2, 0, 0),
                Spacing = 0,
                BackgroundColor = colorFondo,
                BindingContext = ""
            };

            var slPrincipal = new StackLayout
            {
                Spacing = 0,
                BackgroundColor = colorFondo,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            slPrincipal.SetBinding(VisualElement.WidthRequestProperty, new Binding("Width", source: absLayout));

            slPrincipal.Children.Add(slFechaHora);
            slPrincipal.Children.Add(lb_cod_observador);
            slPrincipal.Children.Add(CrearFilaSeleccion(lbTitObservador, lbNomObservador, btObservador));
            slPrincipal.Children.Add(lb_cod_supervisor);
            slPrincipal.Children.Add(CrearFilaSeleccion(lbTitSupervisor, lbNomSupervisor, btSupervisor));
            slPrincipal.Children.Add(CrearFilaSeleccion(lbTitCompania, lbNomCompania, btCompania));
            slPrincipal.Children.Add(CrearFilaSeleccion(lbTitArea, lbNomArea, CrearBotonSeleccion(btArea_Clicked)));
            slPrincipal.Children.Add(CrearFilaSeleccion(lbTitLugar, lbNomLugar, CrearBotonSeleccion(btLugar_Clicked)));
            slPrincipal.Children.Add(slDesLugar);
            slPrincipal.Children.Add(slTarea);
            slPrincipal.Children.Add(slComportamiento);
            slPrincipal.Children.Add(stItem);

            var scroll = new ScrollView { Content = slPrincipal };
            AbsoluteLayout.SetLayoutBounds(scroll, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(scroll, AbsoluteLayoutFlags.All);
            absLayout.Children.Add(scroll);

            Content = absLayout;
        }

        /// <summary>
        /// White horizontal row with a 2-unit top margin; the gray background of the parent shows
        /// through that gap and acts as a divider between rows.
        /// </summary>
        private StackLayout CrearFila()
        {
            return new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 2, 0, 0),
                Padding = new Thickness(10, 0, 10, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White
            };
        }

        /// <summary>
        /// Puts the title above the name in an expanding vertical stack on the left and the given
        /// button on the right, so the button stays at the row's edge.
        /// </summary>
        private StackLayout CrearFilaSeleccion(Label titulo, Label nombre, Xamarin.Forms.View boton)
        {
            var fila = CrearFila();
            fila.Children.Add(new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Margin = new Thickness(0, 5, 0, 0),
                Children = { titulo, nombre }
            });
            fila.Children.Add(boton);
            return fila;
        }

        /// <summary>
        /// Hidden label used only to carry a selected code, never to display it.
        /// </summary>
        private Label CrearCodigo()
        {
            return new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
                TextColor = Color.Black,
                IsVisible = false
            };
        }

        /// <summary>
        /// Small (Micro) title label that sits above a selected value.
        /// </summary>
        private Label CrearTitulo(string texto, Color color, string fuente)
        {
            return new Label
            {
                Text = texto,
                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                TextColor = color,
                FontFamily = fuente
            };
        }

        /// <summary>
        /// Label that shows the selected name at Small size.
        /// </summary>
        private Label CrearNombre(string fuente)
        {
            return new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                TextColor = Color.Black,
                FontFamily = fuente
            };
        }

        /// <summary>
        /// Makes a 40-wide transparent chevron icon button. Its CommandParameter is "Rep", which
        /// each click handler reads back and passes as the second argument to PopupListBuscar.
        /// </summary>
        private IconButton CrearBotonSeleccion(EventHandler clicked)
        {
            var boton = new IconButton
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                BackgroundColor = Color.Transparent,
                FontSize = 20,
                Text = "fas-chevron-down",
                TextColor = Color.Black,
                WidthRequest = 40,
                CommandParameter = "Rep"
            };
            // Attaches the given handler, so each row's button runs only its own popup handler.
            boton.Clicked += clicked;
            return boton;
        }

        #endregion

        #region Eventos

            /// <summary>
            /// Returning true consumes the hardware back press, so leaving always goes through
            /// OnSalir and its global page updates.
            /// </summary>
            protected override bool OnBackButtonPressed()
            {

                OnSalir();

                return true;
            }
            protected override void OnAppearing()
            {
                base.OnAppearing();
                // Hides the navigation bar back arrow, which leaves the toolbar exit and the
                // hardware back button, and both run OnSalir.
                NavigationPage.SetHasBackButton(this, false);

                verificarParametrosBasico();

                // async void and not awaited, so the titles below are set before the place picker
                // is filled; errors are shown by the method's own alert.
                listarLugar();

                lbTitArea.Text = Gl.ListaMaestros["DS0100_AREA"].ToString();
                // Setting Editor text raises TextChanged when the value differs, so this line can
                // run lbDesLugar_TextChanged and open a popup while the page appears.
                lbDesLugar.Text = Gl.ListaMaestros["DO1059_LUGAR_ESPECIFICO"].ToString();
                lbTitDesLugar.Text = Gl.ListaMaestros["DO1059_DESC_LUGAR_ESPECIFICO"].ToString();
                lbTitCompania.Text = Gl.ListaMaestros["DS0004_COMPANIA"].ToString();
                lbTitLugar.Text = Gl.ListaMaestros["DS0033_LUGAR"].ToString();

                lbTitObservador.Text = Gl.ListaMaestros["DO0020_OBSERVADO_A"].ToString();
                lbTitSupervisor.Text = Gl.ListaMaestros["DO0115_SUPERVISADO_A"].ToString();

                // A flag value of 0 hides the task row and uses the DO1087_TAREA title; any other
                // value shows it. Saving requires task text only when the value is exactly 1, so a
                // value of 2 shows the row but does not require it.
                if (Gl.ObtenerMaestroValor<int>("DS0120_GESTION_TAREAS_EJECUTADAS") == 0)
                {
                    slTarea.IsVisible = false;
                    lbTitTarea.Text = Gl.ListaMaestros["DO1087_TAREA"].ToString();
                }
                else
                {
                    slTarea.IsVisible = true;
                    lbTitTarea.Text = Gl.ListaMaestros["DS0120_GESTION_TAREAS_EJECUTADAS"].ToString();
                }

            }
        #endregion

        #region AddComponents
        RepositoryPersistentMaestros repositoryPersistentMaestros = null;
        /// <summary>
        /// Loads every master row, keeps those titled DS0033_LUGAR, and keeps the first row per
        /// cod. For example, rows (5,"North"), (5,"North B"), (7,"Pit") add "North" and "Pit" as
        /// picker items, in source order.
        /// </summary>
        async void listarLugar()
        {
            try
            {
                repositoryPersistentMaestros = new RepositoryPersistentMaestros();
                Maestros = await repositoryPersistentMaestros.GeListAsync();

                foreach (var item in Maestros.Where(x => x.tit == "DS0033_LUGAR").GroupBy(x => x.cod).Select(x => x.First()).ToList())
                {
                    pkLugar.Items.Add(item.nom);
                }

            }
            catch (Exception ex)
            {
                // Shows the full exception text, including its stack trace, to the user.
                await DisplayAlert("Alerta", ex.ToString(), "Aceptar");
            }
        }

        #endregion

        #region Acciones
            /// <summary>
            /// async void: callers go on at once. Gl.pagAnterior and Gl.pagActual change only after
            /// the modal pop finishes.
            /// </summary>
            async void OnSalir()
            {
                await Navigation.PopModalAsync();
                Gl.pagAnterior = "pg_pro_roc_mnt";
                Gl.pagActual = "";
            }
        #endregion

        #region Funciones

        void verificarParametrosBasico() {
            if (Gl.Consultar("Select * from ParBasico").Count>0)
            {
            }
        }

        #endregion

        #region Popup
        /// <summary>
        /// Casts the sender to Button to read the "Rep" parameter; observer and supervisor both
        /// open popup mode 1.
        /// </summary>
        private async void btObservador_Clicked(object sender, EventArgs e)
        {
            try
            {
                var tipo = ((Xamarin.Forms.Button)sender).CommandParameter;

                await PopupNavigation.Instance.PushAsync(new PopupListBuscar(1, Convert.ToString(tipo)));
            }
            catch (Exception ex)
            {
                await DisplayAlert("Alerta", ex.ToString(), "Aceptar");
            }
        }

        #endregion

        #region Footer
        /// <summary>
        /// Runs the checks in order: place, observer code, supervisor code, company name, area
        /// name, task (flag 1 only), then hour and minute. The first failed check sets the only
        /// message shown. The date is not checked, so an untouched picker sends its default date.
        /// </summary>
        private async void btGrabar_Clicked(object sender, EventArgs e)
        {

            bool resultado = true;
            string mensaje = "";

            if (pkLugar.SelectedIndex==-1)
            {
                resultado = false;
                mensaje = "Seleccionar lugar";
            } else if (string.IsNullOrEmpty(lb_cod_observador.Text))
            {
                resultado = false;
                mensaje = "Seleccionar "+ Gl.ListaMaestros["DO0020_OBSERVADO_A"].ToString();
            }
            else if (string.IsNullOrEmpty(lb_cod_supervisor.Text))
            {
                resultado = false;
                mensaje = "Seleccionar " + Gl.ListaMaestros["DO0115_SUPERVISADO_A"].ToString();
            }
            else if (string.IsNullOrEmpty(lbNomCompania.Text))
            {
                resultado = false;
                mensaje = "Seleccionar compañía";
            }
            else if (string.IsNullOrEmpty(lbNomArea.Text))
            {
                resultado = false;
                mensaje = "Seleccionar área";
            } else if (Int32.Parse(Gl.ObtenerMaestroValor<string>("DS0120_GESTION_TAREAS_EJECUTADAS")) == 1 && string.IsNullOrEmpty(lbDesTarea.Text))
            {
                // This check reads the flag as a string and parses it with Int32.Parse, whereas
                // OnAppearing reads it as an int.
                resultado = false;
                mensaje = "Seleccionar " + Gl.ListaMaestros["DS0120_GESTION_TAREAS_EJECUTADAS"].ToString();
            }
            else if (pkHora.SelectedIndex == -1 || pkMinuto.SelectedIndex == -1)
            {
                resultado = false;
                mensaje = "Seleccionar hora";
            }


            if (!resultado)
            {
                await App.Current.MainPage.DisplayAlert("Alerta", mensaje, "Aceptar");
            } else
            {
                // Seconds to wait for genJson before telling the user that the wait ran out.
                int tiempo = 10;
                var tareaJson = genJson();
                // WhenAny returns whichever task ends first: 0 if genJson ends before the 10
                // second delay, otherwise 1. genJson is not cancelled, so its uploads and alerts
                // can still appear after the timeout alert.
                var result = await Task.WhenAny(tareaJson, Task.Delay(TimeSpan.FromSeconds(tiempo))) == tareaJson ? 0 : 1;
                bool estado = true;
                if (!result.Equals(0)) { estado = false; }

                if (!estado)
                {
                    await DisplayAlert("Alerta", "Tiempo de espera superado (" + tiempo + " sg)", "Aceptar");
                }
            }
            
        }

        /// <summary>
        /// Same exit path as the hardware back button.
        /// </summary>
        private async void btSalir_Clicked(object sender, EventArgs e)
        {
            OnSalir();
        }

        #endregion

        #region AccionesAgregadasPopup

        #region AgregarObsSup_Addons
        /// <summary>
        /// Opens the search popup in mode 0 with the "Controles" parameter.
        /// </summary>
        private async void pkLugar_Tapped(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new PopupListBuscar(0, "Controles"));
        }
        #endregion

        #endregion

        #region LimpiarVariables_KeyGlobales_AddonsGenerales

        /// <summary>
        /// Clears the selection values kept in static Gl fields, and the Tipo001 to Tipo015 and "2"
        /// to "8" entries of Gl.Variables, by setting each one to an empty string.
        /// </summary>
        private async void OnLimpiarVariables()
        {
            Gl.upd_lugar_indicador_siguiente = "";
            Gl.upd_cod_lugar = "";
            Gl.upd_des_lugar = "";

            Gl.upd_tab001_cod = "";
            Gl.upd_tab001_cod2 = "";
            Gl.upd_tab002_cod = "";
            Gl.upd_tab004_cod = "";
            Gl.upd_tab002_nom = "";
            Gl.upd_tab004_nom = "";

            Gl.upd_bbs001_cod_area = "";
            Gl.upd_bbs001_cod_lugar = "";
            Gl.upd_bbs001_cod_lugar_sec = "";
            Gl.upd_bbs001_nom_area = "";
            Gl.upd_bbs001_nom_lugar = "";
            Gl.upd_bbs001_nom_lugar_sec = "";

            Gl.upd_bbs007_cod = "";
            Gl.upd_bbs007_nom = "";

            Gl.upd_par_cod = "";
            Gl.upd_par_nom = "";
            Gl.upd_tra_cod = "";
            Gl.upd_tra_nom = "";

            Gl.upd_EPP_imagen = "";

            Gl.upd_cod_tra = "";

            Gl.Variables["Tipo001"] = "";
            Gl.Variables["Tipo002"] = "";
            Gl.Variables["Tipo003"] = "";
            Gl.Variables["Tipo004"] = "";
            Gl.Variables["Tipo005"] = "";
            Gl.Variables["Tipo006"] = "";
            Gl.Variables["Tipo007"] = "";
            Gl.Variables["Tipo008"] = "";
            Gl.Variables["Tipo009"] = "";
            Gl.Variables["Tipo010"] = "";

            Gl.Variables["Tipo011"] = "";
            Gl.Variables["Tipo012"] = "";
            Gl.Variables["Tipo013"] = "";
            Gl.Variables["Tipo014"] = "";
            Gl.Variables["Tipo015"] = "";
            Gl.Variables["2"] = "";
            Gl.Variables["3"] = "";
            Gl.Variables["4"] = "";
            Gl.Variables["5"] = "";
            Gl.Variables["6"] = "";
            Gl.Variables["7"] = "";
            Gl.Variables["8"] = "";

        }

        #endregion

        #region Instructions
        /// <summary>
        /// Shows the picked date as dd-MM-yyyy, so day 7 of month 3 shows as "07-03" followed by
        /// the four-digit year.
        /// </summary>
        private async void dpFecha_DateSelected(object sender, DateChangedEventArgs e)
        {
            dpFechaLabel.Text = dpFecha.Date.ToString("dd-MM-yyyy");
        }
        /// <summary>
        /// Passes focus to the hidden date picker so that picker takes the user's choice.
        /// </summary>
        private async void dpFechaLabel_Tapped(object sender, EventArgs e)
        {
            dpFecha.Focus();
        }

        /// <summary>
        /// Copies the picked item text, "00" to "23", into the visible hour label.
        /// </summary>
        private async void pkHora_SelectedIndexChanged(object sender, EventArgs e)
        {
            pkHoraLabel.Text = pkHora.Items[pkHora.SelectedIndex];
        }

        private async void pkHoraLabel_Tapped(object sender, EventArgs e)
        {
            pkHora.Focus();
        }

        /// <summary>
        /// Copies the picked minute text, "00" to "59", into the visible minute label.
        /// </summary>
        private async void pkMinuto_SelectedIndexChanged(object sender, EventArgs e)
        {
            pkMinutoLabel.Text = pkMinuto.Items[pkMinuto.SelectedIndex];
        }

        private async void pkMinutoLabel_Tapped(object sender, EventArgs e)
        {
            pkMinuto.Focus();
        }
        #endregion

      
        /// <summary>
        /// Runs Gl.DestruirRequestParameters every time this page disappears.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            Gl.DestruirRequestParameters();
        }

        /// <summary>
        /// Company popup uses mode 4.
        /// </summary>
        private async void btCompania_Clicked(object sender, EventArgs e)
        {
            var tipo = ((Xamarin.Forms.Button)sender).CommandParameter;

            await PopupNavigation.Instance.PushAsync(new PopupListBuscar(4, Convert.ToString(tipo)));
        }

        /// <summary>
        /// Area popup uses mode 5.
        /// </summary>
        private async void btArea_Clicked(object sender, EventArgs e)
        {
            var tipo = ((Xamarin.Forms.Button)sender).CommandParameter;

            await PopupNavigation.Instance.PushAsync(new PopupListBuscar(5, Convert.ToString(tipo)));

        }

        /// <summary>
        /// Place popup uses mode 6.
        /// </summary>
        private async void btLugar_Clicked(object sender, EventArgs e)
        {
            var tipo = ((Xamarin.Forms.Button)sender).CommandParameter;

            await PopupNavigation.Instance.PushAsync(new PopupListBuscar(6, Convert.ToString(tipo)));
        }

        /// <summary>
        /// Supervisor uses popup mode 1, the same mode as the observer button.
        /// </summary>
        private async void btSupervisor_Clicked(object sender, EventArgs e)
        {
            var tipo = ((Xamarin.Forms.Button)sender).CommandParameter;

            await PopupNavigation.Instance.PushAsync(new PopupListBuscar(1, Convert.ToString(tipo)));
        }

        /// <summary>
        /// Runs on every keystroke. It reloads the master list and looks for rows whose combo
        /// contains DO1098_ROC and whose tit contains DO1059_LUGAR_ESPECIFICO. If the search flag
        /// is 1 and no row matches, it opens mode 2 with the current text as the search; otherwise,
        /// when the PopupAbierto static flag is false, it opens mode 3. Errors from the popup part
        /// are caught and dropped, but errors from the list load are not inside the try.
        /// </summary>
        private async void lbDesLugar_TextChanged(object sender, TextChangedEventArgs e)
        {
            RepositoryPersistentMaestros repositoryPersistentMaestros = new RepositoryPersistentMaestros();
            List < PAR_DS0006_MAESTRO > list = await repositoryPersistentMaestros.GetList();

            var result = list.Where(p => p.combo.Contains("DO1098_ROC") && p.tit.Contains("DO1059_LUGAR_ESPECIFICO")).ToList();

            try
            {
                if (Gl.ObtenerMaestroValor<int>("DO1059_CAPTURA_LUGAR_ESPECIFICO_BUSQUEDA")==1 && (result == null || result.Count == 0))
                {
                    var f = new PopupListBuscar(2, "popup2");
                    f.txtSearch.Text = lbDesLugar.Text;

                    await PopupNavigation.Instance.PushAsync(f);
                }
                else if (!Gl.ObtenerVariableStaticPages<bool>("PopupAbierto"))
                {

                    var f = new PopupListBuscar(3, "popup3");
                    await PopupNavigation.Instance.PushAsync(f);

                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Only the first repository is assigned, in ContCondActoSubEstandar, which passes it the
        /// empty Adicional dictionary.
        /// </summary>
        AccionConductaRepository cond_accionConductaRepository = null;
        AccionConductaRepository cond_accionConductaRepository2 = null;
        AccionConductaRepository cond_accionConductaRepository3 = null;
        Dictionary<string, string> Adicional = new Dictionary<string, string> { };

        RepositoryPersistentMaestros maesRepository = new RepositoryPersistentMaestros();
        ListModalView modalView = null;

        ROCRepository cond_RepoRepository = null;

        /// <summary>
        /// Returns a behavior with the given id in which only the C flag is true.
        /// </summary>
        private ConductasBehavior FalsearILista(int id)
        {

            ConductasBehavior cBCentrado = new ConductasBehavior
            {
                CConductaId = id,
                CConductaC = true,
                CConductaNC = false,
                CConductaEsc = false,
                CConductaANC = false,
                CConductaAC = false,
            };
            return cBCentrado;
        }

        /// <summary>
        /// Field filled by PostData and by the fallback upload in genJson; the image loop declares
        /// a local with the same name that hides it.
        /// </summary>
        ProyectoSyncErrorResponse proyectoSyncErrorResponse;
        /// <summary>
        /// Builds and sends one ROC report. It copies the option lists, fetches server parameters,
        /// reads codes and texts from the page's controls, and builds the two date strings. Each
        /// image is uploaded first, and any failed image upload ends the method before the report
        /// is sent. The report is posted only when Gl.upd_cod_tra is empty. Any exception is shown
        /// as an alert.
        /// </summary>
        async Task genJson() {

            try
            {

                List<ROC> list_roc = new List<ROC>();
                ROC obj_ROC = new ROC();

                obj_ROC.ListPAND0001 = List_Opc1;
                obj_ROC.ListPAND0004 = List_Opc1;
                obj_ROC.ListPAND0100 = List_Opc100;
                obj_ROC.ListPAND06 = Lista_Tab006;
                obj_ROC.ListPAND08 = Lista_Items_CuerpoAdición;
                obj_ROC.ListPAND09 = Lista_Items_Posición;
                obj_ROC.ListPAND15 = List_Tipo_Epp;
                obj_ROC.ListPAND33 = List_Opc33;
                obj_ROC.ListPAND65 = Lista_Items_Manos;
                obj_ROC.ListPANDPAR001 = List_Opc_año;
                obj_ROC.ListPANDPAR002 = List_Opc_día;
                obj_ROC.ListPANDPAR003 = List_Opc_hora;
                obj_ROC.ListPANDPAR004 = List_Opc_imagenes;
                obj_ROC.ListPANDPAR005 = List_Opc_mes;
                obj_ROC.ListPANDPAR006 = List_Opc_min;
                obj_ROC.ListPANDPAR007 = List_Opc_reporte;
                obj_ROC.ListPANDPAR008 = List_Opc_teléfono;
                obj_ROC.ListPANDPAR009 = List_Opc_indicador;
                obj_ROC.poi_accion = List_poi_accion;

                // Gets evaluation, company, project and execution codes and the app version from
                // Gl.ObtenerParam, keyed by company P018, project P003 and P005, and the current
                // user.
                ProyectoSyncParamModel paramModel = await Gl.ObtenerParam(Convert.ToInt32(Gl.ObjEmpresa.P018),
                    Convert.ToInt32(Gl.ObjProyecto.P003), Convert.ToInt32(Gl.ObjProyecto.P005), Gl.Usuario);

                obj_ROC.pba_cod_evaluacion = paramModel.PCodResultado;
                obj_ROC.pba_cod_empresa = Convert.ToInt32(paramModel.PCodEmpresa);
                obj_ROC.pba_cod_proyecto = Convert.ToInt32(paramModel.PCodProyecto);
                obj_ROC.pba_cod_ejecucion = Convert.ToInt32(paramModel.PCodEjecucion);

                obj_ROC.pba_version_app = paramModel.PVersionApp;

                obj_ROC.Sys_pind_cod = paramModel.PSysPindCod;
                obj_ROC.Sys_pind_nom = paramModel.PSysPindNom;

                obj_ROC.D001_cod = paramModel.PDO1036Cod;

                // Convert.ToInt32 throws on an empty string, so a code label that was never filled
                // sends control to the outer catch alert.
                obj_ROC.D20_cod = Convert.ToInt32(lb_cod_observador.Text);
                obj_ROC.D115_cod = Convert.ToInt32(lb_cod_supervisor.Text);
                obj_ROC.D1087_cod = Convert.ToInt32(lb_cod_tarea.Text);

                obj_ROC.pba_cod_area = Convert.ToInt32(lb_cod_area.Text);
                obj_ROC.pba_cod_compania = Convert.ToInt32(lb_cod_compania.Text);
                obj_ROC.pba_cod_faena = Convert.ToInt32(lb_cod_lugar.Text);
                obj_ROC.pba_cod_lugar_especif = txtSinHechosConductaPositiva.Text;

                // The first option with indx "item" and empty tex replaces the specific-place code
                // with its val; break ignores any later matches.
                foreach (var item in List_Opc33.Where(x => x.indx == "item" && String.IsNullOrEmpty(x.tex)))
                {
                    obj_ROC.pba_cod_lugar_especif = item.val;
                    break;
                }

                obj_ROC.pba_desc_lugar_especif = txtSinHechosConductaInsegura.Text.ToUpper();
                obj_ROC.pba_ref2 = List_Opc4;
                obj_ROC.pba_observacion = txtSinHechosConductaSegura.Text.ToUpper();

                obj_ROC.pba_tipo_feligreso = btnTipoMetas.Text;

                // An empty text sends 0; any other text must parse as an integer.
                obj_ROC.pba_cod_vaso = btnTipoProduccion.Text.Length == 0 ? 0 : Convert.ToInt32(btnTipoProduccion.Text);

                // The revision text is sent upper-cased only while its section is visible;
                // otherwise an empty string is sent.
                if (slTareaInfo.IsVisible)
                {
                    obj_ROC.pba_desc_revision = txtTareaInfo.Text.ToUpper();
                } else
                {
                    obj_ROC.pba_desc_revision = "";
                }

                obj_ROC.pba_desc_lugar = lblCodLugar.Text;

                obj_ROC.pba_cant_conductas = Convert.ToInt32(List_Opc100.Count);

                //crear fecha generada por la app en la captura de tiempo, fecha registro, hora y minuto
                string G_ano = Gl.ano < 10 ? "0" + Gl.ano.ToString() : Gl.ano.ToString();
                // Pads to two digits: month 3 gives "03", month 12 stays "12".
                string G_mes = Gl.mes < 10 ? "0" + Gl.mes.ToString() : Gl.mes.ToString();
                string G_dia = Gl.dia < 10 ? "0" + Gl.dia.ToString() : Gl.dia.ToString();
                string G_hora = Gl.hora < 10 ? "0" + Gl.hora.ToString() : Gl.hora.ToString();
                string G_min = Gl.minuto < 10 ? "0" + Gl.minuto.ToString() : Gl.minuto.ToString();
                string G_seg = Gl.segundo < 10 ? "0" + Gl.segundo.ToString() : Gl.segundo.ToString();

                string G_hora_registro = dpFecha.Date.ToString("dd-MM-yyyy");
                DateTime fecha = dpFecha.Date.Date;
                // Minutes from midnight: hour "07" and minute "45" give 7*60+45 = 465, and adding
                // that to the picked date gives 07:45.
                int nhoramin = (Convert.ToInt32(pkHora.Items[pkHora.SelectedIndex]) * 60) + Convert.ToInt32(pkMinuto.Items[pkMinuto.SelectedIndex]);

                DateTime fec_x_hora = fecha.AddMinutes(nhoramin);
                string str_x_hora = fec_x_hora.ToString("dd-MM-yyyy HH:mm");

                // Picked date and time plus the seconds from Gl.segundo, as "dd-MM-yyyy HH:mm:ss",
                // for example "...07:45:09".
                obj_ROC.pba_fec_registro = str_x_hora + ":" + G_seg;

                // End time from the Gl capture fields, in year-month-day order, unlike the
                // day-first order of the registration time.
                obj_ROC.pba_fec_termino = G_ano + "-" + G_mes + "-" + G_dia + " " + G_hora + ":" + G_min + ":" + G_seg;
                obj_ROC.pba_tiempo_total = "0";

                obj_ROC.poi_posicion = "";

                obj_ROC.pba_tipo_heramienta = "";

                //proceso de imagenes de ROC
                foreach (var img_byte in Gl.ImagenesAgregadas)
                {
                    // Decodes the base64 string; an invalid string throws, which reaches the outer
                    // catch.
                    System.IO.Stream stream = new System.IO.MemoryStream(Convert.FromBase64String(img_byte));

                    var bytess = GetImageAsByteArray(stream);

                    // Tells the upload service to store the file reference in block 3, column
                    // pba_url, for this evaluation code.
                    Dictionary<string, string> NombreArchivo = new Dictionary<string, string>
                    {
                        { "block", "3" },
                        { "columna", "pba_url" }
                    };

                    Dictionary<string, string> pat = new Dictionary<string, string>();

                    pat = new Dictionary<string, string> { { "pba_cod_evaluacion", paramModel.PCodResultado } };

                    FilesSendService filesSendService = new FilesSendService();

                    // Uploads the image bytes as a jpg and returns the server's JSON reply as a
                    // string.
                    string resultado = await filesSendService.UploadFile(bytess, "procesos", "ROC", pat, "jpg",
                        NombreArchivo,
                        new List<string>() { }
                        );


                    ProyectoSyncErrorResponse proyectoSyncErrorResponse = new ProyectoSyncErrorResponse();

                    try
                    {
                        // A reply that cannot be parsed ends genJson here, so the rest of the
                        // images and the report itself are not sent.
                        proyectoSyncErrorResponse = JsonConvert.DeserializeObject<ProyectoSyncErrorResponse>(resultado);
                    }
                    catch (Exception ex)
                    {
                        await DisplayAlert("Alerta", "Operación no ha sido completada", "Aceptar");

                        return;
                    }

                    // Any result other than "Correcto" also stops the whole save.
                    if (!proyectoSyncErrorResponse.Resultado.Equals("Correcto"))
                    {
                        await DisplayAlert("Alerta", "Operación no ha sido completada", "Aceptar");
                        return;
                    }

                    // Except yields a distinct set difference, so identical copies of this image
                    // are all removed and any repeated entries collapse. foreach keeps going over
                    // the old sequence, and images not yet sent stay in Gl.ImagenesAgregadas for a
                    // later save.
                    var imagenesFalladas = Gl.ImagenesAgregadas.Except(new[] { img_byte });
                    Gl.ImagenesAgregadas = imagenesFalladas.ToList();
                    
                }

                // The report is sent only when no transaction code is set; in this path PostData
                // cannot parse the empty code, so it skips its local status update and delete.
                if (Gl.upd_cod_tra == "")
                {

                    list_roc.Add(obj_ROC);

                    // The list holds only obj_ROC, so Last() is the report that was just built.
                    ROC e = list_roc.Last();
                    var json = JsonConvert.SerializeObject(e);

                    // On a successful post, confirms and leaves the page.
                    if (await PostData(json))
                    {
                        await App.Current.MainPage.DisplayAlert("Alerta", "ROC guardada correctamente", "Aceptar");
                        OnSalir();
                    }
                    else
                    {
                        Dictionary<string, string> pat = new Dictionary<string, string>();

                        // Sends the report as a JSON file to block 3, column pba_jdata.
                        // Encoding.ASCII turns any character outside 0 to 127, such as an accented
                        // letter, into '?'.
                        string resultado = await new Repositories.WebService.EvaluacionJsonRestService().UploadFileWithZenlebexRandom(
                            new List<byte[]>() { Encoding.ASCII.GetBytes(json) },
                            "procesos",
                            "ROC",
                            pat,
                            "json",
                            new Dictionary<string, string>
                            {
                            {"block","3" },
                            { "columna","pba_jdata"}
                            },
                            new List<string>() { });

                        try
                        {
                            proyectoSyncErrorResponse = JsonConvert.DeserializeObject<ProyectoSyncErrorResponse>(resultado);

                            // Saved only when the reply reports exactly one record; otherwise the
                            // server message is shown and the page stays open.
                            if (proyectoSyncErrorResponse.N_Registros == 1)
                            {
                                await App.Current.MainPage.DisplayAlert("Alerta", "Reporte ROC guardada correctamente", "Aceptar");
                                OnSalir();
                            }
                            else
                            {
                                await App.Current.MainPage.DisplayAlert("Alerta", proyectoSyncErrorResponse.Mensaje, "Aceptar");
                            }

                        }
                        catch (Exception ex)
                        {
                            // Shows the raw exception text first, then the generic failure
                            // message.
                            await DisplayAlert("Alerta", ex.ToString(), "Aceptar");
                            await DisplayAlert("Alerta", "Operación no ha sido completada", "Aceptar");

                        }
                        
                       
                    }

                }
            }
            catch (Exception ex)
            {
                await DisplayAlert("Alerta", ex.ToString(), "Aceptar");
            }
        }

        /// <summary>
        /// Copies the stream into memory in 16 KB chunks until Read returns 0; a 40,000-byte stream
        /// is read as 16384, 16384 and 7232 bytes.
        /// </summary>
        private byte[] GetImageAsByteArray(System.IO.Stream input)
        {
            byte[] buffer = new byte[16 * 1024];
                using (MemoryStream ms = new MemoryStream())
                {
                    int read;
                    while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                    {

                        ms.Write(buffer, 0, read);

                    }

                    return ms.ToArray();
                }
            

        }

        /// <summary>
        /// Posts the report JSON to the web service and reports whether the server stored exactly
        /// one record. Every call builds a new EventRepository over table, and any exception,
        /// including the 60 second timeout, returns false, which makes genJson try the file upload.
        /// </summary>
        private async Task<bool> PostData(string json)
        {
            eventRepository = new EventRepository(table);
            eventRepository.EstatusProgress += OnProcessStatusChanged;

            HttpClientHandler handler = new HttpClientHandler();
            // Manual client certificate mode on the handler.
            handler.ClientCertificateOptions = ClientCertificateOption.Manual;

            try
            {
                using (var httpClient = new HttpClient(handler))
                {

                    // The scheme and parameter of the Authorization header both come from Gl.Store
                    // entries.
                    httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(Gl.Store["builder:connectionstrings:IdentityServer:Protocol"],
                                        Gl.Store["builder:connectionstrings:IdentityServer:Client_Secret"]);
                    httpClient.Timeout = TimeSpan.FromSeconds(60);
                    // Sends the current user id in a "user" header; a missing IdUser property
                    // makes the indexer throw, which returns false.
                    httpClient.DefaultRequestHeaders.Add("user", Application.Current.Properties["IdUser"].ToString());

                    // The URL is the IPWebService value followed directly by the RouterProd value,
                    // with nothing added between them.
                    var result = await httpClient.PostAsync(Gl.Store["builder:connectionstrings:IdentityServer:IPWebService"]
                     + Gl.Store["builder:connectionstrings:IdentityServer:RouterProd"], new StringContent(json, Encoding.UTF8, "application/json"));

                    var jsonContent = await result.Content.ReadAsStringAsync();
                    // Marks the local transaction with Estado "2" as soon as any reply arrives,
                    // before the reply is checked.
                    if (int.TryParse(Gl.upd_cod_tra, out int codTraActual))
                        eventRepository.UpdateData(c => c.Estado = "2", c => c.cod_transaccion == codTraActual);

                    proyectoSyncErrorResponse = JsonConvert.DeserializeObject<ProyectoSyncErrorResponse>(jsonContent);

                    // Success is N_Registros rendered as the string "1".
                    if (proyectoSyncErrorResponse.N_Registros.ToString().Equals("1"))
                    {

                        int codTransaccion;
                        if (int.TryParse(Gl.upd_cod_tra, out codTransaccion))
                        {
                            // After a success, removes the local behavior rows tied to this
                            // numeric transaction id.
                            Gl.ExecuteSQL("Delete from tab006ConductaLocal where TransaccionMovilId = " + codTransaccion + " ");
                        }
                        return true;

                    }

                    return false;
                }
            }
            catch (Exception ex)
            {
                
                // The 60 second HTTP timeout is longer than the 10 second race in
                // btGrabar_Clicked, so a slow post shows the timeout alert first and then ends in
                // the fallback upload.
                return false;
            }
        }

        /// <summary>
        /// Sent as ListPAND08 in genJson.
        /// </summary>
        public ObservableCollection<GenericItem> Lista_Items_CuerpoAdición { get; set; }
        public class ConductasBehavior1
        {

            public List<AccionCondicion> AConducta { get; set; }
            public int CConductaId { get; set; }
            public string CConductaText { get; set; }
        }


        public ObservableCollection<GenericItem> Lista_Items_CuerpoAdición1 { get; set; }

        public ObservableCollection<GenericItem> Lista_Items_CondCondí { get; set; }

        public List<CondicionConducta_BindableList> resultHtml { get; set; }
        public int ZeroChoiceCondCondicion { get; set; }
        /// <summary>
        /// For each condition row, starts a behavior with C true, clears Activo on every action,
        /// and sets the flag that matches each action's Pos_Accion character. It then rebuilds
        /// AccionA for that row. When ZeroChoiceCondCondicion is 1, the rows are also copied to
        /// Lista_Tab006, which genJson sends as ListPAND06.
        /// </summary>
        public void ContCondActoSubEstandar()
        {
            ConductasBehavior conductasBehavior;
            List<ConductasBehavior> conductasBehaviors = new List<ConductasBehavior>();
            resultHtml.ToList().ForEach((f) =>
            {
                conductasBehavior = new ConductasBehavior
                {
                    CConductaC = true,
                    CConductaNC = false,
                    CConductaEsc = false,
                    CConductaANC = false,
                    CConductaAC = false,
                };
                f.AConducta.ToList().ForEach((k) =>
                {
                    k.Activo = false;
                    switch (k.Pos_Accion)
                    {
                        case 'C':
                            conductasBehavior.CConductaC = true;
                            break;
                        case 'N':
                            conductasBehavior.CConductaNC = true;
                            break;
                        case 'E':
                            conductasBehavior.CConductaEsc = true;
                            break;
                        case 'A':
                            conductasBehavior.CConductaANC = true;
                            break;
                        case 'H':
                            conductasBehavior.CConductaAC = true;
                            break;
                    }
                });
                // AccionA is replaced on each row, so after the loop it holds only the last row's
                // actions.
                FalsearLC(f.AConducta, conductasBehavior);

            });
            switch (ZeroChoiceCondCondicion)
            {

                case 1:
                    Lista_Tab006 = resultHtml.ToList();
                    break;
            }
            cond_accionConductaRepository = new AccionConductaRepository(Adicional);
        }

        List<AccionConducta> AccionA;

        /// <summary>
        /// Gives Tipo_valor "1" when the flag for the action's character (C, N, E, A or H) is set,
        /// and "0" otherwise. Because ContCondActoSubEstandar sets the flag for every character it
        /// meets, each action with one of those five characters gets "1".
        /// </summary>
        private void FalsearLC(List<AccionCondicion> acc, ConductasBehavior cB)
        {
            AccionA = new List<AccionConducta> { };

            acc.ForEach((f) =>
            {
                AccionA.Add(new AccionConducta
                {
                    column_id = f.Pos_Accion,
                    Tipo_valor = f.Pos_Accion == 'C' && cB.CConductaC == true || f.Pos_Accion == 'N' && cB.CConductaNC == true ||
                        f.Pos_Accion == 'E' && cB.CConductaEsc == true || f.Pos_Accion == 'A' && cB.CConductaANC == true ||
                        f.Pos_Accion == 'H' && cB.CConductaAC == true ? "1" : "0"
                });
            });
        }

        int CountUsuarioListaApp;
        string user;
        /// <summary>
        /// Counts options with indx 20, 25, 30, 50 or 60 whose tex parses above 0; for any other
        /// indx, the last tex wins in user. One more is then added unless the count is 0 and user
        /// is empty. For example, tex "3" at 20, "0" at 25 and "abc" elsewhere give 1 + 1 = 2. A
        /// non-numeric tex on a counted indx throws.
        /// </summary>
        public void CuentaContCCAccion()
        {

            CountUsuarioListaApp = 0;
            user = "";

            if (List_Opc1.Count > 0)
            {
                List_Opc1.ForEach((f) =>
                {
                    switch (f.indx)
                    {
                        case "20":
                        case "25":
                        case "30":
                        case "50":
                        case "60":
                            if (Convert.ToInt32(f.tex) > 0) { CountUsuarioListaApp += 1; }
                            break;
                        default:
                            user = f.tex;
                            break;
                    }
                });
                if (CountUsuarioListaApp == 0 && user.Equals("")) { CountUsuarioListaApp = 0; }
                else { CountUsuarioListaApp += 1; }
            }
        }

        /// <summary>
        /// These option lists are copied into the ROC fields in genJson as they are; any list never
        /// assigned is sent as null.
        /// </summary>
        public List<Opcion01> List_Opc1 { get; set; }
        public List<Opcion04> List_Opc4;
        public List<Opcion01> List_Opc100 { get; set; }
        public List<Opcion01> List_Opc33 { get; set; }
        public List<AccionesPoi> List_poi_accion;
        public ObservableCollection<GenericItem> List_Opc_año;

        public List<Opcion04> List_Opc_año1;

        public ObservableCollection<GenericItem> List_Opc_imagenes;

        public List<Opcion04> List_Opc_imagenes1;

        public ObservableCollection<GenericItem> List_Opc_indicador;

        public ObservableCollection<GenericItem> List_Opc_día;

        public List<Opcion04> List_Opc_día1;

        public ObservableCollection<GenericItem> List_Opc_teléfono;

        public ObservableCollection<GenericItem> List_Opc_hora;

        public ObservableCollection<GenericItem> List_Opc_min;

        public ObservableCollection<GenericItem> List_Opc_mes;

        public List<Opcion04> List_Opc_mes1;

        public ObservableCollection<GenericItem> List_Opc_reporte;

        public ObservableCollection<GenericItem> Lista_Items_Manos;

        public ObservableCollection<GenericItem> Lista_Items_Posición;

        public ObservableCollection<GenericItem> List_Tipo_Epp;

        /// <summary>
        /// These texts start as "0" until something else assigns them.
        /// </summary>
        public string Posición_Cuerpo { get; set; } = "0";
        public string Conducta_ACondición { get; set; } = "0";
        public string Conducta_CompAcción { get; set; } = "0";
        public string Condición_Conducta { get; set; } = "0";
        public string Condición_ConductaS { get; set; } = "0";
        public string jsonIndexamiento { get; set; }

        public ObservableCollection<CondiCond_PorcentajesConductas> CondiCond_PorcentajesConductases { get; set; }
        public ObservableCollection<CondiCond_PorcentajesConductas> CondiCond_PorcentajesSubEstándares { get; set; }
        public ObservableCollection<CondiCond_PorcentajesConductas> CondiCond_PorcentajesEstándares { get; set; }
        public ObservableCollection<CondiCond_PorcentajesConductas> CondiCond_PorcentajesAcciones { get; set; }
        public ObservableCollection<CondiCond_PorcentajesConductas> CondiCond_PorcentajesAccionesSe { get; set; }
        public List<Tab006ConductaCondicionModel> Lista_Tab006 { get; set; }
        public List<Tab006ConductaCondicionModel> Lista_TabInsegura { get; set; }

        public List<Tab006ConductaCondicionModel> Lista_Tab006Vacio { get; set; }

        private string CCAccion { get; set; }

        #region Constructores_auxiliar_TablaTemporal

        /// <summary>
        /// Image repository whose progress events store the total and the record counts in the two
        /// fields below.
        /// </summary>
        ImagenesEventosRepository PaginationFileTablaImgMan;
        int idtotalEventosImgMan = 0;
        int idregistrosEventosImgMan = 0;

        #region Eventos
        /// <summary>
        /// The event text must be numeric; Convert.ToInt32 throws otherwise.
        /// </summary>
        private void PaginationFileTablaImgMan_EstatusProgress(object sender, string e)
        {
            idtotalEventosImgMan = Convert.ToInt32(e);
        }

        private void PaginationFileTablaImgMan_EstatusProgressRegistros(object sender, string e)
        {
            idregistrosEventosImgMan = Convert.ToInt32(e);
        }



        /// <summary>
        /// Created anew on each PostData call, over the shared table instance.
        /// </summary>
        EventRepository eventRepository;

        /// <summary>
        /// Subscribed in PostData; the progress text is received and not used.
        /// </summary>
        void OnProcessStatusChanged(object sender, string e)
        {
        }

        #endregion Eventos

        Repositories.Tables.ImagenesTMan ImagenesTMan = new Repositories.Tables.ImagenesTMan();
        /// <summary>
        /// Table instance given to EventRepository in PostData to update the local transaction
        /// status.
        /// </summary>
        Repositories.Tables.ROC table = new Repositories.Tables.ROC();
        #endregion
    }


    /// <summary>
    /// Bindable item with an id, a text and a visibility flag. Each setter passes its backing field
    /// by ref and the property name to SetValue from NotifyClass.
    /// </summary>
    public class GenericItem : NotifyClass
    {
        private int columnaId;
        public int ColumnaId
        {
            get => columnaId;
            set => SetValue(ref columnaId, value, nameof(ColumnaId));
        }

        private string columnaText;
        public string ColumnaText
        {
            get => columnaText;
            set => SetValue(ref columnaText, value, nameof(ColumnaText));
        }

        private bool columnaIsVisible;
        public bool ColumnaIsVisible
        {
            get => columnaIsVisible;
            set => SetValue(ref columnaIsVisible, value, nameof(ColumnaIsVisible));
        }
    }

    /// <summary>
    /// Holds one behavior's five flags. C, NC, Esc, ANC and AC match the Pos_Accion characters C,
    /// N, E, A and H in ContCondActoSubEstandar and FalsearLC.
    /// </summary>
    public class ConductasBehavior : NotifyClass
    {
        private string conductaCondicioncc;
        public string CConductaText
        {
            get => conductaCondicioncc;
            set => SetValue(ref conductaCondicioncc, value, nameof(CConductaText));
        }

        private int conductaCondiccId;
        public int CConductaId
        {
            get => conductaCondiccId;
            set => SetValue(ref conductaCondiccId, value, nameof(CConductaId));
        }

        private bool conductaCondiccC;
        public bool CConductaC
        {
            get => conductaCondiccC;
            set => SetValue(ref conductaCondiccC, value, nameof(CConductaC));
        }

        private bool conductaCondiccNC;
        public bool CConductaNC
        {
            get => conductaCondiccNC;
            set => SetValue(ref conductaCondiccNC, value, nameof(CConductaNC));
        }

        private bool conductaCondiccEsc;
        public bool CConductaEsc
        {
            get => conductaCondiccEsc;
            set => SetValue(ref conductaCondiccEsc, value, nameof(CConductaEsc));
        }

        private bool conductaCondiccANC;
        public bool CConductaANC
        {
            get => conductaCondiccANC;
            set => SetValue(ref conductaCondiccANC, value, nameof(CConductaANC));
        }

        private bool conductaCondiccAC;
        public bool CConductaAC
        {
            get => conductaCondiccAC;
            set => SetValue(ref conductaCondiccAC, value, nameof(CConductaAC));
        }
        /// <summary>
        /// Public field that backs CConductaAccion; writing the field directly skips SetValue.
        /// </summary>
        public List<AccionConducta> accionConductas;
        public List<AccionConducta> CConductaAccion
        {
            get => accionConductas;
            set => SetValue(ref accionConductas, value, nameof(CConductaAccion));
        }

    }
}
