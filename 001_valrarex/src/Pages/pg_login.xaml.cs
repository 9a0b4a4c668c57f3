/*
 * Signs a user in: it checks that both fields are filled, posts the credentials, and on success
 * stores the returned user and opens the menu on the synchronization page.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Pages.MasterMenu;
using valrarex.Pages.Popup;
using valrarex.Recursos;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_login : ContentPage
    {
        public pg_login()
        {
            InitializeComponent();
        }

        // La Web API comprueba usuario y contraseña; el usuario aceptado queda en lc_acc_usuario
        private async void btnIngresar_Clicked(object sender, EventArgs e)
        {
            // A user name made only of spaces is rejected, but the password is only checked for
            // being empty.
            if (string.IsNullOrWhiteSpace(edUsuario.Text) || string.IsNullOrEmpty(edClave.Text))
            {
                VarGlobal._mensaje = new pg_mensaje(new ent_mensaje { tip_mensaje = "ERR", tit_mensaje = "Error de validación", tex_mensaje = "Ingrese usuario y contraseña." });
                await Navigation.PushPopupAsync(VarGlobal._mensaje);
                return;
            }

            var loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);

            // The user name is trimmed; the password is sent exactly as typed.
            var entidad = new lc_acc_usuario { cod_usuario = edUsuario.Text.Trim(), cla_usuario = edClave.Text };
            HttpResponseMessage response = await Task.Run(() => VarGlobal.LoadWebApiPost("acc_usuario", entidad));
            string contenido = await response.Content.ReadAsStringAsync();
            lc_acc_usuario body;
            // If the body is not valid JSON, body becomes null, so the code below must handle a
            // missing body.
            try
            {
                body = JsonConvert.DeserializeObject<lc_acc_usuario>(contenido);
            }
            catch (JsonException)
            {
                body = null;
            }

            // The loading popup is removed before both the error path and the success path.
            await Navigation.RemovePopupPageAsync(loadingPage);

            if (!response.IsSuccessStatusCode)
            {
                // A server error text in s_error is shown under a user-error title. Without one, a
                // generic connection message is used.
                VarGlobal._mensaje = new pg_mensaje(new ent_mensaje
                {
                    tip_mensaje = "ERR",
                    tit_mensaje = body?.s_error == null ? "Error de Conexión" : "Error de Usuario",
                    tex_mensaje = body?.s_error ?? "No se pudo conectar con el servidor."
                });
                await Navigation.PushPopupAsync(VarGlobal._mensaje);
                return;
            }

            // This runs only on a success status, and uses the deserialized body as the stored
            // user and the session's cod_usuario.
            new lc_acc_usuario_Data().Insertar(body);
            VarGlobal.cod_usuario = body.cod_usuario;
            await Navigation.PushModalAsync(new MasterDetailPage1("pg_sincronizar"));
        }
    }
}
