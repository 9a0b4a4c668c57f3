/*
 * Builds the app's main shell: a side menu filtered to the current company, and a detail area
 * holding the page named by a string. The constructor and menu selection both go through Abrir,
 * which maps a page name to a new page instance. Every result is wrapped in a fresh NavigationPage
 * so the opened page can push further pages. Choosing a menu entry also records its module in
 * VarGlobal and resets the shared hallazgo record before the page is built.
 */
using System.Linq;
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Pages.Consulta;
using valrarex.Pages.Procesos;
using valrarex.Recursos;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.MasterMenu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterDetailPage1 : MasterDetailPage
    {
        // pagina: el nombre de la página que se abre en el detalle
        public MasterDetailPage1(string pagina, object parametro = null)
        {
            InitializeComponent();
            // Menu rows are read once at construction; entries of other companies are dropped.
            lvMenu.ItemsSource = new lc_acc_menu_Data().Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa).ToList();
            Detail = new NavigationPage(Abrir(pagina));
        }

        private void lvMenu_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            VarGlobal.cod_modulo = (e.SelectedItem as lc_acc_menu).cod_modulo;
            // Runs for every menu choice, not only observation modules. Any hallazgo being edited
            // is replaced by an empty one tagged with the new module.
            VarGlobal.pro_hallazgo = new lc_pro_hallazgo { cod_modulo = VarGlobal.cod_modulo, cod_referencia = "" };
            // Replacing Detail discards the previous navigation stack; sen_menu holds the page
            // name passed to Abrir.
            Detail = new NavigationPage(Abrir((e.SelectedItem as lc_acc_menu).sen_menu));
            // Closes the side menu once the detail page has been swapped.
            IsPresented = false;
        }

        private static Page Abrir(string pagina)
        {
            switch (pagina)
            {
                case "pg_sincronizar":
                    return new pg_sincronizar();
                case "pg_empresa":
                    return new pg_empresa();
                case "pg_alerta":
                    return new pg_alerta();
                case "pg_factores":
                    return new pg_factores();
                case "pg_gridmenu":
                    return new pg_gridmenu();
                case "pg_pro_orden_qry":
                    return new pg_pro_orden_qry();
                case "pg_pro_jornada_qry":
                    // The jornada entry opens the maintenance form in "N" mode rather than a query
                    // list.
                    return new pg_pro_jornada_mnt("N");
                case "pg_pro_opt_qry":
                    return new Procesos.pg_pro_opt_qry();
                case "pg_pro_capacitacion_qry":
                    return new pg_pro_capacitacion_qry();
                case "pg_pro_cuestionario_qry":
                    return new pg_pro_cuestionario_qry();
                case "pg_capacitacion_prg":
                    return new pg_capacitacion_prg();
                case "pg_pro_chkregistro_qry":
                    return new pg_pro_chkregistro_qry();
                case "pg_pro_saferegistro_qry":
                    return new pg_pro_saferegistro_qry();
                case "pg_pro_temperatura_qry":
                    return new pg_pro_temperatura_qry();
                case "pg_pro_veopets_qry":
                    return new Procesos.pg_pro_veopets_qry();
                case "pg_pro_veoregistro_qry":
                    return new Procesos.pg_pro_veoregistro_qry();
                case "pg_pro_iperccon_qry":
                    return new Procesos.pg_pro_iperccon_qry();
                case "pg_pro_roc_qry":
                    return new Procesos.pg_pro_roc_qry();
                case "pg_pro_hallazgo_qry":
                    return new Procesos.pg_pro_hallazgo_qry() { Title = "Observaciones" };
                case "pg_pro_hallazgo_mnt":
                    return new Procesos.pg_pro_hallazgo_mnt("N") { Title = VarGlobal.pro_hallazgo.titulo };
                case "pg_pro_incidente_qry":
                    // The title comes from a per-company parameter lookup, evaluated when the page
                    // is built.
                    return new Procesos.pg_pro_incidente_qry() { Title = ZALREVIA.Infraestructura.Parametros.Param_pro_incidente.sTitCorreo(VarGlobal.cod_empresa) };
                case "pg_pro_inspeccion_qry":
                    return new Procesos.pg_pro_inspeccion_qry() { Title = "Inspecciones" };
                case "pg_pro_hallazgogrupo_qry":
                    return new Procesos.pg_pro_hallazgogrupo_qry() { Title = "Inspecciones" };
                case "pg_pro_tarea_tab":
                    return new Procesos.pg_pro_tarea_tab() { Title = "Mis " + ZALREVIA.Infraestructura.Parametros.Param_pro_tarea.sTitPlural(VarGlobal.cod_empresa) };
                case "pg_pro_ias_qry":
                    return new Procesos.pg_pro_ias_qry() { Title = "Indice de Actos Seguros" };
                case "pg_pro_recoleccion_qry":
                    return new pg_pro_recoleccion_qry();
                case "pg_pro_internamiento_qry":
                    return new pg_pro_internamiento_qry();
                default:
                    // Any unknown or null name yields an empty placeholder page rather than an
                    // error.
                    return new ContentPage { Title = "Valrarex" };
            }
        }
    }
}
