/*
 * Shows a form for recording an evaluation of a store, then saves a header row, per-person result
 * rows and an optional signature row to the local database. The first constructor resolves the
 * store's template through plantillaSelect and marks the logged-in user as the evaluated person.
 * The second constructor reopens an existing header (obj_cab) and loads only its validated people.
 * InitializeComponent builds every control in code and keeps them in fields so the handlers can
 * read and update them. btn_Grabar_Clicked validates the form, writes everything, and then clears
 * the validated-people table for the store and plan.
 */
using System;
using System.Collections.Generic;
using ZALREVIA.Infraestructura.Parametros;
using System.Linq;
using System.Threading.Tasks;

using ZALREVIA.Infraestructura.Backend;
using Newtonsoft.Json;
using ZALREVIA.Infraestructura.NetBase;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using valrarex.Entidades;
using valrarex.Entidades.Novedades;
using Xamarin.Essentials;
using Plugin.Connectivity;
using ZALREVIA.Infraestructura.Custom;
using Rg.Plugins.Popup.Services;
using valrarex.Pages.Com;
using valrarex.Pages.Hijos;
using valrarex.DataAccess;
using Supermercado.Pages.Hijos;
using Plugin.Media;
using System.IO;
using Plugin.Media.Abstractions;

namespace valrarex.Pages.Procesos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_veopets_mnt : Xamarin.Forms.ContentPage
    {
        /// <summary>
        /// Receives the template's management rows in plantillaSelect and is passed to the
        /// evaluated-people popups.
        /// </summary>
        eva_cab_plantilla_oet EVAOET = new eva_cab_plantilla_oet();
        eva_cab_plantilla_mod EVAMOD = new eva_cab_plantilla_mod();
        /// <summary>
        /// Collects the store's control-management rows; plantillaSelect appends to it and never
        /// clears it.
        /// </summary>
        det_control_mod EVADConMOD = new det_control_mod();
        pdv Tienda = new pdv();
        /// <summary>
        /// Header being edited; the second constructor replaces it, and its auditor_cliente value
        /// decides evaluator text, validation and which signature is saved.
        /// </summary>
        eva_resultado_cab obj_cab = new eva_resultado_cab();
        /// <summary>
        /// Per-person result rows built during a save; cleared at the start of each save before it
        /// is refilled.
        /// </summary>
        List<eva_resultado_prod> lst_EVAResProdLoc = new List<eva_resultado_prod>();
        eva_resultado_prod eva_producto_obj = new eva_resultado_prod();
        /// <summary>
        /// Bytes of the last photo from TomarFotos; when auditor_cliente is nonzero it becomes the
        /// base64 signature image at save time.
        /// </summary>
        byte[] imagesB;
        /// <summary>
        /// nomArchivo is stamped once, when the page is created, so every camera photo taken on
        /// this page instance gets the same file name.
        /// </summary>
        String nomArchVeopet, EvaAuxiliar = "", nomArchivo = "vet" + DevUtil.getFechaCadena(DateTime.Now, "DateTime") + ".jpg", valor;
        public Usuario _Usuario { get; set; }
        public Usuario ActUser { get; set; }
        Parametro TIPOFOTOPROD = new Parametro("TIPOFOTOPROD", "EVAOET");
        private PopupModal popupModal;
        bool permGrab = true;
        decimal minsNecesarios = 15;
        /// <summary>
        /// idplantilla stays 0 until plantillaSelect finds a plan, and 0 makes autoselectevaluados
        /// dim the control area; cont_refe lets CrearTiendaPlantilla initialise time and evaluator
        /// only once.
        /// </summary>
        int idplantilla=0, cont_refe = 0, existeHijos = 0, idPDV = 0; string estado = "";
        const string baseimg64 = "";
        /// <summary>
        /// Validated people for the store and plan; consultarEvaluadosVeopets appends to it, so
        /// calling it again adds duplicates.
        /// </summary>
        List<EVAVeopet> lstVeopetsLocal = new List<EVAVeopet>();
        EVAVeopet veop = new EVAVeopet();
        /// <summary>
        /// Holds a copy of the first template found; the save reads element 0 of it.
        /// </summary>
        List<eva_cab_plantilla_oet> ltsEvalPlan = new List<eva_cab_plantilla_oet>();
        eva_cab_plantilla_pdv bdplantpdv = new eva_cab_plantilla_pdv();
        /// <summary>
        /// Every template found for each plan range of the store, in load order.
        /// </summary>
        List<eva_cab_plantilla_oet> EvalPlan = new List<eva_cab_plantilla_oet>();
        List<eva_cab_plantilla_pdv> tiendasplantilla = new List<eva_cab_plantilla_pdv>();

        /// <summary>
        /// Shared helper whose LatitudGBL and LongitudGBL strings supply the photo coordinates in
        /// saved rows.
        /// </summary>
        Cls_FuncionesUtiles funcionesComunes = new Cls_FuncionesUtiles();

        private Plugin.Iconize.IconToolbarItem btn_grabar;
        private Plugin.Iconize.IconToolbarItem btn_salir;
        private AbsoluteLayout absLayout;
        private DatePicker dpFecha;
        private Label lbFechaLabel;
        private Label dpFechaLabel;
        private Picker pkHora;
        private Picker pkMinuto;
        private Label lbHoraLabel;
        private Label pkHoraLabel;
        private Label lbMinutoLabel;
        private Label pkMinutoLabel;
        private Label lb_nomplantilla;
        private Label lbl_nomplantilla;
        private StackLayout stAux;
        private Label lbAuxiliar;
        private Label lblAuxiliar;
        private StackLayout stAct;
        private Label lbActividad;
        private Label lblActividad;
        private StackLayout stRie;
        private Label lbRiesgo;
        private Label lblRiesgo;
        private Label lbTitEvaluador;
        private Label lbNomEvaluador;
        private Plugin.Iconize.IconButton btEvaluador;
        private StackLayout stUbi;
        private Label lbTitTipoUbicacion;
        private Label pkTipoUbicacion;
        private Label lbNomUbicacion;
        private Plugin.Iconize.IconButton btnUbicacion;
        private StackLayout slComentario;
        private Label lbTitComentario;
        private Editor lbDesComentario;
        private Label lb_cod_personal;
        private StackLayout stPri;
        private Label lbTitEvaluados;
        private StackLayout stInf;
        private StackLayout slLnControl;
        private Label lbLinea;
        private StackLayout stItem;

        /// <summary>
        /// Opening order matters: plantillaSelect runs first and may write the time, evaluator and
        /// lb_cod_personal. The lines after it then overwrite the evaluator with the full user name
        /// and lb_cod_personal with a JSON list.
        /// </summary>
        public pg_pro_veopets_mnt(pdv tienda, Usuario usuario)
        {
            InitializeComponent();
            Tienda = tienda;
            _Usuario = usuario;
            plantillaSelect();

            lbNomUbicacion.Text = obj_cab.nom_pasillo;
           
            // Builds a one-item list marking the current user as added ("Add"). Its JSON form in
            // the hidden label is what the evaluated-people popups and the saved header's
            // taque_vacio receive.
            List<ActionColab> EvaluadoPersonal = new List<ActionColab>();
            ActionColab EPerson = new ActionColab();
           
            EPerson.iCodigo = 1;
            EPerson.sIsaId = _Usuario.login;
            EPerson.sNombre = _Usuario.nombre;
            EPerson.sAccion = "Add";

            lbNomEvaluador.Text = _Usuario.nombre;
           
            EvaluadoPersonal.Add(EPerson);
            lb_cod_personal.Text = JsonConvert.SerializeObject(EvaluadoPersonal);
        }

        /// <summary>
        /// Reopens an existing header. plantillaSelect is not called here, so idplantilla is still
        /// 0 when autoselectevaluados runs.
        /// </summary>
        public pg_pro_veopets_mnt(pdv tienda, eva_resultado_cab obj_cab, bool veopets)
        {
            InitializeComponent();
            Tienda = tienda;
            this.obj_cab = obj_cab;

            lbNomUbicacion.Text = obj_cab.nom_pasillo;
            // For this failure type, names longer than 30 characters break after character 30;
            // e.g. a 45-character name shows 30 characters, a newline, then the remaining 15.
            if (obj_cab.id_tipo_falla == "WE02")
            {
                if (obj_cab.nom_pasillo.Length > 30)
                    lbNomUbicacion.Text = obj_cab.nom_pasillo.Substring(0, 30) + "\n" + obj_cab.nom_pasillo.Substring(30);
                else
                    lbNomUbicacion.Text = obj_cab.nom_pasillo;
            }
            consultarEvaluadosVeopets();

            stAct.IsVisible = false;
            autoselectevaluados();

            funcionesComunes.estadoVEOPETSGlobal =false;

        }

        /// <summary>
        /// Builds the whole page in code rather than from XAML. It stacks sections top to bottom in
        /// a scrolling column: date and time, template, moment, activity, risk, evaluator,
        /// location, comment, evaluated collaborators and control lines. The date and time pickers
        /// stay hidden, and the tap handlers on their labels drive them.
        /// </summary>
        private void InitializeComponent()
        {
            string asapFont = (string)Application.Current.Resources["AsapFont"];
            Color colorTitulo = Color.FromHex("#5F6A6A");
            Color colorFondo = Color.FromHex("#E6E6E6");
            Color colorAmarillo = Color.FromHex("#F6C03A");
            double tamanoMicro = Device.GetNamedSize(NamedSize.Micro, typeof(Label));
            double tamanoSmall = Device.GetNamedSize(NamedSize.Small, typeof(Label));

            btn_grabar = new Plugin.Iconize.IconToolbarItem
            {
                Priority = 0,
                Icon = "far-save",
                IconColor = Color.White
            };
            btn_grabar.Clicked += btn_Grabar_Clicked;
            ToolbarItems.Add(btn_grabar);

            btn_salir = new Plugin.Iconize.IconToolbarItem
            {
                Priority = 1,
                Icon = "fas-reply",
                IconColor = Color.White
            };
            btn_salir.Clicked += btn_salir_Clicked;
            ToolbarItems.Add(btn_salir);

            absLayout = new AbsoluteLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            var stContenido = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                BackgroundColor = colorFondo,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            stContenido.SetBinding(VisualElement.WidthRequestProperty, new Binding("Width", source: absLayout));

            // Fecha y hora
            dpFecha = new DatePicker { IsVisible = false };
            dpFecha.DateSelected += dpFecha_DateSelected;

            lbFechaLabel = new Label
            {
                Text = "Fecha",
                TextColor = colorTitulo,
                Margin = new Thickness(0, 5, 0, 0),
                FontFamily = asapFont
            };
            dpFechaLabel = new Label
            {
                TextColor = Color.Black,
                FontFamily = asapFont
            };
            var tapFecha = new TapGestureRecognizer();
            tapFecha.Tapped += dpFechaLabel_Tapped;
            dpFechaLabel.GestureRecognizers.Add(tapFecha);

            var stFechaLabels = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Margin = new Thickness(0, 5, 0, 10)
            };
            stFechaLabels.Children.Add(lbFechaLabel);
            stFechaLabels.Children.Add(dpFechaLabel);

            var stFecha = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0
            };
            stFecha.Children.Add(dpFecha);
            stFecha.Children.Add(stFechaLabels);

            pkHora = new Picker { IsVisible = false };
            pkHora.SelectedIndexChanged += pkHora_SelectedIndexChanged;
            for (int h = 0; h < 24; h++)
            {
                pkHora.Items.Add(h.ToString("00"));
            }

            pkMinuto = new Picker { IsVisible = false };
            pkMinuto.SelectedIndexChanged += pkMinuto_SelectedIndexChanged;
            for (int m = 0; m < 60; m++)
            {
                pkMinuto.Items.Add(m.ToString("00"));
            }

            lbHoraLabel = new Label
            {
                Text = "Hora",
                TextColor = colorTitulo,
                Margin = new Thickness(0, 5, 0, 0),
                FontFamily = asapFont
            };
            pkHoraLabel = new Label
            {
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontFamily = asapFont
            };
            var tapHora = new TapGestureRecognizer();
            tapHora.Tapped += pkHoraLabel_Tapped;
            pkHoraLabel.GestureRecognizers.Add(tapHora);

            lbMinutoLabel = new Label
            {
                Text = ":",
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontFamily = asapFont
            };
            pkMinutoLabel = new Label
            {
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontFamily = asapFont
            };
            var tapMinuto = new TapGestureRecognizer();
            tapMinuto.Tapped += pkMinutoLabel_Tapped;
            pkMinutoLabel.GestureRecognizers.Add(tapMinuto);

            var stHoraValores = new StackLayout { Orientation = StackOrientation.Horizontal };
            stHoraValores.Children.Add(pkHoraLabel);
            stHoraValores.Children.Add(lbMinutoLabel);
            stHoraValores.Children.Add(pkMinutoLabel);

            var stHoraLabels = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Margin = new Thickness(0, 5, 0, 10)
            };
            stHoraLabels.Children.Add(lbHoraLabel);
            stHoraLabels.Children.Add(stHoraValores);

            var stHora = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(50, 0, 0, 0),
                Spacing = 0
            };
            stHora.Children.Add(pkHora);
            stHora.Children.Add(pkMinuto);
            stHora.Children.Add(stHoraLabels);

            var stFechaHora = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 2, 0, 0),
                Padding = new Thickness(10, 0, 10, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White
            };
            stFechaHora.Children.Add(stFecha);
            stFechaHora.Children.Add(stHora);
            stContenido.Children.Add(stFechaHora);

            // Plantilla
            lb_nomplantilla = new Label
            {
                Text = "Plantilla",
                TextColor = colorTitulo,
                Margin = new Thickness(0, 5, 0, 0),
                FontFamily = asapFont
            };
            lbl_nomplantilla = new Label
            {
                TextColor = Color.Black,
                FontSize = tamanoSmall,
                FontFamily = asapFont
            };
            var stPlantilla = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                BackgroundColor = Color.White,
                Margin = new Thickness(0, 2, 0, 0),
                Padding = new Thickness(10, 0, 10, 5)
            };
            stPlantilla.Children.Add(lb_nomplantilla);
            stPlantilla.Children.Add(lbl_nomplantilla);
            stContenido.Children.Add(stPlantilla);

            // Momento
            stAux = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 2, 0, 0),
                Padding = new Thickness(10, 0, 10, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White
            };
            lbAuxiliar = new Label
            {
                Text = "Momento",
                FontSize = tamanoMicro,
                TextColor = colorTitulo,
                FontFamily = asapFont
            };
            lblAuxiliar = new Label
            {
                FontSize = tamanoSmall,
                TextColor = Color.Black,
                FontFamily = asapFont
            };
            var stAuxTextos = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Margin = new Thickness(0, 5, 0, 0)
            };
            stAuxTextos.Children.Add(lbAuxiliar);
            stAuxTextos.Children.Add(lblAuxiliar);
            stAux.Children.Add(stAuxTextos);

            var btAuxiliar = new Plugin.Iconize.IconButton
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
            btAuxiliar.Clicked += btn_Auxiliar_Clicked;
            stAux.Children.Add(btAuxiliar);
            stContenido.Children.Add(stAux);

            // Actividad
            stAct = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 2, 0, 0),
                Padding = new Thickness(10, 0, 10, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White
            };
            lbActividad = new Label
            {
                Text = "Actividad",
                FontSize = tamanoMicro,
                TextColor = colorTitulo,
                FontFamily = asapFont
            };
            lblActividad = new Label
            {
                FontSize = tamanoSmall,
                TextColor = Color.Black,
                FontFamily = asapFont
            };
            var stActTextos = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Margin = new Thickness(0, 5, 0, 0)
            };
            stActTextos.Children.Add(lbActividad);
            stActTextos.Children.Add(lblActividad);
            stAct.Children.Add(stActTextos);

            var btActividad = new Plugin.Iconize.IconButton
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                BackgroundColor = Color.Transparent,
                FontSize = 20,
                Text = "fas-chevron-down",
                TextColor = Color.Black,
                WidthRequest = 40,
                CommandParameter = "Rep",
                IsVisible = false
            };
            btActividad.Clicked += btn_Actividad_Clicked;
            stAct.Children.Add(btActividad);
            stContenido.Children.Add(stAct);

            // Riesgo
            stRie = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                Margin = new Thickness(0, 2, 0, 0),
                Padding = new Thickness(10, 0, 10, 0),
                HorizontalOptions = LayoutOptions.Fill,
                BackgroundColor = Color.White
            };
            lbRiesgo = new Label
            {
                Text = "Riesgo",
                TextColor = colorTitulo,
                FontFamily = asapFont
            };
            lblRiesgo = new Label
            {
                TextColor = Color.Black,
                FontFamily = asapFont
            };
            var tapRiesgo = new TapGestureRecognizer();
            tapRiesgo.Tapped += btn_Riesgo_Clicked;
            lblRiesgo.GestureRecognizers.Add(tapRiesgo);

            var stRieTextos = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Margin = new Thickness(0, 5, 0, 0)
            };
            stRieTextos.Children.Add(lbRiesgo);
            stRieTextos.Children.Add(lblRiesgo);
            stRie.Children.Add(stRieTextos);

            var btRiesgo = new Plugin.Iconize.IconButton
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                BackgroundColor = Color.Transparent,
                FontSize = 20,
                Text = "fas-chevron-down",
                TextColor = Color.Black,
                WidthRequest = 40
            };
            btRiesgo.Clicked += btn_Riesgo_Clicked;
            stRie.Children.Add(btRiesgo);
            stContenido.Children.Add(stRie);

            // Evaluador
            var stEvaluador = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 2, 0, 0),
                Padding = new Thickness(10, 0, 10, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White
            };
            lbTitEvaluador = new Label
            {
                Text = "Evaluador",
                FontSize = tamanoMicro,
                TextColor = colorTitulo,
                FontFamily = asapFont
            };
            lbNomEvaluador = new Label
            {
                FontSize = tamanoSmall,
                TextColor = Color.Black,
                FontFamily = asapFont
            };
            var stEvaluadorTextos = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Margin = new Thickness(0, 5, 0, 0)
            };
            stEvaluadorTextos.Children.Add(lbTitEvaluador);
            stEvaluadorTextos.Children.Add(lbNomEvaluador);
            stEvaluador.Children.Add(stEvaluadorTextos);

            btEvaluador = new Plugin.Iconize.IconButton
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                BackgroundColor = Color.Transparent,
                FontSize = 20,
                Text = "fas-chevron-down",
                TextColor = Color.Black,
                WidthRequest = 40,
                CommandParameter = "Rep",
                IsVisible = false
            };
            btEvaluador.Clicked += btEvaluador_Clicked;
            stEvaluador.Children.Add(btEvaluador);
            stContenido.Children.Add(stEvaluador);

            // Ubicación
            stUbi = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                Margin = new Thickness(0, 2, 0, 0),
                Padding = new Thickness(10, 0, 10, 0),
                HorizontalOptions = LayoutOptions.Fill,
                BackgroundColor = Color.White
            };
            lbTitTipoUbicacion = new Label
            {
                Text = "Ubicación",
                FontSize = tamanoMicro,
                TextColor = colorTitulo,
                FontFamily = asapFont
            };
            pkTipoUbicacion = new Label
            {
                FontSize = tamanoSmall,
                TextColor = Color.Black,
                FontFamily = asapFont
            };
            var stUbiTextos = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Margin = new Thickness(0, 5, 0, 0)
            };
            stUbiTextos.Children.Add(lbTitTipoUbicacion);
            stUbiTextos.Children.Add(pkTipoUbicacion);

            var stUbiTipo = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Fill
            };
            stUbiTipo.Children.Add(stUbiTextos);
            stUbi.Children.Add(stUbiTipo);

            lbNomUbicacion = new Label
            {
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 10, 0, 0),
                FontFamily = asapFont
            };
            btnUbicacion = new Plugin.Iconize.IconButton
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                BackgroundColor = Color.Transparent,
                FontSize = 20,
                Text = "fas-chevron-down",
                TextColor = Color.Black,
                WidthRequest = 40,
                IsEnabled = true
            };
            btnUbicacion.Clicked += btnSelUbicacion_Clicked;

            var stUbiNombre = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Fill
            };
            stUbiNombre.Children.Add(lbNomUbicacion);
            stUbiNombre.Children.Add(btnUbicacion);
            stUbi.Children.Add(stUbiNombre);
            stContenido.Children.Add(stUbi);

            // Comentario
            slComentario = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                BackgroundColor = Color.White,
                Margin = new Thickness(0, 2, 0, 0),
                Padding = new Thickness(10, 0, 10, 0)
            };
            lbTitComentario = new Label
            {
                Text = "¿Que Ocurrio?",
                TextColor = colorTitulo,
                Margin = new Thickness(0, 5, 0, 0),
                FontFamily = asapFont
            };
            lbDesComentario = new Editor
            {
                TextColor = Color.Black,
                FontFamily = asapFont
            };
            lbDesComentario.TextChanged += lbDesComentario_TextChanged;
            slComentario.Children.Add(lbTitComentario);
            slComentario.Children.Add(lbDesComentario);
            stContenido.Children.Add(slComentario);

            lb_cod_personal = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
                TextColor = Color.Black,
                IsVisible = false
            };
            stContenido.Children.Add(lb_cod_personal);

            // Colaboradores evaluados
            stPri = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 5, 0, 0),
                Padding = new Thickness(10, 0, 10, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = colorAmarillo
            };
            lbTitEvaluados = new Label
            {
                Text = "Colaboradores Evaluados",
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                FontFamily = asapFont
            };
            stPri.Children.Add(lbTitEvaluados);

            var btEvaluado = new Plugin.Iconize.IconButton
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                BackgroundColor = Color.White,
                FontSize = 20,
                Text = "fas-plus",
                TextColor = colorAmarillo,
                WidthRequest = 40,
                CommandParameter = "Eva"
            };
            btEvaluado.Clicked += btEvaluado_Clicked;
            stPri.Children.Add(btEvaluado);
            stContenido.Children.Add(stPri);

            stInf = new StackLayout
            {
                Margin = new Thickness(0, 5, 0, 0),
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                BackgroundColor = colorFondo
            };
            stContenido.Children.Add(stInf);

            // Líneas de control
            slLnControl = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#2EDAC0"),
                Margin = new Thickness(0, 2, 0, 0),
                Padding = new Thickness(10, 0, 10, 0)
            };
            lbLinea = new Label
            {
                Text = "Líneas de Control",
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 15, 0, 15),
                FontFamily = asapFont
            };
            slLnControl.Children.Add(lbLinea);
            stContenido.Children.Add(slLnControl);

            stItem = new StackLayout
            {
                Margin = new Thickness(0, 2, 0, 0),
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                BackgroundColor = colorFondo,
                BindingContext = ""
            };
            stContenido.Children.Add(stItem);

            var scroll = new ScrollView { Content = stContenido };
            AbsoluteLayout.SetLayoutBounds(scroll, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(scroll, AbsoluteLayoutFlags.All);
            absLayout.Children.Add(scroll);

            Content = absLayout;
        }

        /// <summary>
        /// Only acts when no template id is set. It disables the page's root layout and sets the
        /// control-line bar and item area to 0.2 opacity. Both visibility flags are fixed at true,
        /// so the else branch runs and both stay visible.
        /// </summary>
        private void autoselectevaluados()
        {
            if(idplantilla == 0)
            {
                var viewCell = absLayout;
                var stackLayout = (StackLayout)stItem;
                var barra = (StackLayout)slLnControl;
                barra.IsEnabled = true;
                viewCell.IsEnabled = false;
                stackLayout.Opacity = 0.2;
                barra.Opacity = 0.2;
                bool controlvisible = true;
                bool Respuestavisible = true;

                if (controlvisible == false)
                {
                    barra.IsVisible = false;
                    if (Respuestavisible == false) ;
                    stackLayout.IsVisible = false;
                }
                else
                {
                    barra.IsVisible = true;
                    stackLayout.IsVisible = true;
                }
            }
           
        }
        /// <summary>
        /// For a nonzero store id, the first call sets the hour and minute labels to the current
        /// time and fills the evaluator; cont_refe makes later calls do nothing. A zero id reruns
        /// plantillaSelect instead.
        /// </summary>
        private void CrearTiendaPlantilla(int id_pdv)
        {
            if(id_pdv != 0)
            {
                if (cont_refe == 0)
                {
                    pkHoraLabel.Text = DateTime.Now.ToString("HH");
                    pkMinutoLabel.Text = DateTime.Now.ToString("mm");
                    if (_Usuario.id_tipousuario == 5)
                    {
                        // Login must be at least 5 characters long; the hidden label gets its last
                        // five characters.
                        lb_cod_personal.Text = _Usuario.login.Substring(_Usuario.login.Length - 5);
                        // Needs a name with at least five space-separated words and keeps words 1,
                        // 4 and 5; e.g. "A B C D E" becomes "A D E". Fewer words throw, and the
                        // exception propagates to plantillaSelect's catch.
                        lbNomEvaluador.Text = _Usuario.nombre.ToString().Split(' ')[0] + ' ' + _Usuario.nombre.ToString().Split(' ')[3] + ' ' + _Usuario.nombre.ToString().Split(' ')[4];

                    }
                    else {
                        lbNomEvaluador.Text = _Usuario.nombre;
                    
                    }

                    
                    cont_refe++;
                }
            }
            else {
                plantillaSelect();
            }
           
            
        }

        /// <summary>
        /// Wraps the given text in an "Add" image action with code 1; returns null after an alert
        /// if building it throws.
        /// </summary>
        public async Task<Object> getImagen(String _File, String _Nombre)
        {
            try
            {
                ActionImage obj_imgs = new ActionImage();
                obj_imgs.iCodigo = 1;
                obj_imgs.sObservacion = _File;
                obj_imgs.sAccion = "Add";
                return obj_imgs;
            }
            catch (Exception ex)
            {
                await DisplayAlert("Alerta", ex.Message, "Ok");
                return null;
            }
        }

        /// <summary>
        /// Offers camera or gallery and returns a list holding at most one base64 image. The list
        /// is empty on cancel or when no gallery photo is picked, and is null after an error alert.
        /// The bytes also stay in imagesB for the signature saved by btn_Grabar_Clicked.
        /// </summary>
        public async Task<List<string>> TomarFotos()
        {
            try
            {
                var action = await DisplayActionSheet("Seleccione el tipo de acción", "Cancelar", null, "Tomar foto", "Seleccionar de galeria");
                List<string> imageArray = new List<string>();
                switch (action)
                {
                    case "Tomar foto":
                        MediaFile foto1 = await CrossMedia.Current.TakePhotoAsync(new Plugin.Media.Abstractions.StoreCameraMediaOptions
                        {
                            SaveToAlbum = true,
                            Name = nomArchivo

                        });

                        // If the camera is closed without a photo, foto1 is null and GetStream
                        // throws. The catch then shows the message and returns null.
                        imagesB = ReadFully(foto1.GetStream());
                        imageArray.Add(Convert.ToBase64String(imagesB));

                        break;

                    case "Seleccionar de galeria":
                        
                        var photo = await MediaPicker.PickPhotoAsync();

                        if (photo != null)
                        {
                            var stream = await photo.OpenReadAsync();
                            imagesB = ReadFully(stream);

                            imageArray.Add(Convert.ToBase64String(imagesB));
                           
                        }
                        break;
                }
                return imageArray;

            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", ex.Message, "Ok");
                return null;
            }
        }

        /// <summary>
        /// Opens the evaluated-people popup with the current evaluator name and the hidden
        /// personnel text.
        /// </summary>
        public async void btEvaluado_Clicked(object sender, EventArgs e)
        {
            await PopupNavigation.PushAsync(new popUpEvaluados(Tienda, obj_cab, _Usuario, lbNomEvaluador.Text, lb_cod_personal.Text, false, EVAOET));

        }

        /// <summary>
        /// Expects ClassId in the form "id|name" and returns a delete ("Del") action for that
        /// person. A ClassId without '|' throws on index 1, which shows an alert and returns null.
        /// </summary>
        public async Task<Object> getActionColab(ImageButton _ImgBtn)
        {
            try
            {
                ActionColab obCol = new ActionColab();
                obCol.iCodigo = 1;
                obCol.sIsaId = _ImgBtn.ClassId.Split('|')[0];
                obCol.sNombre = _ImgBtn.ClassId.Split('|')[1];
                obCol.sAccion = "Del";
                return obCol;
            }
            catch (Exception ex)
            {
                await DisplayAlert("Alerta", ex.Message, "Ok");
                return null;
            }
        }
        /// <summary>
        /// ClassId must have at least five underscore-separated parts in the order des_preg,
        /// des_resp, id_resp, id_preg, id_imag. E.g. "Q_R_7_3_9" gives question 3 "Q", answer 7 "R"
        /// and image 9. An underscore inside a description shifts every later field.
        /// </summary>
        public async Task<Object> getActionPregunta(ImageButton _ImgBtn)
        {
            try
            {
                ActionPregunta obP = new ActionPregunta();
                obP.iCodigo = 1;
                obP.id_preg = _ImgBtn.ClassId.Split('_')[3];
                obP.des_preg = _ImgBtn.ClassId.Split('_')[0];
                obP.id_resp = _ImgBtn.ClassId.Split('_')[2];
                obP.des_resp = _ImgBtn.ClassId.Split('_')[1];
                obP.id_imag = _ImgBtn.ClassId.Split('_')[4];
                obP.sAccion = "Del";
                return obP;
            }
            catch (Exception ex)
            {
                await DisplayAlert("Alerta", ex.Message, "Ok");
                return null;
            }
        }
        /// <summary>
        /// Same "id|name" parsing as getActionColab, producing a delete action for a client
        /// auditor.
        /// </summary>
        public async Task<Object> getActionAuditorCli(ImageButton _ImgBtn)
        {
            try
            {
                ActionAuditorCli obj_AudCli = new ActionAuditorCli();
                obj_AudCli.iCodigo = 1;
                obj_AudCli.sIsaId = _ImgBtn.ClassId.Split('|')[0];
                obj_AudCli.sNombre = _ImgBtn.ClassId.Split('|')[1];
                obj_AudCli.sAccion = "Del";
                return obj_AudCli;
            }
            catch (Exception ex)
            {
                await DisplayAlert("Alerta", ex.Message, "Ok");
                return null;
            }
        }
        /// <summary>
        /// Copies the stream into memory in 16 KB chunks until Read returns 0 and returns all bytes
        /// read. The input stream is left open for the caller.
        /// </summary>
        public static byte[] ReadFully(System.IO.Stream input)
        {
            byte[] buffer = new byte[16 * 1024];
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
        }
        protected override async void OnDisappearing()
        {
            base.OnDisappearing();
        }

        /// <summary>
        /// Appends the store's validated people for the header's plan to lstVeopetsLocal. It then
        /// sets the evaluator text: with auditor_cliente 0 it is the header's client evaluator
        /// name, otherwise the name of the last person in the list. When no one is loaded, the text
        /// is empty.
        /// </summary>
        public async void consultarEvaluadosVeopets()
        {
            var data = databaseManager.ObtenerVeopetsValidados(Tienda.id_pdv, obj_cab.id_plan);
            if (data != null)
            {
                foreach (var vl in data)
                {
                    lstVeopetsLocal.Add(new EVAVeopet() { 
                    genero = vl.genero,
                    id_plan = vl.id_plan,
                    id_pdv = vl.id_pdv,
                    lapiz_auto = vl.lapiz_auto,
                    nacimiento = vl.nacimiento,
                    nombre = vl.nombre,
                    password = vl.password,
                    rut = vl.rut
                    });
                }

               
            }
            if (lstVeopetsLocal.Count > 0)
            {
                if (obj_cab.auditor_cliente == 0)
                { 
                    foreach (var evaVeo in lstVeopetsLocal)
                    {
                        lbNomEvaluador.Text = obj_cab.nombre_evaluador_cli;
                    }
                }
                else {
                    foreach (var evaVeo in lstVeopetsLocal)
                    {
                        lbNomEvaluador.Text = evaVeo.nombre;
                    }
                }

            }
            else {
                lbNomEvaluador.Text = "";
            }
            
        }
        /// <summary>
        /// Stores with the fixed code skip all loading and keep idplantilla at 0. Otherwise it
        /// loads control rows, builds the summary string in valor, gathers the store's plan ranges
        /// and their templates, and adopts the first template as the page's plan. Any exception is
        /// reported in an alert.
        /// </summary>
        private void plantillaSelect()
        {
            try
            {
                valor = "";
                if (Tienda.codigo == "9999999999999")
                {
                    return;
                }

                var data = databaseManager.ObtenerEvaControlGestion(Tienda.id_pdv);
                
                if (data != null)
                {
                    foreach (var evaDet in data)
                    {
                        EVADConMOD.TI_EVA_CONTRGESTION.Add(new eva_control_gestion
                        {
                            descrip = evaDet.descrip,
                            des_preg = evaDet.des_preg,
                            id_bona = evaDet.id_bona,
                            id_daf_init = evaDet.id_daf_init,
                            id_daf_tipo_pedido = evaDet.id_daf_tipo_pedido,
                            id_mapi = evaDet.id_mapi,
                            id_pedido = evaDet.id_pedido,
                            id_pdv = Tienda.id_pdv,
                            id_plan = evaDet.id_plan,
                            id_preg = evaDet.id_preg,
                            id_resp = evaDet.id_resp,
                            id_tema = evaDet.id_tema,
                            id_valo = evaDet.id_valo,
                            id_vypsr_salida = evaDet.id_vypsr_salida,
                            id_vypsr_tipo_pedido = evaDet.id_vypsr_tipo_pedido,
                            preg_padre = evaDet.preg_padre
                        });
                    }
                }
                
                
                // With no control rows, the else branch leaves idplantilla at 0.
                if (EVADConMOD.TI_EVA_CONTRGESTION.Count() > 0)
                {
                    // Only rows whose id_valo is "1" fill their slot, so other slots stay null and
                    // are skipped below. Each filled slot looks like "tema-preg-des-bona;".
                    string[] arraytemas = new string[EVADConMOD.TI_EVA_CONTRGESTION.Count()];
                    int cont = 0;
                    foreach (eva_control_gestion p in EVADConMOD.TI_EVA_CONTRGESTION)
                    {
                        if (p.id_valo == "1")
                        {
                            arraytemas[cont] = p.id_tema + '-' + p.id_preg + '-' + p.des_preg + "-" + p.id_bona + ";";
                        }
                        cont++;
                    }

                    for (int c = 0; c < arraytemas.Length; c++)
                    {
                        if (arraytemas[c] != null)
                        {
                            // A slot containing "fi" adds its text before the first '-' and after
                            // the last '-'; e.g. "T1-P2-fila-B3;" adds "T1-B3;". The first slot
                            // without "fi" replaces valor with the incomplete-template message,
                            // dims the item area and stops the scan.
                            if (arraytemas[c].Contains("fi"))
                            {
                                valor = valor + arraytemas[c].Substring(0, arraytemas[c].IndexOf("-")) + "-" + arraytemas[c].Substring(arraytemas[c].LastIndexOf('-') + 1, arraytemas[c].Length - (arraytemas[c].LastIndexOf('-') + 1));
                            }
                            else
                            {
                                valor = "Plantilla incompleta, por favor comunicarse con la mesa de ayuda";
                                var layOut = stItem;
                                layOut.IsEnabled = false;
                                layOut.Opacity = 0.2;

                                break;
                            }
                        }
                    }

                    // Each plan row of the store carries a min/max evaluation range, which is
                    // copied into every template loaded for that plan.
                    var dplanpdvp = databaseManager.ObtenerCalPlanPDV(Tienda.id_pdv);
                    if (dplanpdvp != null)
                    {
                        foreach (var valpda in dplanpdvp)
                        {
                           
                            eva_cab_plantilla_pdv pdvPlant = new eva_cab_plantilla_pdv() { 
                                rango_evaluacion_max  = valpda.rango_evaluacion_max,
                                rango_evaluacion_min = valpda.rango_evaluacion_min,
                                id_plan = valpda.id_plan
                            };
                            tiendasplantilla.Add(pdvPlant);
                        }
                    }
                   

                        if (tiendasplantilla.Count >= 0)
                    {
                        foreach (var eId in tiendasplantilla)
                        {
                            // Loads the "VEO" templates for each plan. CrearTiendaPlantilla runs
                            // once per plan, but only its first call changes anything.
                            var dcaplpla = databaseManager.ObtenerCalPlantilla(eId.id_plan,"VEO");
                            if (dcaplpla != null)
                            {
                                foreach (var valpdaP in dcaplpla)
                                {
                                    eva_cab_plantilla_oet EvaPlan = new eva_cab_plantilla_oet() { 
                                        id_plan = valpdaP.id_plan,
                                        id_tipo_evaluacion = valpdaP.id_tipo_evaluacion,
                                        nom_plan = valpdaP.nom_plan,
                                        rangos = eId.rango_evaluacion_min ,
                                        ranging = eId.rango_evaluacion_max,
                                        fecini  = valpdaP.fecini ,
                                        fecfin = valpdaP.fecfin,                    
                                    };
                                    EvalPlan.Add(EvaPlan);
                                }
                            }
                            CrearTiendaPlantilla(Tienda.id_pdv);
                        }



                        if (EvalPlan.Count() > 0)
                        {
                            

                            // The first template found becomes the page's plan; ltsEvalPlan holds
                            // a copy of it, and idplantilla takes its id for later lookups by
                            // theme.
                            eva_cab_plantilla_oet evaplan = new eva_cab_plantilla_oet() { 
                                id_plan = EvalPlan[0].id_plan,
                                id_tipo_evaluacion = EvalPlan[0].id_tipo_evaluacion,
                                nom_plan = EvalPlan[0].nom_plan,
                                rangos = EvalPlan[0].rangos,
                                ranging = EvalPlan[0].ranging,
                                fecini = EvalPlan[0].fecini,
                                fecfin = EvalPlan[0].fecfin,
                            };
                            ltsEvalPlan.Add(evaplan);
                            
                            idplantilla = EvalPlan[0].id_plan;

                            var db = databaseManager.ObtenerCalGestionPlantilla(EvalPlan[0].id_plan);

                            if (db != null)
                            {
                                foreach(var dataValopla in db)
                                {
                                    EVAOET.TI_EVA_CONTRGESTION_PLANT.Add(new eva_control_gestion_plantilla {
                                        alias_prod = dataValopla.alias_prod,
                                        descrip = dataValopla.descrip,
                                        des_preg = dataValopla.des_preg,
                                        des_resp = dataValopla.des_resp,
                                        id_bona = dataValopla.id_bona,
                                        id_daf_maestra = dataValopla.id_daf_maestra,
                                        id_plan = dataValopla.id_plan,
                                        id_preg = dataValopla.id_preg,
                                        id_resp = dataValopla.id_resp,
                                        id_tema = dataValopla.id_tema,
                                        id_tipo_falla = dataValopla.id_tipo_falla,
                                        id_val_obli = dataValopla.id_val_obli,
                                        id_valo = dataValopla.id_valo,
                                        idrap = dataValopla.idrap,
                                        info_prod = dataValopla.info_prod,
                                        nom_prod = dataValopla.nom_prod,
                                        nom_tema_pdv = dataValopla.nom_tema_pdv

                                    });
                                }
                            }

                            consultarEvaluadosVeopets();

                        }

                    }
                }
                else
                {
                    this.idplantilla = 0;
                }
            }
            catch (Exception ex)
            {
                DisplayAlert("Alerta", ex.Message, "Ok");
            }

        }

        /// <summary>
        /// Saves in a fixed order. First come the person, location, evaluator/risk and comment
        /// checks, then the header. Next comes the new header id, which the result rows, signature
        /// and theme lookups then use, and last the validated-people cleanup. A failed check shows
        /// its alert and nothing is written.
        /// </summary>
        public async void btn_Grabar_Clicked(object sender, EventArgs e)
        {
            if (validacionEvaluados("btEvaluado") != "")
            {
                await DisplayAlert("Alerta", validacionEvaluados("btEvaluado"), "Ok");
            }
            else
            {
                if(validacionAuxiliar(btnUbicacion.ClassId))
                {
                    if (validarBtEvaluadorRiesgo("btEvaluador") != "")
                    {
                        await DisplayAlert("Alerta", validarBtEvaluadorRiesgo("btEvaluador"), "Ok");
                    }
                    else if (!validacionComentario())
                    {
                        await DisplayAlert("Alerta", "", "Ok");
                    }
                    else
                    {
                        // Missing coordinates only raise a warning; the save goes on and empty
                        // strings are stored as the photo coordinates.
                        if (funcionesComunes.LatitudGBL == "" || funcionesComunes.LongitudGBL == "")
                        {
                            await DisplayAlert("Ubicación", "No se pudo recuperar su ubicación actual, comunícate con tu supervisor o con la mesa de ayuda ", "Ok");
                        }

                        var nom_zona ="";
                        var div = "";
                        var nom_red = "";
                        var regional = "";
                        // For the fixed store code, zone, network and region are stored as
                        // "CRITICO" and div as null.
                        if(Tienda.codigo != "9999999999999")
                        {
                            nom_zona = Tienda.nom_zona;
                            div = Tienda.div;
                            nom_red= Tienda.nom_red;
                            regional = Tienda.regional;
                        }
                        else
                        {
                            nom_zona = "CRITICO";
                            div = null;
                            nom_red = "CRITICO"; 
                            regional ="CRITICO";
                        }
                        // ltsEvalPlan must already hold a plan from plantillaSelect, since element
                        // 0 is read here. The header's plan id comes from EvaluarConsultasVeopet,
                        // which gives 0 when the lookup returns null.
                        eva_resultado_cab resCab = new eva_resultado_cab()
                        {
                            id_plan = EvaluarConsultasVeopet(ltsEvalPlan[0].id_plan),
                            nom_pasillo = btnUbicacion.Text,
                            taque_vacio = lb_cod_personal.Text,
                            resp_adicional = lbDesComentario.Text,
                            cod_plantilla_respuesta = btnUbicacion.ClassId,
                            estado_auditoria ="P",
                            resultado_evaluacion = valorEvaluado(),
                            nom_evaluador = _Usuario.nombre,
                            nom_analista = _Usuario.nombre,
                            idf_lvl_info = 0,
                            id_pdv = Tienda.id_pdv,
                            codigo_pdv = Tienda.codigo,
                            nom_zona = nom_zona,
                            nom_red = nom_red,
                            regional =regional ,
                            fec_envio_analista = DateTime.Now,
                            status_auditoria ="N",
                            auditor_cliente = 0,
                            id_llamada = 9999999999999,
                            jefe_operaciones = Funcionalidades.ObtenerValorParametro("SSEVOETDU"),
                            tipo_ubicacion = 1,
                            nom_mapi = "N/A",
                            nom_vypsr_pedido = _Usuario.login,
                            is_fotograf = 0,
                            tipo_producto = Funcionalidades.ObtenerValorParametro(TIPOFOTOPROD.clave),
                            div = (Tienda.codigo != "9999999999999") ? Tienda.div : null,
                        };
                        databaseManager.GuardarCabeceraEva(resCab);

                        // The newest header id is read right after the insert and links every
                        // child row written below.
                        var iddd = databaseManager.ObtenerUltiimoIdCab();
                        lst_EVAResProdLoc.Clear();

                        Parametro paTIPOFOTOPROD = new Parametro("TIPOFOTOPROD", "EVAOET");
                        Parametro paESTOT = new Parametro("ESTOT", "EVAOET");
                        Parametro.procesarItem(paTIPOFOTOPROD.grupo + paTIPOFOTOPROD.clave, paTIPOFOTOPROD.valor);
                        Parametro.procesarItem(paESTOT.grupo + paESTOT.clave, paESTOT.valor);


                        Console.WriteLine("Arreglo en ejecución...");

                        // Result rows are built per validated person only while parameter ESTOT is
                        // "N"; otherwise the list stays empty and no person rows are saved.
                        foreach (var lsVeop in lstVeopetsLocal)
                        {
                            if (Funcionalidades.ObtenerValorParametro(paESTOT.clave) == "N")
                                lst_EVAResProdLoc.Add(new eva_resultado_prod() { id_plan = lsVeop.id_plan, id_cab = iddd, nom_sku = lsVeop.nombre, cod_sku = lsVeop.rut});
                        }



                        Console.WriteLine("Llama a metodo EvaluarConsultasVeopet");

                        var lstresPord = new List<eva_resultado_prod>();

                        foreach(var lstResl in lst_EVAResProdLoc)
                        {
                            
                            // Photo type "P" for a user whose type is not 5 fills tipo_producto
                            // from the parameter and img from baseimg64. Any other case saves both
                            // as null.
                            if (Funcionalidades.ObtenerValorParametro(paTIPOFOTOPROD.clave) == "P" && _Usuario.id_tipousuario != 5)
                            {
                                lstresPord.Add(new eva_resultado_prod() 
                                {
                                    id_plan = lstResl.id_plan,
                                    id_cab = lstResl.id_cab,
                                    cod_sku = lstResl.cod_sku,
                                    nom_sku = lstResl.nom_sku,
                                    nom_usuario_ag = _Usuario.nombre,
                                    ingreso =0,
                                    men_error ="0",
                                    async_g =1,
                                    info_prod = null,
                                    tipo_producto = Funcionalidades.ObtenerValorParametro(TIPOFOTOPROD.clave),
                                    nom_analistav=_Usuario.nombre,
                                    evaluar="Si",
                                    img = baseimg64,
                                    id_tipo_producto=1,
                                    fecha_foto = DateTime.Now,
                                    latitud_foto =funcionesComunes.LatitudGBL,
                                    longitud_foto = funcionesComunes.LongitudGBL
                                });
                            }
                            else
                            {
                                lstresPord.Add(new eva_resultado_prod()
                                {
                                    id_plan = lstResl.id_plan,
                                    id_cab = lstResl.id_cab,
                                    cod_sku = lstResl.cod_sku,
                                    nom_sku = lstResl.nom_sku,
                                    nom_usuario_ag = _Usuario.nombre,
                                    ingreso = 0,
                                    men_error = "0",
                                    async_g = 1,
                                    info_prod = null,
                                    tipo_producto = null,
                                    nom_analistav = _Usuario.nombre,
                                    evaluar = "Si",
                                    img = null,
                                    id_tipo_producto = 1,
                                    fecha_foto = DateTime.Now,
                                    latitud_foto = funcionesComunes.LatitudGBL,
                                    longitud_foto = funcionesComunes.LongitudGBL
                                });
                            }
                        }

                        databaseManager.GuardarResProd(lstresPord);

                        // Without a client auditor, the signature comes from the stored record for
                        // the header's store code, which must convert to an integer. With a client
                        // auditor, a signature row is written only when a photo was taken on this
                        // page.
                        if(obj_cab.auditor_cliente == 0)
                        {
                            var evaFirm = databaseManager.ObtenerEvaFirmaVeopet(Convert.ToInt32(obj_cab.codigo_pdv));
                            if (evaFirm != null)
                            {
                                var mapeo_firma = new reporte_firma()
                                {
                                    id_desafio = 0,
                                    id_tipo_fallaadd = evaFirm.firmaDocumento,
                                    nom_firma = evaFirm.DocIdentidad,
                                    nom_plan = "",
                                    nom_pasillo = evaFirm.Nombre,
                                    username = _Usuario.login,
                                    codigo_pdv = Convert.ToInt32(Tienda.id_pdv),
                                    id_plan = evaFirm.idPlan,
                                    id_cab = iddd,
                                    desc_op = Funcionalidades.ObtenerValorParametro("SSEVOETDU"),
                                    empresa = "VEOPET",
                                    tipo_item = "1",
                                    async_g = 1,
                                    tipo_adic_item = "0",
                                    observacion = "N/A",
                                    zona = nom_zona,
                                    regional = regional,
                                    red = nom_red,
                                    div = div
                                };
                                databaseManager.GuardarSqlFirma(mapeo_firma);

                            }
                        }
                        else 
                        {
                            if (imagesB != null)
                            {
                                var mapeo_firma = new reporte_firma()
                                {
                                    id_desafio = 0,
                                    id_tipo_fallaadd = Convert.ToBase64String(imagesB),
                                    nom_firma = Funcionalidades.ObtenerValorParametro("SSEVOETDU"),
                                    nom_plan = "",
                                    nom_pasillo = "XXXXXXXXXXX",
                                    username = _Usuario.login,
                                    codigo_pdv = Convert.ToInt32(Tienda.id_pdv),
                                    id_plan = EVAOET.id_plantilla,
                                    id_cab = iddd,
                                    desc_op = _Usuario.nombre,
                                    empresa = "VEOPET",
                                    tipo_item = "1",
                                    async_g = 1,
                                    tipo_adic_item = "0",
                                    observacion = "N/A",
                                    zona = nom_zona,
                                    regional = regional,
                                    red = nom_red,
                                    div = div
                                };
                                databaseManager.GuardarSqlFirma(mapeo_firma);
                            }
                        }



                        Console.WriteLine("Arreglo en ejecución 1...");
                        // Every child of the item area is cast to StackLayout, so any other view
                        // type there throws. Children whose ClassId contains "key" have the parts
                        // after the first underscore quoted and joined with spaces; e.g. "key_A_B"
                        // becomes "'A' 'B'".
                        foreach (Xamarin.Forms.View i23 in stItem.Children)
                        {

                            string tema_evaluador = null;
                            int preExpandir = 0;
                            var childB = (StackLayout)i23;

                            if (childB.ClassId != null)
                            {
                                if (childB.ClassId.Contains("key"))
                                {
                                    string codigosTema = "'" + childB.ClassId.Split('_')[1] + "'";
                                    for (int i = 2; i < childB.ClassId.Split('_').Length; i++)
                                    {
                                        codigosTema = codigosTema + ' ' + "'" + childB.ClassId.Split('_')[i] + "'";
                                    }

                                    var data2 = databaseManager.ObtenerEvaGestionPlantillaPorIdTema(idplantilla, codigosTema);

                                    // When a theme row is found, it saves the per-person result
                                    // rows built earlier.
                                    if(data2 != null)
                                    {
                                        tema_evaluador = data2.tema_evaluador;
                                        preExpandir = (int)data2.preExpandir;
                                        databaseManager.GuardarResProd(lst_EVAResProdLoc);
                                    }
                                    
                                }
                            }
                        }


                        // Once the results are written, it deletes the validated people for this
                        // store and the header's plan, provided the table exists.
                        if (databaseManager.IfExistTable("HIJAS_VEOPET"))
                        {
                            var cantBorra = databaseManager.borrarVeopetsValidados(Tienda.id_pdv, obj_cab.id_plan);
                            Console.WriteLine("Resultado de borrar: " + cantBorra);

                        }

                        Funcionalidades.GuardarParametroPasilloTaqEva(1);



                        // existeHijos is set to 1 whenever the latest header id lookup returns
                        // non-null.
                        var Existehijo = databaseManager.ObtenerUltiimoIdCab();

                        if (Existehijo != null)
                        {
                            existeHijos = 1;
                        }
                        estado = "P";
                        // The continue prompt and the agenda navigation only run when the sender's
                        // string form is "ExecutionDeferred".
                        if (sender.ToString() == "ExecutionDeferred")
                        {
                            var op = await DisplayAlert("Información", "Evaluación guardada con éxito", "Si deseas continuar", "No deseas continuar");
                            if(op == true)
                            {
                                await Navigation.PushModalAsync(new pdvAgenda(_Usuario,Tienda,true), false);
                            }
                        }

                    }
                }
                else
                {
                    await DisplayAlert("Alerta", "Debe seleccionar una ubicación", "Ok");
                }
            }
         

        }
        /// <summary>
        /// Returns the plan value the database gives for the template id, or 0 when the lookup
        /// returns null.
        /// </summary>
        private int EvaluarConsultasVeopet(int id_plantilla)
        {
                      
            var data = databaseManager.Obtenerminplantilla(id_plantilla);
            if (data != null)
                {
                    return data;
                }
                return 0;
        }
        /// <summary>
        /// Cycles the moment code Rep → Pre → Roj → Eva → Rep. The starting empty code and "Eva"
        /// both fall to the else branch, so the first tap gives "Rep" ("Repuesto").
        /// </summary>
        public async void btn_Auxiliar_Clicked(object sender, EventArgs e)
        {
            if (EvaAuxiliar.Contains("Rep"))
            {
                EvaAuxiliar = "Pre";
                lbAuxiliar.Text = "Preferente";
            } else if (EvaAuxiliar.Contains("Pre"))
            {
                EvaAuxiliar = "Roj";
                lbAuxiliar.Text = "Rojo";

            }
            else if (EvaAuxiliar.Contains("Roj"))
            {
                EvaAuxiliar = "Eva";
                lbAuxiliar.Text = "Contramedida";
            }
            else
            {
                EvaAuxiliar = "Rep";
                lbAuxiliar.Text = "Repuesto";
            }
        }



        /// <summary>
        /// Toggles between "Devolución" and "Anticipación"; any other text, including the initial
        /// title, becomes "Devolución".
        /// </summary>
        public async void btn_Actividad_Clicked(object sender, EventArgs e)
        {
            if (lbActividad.Text.Contains("Devolución"))
            {
                lbActividad.Text = "Anticipación";
            }
            else { lbActividad.Text = "Devolución"; }
        }

        /// <summary>
        /// Both the risk label tap and its button call this handler. It cycles Rojo → Asesorado →
        /// Preferente → Normal → Rojo, and unknown text such as the initial title becomes "Rojo".
        /// </summary>
        public async void btn_Riesgo_Clicked(object sender, EventArgs e)
        {
            var ddd = lbRiesgo.Text;
            if (ddd.Contains("Rojo"))
            {
                lbRiesgo.Text = "Asesorado";
            }
            else if (ddd.Contains("Asesorado"))
            {
                lbRiesgo.Text = "Preferente";
            }
            else if (ddd.Contains("Preferente"))
            {
                lbRiesgo.Text = "Normal";
            }
            else if (ddd.Contains("Normal"))
            {
                lbRiesgo.Text = "Rojo";
            }
            else
            {
                lbRiesgo.Text = "Rojo";
            }
        }



        public async void btEvaluador_Clicked(object sender, EventArgs e)
        {
            await PopupNavigation.PushAsync(new popUpEvaluados(Tienda, obj_cab, _Usuario, lbNomEvaluador.Text, lb_cod_personal.Text, false, EVAOET));
        }


        /// <summary>
        /// The popup receives the location button and label and fills them. The save later reads
        /// the button's ClassId and Text. Stores with the fixed code get no popup, so no location
        /// can be chosen for them.
        /// </summary>
        public async void btnSelUbicacion_Clicked(object sender, EventArgs e)
        {
            if (Tienda.codigo != "9999999999999")
            {
                await PopupNavigation.PushAsync(new popUpUbicacion(_Usuario, btnUbicacion, lbNomUbicacion, Tienda));
            }
        }
        private String baseimg64pk6;
        private bool ubiadicio = false;

        /// <summary>
        /// Picker items "00" to "23" sit at the index equal to their value. The timer runs once,
        /// because the callback returns false, and moves to the next hour, wrapping 23 to 0; e.g.
        /// "07" at index 7 becomes index 8, "08". Text not found gives index -1 and so selects
        /// "00".
        /// </summary>
        public async void pkHoraLabel_Tapped(object sender, EventArgs e)
        {
            Device.StartTimer(TimeSpan.FromSeconds(0.5), () =>
            {
                pkHora.SelectedIndex = (pkHora.Items.IndexOf(pkHoraLabel.Text) == 23) ? 0 : pkHora.Items.IndexOf(pkHoraLabel.Text) + 1;
                return false;
            });

        }

        /// <summary>
        /// Same stepping for minutes, wrapping 59 to 0. Setting SelectedIndex fires
        /// pkMinuto_SelectedIndexChanged, which writes the new value back to the label.
        /// </summary>
        public async void pkMinutoLabel_Tapped(object sender, EventArgs e)
        {
            Device.StartTimer(TimeSpan.FromSeconds(0.5), () =>
            {
                pkMinuto.SelectedIndex = (pkMinuto.Items.IndexOf(pkMinutoLabel.Text) == 59) ? 0 : pkMinuto.Items.IndexOf(pkMinutoLabel.Text) + 1;
                return false;
            });
        }
        public async void dpFechaLabel_Tapped(object sender, EventArgs e)
        {
            dpFecha.Focus();
            dpFecha.IsVisible = true;
        }

        /// <summary>
        /// Formats the picked date as day/month/year, e.g. "05/03/2024".
        /// </summary>
        public void dpFecha_DateSelected(object sender, DateChangedEventArgs e)
        {
            lbFechaLabel.Text = ((DateTime)e.NewDate).ToString("dd/MM/yyyy");
        }

        public void pkHora_SelectedIndexChanged(object sender, EventArgs e)
        {
            pkHoraLabel.Text = pkHora.SelectedItem.ToString();
        }

        public void pkMinuto_SelectedIndexChanged(object sender, EventArgs e)
        {
            pkMinutoLabel.Text = pkMinuto.SelectedItem.ToString();
        }
        /// <summary>
        /// Resets spacing, size, attributes and colour on every text change.
        /// </summary>
        public void lbDesComentario_TextChanged(object sender, EventArgs e)
        {
            lbDesComentario.CharacterSpacing = 0.4;
            lbDesComentario.FontSize = 13;
            lbDesComentario.FontAttributes = FontAttributes.None;
            lbDesComentario.TextColor = Color.Black;
        }
        #region Funciones de validación

        /// <summary>
        /// Client-auditor headers (auditor_cliente 1) never fail this check. Otherwise an empty
        /// hidden personnel label returns the message, and a non-empty result stops the save.
        /// </summary>
        private String validacionEvaluados(String _controlPadre)
        {
            String msg = "";
            if (obj_cab.auditor_cliente == 1)
            {
                msg = "";
            }
            else
            {
                if (lb_cod_personal.Text == "")
                {
                    msg = "Debe ingresar un colaborador de VEO";
                }
            }

            return msg;
        }
        #endregion

        public void lbDesA_TextChanged(object sender, EventArgs e)
        {
        }

    }
}
