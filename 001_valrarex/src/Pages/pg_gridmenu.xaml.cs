/*
 * Shows a grid of module tiles for the current company and sends a tap on a tile either to a
 * screen for a new record or to a list screen for that module. The constructor builds the grid,
 * turns on the unsynced-record alert, counts pending records and pushes a button popup. Both tap
 * handlers take the tapped tile's menu entry from the Frame's first gesture recognizer and show a
 * loading popup. They then reset the module's shared record object in VarGlobal, store where to
 * return to and navigate; the pages they open read that shared state. ContarRegistros adds up the
 * unsynchronized records of the six data sources and shows a popup when there are any.
 */
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Recursos;
using ZALREVIA.Infraestructura.Parametros;
using Newtonsoft.Json;
using Plugin.Iconize;
using Plugin.Media;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_gridmenu : ContentPage
    {
        /// <summary>
        /// These six data objects feed ContarRegistros' unsynced counts; the VEO one also supplies
        /// the existing records that new VEO codes are numbered against.
        /// </summary>
        public lc_pro_hallazgo_Data lc_pro_hallazgo_Data = new lc_pro_hallazgo_Data();
        public lc_pro_tarea_Data lc_pro_tarea_Data = new lc_pro_tarea_Data();
        public lc_pro_veoregistro_Data lc_pro_veoregistro_Data = new lc_pro_veoregistro_Data();
        public lc_pro_inspeccion_Data lc_pro_inspeccion_Data = new lc_pro_inspeccion_Data();
        public lc_pro_incidente_Data lc_pro_incidente_Data = new lc_pro_incidente_Data();
        public lc_pro_cuestionario_Data lc_pro_cuestionario_Data = new lc_pro_cuestionario_Data();


        public pg_gridmenu()
        {
            InitializeComponent();
            ListarMenu();
            // This flag has to be set before ContarRegistros runs, because that method does
            // nothing while the flag is false.
            VarGlobal.alerta_registro = true;
            ContarRegistros();
            VarGlobal._btn = new valrarex.Pages.Popup.pg_btn("pg_gridmenu");
            // The popup is pushed without being awaited, since a constructor can't await.
            Navigation.PushPopupAsync(VarGlobal._btn);
        }

        private void ListarMenu()
        {
            var datosMenu = new lc_acc_menu_Data();
            datosMenu.Listar();

            // Only menu entries whose cod_empresa equals the current company become tiles.
            var listameu = datosMenu.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa).ToList();

            //ANCHO Y ALTO
            Int32 anc = ((Convert.ToInt32(App.ScreenSize.Width)-100) / 2);
            // Tile size comes from the screen width: with a width of 400, (400 - 100) / 2 = 150
            // wide and 150 * 0.7 = 105 high, so two tiles fit per row.
            Int32 alt = Convert.ToInt32(anc* 0.7);


            //LISTA
            for (int i = 0; i < listameu.Count; i++)
            {
             
                // Every tile gets the same size and font settings; the icon is 20 larger than the
                // global icon size and the text is 2 larger than the content size.
                listameu[i].int_ancho = anc;
                listameu[i].int_alto = alt;
                listameu[i].int_etiqueta = VarGlobal.i_etiqueta;
                listameu[i].int_contenido = VarGlobal.i_contenido;
                listameu[i].int_icono = VarGlobal.i_icono+20;
                listameu[i].int_texto = VarGlobal.i_contenido+2;
            }

            lvLista.ItemsSource = listameu;
        }

        /// <summary>
        /// Pull-to-refresh reloads the whole menu and then clears the refresh indicator itself.
        /// </summary>
        private void lvLista_Refreshing(object sender, EventArgs e)
        {
            ListarMenu();
            lvLista.IsRefreshing = false;
        }

        async void IconButton_Clicked_Nuevo(object sender, EventArgs e)
        {
            // Relies on the tile being a Frame whose first gesture recognizer is a
            // TapGestureRecognizer carrying the lc_acc_menu as CommandParameter; otherwise the
            // cast throws, or entidad is null and the switch throws.
            var gesture = ((Frame)sender).GestureRecognizers[0];
            var entidad = ((TapGestureRecognizer)gesture).CommandParameter as lc_acc_menu;

            var loadingPage = new pg_Loading();
            // The loading popup stays up while the shared state is reset and the next page is
            // pushed; it is removed once the switch ends.
            await Navigation.PushPopupAsync(loadingPage);

            switch (entidad.cod_modulo)
            {
                case "VE": //VEO
                    VarGlobal.pro_veoregistro = new lc_pro_veoregistro();
                    VarGlobal.cod_modulo = entidad.cod_modulo;
                    string fe = DateTime.Now.ToString("dd/MM/yyyy");
                    var lst_veo = lc_pro_veoregistro_Data.Listar();
                    int num = lst_veo.Count + 1;
                    while (lst_veo.Any(x => x.cod_veoregistro == "VE" + fe.Substring(8, 2) + fe.Substring(3, 2) + "-" + num.ToString())) num++;
                    VarGlobal.pro_veoregistro.cod_veoregistro = "VE" + fe.Substring(8, 2) + fe.Substring(3, 2) + "-" + num.ToString();
                    VarGlobal.pro_veoregistro.retorno = "pg_gridmenu";
                    VarGlobal.pro_veoregistro.titulo = "Nuevo " + Param_pro_veoregistro.sTitSingular(VarGlobal.cod_empresa);
                    // A VEO record begins by choosing a template, so the search page opens rather
                    // than the edit page.
                    await Navigation.PushAsync(new Busquedas.pg_plantillaveo(""){ Title = "Seleccionar" });
                    break;
                case "OB":
                    VarGlobal.pro_hallazgo = new lc_pro_hallazgo();
                    VarGlobal.pro_hallazgo.titulo = "Nueva Observación";
                    VarGlobal.pro_hallazgo.cod_referencia = "";
                    // Each module keeps its "return to pg_gridmenu" marker in its own place:
                    // ret_hallazgo_hijo here, retorno on the record for VE, IN and CU,
                    // VarGlobal.retorno for IP, ret_tarea_hijo for TR.
                    VarGlobal.ret_hallazgo_hijo = "pg_gridmenu";
                    VarGlobal.cod_modulo = "OB";
                    // The observation module code is set both globally and on the record itself.
                    VarGlobal.pro_hallazgo.cod_modulo = "OB";
                    await Navigation.PushAsync(new Procesos.pg_pro_hallazgo_mnt("N") { Title = VarGlobal.pro_hallazgo.titulo });
                    break;
                case "IN":
                    VarGlobal.pro_incidente = new lc_pro_incidente();
                    VarGlobal.pro_incidente.titulo = "Nuevo Accidente";
                    VarGlobal.pro_incidente.cod_incidente = "";
                    VarGlobal.pro_incidente.retorno = "pg_gridmenu";
                    await Navigation.PushAsync(new Procesos.pg_pro_incidente_mnt("N") { Title = VarGlobal.pro_incidente.titulo });
                    break;
                case "IP":
                    VarGlobal.pro_inspeccion = new lc_pro_inspeccion();
                    VarGlobal.pro_inspeccion.titulo = "Nueva Inspección";
                    VarGlobal.pro_inspeccion.cod_inspeccion = "";
                    VarGlobal.retorno = "pg_gridmenu";
                    await Navigation.PushAsync(new Procesos.pg_pro_inspeccion_mnt("N") { Title = VarGlobal.pro_inspeccion.titulo });
                    break;
                case "TR": //Tarea
                    VarGlobal.pro_tarea = new lc_pro_tarea();
                    VarGlobal.cod_modulo = entidad.cod_modulo;
                    VarGlobal.pro_tarea.des_origen = "Tarea";
                    VarGlobal.pro_tarea.ret_titulo = "Nueva Tarea";
                    VarGlobal.ret_tarea_hijo = "pg_gridmenu";
                    await Navigation.PushAsync(new Procesos.pg_pro_tarea_mnt("N") { Title = VarGlobal.pro_tarea.ret_titulo });
                    break;
                case "CU":
                    VarGlobal.pro_cuestionario = new lc_pro_cuestionario();
                    VarGlobal.pro_cuestionario.titulo = "Nuevo Reporte";
                    VarGlobal.pro_cuestionario.retorno = "pg_gridmenu";
                    // Like VE, a report begins by choosing a questionnaire from a search page.
                    await Navigation.PushAsync(new Busquedas.pg_cuestionario("") { Title = "Seleccionar" });
                    break;
                // An unknown module code navigates nowhere; only the loading popup is shown and
                // removed.
                default:
                    break;
            }

            await Navigation.RemovePopupPageAsync(loadingPage);
        }

        /// <summary>
        /// Opens the module's list inside a modal MasterDetailPage1, naming the list page to show
        /// with a string.
        /// </summary>
        async void IconButton_Clicked_Lista(object sender, EventArgs e)
        {
            var gesture = ((Frame)sender).GestureRecognizers[0];
            var entidad = ((TapGestureRecognizer)gesture).CommandParameter as lc_acc_menu;

            var loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);

            switch (entidad.cod_modulo)
            {
                case "VE":
                    VarGlobal.pro_veoregistro = new lc_pro_veoregistro();
                    VarGlobal.cod_modulo = entidad.cod_modulo;
                    VarGlobal.pro_veoregistro.retorno = "pg_gridmenu";
                    await Navigation.PushModalAsync(new MasterMenu.MasterDetailPage1("pg_pro_veoregistro_qry"));
                    break;
                case "OB":
                    VarGlobal.pro_hallazgo = new lc_pro_hallazgo();
                    VarGlobal.ret_hallazgo_hijo = "pg_gridmenu";
                    VarGlobal.pro_hallazgo.cod_modulo = entidad.cod_modulo;
                    VarGlobal.cod_modulo = entidad.cod_modulo;
                    VarGlobal.cod_modulo_2do = entidad.cod_modulo;
                    VarGlobal.pro_hallazgo.cod_referencia = "";
                    // rm_cod_modulo and rm_page_origen are set only on this path.
                    VarGlobal.rm_cod_modulo = "OB";
                    VarGlobal.rm_page_origen = "CONS-HALLA";
                    await Navigation.PushModalAsync(new MasterMenu.MasterDetailPage1("pg_pro_hallazgo_qry"));
                    break;
                case "IN":
                    VarGlobal.pro_incidente = new lc_pro_incidente();
                    VarGlobal.cod_modulo = entidad.cod_modulo;
                    VarGlobal.pro_incidente.retorno = "pg_gridmenu";
                    await Navigation.PushModalAsync(new MasterMenu.MasterDetailPage1("pg_pro_incidente_qry"));
                    break;
                case "IP":
                    VarGlobal.pro_inspeccion = new lc_pro_inspeccion();
                    VarGlobal.cod_modulo = "IP";
                    // The inspection list also resets the shared finding with module "IP" and sets
                    // cod_modulo_2do to "IP".
                    VarGlobal.pro_hallazgo= new  lc_pro_hallazgo();
                    VarGlobal.pro_hallazgo.cod_modulo = "IP";
                    VarGlobal.cod_modulo_2do = "IP";
                    await Navigation.PushModalAsync(new MasterMenu.MasterDetailPage1("pg_pro_inspeccion_qry"));
                    break;
                case "TR": //Tarea
                    VarGlobal.pro_tarea = new lc_pro_tarea();
                    VarGlobal.ret_tarea_padre = "pg_gridmenu";
                    VarGlobal.ret_titulo = "Tareas";
                    // Tasks open a tab page ("_tab") instead of a "_qry" page and store
                    // ret_tarea_padre rather than a child marker.
                    await Navigation.PushModalAsync(new MasterMenu.MasterDetailPage1("pg_pro_tarea_tab"));
                    break;
                case "CU":
                    VarGlobal.pro_cuestionario = new lc_pro_cuestionario();
                    VarGlobal.cod_modulo = entidad.cod_modulo;
                    VarGlobal.pro_cuestionario.retorno = "pg_gridmenu";
                    await Navigation.PushModalAsync(new MasterMenu.MasterDetailPage1("pg_pro_cuestionario_qry"));
                    break;
                default:
                    break;
            }

            // The pending-record count runs again once the modal push call has finished.
            ContarRegistros();

            await Navigation.RemovePopupPageAsync(loadingPage);
        }




        /// <summary>
        /// Runs only while VarGlobal.alerta_registro is true. It loads each of the six record lists
        /// and counts the rows whose sincronizado is false.
        /// </summary>
        void ContarRegistros()
        {
            if (VarGlobal.alerta_registro)
            {
                var datos1 = lc_pro_incidente_Data.Listar().Where(x => x.sincronizado == false).Count();
                var datos2 = lc_pro_inspeccion_Data.Listar().Where(x => x.sincronizado == false).Count();
                var datos3 = lc_pro_hallazgo_Data.Listar().Where(x => x.sincronizado == false).Count();
                var datos4 = lc_pro_tarea_Data.Listar().Where(x => x.sincronizado == false).Count();
                var datos5 = lc_pro_veoregistro_Data.Listar().Where(x => x.sincronizado == false).Count();
                var datos6 = lc_pro_cuestionario_Data.Listar().Where(x => x.sincronizado == false).Count();

                // For example, 2 incidents and 1 task not yet synced give 3, which is stored and
                // brings up the popup; a total of 0 is still stored but shows no popup.
                Int32 _can = datos1 + datos2 + datos3 + datos4 + datos5 + datos6;
                VarGlobal.alerta_can_registro = _can;

                if (_can > 0)
                {
                    VarGlobal._registro = new Popup.pg_registro();
                    // The popup is kept in VarGlobal._registro and pushed without being awaited,
                    // so ContarRegistros stays synchronous.
                    Navigation.PushPopupAsync(VarGlobal._registro);
                }
            }
        }
    }
}
