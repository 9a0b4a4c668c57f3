/*
 * Builds the evaluation page entirely in code: save and exit toolbar items, then a scrolling grey
 * stack of white rows for hazard, risk, base severity and frequency, a base action button, a
 * control editor, residual severity and frequency, and a final action button. Small factory
 * methods give every row, title, value and dropdown button the same look. Base and residual rows
 * share one severity handler and one frequency handler, told apart by the button's
 * CommandParameter. Hidden labels sit beside the visible values to carry codes and results.
 */
using System;
using Plugin.Iconize;
using Xamarin.Forms;

namespace valrarex.Pages.Busquedas {
    public partial class pg_evaluacion : ContentPage {
        #region "Controles de Pantalla"
        private IconToolbarItem btn_grabar;
        private IconToolbarItem btn_salir;
        private AbsoluteLayout absLayout;
        private Label lMensaje;
        private Label lbNroEvaluacion;
        private Label lbPeligroLabel;
        /// <summary>
        /// Shows the chosen hazard; unlike the severity and frequency values it also opens its
        /// picker when tapped, not only through the chevron.
        /// </summary>
        private Label pkPeligroLabel;
        private Label lbl_cod_peligro;
        private Label lbRiesgoLabel;
        private Label pkRiesgoLabel;
        private Label lbl_cod_riesgo;
        private Label lbSeveridadLabel;
        private Label pkSeveridadLabel;
        private Label lbSeveridad;
        private Label lbFrecuenciaLabel;
        private Label pkFrecuenciaLabel;
        private Label lbFrecuencia;
        private IconButton btnBase;
        private Label lbValorBase;
        private Label lbColNrBase;
        private Label lbControl;
        private Editor edControl;
        private Label lb_SeveridadLabel;
        private Label pk_SeveridadLabel;
        private Label lb_Severidad;
        private Label lb_FrecuenciaLabel;
        private Label pk_FrecuenciaLabel;
        private Label lb_Frecuencia;
        private IconButton btnFin;
        private Label lbValorFin;
        private Label lbColNrFin;
        #endregion

