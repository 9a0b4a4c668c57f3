/*
 * A popup page shows a fixed disabled-option message and dismisses itself four seconds after
 * appearing.
 */
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_msg : PopupPage
    {
        public pg_msg()
        {
            InitializeComponent();
            var count = Recursos.VarGlobal.alerta_can_registro;
            lb_conteo.Text = "Opción deshabilitada";
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Not awaited, so OnAppearing returns at once while the delay runs in the background.
            HidePopup();
        }

        async void HidePopup()
        {
            await System.Threading.Tasks.Task.Delay(4000);
            // After the 4000 ms wait, removes the topmost popup from the popup stack.
            await Navigation.PopPopupAsync();
        }
    }
}
