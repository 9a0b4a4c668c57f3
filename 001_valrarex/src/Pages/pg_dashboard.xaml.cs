/*
 * Shows a refreshable list of chart items for one unit, fetched from a web API for module "OC" and
 * a chosen period type. The constructor stores the unit and starts a first load. Each load goes
 * through ListarGrafico, which runs ImportarFactores on a background thread; UI changes are sent
 * back to the main thread. Choosing a period in the popup sets ps_tip_periodo, and tapping a list
 * item replaces ps_unidad; either action then reloads the list.
 */
using Newtonsoft.Json;
using Plugin.Connectivity;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using valrarex.Pages.Popup;
using valrarex.Pages.MasterMenu;
using Rg.Plugins.Popup.Extensions;

namespace valrarex.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_dashboard : ContentPage
    {
        public string ps_unidad = "";
        /// <summary>
        /// Stays empty until the period popup returns "M" or "S". While it is empty
        /// ImportarFactores sends no request, so the constructor's first load only shows the prompt
        /// text.
        /// </summary>
        public string ps_tip_periodo = "";
        public pg_dashboard(string s_unidad)
        {
            ps_unidad = s_unidad;
            InitializeComponent();
            CargarFontSize();
            ListarGrafico();
        }
        private void CargarFontSize()
        {
            lbTitModulo.FontSize = Recursos.VarGlobal.i_contenido;
            lbTitPeriodo.FontSize = Recursos.VarGlobal.i_contenido;
            pkPeriodo.FontSize = Recursos.VarGlobal.i_contenido;
        }

        /// <summary>
        /// Callers do not wait for this to finish. Any exception from the request or from JSON
        /// parsing is only written to debug output, and the list already shown stays as it was.
        /// </summary>
        private async void ListarGrafico()
        {
            try
            {
                await Task.Run(() => ImportarFactores());
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }
        }
        private void ImportarFactores()
        {
            List<lc_rep_chart> lista;
            if (CrossConnectivity.Current.IsConnected)
            {
                if (ps_tip_periodo != "")
                {
                    // The request body carries the global company code, the current unit, the
                    // fixed module "OC" and the selected period type.
                    var content = Recursos.VarGlobal.LoadWebApiPost("rep_dashboard",
                        new lc_rep_chart
                        {
                            cod_empresa = Recursos.VarGlobal.cod_empresa,
                            cod_unidad = ps_unidad,
                            cod_modulo = "OC",
                            tip_periodo = ps_tip_periodo
                        });
                    if (content.IsSuccessStatusCode)
                    {
                        // Reads the body synchronously with .Result; this code runs on the
                        // Task.Run thread, not the UI thread.
                        lista = JsonConvert.DeserializeObject<List<lc_rep_chart>>(content.Content.ReadAsStringAsync().Result);
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // An empty result changes nothing: the message panel stays visible and
                            // the previous ItemsSource is kept.
                            if (lista.Count > 0)
                            {
                                slMensaje.IsVisible = false;
                                CargarGrafico(lista);
                            }
                        });
                    }
                }
                else
                {
                    Device.BeginInvokeOnMainThread(() => lbiMensaje.Text = "Seleccionar Periodo");
                }
            }
            else
            {
                Device.BeginInvokeOnMainThread(() => lbiMensaje.Text = "Buscando Conexión a Internet");
            }
        }
        private void CargarGrafico(List<lc_rep_chart> lista)
        {
            for (int i = 0; i < lista.Count; i++)
            {
                // Sizes each item's image from the screen width. For example, a width of 400 gives
                // ancho_foto 350 and altura_foto 200.
                lista[i].ancho_foto = System.Convert.ToInt32(App.ScreenSize.Width) - 50;
                lista[i].altura_foto = System.Convert.ToInt32(App.ScreenSize.Width * 0.5);
            }
            AccionlistView.ItemsSource = lista;
        }
        private void AccionlistView_Refreshing(object sender, System.EventArgs e)
        {
            ListarGrafico();
            // This is set right after the reload starts, because ListarGrafico is not awaited, so
            // the spinner stops before new data arrives.
            AccionlistView.IsRefreshing = false;
        }

        private void SeleccionarEstructura(object sender, SelectedItemChangedEventArgs e)
        {
            var item = (lc_rep_chart)e.SelectedItem;
            // The tapped item's codigo becomes the new unit, so the list reloads for that unit
            // with the same period.
            ps_unidad = item.codigo;
            ListarGrafico();
        }


        private async void pkPeriodo_Tapped(object sender, EventArgs e)
        {
            List<ent_mensaje> lst_mensaje = new List<ent_mensaje>();
            //cadena para el titulo de la grilla lista
            Recursos.VarGlobal.tit_mensaje = "PERIODO";
            lst_mensaje.Add(new ent_mensaje { cod_mensaje = "M", ico_mensaje = "fas-check", tex_mensaje = "Últimos 12 Meses" });
            lst_mensaje.Add(new ent_mensaje { cod_mensaje = "S", ico_mensaje = "fas-check", tex_mensaje = "Últimos 12 Semanas" });

            var popup = new Popup.pg_lista(lst_mensaje);
            var result = await popup.Show();

            if (result != null)
            {
                ps_tip_periodo = result;
                // Turns the returned code back into its display text, using the same list that fed
                // the popup.
                pkPeriodo.Text = lst_mensaje.Where(x => x.cod_mensaje == result).FirstOrDefault().tex_mensaje.ToString();
                ListarGrafico();
            }
        }

        private async void btnMenu_Clicked(object sender, EventArgs e)
        {
            pg_Loading loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);
            // The loading popup covers the time it takes to push the modal menu page, and is
            // removed once the push completes.
            await Navigation.PushModalAsync(new MasterDetailPage1("pg_factores", null));
            await Navigation.RemovePopupPageAsync(loadingPage);
        }

        /// <summary>
        /// Used both as the request body and as each response row. The two image sizes are filled
        /// in locally, only for layout.
        /// </summary>
        private class lc_rep_chart
        {
            public string cod_empresa { get; set; }
            public string cod_unidad { get; set; }
            public string nom_unidad { get; set; }
            public string cod_modulo { get; set; }
            public string tip_periodo { get; set; }
            public string cod_periodo { get; set; }
            public string nom_periodo { get; set; }

            public string codigo { get; set; }
            public string descripcion { get; set; }
            public string ruta { get; set; }
            public string cod_anio { get; set; }

            public int altura_foto { get; set; }
            public int ancho_foto { get; set; }
        }
    }
}
