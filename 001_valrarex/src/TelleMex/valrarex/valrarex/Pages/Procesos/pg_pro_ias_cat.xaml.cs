/*
 * Builds a Xamarin.Forms page for picking a category and setting six worker counts (contractor and
 * company workers at low, medium and high levels) with minus and plus buttons, then saving them.
 * The constructor builds the controls in code and labels the counters from the global
 * ConteoItemsLegales list. A key of "0" or empty starts a new record and runs the scheduling
 * check; any other key loads an existing record from clsVarGlobal.iasHead. A category popup hands
 * its choice back through CapturaRutaCategorias. On save, the counts go to
 * appProcesos.GrabarIasNegocio when there is internet, or are otherwise stored in
 * clsVarGlobal.iasNegocio, and the page then pops back.
 */
using valrarex.Pages.Personal;
using valrarex.Pages.Configuraciones;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using valrarex.Clases;
using valrarex.Pages.Alerta;
using valrarex.Pages.ProcSeguridadOperativa;
using valrarex.Pages.SegNuevaSST;
using System.Collections.ObjectModel;
using Plugin.Iconize;
using Rg.Plugins.Popup.Services;

namespace valrarex.Pages.Procesos {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_ias_cat : ContentPage {

        #region Variables de Interfase****
        
        /// <summary>
        /// Latitude and longitude strings passed with every save, both to the server call and to
        /// the LAT and LONG fields of the offline record.
        /// </summary>
        private string xLati;
        private string xLong;

        /// <summary>
        /// Holds "NEW" or "EDIT". On save it decides whether "0" or strDatoLlave is sent as the
        /// record key, and it sets ISNEW in the offline record.
        /// </summary>
        private string strAccion;
        private string strClienteId;
        /// <summary>
        /// Key of the record being edited. It is only assigned in edit mode, and the save path
        /// reads it only when strAccion is not "NEW".
        /// </summary>
        private string strDatoLlave;

        /// <summary>
        /// Selected category id and description. They are filled from iasHead when editing or by
        /// ProcCapturaCategoriasPopUp after a popup choice, and the id is what gets saved.
        /// </summary>
        private string strCategoriaIdSel;
        private string strCategoriaDesSel;

        /// <summary>
        /// Range options rebuilt from scratch on each ListarItems call. The first entry,
        /// "Seleccione", has an empty id.
        /// </summary>
        ObservableCollection<lst_rangos> _lstRangos;
        #endregion

        #region Controles de la Pagina****
        private IconToolbarItem btnGrabar;
        private IconToolbarItem btnSalir;
        private AbsoluteLayout absLayout;
        private StackLayout slCategoria;
        private Label lbTitCategoria;
        private Label lbNomCategoria;
        private IconButton btCategoria;
        private Label lbTitTraContNRB;
        private Label lbNomTraContNRB;
        private Label lbTitTraContNRM;
        private Label lbNomTraContNRM;
        private Label lbTitTraContNRA;
        private Label lbNomTraContNRA;
        private Label lbTitTraEmprNRB;
        private Label lbNomTraEmprNRB;
        private Label lbTitTraEmprNRM;
        private Label lbNomTraEmprNRM;
        private Label lbTitTraEmprNRA;
        private Label lbNomTraEmprNRA;
        #endregion

