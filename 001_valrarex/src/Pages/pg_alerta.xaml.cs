/*
 * Posts the current user's company code, name and user code to the "aux_alerta" web API endpoint
 * and, on a success status, leaves the page. Both the menu button and a successful send go through
 * Retornar, which pushes MasterDetailPage1 modally with "pg_factores". Text and alert button sizes
 * scale from VarGlobal.i_contenido and App.ScreenSize.
 */
using valrarex.Pages.MasterMenu;
using valrarex.Recursos;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_alerta : ContentPage
    {
        public pg_alerta()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it sets properties on lbTit, lbMsg and
            // ibAlerta, which the XAML creates.
            CargarFontSize();
        }

        private void btnMenu_Clicked(object sender, EventArgs e)
        {
            Retornar();
        }

        private async void Retornar()
        {
            pg_Loading msgPage = new pg_Loading();
            // The loading popup is shown before the modal push is awaited and removed only
            // afterwards, so it covers the navigation.
            await Navigation.PushPopupAsync(msgPage);
            await Navigation.PushModalAsync(new MasterDetailPage1("pg_factores"));
            await Navigation.RemovePopupPageAsync(msgPage);
        }

        private void CargarFontSize()
        {
            int screenWidth = Convert.ToInt32(App.ScreenSize.Width);

            // Example: i_contenido 9 gives title 15, message 10 and alert glyph 80.
            lbTit.FontSize = ((VarGlobal.i_contenido + 1) * 1.5);
            lbMsg.FontSize = (VarGlobal.i_contenido + 1);
            ibAlerta.FontSize = ((VarGlobal.i_contenido + 1) * 8);
            // A width of 360 gives a 240 by 180 button.
            ibAlerta.WidthRequest = Convert.ToInt32(screenWidth / 1.5);
            ibAlerta.HeightRequest = Convert.ToInt32(screenWidth / 2);
        }

        private void btnAlerta_Clicked(object sender, EventArgs e)
        {
            var cls_return = new variable()
            {
                cod_empresa = VarGlobal.cod_empresa,
                nom_usuario = VarGlobal.nom_personal,
                eml_usuario = VarGlobal.cod_usuario,
                result = "",
            };

            HttpResponseMessage httpResponse = VarGlobal.LoadWebApiPost("aux_alerta", cls_return);

            // On a failure status nothing happens and the page stays open.
            if (httpResponse.IsSuccessStatusCode)
            {
                var variable = JsonConvert.DeserializeObject<variable>(httpResponse.Content.ReadAsStringAsync().Result);
                Retornar();
            }
        }

        public class variable
        {
            public string cod_empresa { get; set; }
            public string nom_usuario { get; set; }
            public string eml_usuario { get; set; }
            public string result { get; set; }
        }
    }
}
