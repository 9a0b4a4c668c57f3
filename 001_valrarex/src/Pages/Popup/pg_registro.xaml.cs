/*
 * Shows a short-lived popup with the count of records pending sync, read from VarGlobal when the
 * page is built, and removes itself four seconds after it appears.
 */
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_registro : PopupPage
    {
        public pg_registro()
        {
            InitializeComponent();
            lb_conteo.Text = "Tiene " + Recursos.VarGlobal.alerta_can_registro + " registro(s) pendientes de sincronizar";
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            HidePopup();
        }

        async void HidePopup()
        {
            // HidePopup is started without being awaited, so OnAppearing returns at once while the
            // delay runs.
            await System.Threading.Tasks.Task.Delay(4000);
            await Navigation.RemovePopupPageAsync(this);
        }
    }
}
