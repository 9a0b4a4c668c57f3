/*
 * Builds the whole page layout in code. The date, hour and minute pickers stay hidden, and tapping
 * their labels wires to handlers that presumably open them; the save and exit toolbar items are
 * wired to handlers as well. Every section is stacked into one scrolling column that fills an
 * AbsoluteLayout.
 */
using Plugin.Iconize;
using SignaturePad.Forms;
using System;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Procesos
{
    public partial class pg_pro_chkregistro_mnt : ContentPage
    {
        private IconToolbarItem btn_grabar;
        private IconToolbarItem btn_salir;
        private AbsoluteLayout absLayout;
        private DatePicker dpFecha;
        private Label lbFechaLabel;
        private Label dpFechaLabel;
        /// <summary>
        /// Items run "00" to "23" here and "00" to "59" in pkMinuto, so each selected index equals
        /// its hour or minute value.
        /// </summary>
        private Picker pkHora;
        private Picker pkMinuto;
        private Label lbHoraLabel;
        private Label pkHoraLabel;
        private Label lbMinutoLabel;
        private Label pkMinutoLabel;
        private Label lb_nomplantilla;
        private Label lbl_nomplantilla;
        private Label lb_evaluador;
        private Label lbl_evaluador;
        private StackLayout slTmp;
        private Label lbTitValor;
        private Editor ed_ValTmp;
        private StackLayout stUbi;
        private Label lbl_ubicacion;
        private Label UbicacionLabel;
        private Label lbl_cod_personal;
        private StackLayout slChkControl;
        private Label lbLinea;
        /// <summary>
        /// Starts empty and sits last in the scrolling column, under the "Controles" header.
        /// </summary>
        private StackLayout stItem;


        public pg_pro_chkregistro_mnt() {
            InitializeComponent();
        }

        /// <summary>
        /// stContenido binds its WidthRequest to absLayout's Width so the scrolled column keeps the
        /// page width.
        /// </summary>
        private void InitializeComponent()
        {
            string asapFont = (string)Application.Current.Resources["AsapFont"];
            string asapFontMedium = (string)Application.Current.Resources["AsapFontMedium"];
            Color colorTitulo = Color.FromRgb(95, 106, 106);
            Color colorFondo = Color.FromRgb(230, 230, 230);

            btn_grabar = new IconToolbarItem { Priority = 0, Icon = "far-save", IconColor = Color.White };
            btn_grabar.Clicked += btn_Grabar_Clicked;
            ToolbarItems.Add(btn_grabar);

            btn_salir = new IconToolbarItem { Priority = 1, Icon = "fas-reply", IconColor = Color.White };
            btn_salir.Clicked += btn_salir_Clicked;
            ToolbarItems.Add(btn_salir);

            // Fecha
            dpFecha = new DatePicker { IsVisible = false };
            dpFecha.DateSelected += dpFecha_DateSelected;

            lbFechaLabel = new Label
            {
                Text = "Fecha",
                TextColor = colorTitulo,
                Margin = new Thickness(0, 5, 0, 0),
                FontFamily = asapFont
            };

            dpFechaLabel = new Label { TextColor = Color.Black, FontFamily = asapFont };
            TapGestureRecognizer tapFecha = new TapGestureRecognizer();
            tapFecha.Tapped += dpFechaLabel_Tapped;
            dpFechaLabel.GestureRecognizers.Add(tapFecha);

            StackLayout stFechaTexto = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Margin = new Thickness(0, 5, 0, 10)
            };
            stFechaTexto.Children.Add(lbFechaLabel);
            stFechaTexto.Children.Add(dpFechaLabel);

            StackLayout stFecha = new StackLayout { Orientation = StackOrientation.Vertical, Spacing = 0 };
            stFecha.Children.Add(dpFecha);
            stFecha.Children.Add(stFechaTexto);

            // Hora
            pkHora = new Picker { IsVisible = false };
            pkHora.SelectedIndexChanged += pkHora_SelectedIndexChanged;
            for (int i = 0; i < 24; i++)
            {
                pkHora.Items.Add(i.ToString("00"));
            }

            pkMinuto = new Picker { IsVisible = false };
            pkMinuto.SelectedIndexChanged += pkMinuto_SelectedIndexChanged;
            for (int i = 0; i < 60; i++)
            {
                pkMinuto.Items.Add(i.ToString("00"));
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
            TapGestureRecognizer tapHora = new TapGestureRecognizer();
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
            TapGestureRecognizer tapMinuto = new TapGestureRecognizer();
            tapMinuto.Tapped += pkMinutoLabel_Tapped;
            pkMinutoLabel.GestureRecognizers.Add(tapMinuto);

            StackLayout stHoraValor = new StackLayout { Orientation = StackOrientation.Horizontal };
            stHoraValor.Children.Add(pkHoraLabel);
            stHoraValor.Children.Add(lbMinutoLabel);
            stHoraValor.Children.Add(pkMinutoLabel);

            StackLayout stHoraTexto = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Margin = new Thickness(0, 5, 0, 10)
            };
            stHoraTexto.Children.Add(lbHoraLabel);
            stHoraTexto.Children.Add(stHoraValor);

            StackLayout stHora = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(50, 0, 0, 0),
                Spacing = 0
            };
            stHora.Children.Add(pkHora);
            stHora.Children.Add(pkMinuto);
            stHora.Children.Add(stHoraTexto);

            StackLayout stFechaHora = new StackLayout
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
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                FontFamily = asapFont
            };

            StackLayout stPlantilla = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                BackgroundColor = Color.White,
                Margin = new Thickness(0, 2, 0, 0),
                Padding = new Thickness(10, 0, 10, 5)
            };
            stPlantilla.Children.Add(lb_nomplantilla);
            stPlantilla.Children.Add(lbl_nomplantilla);

            // Trabajador evaluado
            lb_evaluador = new Label
            {
                Text = "Trabajador Evaluado",
                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                TextColor = colorTitulo,
                FontFamily = asapFont
            };

            lbl_evaluador = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                TextColor = Color.Black,
                FontFamily = asapFont
            };

            StackLayout stEvaluadorTexto = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Margin = new Thickness(0, 5, 0, 0)
            };
            stEvaluadorTexto.Children.Add(lb_evaluador);
            stEvaluadorTexto.Children.Add(lbl_evaluador);

            IconButton btn_evaluador = new IconButton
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
            btn_evaluador.Clicked += btn_Evaluador_Clicked;

            StackLayout stEvaluador = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 2, 0, 0),
                Padding = new Thickness(10, 0, 10, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White
            };
            stEvaluador.Children.Add(stEvaluadorTexto);
            stEvaluador.Children.Add(btn_evaluador);

            // Temperatura
            lbTitValor = new Label
            {
                Text = "Valor de la Temperatura",
                TextColor = colorTitulo,
                Margin = new Thickness(0, 5, 0, 0),
                FontFamily = asapFont
            };

            ed_ValTmp = new Editor
            {
                TextColor = Color.Black,
                FontFamily = asapFont,
                Keyboard = Keyboard.Numeric
            };
            ed_ValTmp.TextChanged += ed_ValTmp_TextChanged;

            slTmp = new StackLayout
            {
                BackgroundColor = Color.FromRgb(246, 192, 58),
                Spacing = 0,
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 2, 0, 0),
                Padding = new Thickness(10, 0, 10, 0)
            };
            slTmp.Children.Add(lbTitValor);
            slTmp.Children.Add(ed_ValTmp);

            // Ubicacion
            lbl_ubicacion = new Label { TextColor = colorTitulo, FontFamily = asapFont };

            UbicacionLabel = new Label { TextColor = Color.Black, FontFamily = asapFont };
            TapGestureRecognizer tapUbicacion = new TapGestureRecognizer();
            tapUbicacion.Tapped += UbicacionLabel_Tapped;
            UbicacionLabel.GestureRecognizers.Add(tapUbicacion);

            StackLayout stUbicacionTexto = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Margin = new Thickness(0, 5, 0, 0)
            };
            stUbicacionTexto.Children.Add(lbl_ubicacion);
            stUbicacionTexto.Children.Add(UbicacionLabel);

            IconButton btn_ubicacion = new IconButton
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                BackgroundColor = Color.Transparent,
                IsEnabled = true,
                FontSize = 20,
                Text = "fas-chevron-down",
                TextColor = Color.Black,
                WidthRequest = 40
            };
            btn_ubicacion.Clicked += UbicacionLabel_Tapped;

            StackLayout stUbicacion = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Fill
            };
            stUbicacion.Children.Add(stUbicacionTexto);
            stUbicacion.Children.Add(btn_ubicacion);

            stUbi = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                Margin = new Thickness(0, 2, 0, 0),
                Padding = new Thickness(10, 0, 10, 0),
                HorizontalOptions = LayoutOptions.Fill,
                BackgroundColor = Color.White
            };
            stUbi.Children.Add(stUbicacion);

            // Personal
            lbl_cod_personal = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
                TextColor = Color.Black,
                IsVisible = false
            };

            // Controles
            lbLinea = new Label
            {
                Text = "Controles",
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 15, 0, 15),
                FontFamily = asapFontMedium
            };

            slChkControl = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromRgb(46, 218, 192),
                Margin = new Thickness(0, 2, 0, 0),
                Padding = new Thickness(10, 0, 10, 0)
            };
            slChkControl.Children.Add(lbLinea);

            stItem = new StackLayout
            {
                Margin = new Thickness(0, 2, 0, 0),
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                BackgroundColor = colorFondo,
                BindingContext = ""
            };

            // Contenedor principal
            absLayout = new AbsoluteLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            StackLayout stContenido = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                BackgroundColor = colorFondo,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            stContenido.SetBinding(VisualElement.WidthRequestProperty, new Binding("Width", source: absLayout));
            stContenido.Children.Add(stFechaHora);
            stContenido.Children.Add(stPlantilla);
            stContenido.Children.Add(stEvaluador);
            stContenido.Children.Add(slTmp);
            stContenido.Children.Add(stUbi);
            stContenido.Children.Add(lbl_cod_personal);
            stContenido.Children.Add(slChkControl);
            stContenido.Children.Add(stItem);

            ScrollView svContenido = new ScrollView { Content = stContenido };
            AbsoluteLayout.SetLayoutBounds(svContenido, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(svContenido, AbsoluteLayoutFlags.All);
            absLayout.Children.Add(svContenido);

            Content = absLayout;
        }
    }
}
