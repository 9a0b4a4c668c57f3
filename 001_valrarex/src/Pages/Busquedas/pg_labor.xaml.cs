/*
 * A search page over the labor catalog of the current company and unit that copies the chosen
 * labor into the in-progress record of the calling module. The constructor reads the module code
 * from VarGlobal.cod_modulo_ret into a static field. That code chooses the VarGlobal record to
 * fill and, through pg_lugar.Retornar, the form pushed afterwards. Exit returns the same way
 * without writing anything.
 */
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Recursos;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Busquedas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_labor : ContentPage
    {
        //variables de modulos
        public static string s_modulo;
        /// <summary>
        /// The unfiltered list for the unit, which search and refresh always start from.
        /// </summary>
        public List<lc_cat_labor> lista_cat_labor;

        // el formulario que llama deja su módulo en VarGlobal.cod_modulo_ret
        public pg_labor()
        {
            InitializeComponent();
            // The back arrow is hidden, so the page is left through Retornar, which pushes a new
            // instance of the calling form.
            NavigationPage.SetHasBackButton(this, false);
            // This static field is overwritten each time the page is constructed, so all instances
            // share the latest module code.
            s_modulo = VarGlobal.cod_modulo_ret;
            CargarLabor();
        }
        private void CargarLabor()
        {
            lc_cat_labor_Data cat_labor_Data = new lc_cat_labor_Data();
            // Limited to VarGlobal's current company and unit and ordered by nom_labor.
            lista_cat_labor = cat_labor_Data.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad).OrderBy(x2 => x2.nom_labor).ToList();
            for (int i = 0; i < lista_cat_labor.Count; i++)
            {
                lista_cat_labor[i].int_contenido = VarGlobal.i_contenido;
            }
            LaborListView.ItemsSource = lista_cat_labor;
        }

        private void btnLabor_Clicked(object sender, EventArgs e)
        {
            // The query is trimmed and uppercased, and a null query becomes empty. A name matches
            // if it contains the query anywhere, so an empty query shows the whole list.
            var lista_filtrada = lista_cat_labor.Where(x => x.nom_labor.ToUpper().Contains((edLabor.Text ?? "").Trim().ToUpper())).ToList();
            LaborListView.ItemsSource = lista_filtrada;
        }

        private void LaborListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var lista = (ListView)sender;
            var labor_sel = lista.SelectedItem as lc_cat_labor;
            // A cleared selection arrives as null and is ignored.
            if (labor_sel == null)
            {
                return;
            }
            //verifica modulos
            switch (s_modulo)
            {
                // Each case stores code and name on the calling module's record. A code with no
                // case writes nothing and still reaches Retornar.
                case "CT":
                    VarGlobal.pro_cuestionario.cod_labor = labor_sel.cod_labor;
                    VarGlobal.pro_cuestionario.nom_labor = labor_sel.nom_labor;
                    break;
                case "OT":
                    VarGlobal.pro_orden.cod_labor = labor_sel.cod_labor;
                    VarGlobal.pro_orden.nom_labor = labor_sel.nom_labor;
                    break;
                // OTD adds a new unsynced location row with command INS to the order, with the
                // labor name as the location name. Repeating the selection adds a further row.
                case "OTD":
                    VarGlobal.pro_orden.lst_lc_pro_orden_ubicacion.Add(new lc_pro_orden_ubicacion
                    {
                        cod_empresa = VarGlobal.pro_orden.cod_empresa,
                        cod_unidad = VarGlobal.pro_orden.cod_unidad,
                        cod_orden = VarGlobal.pro_orden.cod_orden,
                        cod_labor = labor_sel.cod_labor,
                        nom_labor = labor_sel.nom_labor,
                        nom_ubicacion = labor_sel.nom_labor,
                        cod_tipoubicacion = VarGlobal.pro_orden.cod_tipoubicacion,
                        nom_tipoubicacion = VarGlobal.pro_orden.nom_tipoubicacion,
                        sincronizado = false,
                        usuario = VarGlobal.cod_usuario,
                        ip = VarGlobal.ip,
                        estado = "A",
                        comando = "INS"
                    });
                    break;
                case "OPT":
                    VarGlobal.pro_opt.cod_labor = labor_sel.cod_labor;
                    VarGlobal.pro_opt.nom_labor = labor_sel.nom_labor;
                    break;
                // IC also stores the labor name as the record's location name.
                case "IC":
                    VarGlobal.pro_iperccon.cod_labor = labor_sel.cod_labor;
                    VarGlobal.pro_iperccon.nom_labor = labor_sel.nom_labor;
                    VarGlobal.pro_iperccon.nom_ubicacion = labor_sel.nom_labor;
                    break;
                // VE and PT share pro_veoregistro; Retornar later picks the form by its
                // cod_veoclase.
                case "VE":
                case "PT":
                    VarGlobal.pro_veoregistro.cod_labor = labor_sel.cod_labor;
                    VarGlobal.pro_veoregistro.nom_labor = labor_sel.nom_labor;
                    break;
                case "VM":
                    VarGlobal.pro_chkregistro.cod_labor = labor_sel.cod_labor;
                    VarGlobal.pro_chkregistro.nom_labor = labor_sel.nom_labor;
                    break;
                case "OB":
                    VarGlobal.pro_hallazgo.cod_labor = labor_sel.cod_labor;
                    VarGlobal.pro_hallazgo.nom_labor = labor_sel.nom_labor;
                    break;
                case "HG":
                    VarGlobal.pro_hallazgogrupo.cod_labor = labor_sel.cod_labor;
                    VarGlobal.pro_hallazgogrupo.nom_labor = labor_sel.nom_labor;
                    break;
                // For incidents only the code is stored.
                case "IN":
                    VarGlobal.pro_incidente.cod_labor = labor_sel.cod_labor;
                    break;
            }
            pg_lugar.Retornar(Navigation, s_modulo);
        }

        private void btnSalir_Clicked(object sender, EventArgs e)
        {
            // Leaves without touching any record.
            pg_lugar.Retornar(Navigation, s_modulo);
        }

        private void LaborListView_Refreshing(object sender, EventArgs e)
        {
            // Shows the full list again without reading the database, and ends the refresh.
            LaborListView.ItemsSource = lista_cat_labor;
            LaborListView.IsRefreshing = false;
        }
    }
}
