/*
 * Builds, in code, the list cell that shows one key factor. The cell has a header with a status
 * icon and a performance name, a divider line and the factor name. Below them is a row of five
 * columns: status value, unit, three goal lines, trend icon and PC value. LoadDataTemplate creates
 * a fresh ViewCell with its own name scope on each call. It binds every changing text, colour and
 * font size to property paths on the cell's binding context, so one layout serves every item.
 * Fonts come from ObtenerFuente, which reads the application resources when the cell is built.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Plugin.Iconize;
using ZALREVIA.Infraestructura.Parametros;

namespace valrarex.Pages
{
	public partial class pg_factores : ContentPage
	{
		private sealed partial class cl
		{
			internal object[] parentValues;
			internal pg_factores root;

			/// <summary>
			/// Each call builds a new view tree and nothing is cached, so no view is shared between
			/// rows. The result is the ViewCell, returned typed as object.
			/// </summary>
			internal object LoadDataTemplate()
			{
				var celda = new ViewCell();
				// The cell gets its own name scope so that the icon can be registered under a name
				// local to this cell, and the same name can exist in every row without clashing.
				var nombres = new NameScope();
				NameScope.SetNameScope(celda, nombres);

				var textoOscuro = Color.FromHex("#2E2E2E");
				var textoValor = Color.FromHex("#626465");

				var contenedor = new StackLayout
				{
					Orientation = StackOrientation.Vertical,
					Margin = new Thickness(0, 10, 0, 0),
					BackgroundColor = Color.FromHex("#F3F2F2"),
					Spacing = 0
				};

				// Cabecera: icono y nombre del desempeño
				var cabecera = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					Spacing = 0,
					Margin = new Thickness(0, 5, 0, 5)
				};

				var iconSincro = new IconLabel
				{
					BackgroundColor = Color.Transparent,
					Margin = new Thickness(10, 5, 10, 0),
					WidthRequest = 30,
					HorizontalOptions = LayoutOptions.End,
					FontSize = 25
				};
				// Both the glyph and its colour come from the item, so a change to either bound
				// property updates the icon in place.
				iconSincro.SetBinding(Label.TextProperty, "ico_desempeno");
				iconSincro.SetBinding(Label.TextColorProperty, "col_desempeno");
				((INameScope)nombres).RegisterName("iconSincro_", iconSincro);
				// StyleId takes the registered name only when it is still unset, so any value
				// assigned earlier is kept.
				if (iconSincro.StyleId == null)
				{
					iconSincro.StyleId = "iconSincro_";
				}
				cabecera.Children.Add(iconSincro);

				var lblDesempeno = new Label
				{
					TextColor = textoOscuro,
					Margin = new Thickness(5, 7, 10, 5),
					FontFamily = ObtenerFuente("QuickFont"),
					HorizontalOptions = LayoutOptions.FillAndExpand
				};
				lblDesempeno.SetBinding(Label.TextProperty, "nom_desempeno");
				// Font size is bound, not fixed. The header and factor name follow int_contenido,
				// while the captions and goal lines follow int_etiqueta, so the item controls both
				// text sizes.
				lblDesempeno.SetBinding(Label.FontSizeProperty, "int_contenido");
				cabecera.Children.Add(lblDesempeno);

				contenedor.Children.Add(cabecera);

				contenedor.Children.Add(new BoxView
				{
					HeightRequest = 1,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					BackgroundColor = Color.FromHex("#DADBDF"),
					Margin = new Thickness(10, 0, 10, 0)
				});

				var lblFactor = new Label
				{
					TextColor = textoOscuro,
					HorizontalOptions = LayoutOptions.StartAndExpand,
					Margin = new Thickness(10, 5, 10, 5),
					FontFamily = ObtenerFuente("QuickFontBold")
				};
				lblFactor.SetBinding(Label.TextProperty, "nom_factorclave");
				lblFactor.SetBinding(Label.FontSizeProperty, "int_contenido");
				contenedor.Children.Add(lblFactor);

				// Detalle: status, medida, metas, tendencia y PC
				var detalle = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					Spacing = 5,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					Margin = new Thickness(10, 0, 0, 10)
				};

				// The column widths of 50, 30, 80, 60 and 30, plus four 5-unit gaps and the
				// 10-unit left margin, make the detail row request about 280 units of width.
				var colStatus = new StackLayout { Orientation = StackOrientation.Vertical, Spacing = 0, WidthRequest = 50 };
				var lblStatus = new Label
				{
					Text = "Status",
					TextColor = textoOscuro,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					FontFamily = ObtenerFuente("AsapFont"),
					HorizontalTextAlignment = TextAlignment.Center
				};
				lblStatus.SetBinding(Label.FontSizeProperty, "int_etiqueta");
				colStatus.Children.Add(lblStatus);

				// Value labels use a fixed size of 26 instead of a bound size. With a height of 35
				// and bottom alignment, the number sits at the foot of its column.
				var lblValor = new Label
				{
					TextColor = textoValor,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					FontSize = 26,
					HorizontalTextAlignment = TextAlignment.Center,
					VerticalTextAlignment = TextAlignment.End,
					HeightRequest = 35,
					FontFamily = ObtenerFuente("AsapFont")
				};
				lblValor.SetBinding(Label.TextProperty, "iv00_factorclave");
				colStatus.Children.Add(lblValor);
				detalle.Children.Add(colStatus);

				var colMedida = new StackLayout { Orientation = StackOrientation.Vertical, Spacing = 0, WidthRequest = 30 };
				// A height of 45 with bottom alignment pushes the unit symbol toward the bottom of
				// its narrow column, next to the status value.
				var lblMedida = new Label
				{
					TextColor = textoOscuro,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					FontSize = 10,
					VerticalTextAlignment = TextAlignment.End,
					HeightRequest = 45,
					FontFamily = ObtenerFuente("AsapFont")
				};
				lblMedida.SetBinding(Label.TextProperty, "sim_medida");
				colMedida.Children.Add(lblMedida);
				detalle.Children.Add(colMedida);

				var colMetas = new StackLayout { Orientation = StackOrientation.Vertical, Spacing = 0, WidthRequest = 80 };
				var lblMin = new Label
				{
					HorizontalOptions = LayoutOptions.FillAndExpand,
					FontFamily = ObtenerFuente("AsapFont"),
					TextColor = Color.FromHex("#F5B041")
				};
				// The format string wraps the bound value, so an ival_min of 12 shows as "Meta
				// Min: 12". The Sat and Sob lines below follow the same pattern.
				lblMin.SetBinding(Label.TextProperty, new Binding("ival_min", stringFormat: "Meta Min: {0}"));
				lblMin.SetBinding(Label.FontSizeProperty, "int_etiqueta");
				colMetas.Children.Add(lblMin);

				var lblSat = new Label
				{
					HorizontalOptions = LayoutOptions.FillAndExpand,
					FontFamily = ObtenerFuente("AsapFont"),
					FontAttributes = FontAttributes.Italic,
					TextColor = Color.FromHex("#45B39D")
				};
				lblSat.SetBinding(Label.TextProperty, new Binding("ival_sat", stringFormat: "Meta Sat: {0}"));
				lblSat.SetBinding(Label.FontSizeProperty, "int_etiqueta");
				colMetas.Children.Add(lblSat);

				var lblSob = new Label
				{
					HorizontalOptions = LayoutOptions.FillAndExpand,
					FontFamily = ObtenerFuente("AsapFont"),
					FontAttributes = FontAttributes.Italic,
					TextColor = Color.FromHex("#3498DB")
				};
				lblSob.SetBinding(Label.TextProperty, new Binding("ival_sob", stringFormat: "Meta Sob: {0}"));
				lblSob.SetBinding(Label.FontSizeProperty, "int_etiqueta");
				colMetas.Children.Add(lblSob);
				detalle.Children.Add(colMetas);

				var colTendencia = new StackLayout { Orientation = StackOrientation.Vertical, Spacing = 0, WidthRequest = 60 };
				var lblTendencia = new Label
				{
					Text = "Tendencia",
					TextColor = textoOscuro,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					HorizontalTextAlignment = TextAlignment.Center,
					FontFamily = ObtenerFuente("AsapFont")
				};
				lblTendencia.SetBinding(Label.FontSizeProperty, "int_etiqueta");
				colTendencia.Children.Add(lblTendencia);

				var icoTendencia = new IconLabel
				{
					FontSize = 26,
					HeightRequest = 30,
					HorizontalTextAlignment = TextAlignment.Center,
					VerticalTextAlignment = TextAlignment.End,
					HorizontalOptions = LayoutOptions.FillAndExpand
				};
				icoTendencia.SetBinding(Label.TextProperty, "ico_tendencia");
				icoTendencia.SetBinding(Label.TextColorProperty, "col_tendencia");
				colTendencia.Children.Add(icoTendencia);
				detalle.Children.Add(colTendencia);

				var colPc = new StackLayout { Orientation = StackOrientation.Vertical, Spacing = 0, WidthRequest = 30 };
				var lblPc = new Label
				{
					Text = "PC",
					TextColor = textoOscuro,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					HorizontalTextAlignment = TextAlignment.Center,
					FontFamily = ObtenerFuente("AsapFont")
				};
				lblPc.SetBinding(Label.FontSizeProperty, "int_etiqueta");
				colPc.Children.Add(lblPc);

				var lblPcValor = new Label
				{
					TextColor = textoValor,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					FontSize = 26,
					VerticalTextAlignment = TextAlignment.End,
					HorizontalTextAlignment = TextAlignment.Center,
					FontFamily = ObtenerFuente("AsapFontBold"),
					HeightRequest = 35
				};
				lblPcValor.SetBinding(Label.TextProperty, "pco_factorclave");
				colPc.Children.Add(lblPcValor);
				detalle.Children.Add(colPc);

				contenedor.Children.Add(detalle);

				celda.View = contenedor;
				return celda;
			}

			/// <summary>
			/// Returns the font family for a resource key. It returns null when there is no current
			/// Application, the key is missing, or the value is neither an OnPlatform&lt;string&gt;
			/// nor a string. A null FontFamily leaves the label on the default font.
			/// </summary>
			private static string ObtenerFuente(string clave)
			{
				object valor;
				if (Application.Current != null && Application.Current.Resources.TryGetValue(clave, out valor))
				{
					// The OnPlatform check has to come first: such a value is not a string, so the
					// plain cast below would turn it into null.
					var porPlataforma = valor as OnPlatform<string>;
					if (porPlataforma != null)
					{
						// The implicit conversion from OnPlatform<string> to string picks the
						// value set for the platform the app is running on.
						return porPlataforma;
					}
					return valor as string;
				}
				return null;
			}
		}
	}
}
