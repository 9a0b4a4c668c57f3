/*
 * Builds this page's whole layout in code: a yellow header with unit and period labels, a centred
 * "no factors assigned" message, a pull-to-refresh list whose row template is produced by cl, and
 * a bottom bar of shortcut buttons. Every shortcut starts hidden, and each one with a click
 * handler is wired to the page's own handlers.
 */
using ZALREVIA.Infraestructura.Parametros;
using Plugin.Iconize;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System.Collections.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages
{
    public partial class pg_factores : ContentPage
    {

        private IconToolbarItem btnMisDatos;
        private StackLayout slUnidad;
        private Label lbUnd;
        private StackLayout slCabecera;
        private Label lb_per;
        private Label lbl_per;
        private StackLayout slMensaje;
        private Label lbiMensaje;
        private AbsoluteLayout absLayout;
        /// <summary>
        /// The list's height is bound to absLayout's Height, so it fills whatever space the
        /// absolute layout gets.
        /// </summary>
        private ListView AccionlistView;
        private StackLayout slAtajo;
        private Label lb_Ata;
        private StackLayout slAtTarea;
        private IconButton btAtTarea;
        private Label lbAtTarea;
        private StackLayout slAtOP;
        private IconButton btAtOP;
        private Label lbAtOP;
        private StackLayout slAtOP_Acto;
        private IconButton btAtOP_Acto;
        private Label lbAtOP_Acto;
        private StackLayout slAtOP_Cond;
        private IconButton btAtOP_Cond;
        private Label lbAtOP_Cond;
        private StackLayout slAtVeo;
        private IconButton btAtVeo;
        private Label lbAtVEO;
        private StackLayout slAtPets;
        private IconButton btAtPets;
        private Label lbAtPets;
        private StackLayout slAtChk;
        private IconButton btAtChk;
        private Label lbAtChk;
        private StackLayout slAtDash;
        private IconButton btAtDash;
        private Label lbAtDash;
        private IconButton btnTmp;
        private IconButton btnIncidente;
        private IconButton btnEmergencia;

        /// <summary>
        /// Reads its fonts from Application.Current.Resources, so the AsapFont, AsapFontBold and
        /// QuickFont keys must be defined before the page is built.
        /// </summary>
        private void InitializeComponent()
        {
            string asapFont = (string)Application.Current.Resources["AsapFont"];
            string asapFontBold = (string)Application.Current.Resources["AsapFontBold"];
            string quickFont = (string)Application.Current.Resources["QuickFont"];
            Color amarillo = Color.FromHex("#F6C03A");
            Color rojo = Color.FromHex("#F85F6A");
            Color azul = Color.FromHex("#0199DC");
            Color gris = Color.FromHex("#F3F2F2");

            btnMisDatos = new IconToolbarItem { Priority = 1 };
            btnMisDatos.Clicked += btnMisDatos_Clicked;
            btnMisDatos.Icon = "fas-user";
            btnMisDatos.IconColor = Color.White;
            ToolbarItems.Add(btnMisDatos);

            var mainLayout = new StackLayout { Spacing = 0, BackgroundColor = Color.White };

            slUnidad = new StackLayout
            {
                BackgroundColor = amarillo,
                Padding = new Thickness(0),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            slUnidad.Children.Add(new Label
            {
                Text = "Estás en ",
                HorizontalOptions = LayoutOptions.Start,
                TextColor = Color.White,
                FontFamily = asapFont,
                Margin = new Thickness(15, 5, 0, 0)
            });
            lbUnd = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                TextColor = Color.White,
                FontFamily = asapFontBold,
                Margin = new Thickness(5, 5, 0, 0)
            };
            slUnidad.Children.Add(lbUnd);
            mainLayout.Children.Add(slUnidad);

            slCabecera = new StackLayout
            {
                BackgroundColor = amarillo,
                Padding = new Thickness(0),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            lb_per = new Label
            {
                Text = "Periodo:",
                HorizontalOptions = LayoutOptions.Start,
                TextColor = Color.White,
                FontFamily = asapFont,
                Margin = new Thickness(15, 0, 0, 0)
            };
            slCabecera.Children.Add(lb_per);
            lbl_per = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                TextColor = Color.White,
                FontFamily = asapFontBold,
                Margin = new Thickness(5, 0, 0, 5)
            };
            slCabecera.Children.Add(lbl_per);
            mainLayout.Children.Add(slCabecera);

            slMensaje = new StackLayout
            {
                BackgroundColor = Color.Transparent,
                Spacing = 0,
                Orientation = StackOrientation.Vertical,
                Opacity = 0.8
            };
            slMensaje.Children.Add(new IconLabel
            {
                Text = "far-surprise",
                TextColor = rojo,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = 100,
                Margin = new Thickness(0, 50, 0, 0)
            });
            lbiMensaje = new Label
            {
                Text = "No tiene factores asignados",
                TextColor = rojo,
                FontFamily = quickFont,
                FontSize = 17,
                Margin = new Thickness(0, 20, 0, 0),
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            slMensaje.Children.Add(lbiMensaje);
            mainLayout.Children.Add(slMensaje);

            absLayout = new AbsoluteLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            AccionlistView = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                HasUnevenRows = true,
                BackgroundColor = Color.Transparent,
                SeparatorVisibility = SeparatorVisibility.None,
                IsPullToRefreshEnabled = true
            };
            AccionlistView.Refreshing += AccionlistView_Refreshing;
            AccionlistView.SetBinding(VisualElement.HeightRequestProperty, new Binding("Height", source: absLayout));
            var accionTemplate = new DataTemplate();
            var accionLoader = new cl
            {
                parentValues = new object[] { accionTemplate, AccionlistView, absLayout, mainLayout, this },
                root = this
            };
            ((Xamarin.Forms.Internals.IDataTemplate)accionTemplate).LoadTemplate = accionLoader.LoadDataTemplate;
            AccionlistView.ItemTemplate = accionTemplate;
            absLayout.Children.Add(AccionlistView);
            mainLayout.Children.Add(absLayout);

            slAtajo = new StackLayout
            {
                BackgroundColor = amarillo,
                Padding = new Thickness(0),
                Spacing = 0,
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            lb_Ata = new Label
            {
                Text = "Acceso directo para crear",
                HorizontalOptions = LayoutOptions.Start,
                TextColor = Color.White,
                FontFamily = asapFont,
                Margin = new Thickness(15, 5, 10, 5)
            };
            slAtajo.Children.Add(lb_Ata);

            var atajosLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(10),
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            slAtTarea = new StackLayout { Spacing = 0, Padding = new Thickness(0), BackgroundColor = gris, IsVisible = false };
            btAtTarea = new IconButton
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                BackgroundColor = Color.Transparent,
                FontSize = 24,
                Text = "fas-bolt",
                TextColor = azul,
                WidthRequest = 60
            };
            btAtTarea.Clicked += btnTR_Clicked;
            slAtTarea.Children.Add(btAtTarea);
            lbAtTarea = new Label
            {
                Text = "Acciones",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                FontFamily = asapFont,
                FontSize = 12,
                Margin = new Thickness(0, -10, 0, 5)
            };
            slAtTarea.Children.Add(lbAtTarea);
            atajosLayout.Children.Add(slAtTarea);

            slAtOP = new StackLayout { Spacing = 0, Padding = new Thickness(0), BackgroundColor = gris, IsVisible = false };
            btAtOP = new IconButton
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = 24,
                Text = "fas-bomb",
                TextColor = azul,
                WidthRequest = 60
            };
            btAtOP.Clicked += btnOP_Clicked;
            slAtOP.Children.Add(btAtOP);
            lbAtOP = new Label
            {
                Text = "Observación",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                FontFamily = asapFont,
                FontSize = 12,
                Margin = new Thickness(0, -10, 0, 5)
            };
            slAtOP.Children.Add(lbAtOP);
            atajosLayout.Children.Add(slAtOP);

            slAtOP_Acto = new StackLayout { Spacing = 0, Padding = new Thickness(0), BackgroundColor = gris, IsVisible = false };
            btAtOP_Acto = new IconButton
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = 24,
                Text = "fas-bomb",
                TextColor = azul,
                WidthRequest = 60
            };
            btAtOP_Acto.Clicked += btnOP_Acto_Clicked;
            slAtOP_Acto.Children.Add(btAtOP_Acto);
            lbAtOP_Acto = new Label
            {
                Text = "Acto",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                FontFamily = asapFont,
                FontSize = 12,
                Margin = new Thickness(0, -10, 0, 5)
            };
            slAtOP_Acto.Children.Add(lbAtOP_Acto);
            atajosLayout.Children.Add(slAtOP_Acto);

            slAtOP_Cond = new StackLayout { Spacing = 0, Padding = new Thickness(0), BackgroundColor = gris, IsVisible = false };
            btAtOP_Cond = new IconButton
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = 24,
                Text = "fas-bomb",
                TextColor = azul,
                WidthRequest = 60
            };
            btAtOP_Cond.Clicked += btnOP_Cond_Clicked;
            slAtOP_Cond.Children.Add(btAtOP_Cond);
            lbAtOP_Cond = new Label
            {
                Text = "Condición",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                FontFamily = asapFont,
                FontSize = 12,
                Margin = new Thickness(0, -10, 0, 5)
            };
            slAtOP_Cond.Children.Add(lbAtOP_Cond);
            atajosLayout.Children.Add(slAtOP_Cond);

            slAtVeo = new StackLayout { Spacing = 0, Padding = new Thickness(0), BackgroundColor = gris, IsVisible = false };
            btAtVeo = new IconButton
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = 24,
                Text = "fas-check",
                TextColor = azul,
                WidthRequest = 60
            };
            btAtVeo.Clicked += btnVEO_Clicked;
            slAtVeo.Children.Add(btAtVeo);
            lbAtVEO = new Label
            {
                Text = "VEO",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                FontFamily = asapFont,
                FontSize = 12,
                Margin = new Thickness(0, -10, 0, 5)
            };
            slAtVeo.Children.Add(lbAtVEO);
            atajosLayout.Children.Add(slAtVeo);

            slAtPets = new StackLayout { Spacing = 0, Padding = new Thickness(0), BackgroundColor = gris, IsVisible = false };
            btAtPets = new IconButton
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = 24,
                Text = "fas-check",
                TextColor = azul,
                WidthRequest = 60
            };
            btAtPets.Clicked += btnPETS_Clicked;
            slAtPets.Children.Add(btAtPets);
            lbAtPets = new Label
            {
                Text = "VEO PETS",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                FontFamily = asapFont,
                FontSize = 12,
                Margin = new Thickness(0, -10, 0, 5)
            };
            slAtPets.Children.Add(lbAtPets);
            atajosLayout.Children.Add(slAtPets);

            slAtChk = new StackLayout { Spacing = 0, Padding = new Thickness(0), BackgroundColor = gris, IsVisible = false };
            btAtChk = new IconButton
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                BackgroundColor = gris,
                FontSize = 24,
                Text = "fas-heartbeat",
                TextColor = azul,
                WidthRequest = 60
            };
            btAtChk.Clicked += btnCHK_Clicked;
            slAtChk.Children.Add(btAtChk);
            lbAtChk = new Label
            {
                Text = "Check",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                FontFamily = asapFont,
                FontSize = 12,
                Margin = new Thickness(0, -10, 0, 5)
            };
            slAtChk.Children.Add(lbAtChk);
            atajosLayout.Children.Add(slAtChk);

            slAtDash = new StackLayout { Spacing = 0, Padding = new Thickness(0), BackgroundColor = gris, IsVisible = false };
            btAtDash = new IconButton
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                BackgroundColor = gris,
                FontSize = 24,
                Text = "fas-chart-line",
                TextColor = rojo,
                WidthRequest = 60
            };
            btAtDash.Clicked += btnDash_Clicked;
            slAtDash.Children.Add(btAtDash);
            lbAtDash = new Label
            {
                Text = "DashBoard",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                FontFamily = asapFont,
                FontSize = 12,
                Margin = new Thickness(0, -10, 0, 5)
            };
            slAtDash.Children.Add(lbAtDash);
            atajosLayout.Children.Add(slAtDash);

            btnTmp = new IconButton
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                BackgroundColor = gris,
                FontSize = 24,
                Text = "fas-thermometer",
                TextColor = azul,
                WidthRequest = 60,
                IsVisible = false
            };
            btnTmp.Clicked += btnTMP_Clicked;
            atajosLayout.Children.Add(btnTmp);

            btnIncidente = new IconButton
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                BackgroundColor = gris,
                FontSize = 24,
                Text = "fas-bomb",
                TextColor = azul,
                WidthRequest = 60,
                IsVisible = false
            };
            atajosLayout.Children.Add(btnIncidente);

            btnEmergencia = new IconButton
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                BackgroundColor = gris,
                FontSize = 24,
                Text = "fas-bell",
                TextColor = rojo,
                WidthRequest = 60
            };
            btnEmergencia.Clicked += btnAlerta_Clicked;
            btnEmergencia.IsVisible = false;
            atajosLayout.Children.Add(btnEmergencia);

            slAtajo.Children.Add(atajosLayout);
            mainLayout.Children.Add(slAtajo);

            Content = mainLayout;
        }
    }
}
