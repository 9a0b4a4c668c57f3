/*
 * Shows a popup of navigation buttons whose visibility depends on the page key passed to the
 * constructor. A tap opens a new MasterDetailPage1 modally for a chosen key. Each tap handler
 * shows a loading popup, pushes the modal page, then removes the loading popup and this popup, in
 * that order.
 */
using System;
using Rg.Plugins.Popup.Extensions; //PushPopupAsync, RemovePopupPageAsync
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_btn : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Static, so it holds the key of the most recently constructed popup and is shared by all
        /// instances.
        /// </summary>
        public static string ruta;
        /// <summary>
        /// Assigned only for "pg_pro_hallazgo_qry". For other keys the Nuevo handler uses whatever
        /// an earlier popup left here, or null if none did.
        /// </summary>
        public static string nuevo;
        
        public pg_btn(string param)
        {
            // Must run first, because the named buttons used by MostrarBotones exist only once the
            // XAML is loaded.
            InitializeComponent();
            ruta=param;
            MostrarBotones(param);
        }
        void MostrarBotones(string param)
        {
            // A null or empty key hides the whole button group.
            if (string.IsNullOrEmpty(param))
            {
                slBotones.IsVisible = false;
                
            }
            else
            {
                switch (param)
                {
                    case "pg_empresa":
                        slBotones.IsVisible = false;
                        break;
                    case "pg_gridmenu":
                        slBotones.IsVisible = false;
                        break;
                    case "pg_sincronizar":
                        slBotones.IsVisible = false;
                        break;
                    case "pg_QRGenerator":
                        slBotones.IsVisible = false;
                        break;
                    // Only the start button is hidden here; the new and exit buttons keep their
                    // XAML visibility.
                    case "pg_pro_tarea_tab":
                        btnInicio.IsVisible = false;
                        break;
                    case "pg_pro_hallazgo_qry":
                        nuevo = "pg_pro_hallazgo_mnt";
                        btnInicio.IsVisible=true;
                        btnNuevo.IsVisible=true;
                        btnSalir.IsVisible=false;
                        break;
                    case "pg_pro_hallazgo_det":
                        btnInicio.IsVisible = false;
                        btnNuevo.IsVisible=false;
                        break;
                    case "pg_pro_hallazgo_mnt":
                        btnInicio.IsVisible = false;
                        btnNuevo.IsVisible=false;
                        btnSalir.IsVisible=true;
                        break;
                    // Unrecognised keys leave every button as the XAML defines it.
                    default:
                        break;
                }
            }
        }
        private async void Nuevo_TapGestureRecognizer(object sender, EventArgs e)
        {
            pg_Loading loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);
                    
            await Navigation.PushModalAsync(new Pages.MasterMenu.MasterDetailPage1(nuevo));

            // The loading popup is removed only after the modal push completes, so it stays
            // visible during the transition.
            await Navigation.RemovePopupPageAsync(loadingPage);
           
            await Navigation.RemovePopupPageAsync(this);
        }

        private async void Inicio_TapGestureRecognizer(object sender, EventArgs e)
        {
            pg_Loading loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);
        
            await Navigation.PushModalAsync(new Pages.MasterMenu.MasterDetailPage1("pg_gridmenu"));
            
            await Navigation.RemovePopupPageAsync(loadingPage);
        
            await Navigation.RemovePopupPageAsync(this);
        }

        private async void Salir_TapGestureRecognizer(object sender, EventArgs e)
        {
            pg_Loading loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);
            
            // The return key is read when the tap happens, not when the popup was built.
            await Navigation.PushModalAsync(new Pages.MasterMenu.MasterDetailPage1(Recursos.VarGlobal.retorno));
            
            await Navigation.RemovePopupPageAsync(loadingPage);
           
            await Navigation.RemovePopupPageAsync(this);
        }
    }
}
