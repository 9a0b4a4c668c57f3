/*
 * Builds the page's toolbar and scrolling form in code, wiring each tappable value label and
 * chevron button to the same handler, with orange-headed sections above empty list stacks.
 */
#pragma warning disable CS1591
using Plugin.Iconize;
using Xamarin.Forms;

namespace valrarex.Pages.Procesos
{
	public partial class pg_pro_orden_mnt : ContentPage
    {
        private IconToolbarItem btn_grabar, btn_salir;
        private AbsoluteLayout absLayout;
        private DatePicker dpFecha;
        private Label lbFechaLabel, dpFechaLabel, lbTurnoLabel, pkTurnoLabel, lbUbicacionLabel, pkUbicacionLabel, lbl_ubicacion, eti_reportado, lbl_reportado,
            lbActividadLabel, pkActividadLabel, lbOrigenLabel, pkOrigenLabel, lbl_cod_personal, lbl_list_ubicacion, lbl_report, lbl_actividad;
        private IconButton btn_ubicacion;
        /// <summary>
        /// btn_reportado_Clicked serves both the Responsable chevron and the Colaboradores plus
        /// button, which differ only by CommandParameter "Rep" or "Colab".
        /// </summary>
        private StackLayout slCabUbicacion, slActividad, slOrigen, stPriUbi, stInfUbi, stPri, stInf, stPriAct, stInfAct;

        private void InitializeComponent()
        {
            btn_grabar = new IconToolbarItem();
            btn_grabar.Priority = 0;
            btn_grabar.Clicked += btn_grabar_Clicked;
            btn_grabar.Icon = "far-save";
            btn_grabar.IconColor = Color.White;
            ToolbarItems.Add(btn_grabar);

            btn_salir = new IconToolbarItem();
            btn_salir.Priority = 1;
            btn_salir.Clicked += btn_salir_Clicked;
            btn_salir.Icon = "fas-reply";
            btn_salir.IconColor = Color.White;
            ToolbarItems.Add(btn_salir);

            absLayout = new AbsoluteLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            var scroll = new ScrollView();
            AbsoluteLayout.SetLayoutBounds(scroll, new Rectangle(0d, 0d, 1d, 1d));
            AbsoluteLayout.SetLayoutFlags(scroll, AbsoluteLayoutFlags.All);

            var stMain = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0d,
                BackgroundColor = Color.FromRgb(230, 230, 230)
            };

