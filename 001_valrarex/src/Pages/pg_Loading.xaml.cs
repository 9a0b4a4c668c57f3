/*
 * Loading popup that swallows the back button by returning true, so only code can remove it.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_Loading : PopupPage
    {
        public pg_Loading()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            return true;
        }
    }
}