        /// <summary>
        /// InitializeComponent must run first because it creates the labels assigned below.
        /// ConteoItemsLegales needs at least six entries, indexes 0 to 2 for contractor rows and 3
        /// to 5 for company rows, and these titles replace the "Nivel ..." text that
        /// CrearFilaContador set.
        /// </summary>
        public pg_pro_ias_cat(string _pDatoLlave) {
            InitializeComponent();

            strClienteId = clsVarGlobal.ClienteServicioId;

            lbTitTraContNRB.Text = clsVarGlobal.ConteoItemsLegales[0].strTextoTit;
            lbTitTraContNRM.Text = clsVarGlobal.ConteoItemsLegales[1].strTextoTit;
            lbTitTraContNRA.Text = clsVarGlobal.ConteoItemsLegales[2].strTextoTit;

            lbTitTraEmprNRB.Text = clsVarGlobal.ConteoItemsLegales[3].strTextoTit;
            lbTitTraEmprNRM.Text = clsVarGlobal.ConteoItemsLegales[4].strTextoTit;
            lbTitTraEmprNRA.Text = clsVarGlobal.ConteoItemsLegales[5].strTextoTit;

            // New mode uses the taller MostrarCalendario size. VerificaProgramacion is async void,
            // so the constructor finishes before its prompts are answered.
            if (_pDatoLlave == "0" || _pDatoLlave == "") {
                MostrarCalendario(true);
                strAccion = "NEW";
                VerificaProgramacion();
            }else {
                MostrarCalendario(false);
                strAccion = "EDIT";
                // Edit mode copies the header into the selection fields as well as the labels, so
                // saving without reopening the picker keeps the original category id.
                var _Head = clsVarGlobal.iasHead;

                strDatoLlave = _pDatoLlave;
                strCategoriaIdSel = _Head.strCategoria;
                strCategoriaDesSel = _Head.strCategoriaDesc;

                lbNomCategoria.Text = _Head.strCategoriaDesc;

                lbNomTraContNRB.Text = _Head.NRB.ToString();
                lbNomTraContNRM.Text = _Head.NRM.ToString();
                lbNomTraContNRA.Text = _Head.NRA.ToString();

                lbNomTraEmprNRB.Text = _Head.NTEB.ToString();
                lbNomTraEmprNRM.Text = _Head.NTEM.ToString();
                lbNomTraEmprNRA.Text = _Head.NTEA.ToString();
            }
        }

