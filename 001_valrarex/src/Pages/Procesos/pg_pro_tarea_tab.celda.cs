/*
 * Builds the visual template for one task in a list shown by this tabbed page. CrearCeldaTarea
 * assembles a one-column Grid of thirteen rows, and every text, color, font size and progress-bar
 * width in it comes from a binding to the item the cell is given. Small helpers make the repeated
 * pieces: an icon row, a bound label, and a button that carries its item and calls a handler
 * passed in by the caller. Font families are looked up by resource key, first in the page's
 * resources and then in the application's. The static colors are shared by every cell built.
 */
using Plugin.Iconize;
using System;
using Xamarin.Forms;

namespace valrarex.Pages.Procesos
{
    public partial class pg_pro_tarea_tab : TabbedPage
    {
        /// <summary>
        /// Used for every row icon and for the button text.
        /// </summary>
        private static readonly Color colorIconoCelda = Color.FromHex("#0199DC");
        private static readonly Color colorTextoCelda = Color.FromHex("#2E2E2E");
        private static readonly Color colorEtiquetaCelda = Color.FromHex("#5F6A6A");
        /// <summary>
        /// Shared by the header strip at the top and the button bar at the bottom, so both ends of
        /// a cell match.
        /// </summary>
        private static readonly Color colorCabeceraCelda = Color.FromHex("#E7E7E7");

        #region PLANTILLA TAREA
        /// <summary>
        /// Each call builds a new, independent set of views with no data in them. Values appear
        /// only once the cell receives a BindingContext that has the bound property names.
        /// </summary>
        internal ViewCell CrearCeldaTarea()
        {
            Grid grid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(5, 5, 5, 10),
                BackgroundColor = Color.White
            };

            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            // Row index to content: 0 header, 1 empty 1-unit line, 2 code and risk, 3 date and
            // state, 4 description (Auto), 5 location, 6 requester, 7 "Avance" title, 8 bar with
            // percentage, 9 origin, 10 last comment (Auto), 11 empty 4-unit spacer, 12 buttons.
            // Rows 1 and 11 never get a child, so they only add space.
            GridLength[] altos =
            {
                new GridLength(30), new GridLength(1), new GridLength(20), new GridLength(20),
                GridLength.Auto, new GridLength(20), new GridLength(20), new GridLength(20),
                new GridLength(20), new GridLength(20), GridLength.Auto, new GridLength(4),
                new GridLength(50)
            };

            foreach (GridLength alto in altos)
            {
                grid.RowDefinitions.Add(new RowDefinition { Height = alto });
            }

            // Cabecera con la unidad
            StackLayout cabecera = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                BackgroundColor = colorCabeceraCelda
            };
            Label unidad = new Label
            {
                TextColor = colorTextoCelda,
                Margin = new Thickness(10, 8, 0, 5),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontFamily = ObtenerFuenteCelda("QuickFont")
            };
            unidad.SetBinding(Label.TextProperty, "nom_unidad");
            // The header's font size comes from the item's int_contenido, so the data decides the
            // text size.
            unidad.SetBinding(Label.FontSizeProperty, "int_contenido");
            cabecera.Children.Add(unidad);
            grid.Children.Add(cabecera, 0, 0);

            // Código de tarea y nivel de riesgo
            StackLayout codigo = CrearFilaIcono("fas-key");
            codigo.Children.Add(CrearEtiquetaCelda("cod_tarea", colorEtiquetaCelda, "AsapFont"));
            Label riesgo = CrearEtiquetaCelda("nom_tblnivelriesgo", colorTextoCelda, "AsapFont");
            // This binding replaces the fixed colorTextoCelda set by CrearEtiquetaCelda, so the
            // risk name is drawn in the item's niv_color.
            riesgo.SetBinding(Label.TextColorProperty, "niv_color");
            codigo.Children.Add(riesgo);
            grid.Children.Add(codigo, 0, 2);

            // Fecha y estado
            StackLayout fecha = CrearFilaIcono("far-calendar-alt");
            fecha.BackgroundColor = Color.Transparent;
            fecha.Children.Add(CrearEtiquetaCelda("fecha", colorEtiquetaCelda, "AsapFont"));
            fecha.Children.Add(CrearEtiquetaCelda("nom_estado", colorTextoCelda, "AsapFont"));
            grid.Children.Add(fecha, 0, 3);

            // Descripción
            Label descripcion = new Label
            {
                TextColor = colorTextoCelda,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                FontFamily = ObtenerFuenteCelda("QuickFontBold"),
                Margin = new Thickness(10, 0, 10, 0)
            };
            descripcion.SetBinding(Label.TextProperty, "des_tarea");
            descripcion.SetBinding(Label.FontSizeProperty, "int_contenido");
            grid.Children.Add(descripcion, 0, 4);

            // Ubicación
            StackLayout ubicacion = CrearFilaIcono("fas-map-marker-alt");
            ubicacion.Children.Add(CrearEtiquetaCelda("nom_ubicacion", colorEtiquetaCelda, "AsapFont"));
            grid.Children.Add(ubicacion, 0, 5);

            // Solicitante
            StackLayout solicitante = CrearFilaIcono("fas-user");
            // Passing null skips the FontFamily assignment, so this label keeps the default font.
            solicitante.Children.Add(CrearEtiquetaCelda("nom_sol_personal", colorEtiquetaCelda, null));
            grid.Children.Add(solicitante, 0, 6);

