using valrarex.Data.DataLite;
using valrarex.Pages;
using valrarex.Pages.MasterMenu;
using valrarex.Recursos;
using Xamarin.Forms;

namespace valrarex
{
    public partial class App : Application
    {
        // Tamaño de la pantalla en DIP; lo fija MainActivity
        public static Size ScreenSize { get; set; }

        public App()
        {
            InitializeComponent();

            // Sin usuario guardado se inicia sesión; con él, se empieza sincronizando
            var usuario = new lc_acc_usuario_Data().ListarUno();
            if (usuario == null)
            {
                MainPage = new NavigationPage(new pg_login());
            }
            else
            {
                VarGlobal.cod_usuario = usuario.cod_usuario;
                MainPage = new MasterDetailPage1("pg_sincronizar");
            }
        }
    }
}
