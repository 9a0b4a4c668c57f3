/*
 * Shows a one-button message popup built from an ent_mensaje, where an explicit icon or colour in
 * the entity wins and otherwise both come from pg_confirmacion's helpers keyed on tip_mensaje;
 * Aceptar removes this page from the popup stack.
 */
using System;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_mensaje : PopupPage
    {
        public pg_mensaje(ent_mensaje entidad)
        {
            InitializeComponent();
            lbl_titulo.Text = entidad.tit_mensaje;
            lbl_texto.Text = entidad.tex_mensaje;
            icon_mensaje.Text = entidad.ico_mensaje ?? pg_confirmacion.IconoMensaje(entidad.tip_mensaje);
            sl_mensaje.BackgroundColor = Color.FromHex(entidad.col_mensaje ?? pg_confirmacion.ColorMensaje(entidad.tip_mensaje));
        }

        private async void Aceptar_Clicked(object sender, EventArgs e)
        {
            await Navigation.RemovePopupPageAsync(this);
        }
    }
}