        #region Diseño de la Pagina****
        /// <summary>
        /// Builds the whole page in code. A toolbar with save and back buttons sits above a
        /// scrolling column: the category row, a header, three contractor counter rows, a header,
        /// and three company counter rows. The contractor and company rows share the NRB, NRM and
        /// NRA tags, so btnTrabContrata_Clicked and btnTrabEmpresa_Clicked tell the two groups
        /// apart only by which handler is attached.
        /// </summary>
        private void InitializeComponent() {
            btnGrabar = new IconToolbarItem { Priority = 0, Icon = "far-save", IconColor = Color.White };
            btnGrabar.Clicked += btnGrabar_Clicked;
            ToolbarItems.Add(btnGrabar);

            btnSalir = new IconToolbarItem { Priority = 1, Icon = "fas-reply", IconColor = Color.White };
            btnSalir.Clicked += btnSalir_Clicked;
            ToolbarItems.Add(btnSalir);

            absLayout = new AbsoluteLayout {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            var slPrincipal = new StackLayout {
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                BackgroundColor = Color.FromHex("#E6E6E6"),
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            slPrincipal.SetBinding(VisualElement.WidthRequestProperty, new Binding("Width", source: absLayout));

            lbTitCategoria = new Label {
                Text = "Categoría",
                TextColor = Color.FromHex("#5F6A6A"),
                FontFamily = ObtenerFuente("AsapFont")
            };
            lbNomCategoria = new Label {
                TextColor = Color.Black,
                FontFamily = ObtenerFuente("AsapFont")
            };
            var slDatosCategoria = new StackLayout {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Margin = new Thickness(0, 5, 0, 5)
            };
            slDatosCategoria.Children.Add(lbTitCategoria);
            slDatosCategoria.Children.Add(lbNomCategoria);

            btCategoria = CrearBotonIcono("fas-chevron-down", null, btnSelCategoria_Clicked);

            slCategoria = new StackLayout {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 2, 0, 0),
                Padding = new Thickness(10, 0, 10, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White
            };
            slCategoria.Children.Add(slDatosCategoria);
            slCategoria.Children.Add(btCategoria);
            slPrincipal.Children.Add(slCategoria);

            slPrincipal.Children.Add(CrearCabecera("N. Trabajadores de Contratistas"));

            lbTitTraContNRB = new Label();
            lbNomTraContNRB = new Label();
            slPrincipal.Children.Add(CrearFilaContador(lbTitTraContNRB, "Nivel BAJO", lbNomTraContNRB, "NRB", btnTrabContrata_Clicked));

            lbTitTraContNRM = new Label();
            lbNomTraContNRM = new Label();
            slPrincipal.Children.Add(CrearFilaContador(lbTitTraContNRM, "Nivel MEDIO", lbNomTraContNRM, "NRM", btnTrabContrata_Clicked));

            lbTitTraContNRA = new Label();
            lbNomTraContNRA = new Label();
            slPrincipal.Children.Add(CrearFilaContador(lbTitTraContNRA, "Nivel ALTO", lbNomTraContNRA, "NRA", btnTrabContrata_Clicked));

            slPrincipal.Children.Add(CrearCabecera("N. Trabajadores de Empresas"));

            lbTitTraEmprNRB = new Label();
            lbNomTraEmprNRB = new Label();
            slPrincipal.Children.Add(CrearFilaContador(lbTitTraEmprNRB, "Nivel BAJO", lbNomTraEmprNRB, "NRB", btnTrabEmpresa_Clicked));

            lbTitTraEmprNRM = new Label();
            lbNomTraEmprNRM = new Label();
            slPrincipal.Children.Add(CrearFilaContador(lbTitTraEmprNRM, "Nivel MEDIO", lbNomTraEmprNRM, "NRM", btnTrabEmpresa_Clicked));

            lbTitTraEmprNRA = new Label();
            lbNomTraEmprNRA = new Label();
            slPrincipal.Children.Add(CrearFilaContador(lbTitTraEmprNRA, "Nivel ALTO", lbNomTraEmprNRA, "NRA", btnTrabEmpresa_Clicked));

            var svContenido = new ScrollView { Content = slPrincipal };
            AbsoluteLayout.SetLayoutBounds(svContenido, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(svContenido, AbsoluteLayoutFlags.All);
            absLayout.Children.Add(svContenido);

            Content = absLayout;
        }

        /// <summary>
        /// Looks up a font resource by key. An OnPlatform&lt;string&gt; entry is turned into the
        /// value for the running platform through its implicit string conversion. Any other value
        /// is cast with "as", so a resource that is not a string gives null.
        /// </summary>
        private static string ObtenerFuente(string pClave) {
            object recurso = Application.Current.Resources[pClave];
            if (recurso is OnPlatform<string> porPlataforma) {
                return porPlataforma;
            }
            return recurso as string;
        }

        /// <summary>
        /// Makes a transparent 40-wide icon button whose Text is an icon name. The CommandParameter
        /// is set only when pParametro is non-null, and the counter handlers read it to know which
        /// counter and direction was pressed.
        /// </summary>
        private IconButton CrearBotonIcono(string pIcono, string pParametro, EventHandler pEvento) {
            var boton = new IconButton {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                BackgroundColor = Color.Transparent,
                FontSize = 20,
                Text = pIcono,
                TextColor = Color.Black,
                WidthRequest = 40
            };
            if (pParametro != null) {
                boton.CommandParameter = pParametro;
            }
            boton.Clicked += pEvento;
            return boton;
        }

        /// <summary>
        /// Section header: a yellow horizontal strip holding a single white label in the medium
        /// font.
        /// </summary>
        private StackLayout CrearCabecera(string pTexto) {
            var slCabecera = new StackLayout {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 2, 0, 0),
                Padding = new Thickness(12, 0, 12, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#F6C03A")
            };
            slCabecera.Children.Add(new Label {
                Text = pTexto,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                FontFamily = ObtenerFuente("AsapFontMedium")
            });
            return slCabecera;
        }

        /// <summary>
        /// Styles the caller's title and value labels in place, so the fields passed in stay linked
        /// to the row on screen. The value starts at "0", which lets the click handlers int.Parse
        /// it. The minus and plus buttons get the parameters pNivel + "_Menos" and pNivel + "_Mas",
        /// for example "NRM_Menos" and "NRM_Mas".
        /// </summary>
        private StackLayout CrearFilaContador(Label pTitulo, string pTextoTitulo, Label pValor, string pNivel, EventHandler pEvento) {
            pTitulo.Text = pTextoTitulo;
            pTitulo.FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label));
            pTitulo.TextColor = Color.FromHex("#5F6A6A");
            pTitulo.FontFamily = ObtenerFuente("AsapFont");
            pTitulo.HorizontalOptions = LayoutOptions.Center;

            pValor.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            pValor.TextColor = Color.Black;
            pValor.Text = "0";
            pValor.FontFamily = ObtenerFuente("AsapFont");
            pValor.HorizontalOptions = LayoutOptions.Center;

            var slValores = new StackLayout {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Spacing = 0,
                Margin = new Thickness(0, 5, 0, 0)
            };
            slValores.Children.Add(pTitulo);
            slValores.Children.Add(pValor);

            var slFila = new StackLayout {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 2, 0, 0),
                Padding = new Thickness(10, 0, 10, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White
            };
            slFila.Children.Add(CrearBotonIcono("fas-minus", pNivel + "_Menos", pEvento));
            slFila.Children.Add(slValores);
            slFila.Children.Add(CrearBotonIcono("fas-plus", pNivel + "_Mas", pEvento));
            return slFila;
        }
        #endregion

        /// <summary>
        /// Defers to the default back behaviour.
        /// </summary>
        protected override bool OnBackButtonPressed() {
            return base.OnBackButtonPressed();
        }

        #region Mtodos del Formulario****
        /// <summary>
        /// Sets the height to 200 when showing and 100 otherwise, with the width taken from
        /// Content.WidthRequest.
        /// </summary>
        private void MostrarCalendario(bool pMostrar) {
            if (pMostrar) {
                Size = new Size(Content.WidthRequest, 200);
            } else {
                Size = new Size(Content.WidthRequest, 100);
            }
        }

        /// <summary>
        /// Replaces _lstRangos with eight fixed entries: a "Seleccione" placeholder with an empty
        /// id, followed by ids "1" to "7" for ranges from 1-50 up to "mas de 2501".
        /// </summary>
        private void ListarItems() {
            _lstRangos = new ObservableCollection<lst_rangos>();
            _lstRangos.Add(new lst_rangos { strCampoId = "", strCampoNom = "Seleccione" });
            _lstRangos.Add(new lst_rangos { strCampoId = "1", strCampoNom = "1-50" });
            _lstRangos.Add(new lst_rangos { strCampoId = "2", strCampoNom = "51-100" });
            _lstRangos.Add(new lst_rangos { strCampoId = "3", strCampoNom = "101-200" });
            _lstRangos.Add(new lst_rangos { strCampoId = "4", strCampoNom = "201-500" });
            _lstRangos.Add(new lst_rangos { strCampoId = "5", strCampoNom = "501-1000" });
            _lstRangos.Add(new lst_rangos { strCampoId = "6", strCampoNom = "1001-2500" });
            _lstRangos.Add(new lst_rangos { strCampoId = "7", strCampoNom = "mas de 2501" });
        }

        #endregion

        #region Eventos del Formulario****
        /// <summary>
        /// Hides slLayoutClean and goes back to the short MostrarCalendario size.
        /// </summary>
        private void slLayoutClean_Tapped(object sender, EventArgs e) {
            slLayoutClean.IsVisible = false;
            MostrarCalendario(false);
        }

        /// <summary>
        /// Validation comes first. A category text of "Seleccione" or empty stops the save. If all
        /// six counters are empty, error 0970 is shown and nothing is saved. Otherwise any blank
        /// counter becomes "0", so every count is a number for the server call and for int.Parse in
        /// the offline record.
        /// </summary>
        private async void btnGrabar_Clicked(object sender, EventArgs e) {

            if (lbNomCategoria.Text == "Seleccione" || string.IsNullOrEmpty(lbNomCategoria.Text)) {
                await DisplayAlert("Seleccione la categoria", "error", "Ok");
                return;
            } else if (lbNomTraContNRB.Text == "" && lbNomTraContNRM.Text == "" && lbNomTraContNRA.Text == "" &&
                lbNomTraEmprNRB.Text == "" && lbNomTraEmprNRM.Text == "" && lbNomTraEmprNRA.Text == "") {
                await DisplayAlert("Error 0970", "error", "Ok");

            } else {

                if (string.IsNullOrEmpty(lbNomTraContNRB.Text)) lbNomTraContNRB.Text = "0";
                if (string.IsNullOrEmpty(lbNomTraContNRM.Text)) lbNomTraContNRM.Text = "0";
                if (string.IsNullOrEmpty(lbNomTraContNRA.Text)) lbNomTraContNRA.Text = "0";

                if (string.IsNullOrEmpty(lbNomTraEmprNRB.Text)) lbNomTraEmprNRB.Text = "0";
                if (string.IsNullOrEmpty(lbNomTraEmprNRM.Text)) lbNomTraEmprNRM.Text = "0";
                if (string.IsNullOrEmpty(lbNomTraEmprNRA.Text)) lbNomTraEmprNRA.Text = "0";

                ListarItems();

                appProcesos appConnectionProcesos = new appProcesos();
                Respuesta _Respuesta = new Respuesta();


                // Online, the record is sent straight away, with key "0" for a new record and
                // strDatoLlave for an edit. The page closes only when Success is true; otherwise
                // Mensaje is shown and the user stays on the page.
                if (clsUtilitarios.HayInternet()) {
                    if (strAccion == "NEW") {
                        var _lstData = appConnectionProcesos.GrabarIasNegocio(
                            strClienteId, 
                            "0", 
                            strCategoriaIdSel,
                            lbNomTraContNRB.Text, 
                            lbNomTraContNRM.Text, 
                            lbNomTraContNRA.Text, 
                            lbNomTraEmprNRB.Text, 
                            lbNomTraEmprNRM.Text, 
                            lbNomTraEmprNRA.Text,
                            xLati, 
                            xLong);
                        _Respuesta = _lstData;
                    } else {
                        var _lstData = appConnectionProcesos.GrabarIasNegocio(
                            strClienteId, 
                            strDatoLlave, 
                            strCategoriaIdSel, 
                            lbNomTraContNRB.Text, 
                            lbNomTraContNRM.Text, 
                            lbNomTraContNRA.Text, 
                            lbNomTraEmprNRB.Text, 
                            lbNomTraEmprNRM.Text, 
                            lbNomTraEmprNRA.Text,
                            xLati, 
                            xLong);
                        _Respuesta = _lstData;
                    }
                    if (_Respuesta.Success) {
                        IrPaginaAnterior();
                    } else {
                        await DisplayAlert("Error al registrar", _Respuesta.Mensaje, "OK");
                    }
                } else {
                    // Offline, the data is kept in the global iasNegocio slot with strEnvio "0"
                    // and ISNEW, and the page closes. A second offline save overwrites the
                    // previous one in that slot.
                    clsVarGlobal.iasNegocio = new bachIasNegocio() {
                        strClienteId = strClienteId,
                        strHeadIasId = strAccion == "NEW" ? "0" : strDatoLlave,
                        strCategoriaId = strCategoriaIdSel,
                        NRB = int.Parse(lbNomTraContNRB.Text),
                        NRM = int.Parse(lbNomTraContNRM.Text),
                        NRA = int.Parse(lbNomTraContNRA.Text),
                        NTEB = int.Parse(lbNomTraEmprNRB.Text),
                        NTEM = int.Parse(lbNomTraEmprNRM.Text),
                        NTEA = int.Parse(lbNomTraEmprNRA.Text),
                        LAT = xLati,
                        LONG = xLong,
                        ISNEW = strAccion == "NEW",
                        strEnvio = "0"
                    };
                    IrPaginaAnterior();
                }
                // Reached after both the online and offline paths, including a failed server
                // response.
                slLayoutClean.IsVisible = false;
            }
        }

        async void btnSalir_Clicked(object sender, EventArgs e) {
            await Navigation.PopAsync();
        }

        /// <summary>
        /// Opens the "CAT" list for the current client service in a popup and passes this page to
        /// it. The picked value comes back through CapturaRutaCategorias.
        /// </summary>
        async void btnSelCategoria_Clicked(System.Object sender, System.EventArgs e) {
            ListaPopUp categorias = new ListaPopUp(new popUpCargaDetList("CAT", "Categorias", clsVarGlobal.ClienteServicioId), "CATEGORIAS", this);
            await PopupNavigation.Instance.PushAsync(categorias);
        }

        /// <summary>
        /// Updates one contractor counter based on the button's CommandParameter. Minus stops at
        /// zero, so "NRB_Menos" on "0" leaves "0". Plus has no upper limit, so "NRA_Mas" on "4"
        /// gives "5". The label must hold an integer, because it is read with int.Parse.
        /// </summary>
        void btnTrabContrata_Clicked(System.Object sender, System.EventArgs e) {
            string strClick = ((Button)sender).CommandParameter.ToString();
            int intcantNRB = 0;
            int intcantNRM = 0;
            int intcantNRA = 0;

            if (strClick == "NRB_Menos") {
                intcantNRB = int.Parse(lbNomTraContNRB.Text);
                if (intcantNRB > 0) { intcantNRB = intcantNRB - 1; }
                lbNomTraContNRB.Text = intcantNRB.ToString();
            }
            if (strClick == "NRM_Menos") {
                intcantNRM = int.Parse(lbNomTraContNRM.Text);
                if (intcantNRM > 0) { intcantNRM = intcantNRM - 1; }
                lbNomTraContNRM.Text = intcantNRM.ToString();
            }
            if (strClick == "NRA_Menos") {
                intcantNRA = int.Parse(lbNomTraContNRA.Text);
                if (intcantNRA > 0) { intcantNRA = intcantNRA - 1; }
                lbNomTraContNRA.Text = intcantNRA.ToString();
            }
            if (strClick == "NRB_Mas") {
                intcantNRB = int.Parse(lbNomTraContNRB.Text);
                intcantNRB = intcantNRB + 1;
                lbNomTraContNRB.Text = intcantNRB.ToString();
            }
            if (strClick == "NRM_Mas") {
                intcantNRM = int.Parse(lbNomTraContNRM.Text);
                intcantNRM = intcantNRM + 1;
                lbNomTraContNRM.Text = intcantNRM.ToString();
            }
            if (strClick == "NRA_Mas") {
                intcantNRA = int.Parse(lbNomTraContNRA.Text);
                intcantNRA = intcantNRA + 1;
                lbNomTraContNRA.Text = intcantNRA.ToString();
            }
        }

        /// <summary>
        /// Same logic as btnTrabContrata_Clicked but on the company labels. The parameters still
        /// use the NRB, NRM and NRA prefixes, which are matched to the NTEB, NTEM and NTEA counts.
        /// </summary>
        void btnTrabEmpresa_Clicked(System.Object sender, System.EventArgs e) {
            string strClick = ((Button)sender).CommandParameter.ToString();
            int intcantNTEB = 0;
            int intcantNTEM = 0;
            int intcantNTEA = 0;

            if (strClick == "NRB_Menos") {
                intcantNTEB = int.Parse(lbNomTraEmprNRB.Text);
                if (intcantNTEB > 0) { intcantNTEB = intcantNTEB - 1; }
                lbNomTraEmprNRB.Text = intcantNTEB.ToString();
            }
            if (strClick == "NRM_Menos") {
                intcantNTEM = int.Parse(lbNomTraEmprNRM.Text);
                if (intcantNTEM > 0) { intcantNTEM = intcantNTEM - 1; }
                lbNomTraEmprNRM.Text = intcantNTEM.ToString();
            }
            if (strClick == "NRA_Menos") {
                intcantNTEA = int.Parse(lbNomTraEmprNRA.Text);
                if (intcantNTEA > 0) { intcantNTEA = intcantNTEA - 1; }
                lbNomTraEmprNRA.Text = intcantNTEA.ToString();
            }
            if (strClick == "NRB_Mas") {
                intcantNTEB = int.Parse(lbNomTraEmprNRB.Text);
                intcantNTEB = intcantNTEB + 1;
                lbNomTraEmprNRB.Text = intcantNTEB.ToString();
            }
            if (strClick == "NRM_Mas") {
                intcantNTEM = int.Parse(lbNomTraEmprNRM.Text);
                intcantNTEM = intcantNTEM + 1;
                lbNomTraEmprNRM.Text = intcantNTEM.ToString();
            }
            if (strClick == "NRA_Mas") {
                intcantNTEA = int.Parse(lbNomTraEmprNRA.Text);
                intcantNTEA = intcantNTEA + 1;
                lbNomTraEmprNRA.Text = intcantNTEA.ToString();
            }

        }

        #endregion

        #region Metodos Propios Pagina****
        /// <summary>
        /// Public entry that takes the chosen id, name and section. It joins them with "|" into one
        /// string for the parser below.
        /// </summary>
        public void CapturaRutaCategorias(string id, string nombre, string section) {
            string _txtLlaveN = id + "|" + nombre + "|" + section;
            ProcCapturaCategoriasPopUp(_txtLlaveN);
        }

        /// <summary>
        /// The selection is cleared first, then the id and the description are taken as the first
        /// and second "|" segments. For example, "12|Minería|CAT" gives intPosIni 2 and intPosFin
        /// 10, so the id is Substring(0, 2) = "12" and the name is Substring(3, 7) = "Minería". A
        /// "|" inside the id or the name would shift these cuts. The section is dropped.
        /// </summary>
        private void ProcCapturaCategoriasPopUp(string pTxtLlaveN) {
            strCategoriaDesSel = "";
            strCategoriaIdSel = "";

            if (pTxtLlaveN != null) {
                var intPosIni = pTxtLlaveN.IndexOf("|", 0);
                var intPosFin = pTxtLlaveN.IndexOf("|", intPosIni + 1);

                strCategoriaIdSel = pTxtLlaveN.Substring(0, intPosIni);
                strCategoriaDesSel = pTxtLlaveN.Substring(intPosIni + 1, intPosFin - intPosIni - 1);

                lbNomCategoria.Text = strCategoriaDesSel;
            }
        }

        /// <summary>
        /// Runs only when the global scheduled activity has a date. "No" carries on with an
        /// unscheduled record, and Cancel or a dismissed sheet pops the page. With "Si", flag "0"
        /// asks whether to start first, flag "1" shows progress at once, and any other flag reports
        /// that the record was already merged.
        /// </summary>
        private async void VerificaProgramacion() {
            var programacion = clsVarGlobal.progActividadCheckList;
            if (programacion.Progr_Fecha != "" && programacion.Progr_Fecha != null) {
                string rpta = await DisplayActionSheet("Esta actividad esta progrmada ?", "Cancelar", null, "Si", "No");

                if (rpta == "Si") {
                    if (programacion.Progr_Flag == "0") {
                        string rpta2 = await DisplayActionSheet("Desea iniciar la programación ?", "Cancelar", null, "Iniciar", "No quiero");

                        if (rpta2 == "Iniciar") {
                            slAlertaProgSel.IsVisible = true;
                            lblNroOpcionesProg.IsVisible = true;
                            int _xValor = 0;
                            // Counts the checklist items with Respuesta of 0 or more, but only
                            // when Cant_Items is positive; otherwise the count stays 0. The total
                            // and the answered count are passed as strings, so 10 items with 4
                            // answered passes "10" and "4". The resulting percentage picks one of
                            // the five semaphore colours and is shown with a "%" sign.
                            if (programacion.Cant_Items > 0) {
                                _xValor = clsVarGlobal.progCheckListItems.Where(x => x.Respuesta >= 0).ToList().Count();
                            }
                            double _valor = clsUtilitarios.getCalculaNumAvance(programacion.Cant_Items.ToString(), _xValor.ToString());
                            slAlertaProgSel.BackgroundColor = clsUtilitarios.getTipoSemaforoColor(_valor, clsVarGlobal.ColorClaseSemaforizacion[0], clsVarGlobal.ColorClaseSemaforizacion[1], clsVarGlobal.ColorClaseSemaforizacion[2], clsVarGlobal.ColorClaseSemaforizacion[3], clsVarGlobal.ColorClaseSemaforizacion[4]);
                            lblNroOpcionesProg.Text = _valor + "%";
                        }
                    } else if (programacion.Progr_Flag == "1") {
                        slAlertaProgSel.IsVisible = true;
                        lblNroOpcionesProg.IsVisible = true;
                        int _xValor = 0;
                        if (programacion.Cant_Items > 0) {
                            _xValor = clsVarGlobal.progCheckListItems.Where(x => x.Respuesta >= 0).ToList().Count();
                        }
                        double _valor = clsUtilitarios.getCalculaNumAvance(programacion.Cant_Items.ToString(), _xValor.ToString());
                        slAlertaProgSel.BackgroundColor = clsUtilitarios.getTipoSemaforoColor(_valor, clsVarGlobal.ColorClaseSemaforizacion[0], clsVarGlobal.ColorClaseSemaforizacion[1], clsVarGlobal.ColorClaseSemaforizacion[2], clsVarGlobal.ColorClaseSemaforizacion[3], clsVarGlobal.ColorClaseSemaforizacion[4]);
                        lblNroOpcionesProg.Text = _valor + "%";
                    } else {
                        await DisplayAlert("El registro [Ref. No. " + programacion.Progr_Id + ",FechaP: " + programacion.Progr_Fecha + "] ya fue mergeado al servidor.", "Prevento", "Ok!");
                        return;
                    }
                } else if (rpta == "No") {
                } else {

                    await Navigation.PopAsync();
                    return;
                }
            }
        }

        #endregion

        /// <summary>
        /// Shared by both successful save paths to return to the previous page. It is async void,
        /// so btnGrabar_Clicked goes on to hide slLayoutClean without waiting for the pop to
        /// finish.
        /// </summary>
        async void IrPaginaAnterior() {
            await Navigation.PopAsync();
        }
    }
}
