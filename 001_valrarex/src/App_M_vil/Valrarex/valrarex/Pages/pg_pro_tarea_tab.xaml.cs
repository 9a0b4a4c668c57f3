using valrarex.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Procesos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_tarea_tab : TabbedPage
    {
        
    }
}