            // Fecha
            var slFecha = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 2, 0, 0),
                Padding = new Thickness(10, 0, 10, 0),
                Spacing = 0d,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White
            };
            var stFecha = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0d
            };
            dpFecha = new DatePicker { IsVisible = false };
            dpFecha.DateSelected += dpFecha_DateSelected;
            stFecha.Children.Add(dpFecha);
            var stFechaInf = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0d,
                Margin = new Thickness(0, 5, 0, 10)
            };
            lbFechaLabel = new Label
            {
                Text = "Fecha",
                TextColor = Color.FromRgb(95, 106, 106),
                Margin = new Thickness(0, 5, 0, 0)
            };
            stFechaInf.Children.Add(lbFechaLabel);
            dpFechaLabel = new Label { TextColor = Color.Black };
            var tapFecha = new TapGestureRecognizer();
            tapFecha.Tapped += dpFechaLabel_Tapped;
            dpFechaLabel.GestureRecognizers.Add(tapFecha);
            stFechaInf.Children.Add(dpFechaLabel);
            stFecha.Children.Add(stFechaInf);
            slFecha.Children.Add(stFecha);
            stMain.Children.Add(slFecha);

            // Turno
            var slTurno = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0d,
                Margin = new Thickness(0, 2, 0, 0),
                Padding = new Thickness(10, 0, 10, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White
            };
            var stTurno = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(0, 5, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0d
            };
            lbTurnoLabel = new Label
            {
                Text = "Turno",
                TextColor = Color.FromRgb(95, 106, 106)
            };
            stTurno.Children.Add(lbTurnoLabel);
            pkTurnoLabel = new Label { TextColor = Color.Black };
            var tapTurno = new TapGestureRecognizer();
            tapTurno.Tapped += pkTurnoLabel_Tapped;
            pkTurnoLabel.GestureRecognizers.Add(tapTurno);
            stTurno.Children.Add(pkTurnoLabel);
            slTurno.Children.Add(stTurno);
            var btnTurno = new IconButton
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                BackgroundColor = Color.Transparent,
                IsEnabled = true,
                FontSize = 20,
                Text = "fas-chevron-down",
                TextColor = Color.Black,
                WidthRequest = 40d
            };
            btnTurno.Clicked += pkTurnoLabel_Tapped;
            slTurno.Children.Add(btnTurno);
            stMain.Children.Add(slTurno);

            // Ubicación
            slCabUbicacion = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0d,
                Margin = new Thickness(0, 2, 0, 0),
                Padding = new Thickness(10, 0, 10, 0),
                HorizontalOptions = LayoutOptions.Fill,
                BackgroundColor = Color.White
            };
            var stUbicacion = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Fill
            };
            var stUbicacionInf = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0d,
                Margin = new Thickness(0, 2, 0, 0)
            };
            lbUbicacionLabel = new Label
            {
                Text = "Ubicación",
                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                TextColor = Color.FromRgb(95, 106, 106),
                FontFamily = (string)Application.Current.Resources["AsapFont"]
            };
            stUbicacionInf.Children.Add(lbUbicacionLabel);
            pkUbicacionLabel = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                TextColor = Color.Black,
                FontFamily = (string)Application.Current.Resources["AsapFont"]
            };
            var tapUbicacion = new TapGestureRecognizer();
            tapUbicacion.Tapped += pkUbicacionLabel_Tapped;
            pkUbicacionLabel.GestureRecognizers.Add(tapUbicacion);
            stUbicacionInf.Children.Add(pkUbicacionLabel);
            stUbicacion.Children.Add(stUbicacionInf);
            var btnUbicacionPk = new IconButton
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                BackgroundColor = Color.Transparent,
                IsEnabled = true,
                FontSize = 20,
                Text = "fas-chevron-down",
                TextColor = Color.Black,
                WidthRequest = 40d
            };
            btnUbicacionPk.Clicked += pkUbicacionLabel_Tapped;
            stUbicacion.Children.Add(btnUbicacionPk);
            slCabUbicacion.Children.Add(stUbicacion);
            var stUbicacionDet = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Fill
            };
            lbl_ubicacion = new Label
            {
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 10, 0, 0),
                FontFamily = (string)Application.Current.Resources["AsapFont"]
            };
            stUbicacionDet.Children.Add(lbl_ubicacion);
            btn_ubicacion = new IconButton
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                BackgroundColor = Color.Transparent,
                FontSize = 20,
                Text = "fas-chevron-down",
                TextColor = Color.Black,
                WidthRequest = 40d
            };
            btn_ubicacion.Clicked += btn_ubicacion_Clicked;
            btn_ubicacion.IsEnabled = true;
            stUbicacionDet.Children.Add(btn_ubicacion);
            slCabUbicacion.Children.Add(stUbicacionDet);
            stMain.Children.Add(slCabUbicacion);

            // Responsable
            var slReportado = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 2, 0, 0),
                Padding = new Thickness(10, 0, 10, 0),
                Spacing = 0d,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White
            };
            var stReportado = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0d,
                Margin = new Thickness(0, 5, 0, 0)
            };
            eti_reportado = new Label
            {
                Text = "Responsable",
                TextColor = Color.FromRgb(95, 106, 106)
            };
            stReportado.Children.Add(eti_reportado);
            lbl_reportado = new Label { TextColor = Color.Black };
            stReportado.Children.Add(lbl_reportado);
            slReportado.Children.Add(stReportado);
            var btnReportado = new IconButton
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                BackgroundColor = Color.Transparent,
                FontSize = 20,
                Text = "fas-chevron-down",
                TextColor = Color.Black,
                WidthRequest = 40d,
                CommandParameter = "Rep"
            };
            btnReportado.Clicked += btn_reportado_Clicked;
            slReportado.Children.Add(btnReportado);
            stMain.Children.Add(slReportado);

            // Actividad
            slActividad = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0d,
                Margin = new Thickness(0, 2, 0, 0),
                Padding = new Thickness(10, 0, 10, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White
            };
            var stActividad = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(0, 5, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0d
            };
            lbActividadLabel = new Label
            {
                Text = "Actividad",
                TextColor = Color.FromRgb(95, 106, 106)
            };
            stActividad.Children.Add(lbActividadLabel);
            pkActividadLabel = new Label { TextColor = Color.Black };
            var tapActividad = new TapGestureRecognizer();
            tapActividad.Tapped += pkActividadLabel_Tapped;
            pkActividadLabel.GestureRecognizers.Add(tapActividad);
            stActividad.Children.Add(pkActividadLabel);
            slActividad.Children.Add(stActividad);
            var btnActividad = new IconButton
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                BackgroundColor = Color.Transparent,
                IsEnabled = true,
                FontSize = 20,
                Text = "fas-chevron-down",
                TextColor = Color.Black,
                WidthRequest = 40d
            };
            btnActividad.Clicked += pkActividadLabel_Tapped;
            slActividad.Children.Add(btnActividad);
            stMain.Children.Add(slActividad);

            // Origen
            slOrigen = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0d,
                Margin = new Thickness(0, 2, 0, 0),
                Padding = new Thickness(10, 0, 10, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White
            };
            var stOrigen = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(0, 5, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0d
            };
            lbOrigenLabel = new Label
            {
                Text = "Origen",
                TextColor = Color.FromRgb(95, 106, 106)
            };
            stOrigen.Children.Add(lbOrigenLabel);
            pkOrigenLabel = new Label { TextColor = Color.Black };
            var tapOrigen = new TapGestureRecognizer();
            tapOrigen.Tapped += pkOrigenLabel_Tapped;
            pkOrigenLabel.GestureRecognizers.Add(tapOrigen);
            stOrigen.Children.Add(pkOrigenLabel);
            slOrigen.Children.Add(stOrigen);
            var btnOrigen = new IconButton
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                BackgroundColor = Color.Transparent,
                IsEnabled = true,
                FontSize = 20,
                Text = "fas-chevron-down",
                TextColor = Color.Black,
                WidthRequest = 40d
            };
            btnOrigen.Clicked += pkOrigenLabel_Tapped;
            slOrigen.Children.Add(btnOrigen);
            stMain.Children.Add(slOrigen);

            lbl_cod_personal = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
                TextColor = Color.Black,
                IsVisible = false
            };
            stMain.Children.Add(lbl_cod_personal);

            // Ubicaciones
            stPriUbi = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 2, 0, 0),
                Padding = new Thickness(10, 0, 10, 0),
                Spacing = 0d,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromRgb(246, 192, 58)
            };
            lbl_list_ubicacion = new Label
            {
                Text = "Ubicaciones",
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            stPriUbi.Children.Add(lbl_list_ubicacion);
            var btnImportar = new IconButton
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = 20,
                Text = "fas-download",
                TextColor = Color.FromRgb(246, 192, 58),
                WidthRequest = 40d
            };
            btnImportar.Clicked += pkImportarLabel_Tapped;
            btnImportar.BackgroundColor = Color.White;
            btnImportar.Margin = new Thickness(0, 0, 10, 0);
            stPriUbi.Children.Add(btnImportar);
            var btnUbicacionLst = new IconButton
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = 20,
                Text = "fas-plus",
                TextColor = Color.FromRgb(246, 192, 58),
                WidthRequest = 40d,
                CommandParameter = "Ubi"
            };
            btnUbicacionLst.Clicked += btn_ubicacion_lst_Clicked;
            btnUbicacionLst.BackgroundColor = Color.White;
            stPriUbi.Children.Add(btnUbicacionLst);
            stMain.Children.Add(stPriUbi);

            stInfUbi = new StackLayout
            {
                Margin = new Thickness(0, 2, 0, 0),
                Orientation = StackOrientation.Vertical,
                Spacing = 0d,
                BackgroundColor = Color.FromRgb(230, 230, 230)
            };
            stMain.Children.Add(stInfUbi);

            // Colaboradores
            stPri = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 2, 0, 0),
                Padding = new Thickness(10, 0, 10, 0),
                Spacing = 0d,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromRgb(246, 192, 58)
            };
            lbl_report = new Label
            {
                Text = "Colaboradores",
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            stPri.Children.Add(lbl_report);
            var btnReportLst = new IconButton
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = 20,
                Text = "fas-plus",
                TextColor = Color.FromRgb(246, 192, 58),
                WidthRequest = 40d,
                CommandParameter = "Colab"
            };
            btnReportLst.Clicked += btn_reportado_Clicked;
            btnReportLst.BackgroundColor = Color.White;
            stPri.Children.Add(btnReportLst);
            stMain.Children.Add(stPri);

            stInf = new StackLayout
            {
                Margin = new Thickness(0, 2, 0, 0),
                Orientation = StackOrientation.Vertical,
                Spacing = 0d,
                BackgroundColor = Color.FromRgb(230, 230, 230)
            };
            stMain.Children.Add(stInf);

            // Actividades
            stPriAct = new StackLayout();
            stPriAct.SetBinding(VisualElement.IsVisibleProperty, "ver_actividad_det");
            stPriAct.Orientation = StackOrientation.Horizontal;
            stPriAct.Margin = new Thickness(0, 5, 0, 0);
            stPriAct.Padding = new Thickness(10, 0, 10, 0);
            stPriAct.Spacing = 0d;
            stPriAct.HorizontalOptions = LayoutOptions.FillAndExpand;
            stPriAct.BackgroundColor = Color.FromRgb(246, 192, 58);
            lbl_actividad = new Label
            {
                Text = "Actividades",
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            stPriAct.Children.Add(lbl_actividad);
            var btnActivLst = new IconButton
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = 20,
                Text = "fas-plus",
                TextColor = Color.FromRgb(246, 192, 58),
                WidthRequest = 40d,
                CommandParameter = "Act"
            };
            btnActivLst.Clicked += btn_actividad_Clicked;
            btnActivLst.BackgroundColor = Color.White;
            stPriAct.Children.Add(btnActivLst);
            stMain.Children.Add(stPriAct);

            stInfAct = new StackLayout
            {
                Margin = new Thickness(0, 5, 0, 160),
                Orientation = StackOrientation.Vertical,
                Spacing = 0d,
                BackgroundColor = Color.FromRgb(230, 230, 230)
            };
            stMain.Children.Add(stInfAct);

            scroll.Content = stMain;
            absLayout.Children.Add(scroll);
            Content = absLayout;
        }
    }
}
