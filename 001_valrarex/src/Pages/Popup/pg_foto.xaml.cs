/*
 * Shows a message's photo bytes in a popup image, and closes the popup held in a shared variable
 * when the button is clicked.
 */
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using System;
using System.IO;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_foto : PopupPage
    {
        public pg_foto(ent_mensaje entidad)
        {
            InitializeComponent();
            Stream foto = new MemoryStream(entidad.dat_foto);
            // The factory returns the same MemoryStream each time it is called.
            img_foto.Source = Xamarin.Forms.ImageSource.FromStream(() => { return foto; });
        }

        private void IconButton_Clicked(object sender, EventArgs e)
        {
            // The removal is animated and not awaited.
            Navigation.RemovePopupPageAsync(Recursos.VarGlobal._imagen, true);

        }
    }
}
