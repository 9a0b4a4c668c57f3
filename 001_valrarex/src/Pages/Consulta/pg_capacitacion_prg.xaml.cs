/*
 * Lists the signed-in person's training courses for the current year. The constructor starts
 * ListarResultados, which runs ImportarResultados on a background thread. ImportarResultados posts
 * the company, year and person codes to the web API and deserializes the reply. It then switches
 * to the main thread, where CargarResultado colours each row and binds the list. Pull-to-refresh
 * repeats the same load, and the menu button opens the main menu page behind a loading popup.
 */
using valrarex.Recursos;
using valrarex.Data.ORM;
using valrarex.Pages.MasterMenu;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using Plugin.Iconize;
using Plugin.Connectivity;
using Xamarin.Essentials;

namespace valrarex.Pages.Consulta
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_capacitacion_prg : ContentPage
    {
        #region "Estructura de Datos"
        /// <summary>
        /// Row model filled from the API's JSON. The colour, flag and size members are then set or
        /// overwritten locally in CargarResultado.
        /// </summary>
        class lc_rep_capacitacion
        {
            public string cod_curso { get; set; }
            public string tit_curso { get; set; }
            public string prg_fecha { get; set; }
            public string ult_fecha { get; set; }

            public string fin_nota { get; set; }
            public string res_nota { get; set; }
            public string com_nota { get; set; }
            public string vig_nota { get; set; }
            public string des_nota { get; set; }
            public string ico_nota { get; set; }
            public string col_nota { get; set; }

            public string estado { get; set; }
            public bool ver_detalle { get; set; }
            public int int_etiqueta { get; set; }
            public int int_contenido { get; set; }
        }
        #endregion

        #region "Incio"
        public pg_capacitacion_prg()
        {
            InitializeComponent();

            // The load is not awaited, so the constructor returns and the name label is set before
            // any results arrive.
            ListarResultados();

            lbPer.Text = VarGlobal.nom_personal.Trim();
        }
        #endregion


        #region "Lectura api"
        private async void ListarResultados()
        {
            try
            {
                // The work runs off the UI thread, so the blocking HTTP call inside does not
                // freeze the page. Exceptions thrown there come back through the await and reach
                // the catch below.
                await System.Threading.Tasks.Task.Run(() =>
                {
                    ImportarResultados();
                });
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }
        }

        private void ImportarResultados()
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                HttpResponseMessage accion = VarGlobal.LoadWebApiPost("rep_capacitacion", new lc_acc_usuario
                {
                    cod_empresa = VarGlobal.cod_empresa,
                    cod_anio = DateTime.Now.Year.ToString().Trim(),
                    cod_personal = VarGlobal.cod_personal
                });

                if (accion.IsSuccessStatusCode)
                {
                    // Blocking on .Result is acceptable here only because this method runs on a
                    // background task.
                    var lista = JsonConvert.DeserializeObject<List<lc_rep_capacitacion>>(accion.Content.ReadAsStringAsync().Result);

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // On an empty list the message panel stays visible and the list keeps its
                        // previous items.
                        if (lista.Count > 0)
                        {
                            slMensaje.IsVisible = false;
                            CargarResultado(lista);
                        }
                    });
                }
            }
            else
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // With no connection, only the message text changes and no request is made.
                    lbiMensaje.Text = "Buscando Conexión a Internet";
                });
            }
        }

        private void CargarResultado(List<lc_rep_capacitacion> lista)
        {
            for (int i = 0; i < lista.Count; i++)
            {
                // Each row gets a copy of the global size values.
                lista[i].int_etiqueta = VarGlobal.i_etiqueta;
                lista[i].int_contenido = VarGlobal.i_contenido;
                // Details show only when a last date is present and not blank.
                lista[i].ver_detalle = lista[i].ult_fecha.Trim().Length > 0;

                // Each known status code maps to a colour, for example "N" gives "#FC6646". Any
                // other code leaves col_nota as it came from the JSON.
                switch (lista[i].estado)
                {
                    case "S":
                        lista[i].col_nota = "#87c700";
                        break;
                    case "N":
                        lista[i].col_nota = "#FC6646";
                        break;
                    case "V":
                        lista[i].col_nota = "firebrick";
                        break;
                    case "X":
                        lista[i].col_nota = "#F5B041";
                        break;
                    case "P":
                        lista[i].col_nota = "#4392BA";
                        break;
                }
            }

            AccionlistView.ItemsSource = lista;
        }
        #endregion

        #region "Atencion de eventos"
        void AccionlistView_Refreshing(System.Object sender, System.EventArgs e)
        {
            ListarResultados();
            // The refresh spinner is cleared at once, because ListarResultados returns before the
            // load finishes.
            AccionlistView.IsRefreshing = false;
        }

        private async void btnMenu_Clicked(object sender, EventArgs e)
        {
            pg_Loading myloadin = new pg_Loading();
            await Navigation.PushPopupAsync(myloadin);

            // The loading popup stays up until the modal push completes, and is then removed.
            await Navigation.PushModalAsync(new MasterDetailPage1("pg_factores"));

            await Navigation.RemovePopupPageAsync(myloadin);
        }
        #endregion

    }
}