        #region "Diseño"
        /// <summary>
        /// The font is looked up in the page's resources first, then in the application's; if
        /// neither holds a string under that key, asapFont stays null and labels keep the default
        /// font.
        /// </summary>
        private void InitializeComponent() {
            object fuente;
            if (!Resources.TryGetValue("AsapFont", out fuente) && Application.Current != null) {
                Application.Current.Resources.TryGetValue("AsapFont", out fuente);
            }
            string asapFont = fuente as string;

            Title = "Evaluacion";

            btn_grabar = new IconToolbarItem();
            btn_grabar.Priority = 0;
            btn_grabar.Clicked += btn_grabar_Clicked;
            btn_grabar.SetValue(MenuItem.IconProperty, (FileImageSource)"far-save");
            btn_grabar.IconColor = Color.White;
            ToolbarItems.Add(btn_grabar);

            btn_salir = new IconToolbarItem();
            btn_salir.Priority = 1;
            btn_salir.Clicked += btn_salir_Clicked;
            btn_salir.SetValue(MenuItem.IconProperty, (FileImageSource)"fas-reply");
            btn_salir.IconColor = Color.White;
            ToolbarItems.Add(btn_salir);

            absLayout = new AbsoluteLayout {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            var scroll = new ScrollView();
            AbsoluteLayout.SetLayoutBounds(scroll, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(scroll, AbsoluteLayoutFlags.All);

            var principal = new StackLayout {
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                BackgroundColor = Color.FromHex("#E6E6E6"),
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            principal.SetBinding(VisualElement.WidthRequestProperty, new Binding("Width", source: absLayout));

            // Cabecera
            var cabecera = new StackLayout {
                BackgroundColor = Color.FromHex("#F6C03A"),
                Spacing = 0
            };
            lMensaje = new Label {
                Text = "Registrar Evaluación.",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                IsVisible = false,
                FontFamily = asapFont,
                TextColor = Color.White,
                Margin = new Thickness(10, 5, 10, 5)
            };
            cabecera.Children.Add(lMensaje);
            lbNroEvaluacion = new Label {
                IsVisible = false,
                TextColor = Color.FromHex("#5F6A6A")
            };
            cabecera.Children.Add(lbNroEvaluacion);
            principal.Children.Add(cabecera);

            // Peligro
            var filaPeligro = CrearFila();
            var colPeligro = CrearColumna();
            lbPeligroLabel = CrearTitulo("Peligro", asapFont);
            colPeligro.Children.Add(lbPeligroLabel);
            pkPeligroLabel = CrearValor(asapFont);
            var tapPeligro = new TapGestureRecognizer();
            tapPeligro.Tapped += pkPeligroLabel_Tapped;
            pkPeligroLabel.GestureRecognizers.Add(tapPeligro);
            colPeligro.Children.Add(pkPeligroLabel);
            filaPeligro.Children.Add(colPeligro);
            filaPeligro.Children.Add(CrearBotonDesplegar(pkPeligroLabel_Tapped, null));
            lbl_cod_peligro = CrearCodigo();
            filaPeligro.Children.Add(lbl_cod_peligro);
            principal.Children.Add(filaPeligro);

            // Riesgo
            var filaRiesgo = CrearFila();
            var colRiesgo = CrearColumna();
            lbRiesgoLabel = CrearTitulo("Riesgo", asapFont);
            colRiesgo.Children.Add(lbRiesgoLabel);
            pkRiesgoLabel = CrearValor(asapFont);
            var tapRiesgo = new TapGestureRecognizer();
            tapRiesgo.Tapped += pkRiesgoLabel_Tapped;
            pkRiesgoLabel.GestureRecognizers.Add(tapRiesgo);
            colRiesgo.Children.Add(pkRiesgoLabel);
            filaRiesgo.Children.Add(colRiesgo);
            filaRiesgo.Children.Add(CrearBotonDesplegar(pkRiesgoLabel_Tapped, null));
            lbl_cod_riesgo = CrearCodigo();
            filaRiesgo.Children.Add(lbl_cod_riesgo);
            principal.Children.Add(filaRiesgo);

            // Severidad base
            var filaSeveridad = CrearFila();
            var colSeveridad = CrearColumna();
            lbSeveridadLabel = CrearTitulo("Severidad", asapFont);
            colSeveridad.Children.Add(lbSeveridadLabel);
            pkSeveridadLabel = CrearValor(asapFont);
            colSeveridad.Children.Add(pkSeveridadLabel);
            filaSeveridad.Children.Add(colSeveridad);
            filaSeveridad.Children.Add(CrearBotonDesplegar(pkSeveridadLabel_Tapped, "Base"));
            lbSeveridad = CrearCodigo();
            filaSeveridad.Children.Add(lbSeveridad);
            principal.Children.Add(filaSeveridad);

            // Frecuencia base
            var filaFrecuencia = CrearFila();
            var colFrecuencia = CrearColumna();
            lbFrecuenciaLabel = CrearTitulo("Frecuencia", asapFont);
            colFrecuencia.Children.Add(lbFrecuenciaLabel);
            pkFrecuenciaLabel = CrearValor(asapFont);
            colFrecuencia.Children.Add(pkFrecuenciaLabel);
            filaFrecuencia.Children.Add(colFrecuencia);
            filaFrecuencia.Children.Add(CrearBotonDesplegar(pkFrecuenciaLabel_Tapped, "Base"));
            lbFrecuencia = CrearCodigo();
            filaFrecuencia.Children.Add(lbFrecuencia);
            principal.Children.Add(filaFrecuencia);

            var filaBase = CrearFila();
            btnBase = CrearBotonAccion();
            filaBase.Children.Add(btnBase);
            principal.Children.Add(filaBase);

            lbValorBase = new Label { IsVisible = false, FontFamily = asapFont };
            principal.Children.Add(lbValorBase);
            lbColNrBase = new Label { IsVisible = false, FontFamily = asapFont };
            principal.Children.Add(lbColNrBase);

            // Control
            var filaControl = new StackLayout {
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                BackgroundColor = Color.White,
                Margin = new Thickness(0, 2, 0, 0),
                Padding = new Thickness(10, 0, 10, 0)
            };
            lbControl = CrearTitulo("Control", asapFont);
            lbControl.Margin = new Thickness(0, 5, 0, 0);
            filaControl.Children.Add(lbControl);
            edControl = new Editor {
                TextColor = Color.Black,
                FontFamily = asapFont
            };
            edControl.TextChanged += edControl_TextChanged;
            filaControl.Children.Add(edControl);
            principal.Children.Add(filaControl);

            // Severidad residual
            var filaSeveridadResi = CrearFila();
            var colSeveridadResi = CrearColumna();
            lb_SeveridadLabel = CrearTitulo("Severidad", asapFont);
            colSeveridadResi.Children.Add(lb_SeveridadLabel);
            pk_SeveridadLabel = CrearValor(asapFont);
            colSeveridadResi.Children.Add(pk_SeveridadLabel);
            filaSeveridadResi.Children.Add(colSeveridadResi);
            filaSeveridadResi.Children.Add(CrearBotonDesplegar(pkSeveridadLabel_Tapped, "Resi"));
            lb_Severidad = CrearCodigo();
            filaSeveridadResi.Children.Add(lb_Severidad);
            principal.Children.Add(filaSeveridadResi);

            // Frecuencia residual
            var filaFrecuenciaResi = CrearFila();
            var colFrecuenciaResi = CrearColumna();
            lb_FrecuenciaLabel = CrearTitulo("Frecuencia", asapFont);
            colFrecuenciaResi.Children.Add(lb_FrecuenciaLabel);
            pk_FrecuenciaLabel = CrearValor(asapFont);
            colFrecuenciaResi.Children.Add(pk_FrecuenciaLabel);
            filaFrecuenciaResi.Children.Add(colFrecuenciaResi);
            filaFrecuenciaResi.Children.Add(CrearBotonDesplegar(pkFrecuenciaLabel_Tapped, "Resi"));
            lb_Frecuencia = CrearCodigo();
            filaFrecuenciaResi.Children.Add(lb_Frecuencia);
            principal.Children.Add(filaFrecuenciaResi);

            var filaFin = CrearFila();
            btnFin = CrearBotonAccion();
            filaFin.Children.Add(btnFin);
            principal.Children.Add(filaFin);

            lbValorFin = new Label { IsVisible = false };
            principal.Children.Add(lbValorFin);
            lbColNrFin = new Label { IsVisible = false };
            principal.Children.Add(lbColNrFin);

            scroll.Content = principal;
            absLayout.Children.Add(scroll);
            Content = absLayout;
        }

        /// <summary>
        /// Rows are white with a 2-unit top margin and zero spacing in the grey parent, so the grey
        /// shows through as a thin divider between rows.
        /// </summary>
        private StackLayout CrearFila() {
            return new StackLayout {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                Margin = new Thickness(0, 2, 0, 0),
                Padding = new Thickness(10, 0, 10, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White
            };
        }

        private StackLayout CrearColumna() {
            return new StackLayout {
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(0, 5, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0
            };
        }

        private Label CrearTitulo(string texto, string fuente) {
            return new Label {
                Text = texto,
                TextColor = Color.FromHex("#5F6A6A"),
                FontFamily = fuente
            };
        }

        private Label CrearValor(string fuente) {
            return new Label {
                TextColor = Color.Black,
                FontFamily = fuente
            };
        }

        /// <summary>
        /// Hidden labels that hold the code behind each displayed value.
        /// </summary>
        private Label CrearCodigo() {
            return new Label {
                FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
                TextColor = Color.Black,
                IsVisible = false
            };
        }

        /// <summary>
        /// The parameter is set only when given, so a shared handler can read "Base" or "Resi" from
        /// the sender; hazard and risk pass null.
        /// </summary>
        private IconButton CrearBotonDesplegar(EventHandler manejador, string parametro) {
            var boton = new IconButton {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                BackgroundColor = Color.Transparent,
                IsEnabled = true,
                FontSize = 20,
                Text = "fas-chevron-down",
                TextColor = Color.Black,
                WidthRequest = 40
            };
            boton.Clicked += manejador;
            if (parametro != null) {
                boton.CommandParameter = parametro;
            }
            return boton;
        }

        /// <summary>
        /// Action buttons get no text here; white text on a transparent background.
        /// </summary>
        private IconButton CrearBotonAccion() {
            return new IconButton {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent,
                IsEnabled = true,
                FontSize = 20,
                WidthRequest = 60,
                TextColor = Color.White
            };
        }
        #endregion
    }
}
