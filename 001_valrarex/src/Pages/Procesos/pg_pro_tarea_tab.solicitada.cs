/*
 * Extends the tabbed page with a nested view-model part that holds a reference to a page instance
 * and an array of untyped values.
 */
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using usuario_global = valrarex.App;
namespace valrarex.Pages.Procesos
{
    public partial class pg_pro_tarea_tab : TabbedPage
    {
        private sealed partial class vm
        {
            internal object[] parentValues;
            /// <summary>
            /// Reference to a tabbed page instance, so the view model can reach that page.
            /// </summary>
            internal pg_pro_tarea_tab root;
        }
        #region eventos
        #endregion
        #region metodos
        #endregion
    }
}