            // Avance
            Label tituloAvance = new Label
            {
                Text = "Avance",
                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                Margin = new Thickness(0, 5, 0, 0),
                TextColor = colorEtiquetaCelda,
                FontFamily = ObtenerFuenteCelda("QuickFontBold"),
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            grid.Children.Add(tituloAvance, 0, 7);

            // Two boxes sit side by side with zero spacing on a black strip 16 units high. Their
            // widths are bound separately, so the bar's length is their sum. For example, 120
            // green and 80 light gives a 200-unit bar that is 60 percent green.
            StackLayout barra = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                BackgroundColor = Color.Black,
                Spacing = 0,
                Margin = new Thickness(10, 0, 10, 0),
                HeightRequest = 16
            };
            BoxView avanceHecho = new BoxView
            {
                HeightRequest = 16,
                BackgroundColor = Color.FromHex("#41C571"),
                HorizontalOptions = LayoutOptions.Start
            };
            avanceHecho.SetBinding(VisualElement.WidthRequestProperty, "i_avance_ini");
            barra.Children.Add(avanceHecho);
            BoxView avancePendiente = new BoxView
            {
                HeightRequest = 16,
                BackgroundColor = Color.FromHex("#F7F7F7"),
                HorizontalOptions = LayoutOptions.Start
            };
            avancePendiente.SetBinding(VisualElement.WidthRequestProperty, "i_avance_fin");
            barra.Children.Add(avancePendiente);
            grid.Children.Add(barra, 0, 8);

            Label porcentaje = new Label
            {
                BackgroundColor = Color.Transparent,
                TextColor = colorEtiquetaCelda,
                FontFamily = ObtenerFuenteCelda("AsapFontMedium"),
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            // The label is placed in row 8, the same cell as the bar. Because it is added later,
            // it is drawn on top of the bar. With i_avance 45 it shows "45 %".
            porcentaje.SetBinding(Label.TextProperty, new Binding("i_avance", stringFormat: "{0} %"));
            porcentaje.SetBinding(Label.FontSizeProperty, "int_etiqueta");
            grid.Children.Add(porcentaje, 0, 8);

            // Origen
            StackLayout origen = CrearFilaIcono("fas-random");
            origen.Children.Add(CrearEtiquetaCelda("des_origen", colorEtiquetaCelda, null));
            grid.Children.Add(origen, 0, 9);

            // Último comentario
            StackLayout comentario = CrearFilaIcono("far-comments");
            Label avance = CrearEtiquetaCelda("des_avance", colorEtiquetaCelda, null);
            // Italic marks this row as a comment and sets it apart from the other plain labels.
            avance.FontAttributes = FontAttributes.Italic;
            comentario.Children.Add(avance);
            grid.Children.Add(comentario, 0, 10);

            // Botones
            StackLayout botones = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0),
                BackgroundColor = colorCabeceraCelda
            };
            // The handlers receive the button as sender. Its CommandParameter holds the whole
            // bound task, which lets them tell which cell was tapped.
            botones.Children.Add(CrearBotonCelda("ATENDER", btnAtender_Clicked));
            botones.Children.Add(CrearBotonCelda("COMENTAR", btnComentar_Clicked));
            grid.Children.Add(botones, 0, 12);

            return new ViewCell { View = grid };
        }

        /// <summary>
        /// Starts a horizontal row whose first child is a 20-unit-wide Iconize icon for the given
        /// key. Callers append their labels after it, so the icon always stays on the left.
        /// </summary>
        private StackLayout CrearFilaIcono(string icono)
        {
            StackLayout fila = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            fila.Children.Add(new IconLabel
            {
                Text = icono,
                TextColor = colorIconoCelda,
                WidthRequest = 20,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = 14,
                Margin = new Thickness(10, 5, 0, 0)
            });

            return fila;
        }

        /// <summary>
        /// ruta is the binding path for the text. The font size is always bound to int_etiqueta,
        /// whichever label this is. A null fuente leaves the font family unset.
        /// </summary>
        private Label CrearEtiquetaCelda(string ruta, Color color, string fuente)
        {
            Label etiqueta = new Label
            {
                TextColor = color,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 6, 0, 0)
            };

            if (fuente != null)
            {
                etiqueta.FontFamily = ObtenerFuenteCelda(fuente);
            }

            etiqueta.SetBinding(Label.TextProperty, ruta);
            etiqueta.SetBinding(Label.FontSizeProperty, "int_etiqueta");
            return etiqueta;
        }

        private Button CrearBotonCelda(string texto, EventHandler clicked)
        {
            Button boton = new Button
            {
                Text = texto,
                BackgroundColor = Color.Transparent,
                TextColor = colorIconoCelda,
                FontFamily = ObtenerFuenteCelda("AsapFont"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(10, 5, 0, 5)
            };

            boton.SetBinding(Button.FontSizeProperty, "int_contenido");
            // The path "." binds the parameter to the BindingContext itself, which is the full
            // item rather than one of its properties.
            boton.SetBinding(Button.CommandParameterProperty, ".");
            // Each button in each built cell gets its own subscription to the handler passed in.
            boton.Clicked += clicked;
            return boton;
        }

        /// <summary>
        /// The page's own resources are checked before the application's, so a page-level key wins
        /// over an application-level one. If the value stored under the key is not a string, the
        /// cast throws. If neither dictionary has the key, null is returned and the caller's
        /// FontFamily falls back to the default.
        /// </summary>
        private string ObtenerFuenteCelda(string clave)
        {
            object valor;

            if (this.Resources != null && this.Resources.TryGetValue(clave, out valor))
            {
                return (string)valor;
            }

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(clave, out valor))
            {
                return (string)valor;
            }

            return null;
        }
        #endregion
    }
}
