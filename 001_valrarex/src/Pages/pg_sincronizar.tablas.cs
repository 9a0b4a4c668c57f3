/*
 * Supplies list rows that show table names for the synchronization page, plus a resource lookup
 * that the row template uses for its font. Each row is a label bound to an item's "tabla" value
 * inside two stacked layouts. Font lookup checks the page's resources before the application's.
 * The page also holds a static handle to the local database and a public flag.
 */
using Xamarin.Forms;
using Plugin;
using Plugin.Iconize;
using Plugin.Permissions;
using Rg.Plugins.Popup.Extensions;
using Newtonsoft.Json;
using ZALREVIA.Infraestructura.Parametros;
using System.Xml.Serialization;
using valrarex.Data.StandarDB;
using SQLite;

namespace valrarex.Pages
{
    public partial class pg_sincronizar : ContentPage
    {
        class syn_auxiliar
        {
            public string tabla { get; set; }
            public string empresa { get; set; }
            public string unidad { get; set; }
            public string codigo { get; set; }
            public string nombre { get; set; }
            public int orden { get; set; }
            public string modulo { get; set; }
            public string opcion { get; set; }
        }
        class syn_tablas
        {
            public string tabla { get; set; }
            public string modulo { get; set; }
            public int sincronizado { get; set; }
        }

        private DataTemplate CrearPlantillaTabla()
        {
            // The factory runs once per cell the list creates, so each row gets its own label and
            // layouts. Items must expose a readable "tabla" property, as both nested classes here
            // do.
            return new DataTemplate(() =>
            {
                var lblTablaItem = new Label
                {
                    FontSize = 12,
                    TextColor = Color.FromRgb(125, 124, 126),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(10, 0, 0, 0),
                    FontFamily = (string)BuscarRecurso("AsapFont")
                };
                lblTablaItem.SetBinding(Label.TextProperty, "tabla");

                var slFila = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.Fill,
                    Margin = new Thickness(0, 1, 0, 0),
                    Padding = new Thickness(5),
                    BackgroundColor = Color.Transparent
                };
                slFila.Children.Add(lblTablaItem);

                var slContenedor = new StackLayout
                {
                    Spacing = 0,
                    BackgroundColor = Color.Transparent
                };
                slContenedor.Children.Add(slFila);

                return new ViewCell { View = slContenedor };
            });
        }

        /// <summary>
        /// Page resources win over application resources when both define the key; null means
        /// neither has it, or neither dictionary exists.
        /// </summary>
        private object BuscarRecurso(string clave)
        {
            object valor;
            if (Resources != null && Resources.TryGetValue(clave, out valor))
                return valor;
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(clave, out valor))
                return valor;
            return null;
        }

        /// <summary>
        /// Static, so every pg_sincronizar instance shares this one database handle, taken once
        /// from LocalDB.Instance when the type initializes.
        /// </summary>
        private static LocalDB DB = LocalDB.Instance;
        public bool b_subir_cont = false;
    }
}
