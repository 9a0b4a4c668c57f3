/*
 * A search page that lists the equipment catalog of the current company and unit, filters it by
 * name, and writes the chosen item into the in-progress record of the module that opened it. The
 * constructor copies the module code from VarGlobal.cod_modulo_ret into a static field. That code
 * chooses both which VarGlobal record is updated and, through pg_lugar.Retornar, which form is
 * pushed next. Selecting an item and pressing exit both leave through Retornar; exit changes no
 * record.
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
    public partial class pg_equipo : ContentPage
    {
        //variables de modulos
        public static string s_modulo;
        /// <summary>
        /// The full list for the unit. Search and refresh both start again from it, so filtering
        /// never narrows earlier results.
        /// </summary>
        public List<lc_cat_equipo> lista_cat_equipo;

        // el formulario que llama deja su módulo en VarGlobal.cod_modulo_ret
        public pg_equipo()
        {
            InitializeComponent();
            // With the back arrow hidden, the page is left through Retornar, which pushes the
            // calling form again instead of popping this page.
            NavigationPage.SetHasBackButton(this, false);
            // The field is static, so it is shared by every instance of this page; opening the
            // page again overwrites the module of any earlier instance.
            s_modulo = VarGlobal.cod_modulo_ret;
            CargarEquipo();
        }
        private void CargarEquipo()
        {
            lc_cat_equipo_Data cat_equipo_Data = new lc_cat_equipo_Data();
            // Keeps only the rows of VarGlobal's current company and unit from what Listar
            // returns, sorted by nom_equipo.
            lista_cat_equipo = cat_equipo_Data.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad).OrderBy(x2 => x2.nom_equipo).ToList();
            for (int i = 0; i < lista_cat_equipo.Count; i++)
            {
                lista_cat_equipo[i].int_contenido = VarGlobal.i_contenido;
            }
            EquipoListView.ItemsSource = lista_cat_equipo;
        }

        private void btnEquipo_Clicked(object sender, EventArgs e)
        {
            // Null search text counts as empty. The query is trimmed, and both query and name are
            // uppercased, so "  bom " matches "Bomba 2", and an empty query matches every item.
            var lista_filtrada = lista_cat_equipo.Where(x => x.nom_equipo.ToUpper().Contains((edEquipo.Text ?? "").Trim().ToUpper())).ToList();
            EquipoListView.ItemsSource = lista_filtrada;
        }

        private void EquipoListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var lista = (ListView)sender;
            var equipo_sel = lista.SelectedItem as lc_cat_equipo;
            // Clearing the selection raises this event with a null item, which is ignored.
            if (equipo_sel == null)
            {
                return;
            }
            //verifica modulos
            switch (s_modulo)
            {
                // Each case copies the item's code and name into that module's in-progress record.
                // A module with no case here, such as CA or OC, writes nothing but still goes
                // through Retornar.
                case "CT":
                    VarGlobal.pro_cuestionario.cod_equipo = equipo_sel.cod_equipo;
                    VarGlobal.pro_cuestionario.nom_equipo = equipo_sel.nom_equipo;
                    break;
                case "OT":
                    VarGlobal.pro_orden.cod_equipo = equipo_sel.cod_equipo;
                    VarGlobal.pro_orden.nom_equipo = equipo_sel.nom_equipo;
                    break;
                // Instead of setting a field, OTD appends a new unsynced location row to the
                // order, using the equipment name as the location name. Each selection adds
                // another row, even for the same equipment.
                case "OTD":
                    VarGlobal.pro_orden.lst_lc_pro_orden_ubicacion.Add(new lc_pro_orden_ubicacion
                    {
                        cod_empresa = VarGlobal.pro_orden.cod_empresa,
                        cod_unidad = VarGlobal.pro_orden.cod_unidad,
                        cod_orden = VarGlobal.pro_orden.cod_orden,
                        cod_equipo = equipo_sel.cod_equipo,
                        nom_equipo = equipo_sel.nom_equipo,
                        nom_ubicacion = equipo_sel.nom_equipo,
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
                    VarGlobal.pro_opt.cod_equipo = equipo_sel.cod_equipo;
                    VarGlobal.pro_opt.nom_equipo = equipo_sel.nom_equipo;
                    break;
                case "IC":
                    VarGlobal.pro_iperccon.cod_equipo = equipo_sel.cod_equipo;
                    VarGlobal.pro_iperccon.nom_equipo = equipo_sel.nom_equipo;
                    VarGlobal.pro_iperccon.nom_ubicacion = equipo_sel.nom_equipo;
                    break;
                // VE and PT fill the same record; Retornar picks the form from that record's
                // cod_veoclase.
                case "VE":
                case "PT":
                    VarGlobal.pro_veoregistro.cod_equipo = equipo_sel.cod_equipo;
                    VarGlobal.pro_veoregistro.nom_equipo = equipo_sel.nom_equipo;
                    break;
                case "VM":
                    VarGlobal.pro_chkregistro.cod_equipo = equipo_sel.cod_equipo;
                    VarGlobal.pro_chkregistro.nom_equipo = equipo_sel.nom_equipo;
                    break;
                case "OB":
                    VarGlobal.pro_hallazgo.cod_equipo = equipo_sel.cod_equipo;
                    VarGlobal.pro_hallazgo.nom_equipo = equipo_sel.nom_equipo;
                    break;
                case "HG":
                    VarGlobal.pro_hallazgogrupo.cod_equipo = equipo_sel.cod_equipo;
                    VarGlobal.pro_hallazgogrupo.nom_equipo = equipo_sel.nom_equipo;
                    break;
                // Incident records take only the code, not the name.
                case "IN":
                    VarGlobal.pro_incidente.cod_equipo = equipo_sel.cod_equipo;
                    break;
            }
            pg_lugar.Retornar(Navigation, s_modulo);
        }

        private void btnSalir_Clicked(object sender, EventArgs e)
        {
            // Returns without changing any record.
            pg_lugar.Retornar(Navigation, s_modulo);
        }

        private void EquipoListView_Refreshing(object sender, EventArgs e)
        {
            // Restores the full list without rereading the database, then stops the refresh
            // spinner.
            EquipoListView.ItemsSource = lista_cat_equipo;
            EquipoListView.IsRefreshing = false;
        }
    }
}
