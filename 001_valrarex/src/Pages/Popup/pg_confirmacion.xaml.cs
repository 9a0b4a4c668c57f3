/*
 * Shows a yes/no popup styled by message type and lets callers await the answer. Show creates a
 * TaskCompletionSource, pushes the popup and waits on its task. The Yes, No and hardware back
 * paths all go through Cerrar, which pops the popup first and then completes the task with true or
 * false.
 */
using System;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_confirmacion : PopupPage
    {
        TaskCompletionSource<bool> _tcs;

        public pg_confirmacion(ent_mensaje entidad)
        {
            InitializeComponent();
            lbl_titulo.Text = entidad.tit_mensaje;
            lbl_texto.Text = entidad.tex_mensaje;
            // The icon and background color both depend on tip_mensaje; any value other than "ERR"
            // or "WAR" gets the information style.
            icon_mensaje.Text = IconoMensaje(entidad.tip_mensaje);
            sl_confirmacion.BackgroundColor = Color.FromHex(ColorMensaje(entidad.tip_mensaje));
        }

        // ERR error, WAR advertencia, INF información
        public static string IconoMensaje(string tip_mensaje)
        {
            switch (tip_mensaje)
            {
                case "ERR":
                    return "fas-times-circle";
                case "WAR":
                    return "fas-exclamation-triangle";
                default:
                    return "fas-info-circle";
            }
        }

        public static string ColorMensaje(string tip_mensaje)
        {
            switch (tip_mensaje)
            {
                case "ERR":
                    return "#DF0101";
                case "WAR":
                    return "#FF8000";
                default:
                    return "#0199DC";
            }
        }

        private async void Si_Clicked(object sender, EventArgs e)
        {
            await Cerrar(true);
        }

        private async void No_Clicked(object sender, EventArgs e)
        {
            await Cerrar(false);
        }

        protected override bool OnBackButtonPressed()
        {
            No_Clicked(this, EventArgs.Empty);
            // Returning true stops the platform back action; back is treated as No, so the awaited
            // result is false.
            return true;
        }

        async Task Cerrar(bool resultado)
        {
            await Navigation.PopPopupAsync();
            // _tcs is null if the popup was opened without Show; in that case closing only pops
            // it.
            _tcs?.SetResult(resultado);
        }

        public async Task<bool> Show()
        {
            _tcs = new TaskCompletionSource<bool>();
            await Navigation.PushPopupAsync(this);
            return await _tcs.Task;
        }
    }
}
