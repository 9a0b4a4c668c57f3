using valrarex.Models;
using valrarex.Services;
using valrarex.Services.DataProcess;
using valrarex.Services.LocalData;
using valrarex.Services.Process;
using valrarex.Services.Storages;
using valrarex.ViewModels.Procesos;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static valrarex.Services.Extencions.FechaUtil;
using static valrarex.Services.LocalData.SqliteStorage;
using static valrarex.ViewModels.VModelAdjunto;
using usuario_global = valrarex.App;
namespace valrarex.Pages.Procesos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_tarea_tab : TabbedPage
    {
        private sealed partial class vm
        {
            internal object[] parentValues;
            internal pg_pro_tarea_tab root;
        }
        #region eventos
        #endregion
        #region metodos
        #endregion
    }
}
