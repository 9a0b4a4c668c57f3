/*
 * A search page over the place catalog of the current company and unit that writes the chosen
 * place into the calling module's in-progress VarGlobal record. It also hosts Retornar, the way
 * back used by the place, equipment and labor searches. The module code captured from
 * VarGlobal.cod_modulo_ret in the constructor decides both which record is written and which form
 * Retornar pushes. Retornar rebuilds the calling form with a mode argument derived from the
 * record's state. An unknown module code pushes nothing, which leaves the user on the search page.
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
    public partial class pg_lugar : ContentPage
    {
        //variables de modulos
        public static string s_modulo;
        /// <summary>
        /// The full list for the unit; search and refresh both rebuild from it.
        /// </summary>
        public List<lc_cat_lugar> lista_cat_lugar;

        // el formulario que llama deja su módulo en VarGlobal.cod_modulo_ret
        public pg_lugar()
        {
            InitializeComponent();
            // The back arrow is hidden, so leaving goes through Retornar, which pushes the caller
            // again instead of popping.
            NavigationPage.SetHasBackButton(this, false);
            // The field is static and shared by all instances, and each construction overwrites
            // it.
            s_modulo = VarGlobal.cod_modulo_ret;
            CargarLugar();
        }
        private void CargarLugar()
        {
            lc_cat_lugar_Data cat_lugar_Data = new lc_cat_lugar_Data();
            lista_cat_lugar = cat_lugar_Data.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad).OrderBy(x2 => x2.nom_lugar).ToList();
            for (int i = 0; i < lista_cat_lugar.Count; i++)
            {
                lista_cat_lugar[i].int_contenido = VarGlobal.i_contenido;
            }
            LugarListView.ItemsSource = lista_cat_lugar;
        }

        private void btnLugar_Clicked(object sender, EventArgs e)
        {
            // A null query becomes empty, the query is trimmed, and both sides are uppercased. For
            // example, " pla " matches "Planta 1", and an empty query keeps every place.
            var lista_filtrada = lista_cat_lugar.Where(x => x.nom_lugar.ToUpper().Contains((edLugar.Text ?? "").Trim().ToUpper())).ToList();
            LugarListView.ItemsSource = lista_filtrada;
        }

        private void LugarListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var lista = (ListView)sender;
            var lugar_sel = lista.SelectedItem as lc_cat_lugar;
            // A cleared selection raises the event with null, which is ignored.
            if (lugar_sel == null)
            {
                return;
            }
            //verifica modulos
            switch (s_modulo)
            {
                // CA and OC appear only in this search; the equipment and labor pages have no case
                // for them.
                case "CA":
                    VarGlobal.pro_capacitacion.cod_lugar = lugar_sel.cod_lugar;
                    VarGlobal.pro_capacitacion.nom_lugar = lugar_sel.nom_lugar;
                    break;
                case "CT":
                    VarGlobal.pro_cuestionario.cod_lugar = lugar_sel.cod_lugar;
                    VarGlobal.pro_cuestionario.nom_lugar = lugar_sel.nom_lugar;
                    break;
                case "OT":
                    VarGlobal.pro_orden.cod_lugar = lugar_sel.cod_lugar;
                    VarGlobal.pro_orden.nom_lugar = lugar_sel.nom_lugar;
                    break;
                case "OTD":
                    // OTD appends a new unsynced location row to the order, with the place name as
                    // the location name. Each selection adds one more row, even for a place
                    // already added.
                    VarGlobal.pro_orden.lst_lc_pro_orden_ubicacion.Add(new lc_pro_orden_ubicacion
                    {
                        cod_empresa = VarGlobal.pro_orden.cod_empresa,
                        cod_unidad = VarGlobal.pro_orden.cod_unidad,
                        cod_orden = VarGlobal.pro_orden.cod_orden,
                        cod_lugar = lugar_sel.cod_lugar,
                        nom_lugar = lugar_sel.nom_lugar,
                        nom_ubicacion = lugar_sel.nom_lugar,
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
                    VarGlobal.pro_opt.cod_lugar = lugar_sel.cod_lugar;
                    VarGlobal.pro_opt.nom_lugar = lugar_sel.nom_lugar;
                    break;
                // IC also copies the place name into nom_ubicacion.
                case "IC":
                    VarGlobal.pro_iperccon.cod_lugar = lugar_sel.cod_lugar;
                    VarGlobal.pro_iperccon.nom_lugar = lugar_sel.nom_lugar;
                    VarGlobal.pro_iperccon.nom_ubicacion = lugar_sel.nom_lugar;
                    break;
                case "VE":
                case "PT":
                    VarGlobal.pro_veoregistro.cod_lugar = lugar_sel.cod_lugar;
                    VarGlobal.pro_veoregistro.nom_lugar = lugar_sel.nom_lugar;
                    break;
                case "VM":
                    VarGlobal.pro_chkregistro.cod_lugar = lugar_sel.cod_lugar;
                    VarGlobal.pro_chkregistro.nom_lugar = lugar_sel.nom_lugar;
                    break;
                case "OB":
                    VarGlobal.pro_hallazgo.cod_lugar = lugar_sel.cod_lugar;
                    VarGlobal.pro_hallazgo.nom_lugar = lugar_sel.nom_lugar;
                    break;
                case "HG":
                    VarGlobal.pro_hallazgogrupo.cod_lugar = lugar_sel.cod_lugar;
                    VarGlobal.pro_hallazgogrupo.nom_lugar = lugar_sel.nom_lugar;
                    break;
                // The incident record takes only the code.
                case "IN":
                    VarGlobal.pro_incidente.cod_lugar = lugar_sel.cod_lugar;
                    break;
                // OC writes to pro_roc, which only this search fills.
                case "OC":
                    VarGlobal.pro_roc.cod_lugar = lugar_sel.cod_lugar;
                    VarGlobal.pro_roc.nom_lugar = lugar_sel.nom_lugar;
                    break;
            }
            // The same static Retornar serves the exit button and the other search pages.
            Retornar(Navigation, s_modulo);
        }

        private void btnSalir_Clicked(object sender, EventArgs e)
        {
            Retornar(Navigation, s_modulo);
        }

        // vuelve al formulario que abrió la búsqueda de lugar, equipo o labor, con lo elegido en VarGlobal
        internal static void Retornar(INavigation navigation, string s_cod_modulo)
        {
            // PushAsync is not awaited, and every round trip pushes a new form on top of the stack
            // instead of popping back to the old one. A code with no case pushes nothing.
            switch (s_cod_modulo)
            {
                case "CA":
                    // The training form always reopens with "B".
                    navigation.PushAsync(new Procesos.pg_pro_capacitacion_mnt("B") { Title = VarGlobal.pro_capacitacion.titulo });
                    break;
                case "CT":
                    // "N" is passed when cod_cuestregistro is null or empty; otherwise "B" is
                    // passed.
                    navigation.PushAsync(new Procesos.pg_pro_cuestionario_mnt(string.IsNullOrEmpty(VarGlobal.pro_cuestionario.cod_cuestregistro) ? "N" : "B") { Title = VarGlobal.pro_cuestionario.titulo });
                    break;
                case "OT":
                // OT and OTD reopen the same order form; they differ only in what the search
                // wrote.
                case "OTD":
                    navigation.PushAsync(new Procesos.pg_pro_orden_mnt("B") { Title = VarGlobal.pro_orden.titulo });
                    break;
                case "OPT":
                    // Only an exact empty string selects "N"; a null cod_opt leads to "B", whereas
                    // CT and OB test with IsNullOrEmpty.
                    if (VarGlobal.pro_opt.cod_opt == "")
                    {
                        navigation.PushAsync(new Procesos.pg_pro_opt_mnt("N") { Title = VarGlobal.pro_opt.titulo });
                    }
                    else
                    {
                        navigation.PushAsync(new Procesos.pg_pro_opt_mnt("B") { Title = VarGlobal.pro_opt.titulo });
                    }
                    break;
                case "IC":
                    navigation.PushAsync(new Procesos.pg_pro_iperccon_mnt("B") { Title = VarGlobal.pro_iperccon.titulo });
                    break;
                case "VE":
                case "PT":
                    // The form follows the record's cod_veoclase, not the module code. A PT call
                    // on a record with any other cod_veoclase reopens pg_pro_veoregistro_mnt.
                    if (VarGlobal.pro_veoregistro.cod_veoclase == "PT")
                    {
                        navigation.PushAsync(new Procesos.pg_pro_veopets_mnt("B") { Title = VarGlobal.pro_veoregistro.titulo });
                    }
                    else
                    {
                        navigation.PushAsync(new Procesos.pg_pro_veoregistro_mnt("B") { Title = VarGlobal.pro_veoregistro.titulo });
                    }
                    break;
                case "VM":
                    navigation.PushAsync(new Procesos.pg_pro_chkregistro_mnt("B") { Title = VarGlobal.pro_chkregistro.titulo });
                    break;
                case "OB":
                    // As with CT, a null or empty cod_hallazgo gives "N".
                    navigation.PushAsync(new Procesos.pg_pro_hallazgo_mnt(string.IsNullOrEmpty(VarGlobal.pro_hallazgo.cod_hallazgo) ? "N" : "B") { Title = VarGlobal.pro_hallazgo.titulo });
                    break;
                case "HG":
                    navigation.PushAsync(new Procesos.pg_pro_hallazgogrupo_mnt("B") { Title = VarGlobal.pro_hallazgogrupo.titulo });
                    break;
                case "IN":
                    navigation.PushAsync(new Procesos.pg_pro_incidente_mnt("B") { Title = VarGlobal.pro_incidente.titulo });
                    break;
                case "OC":
                    // As with OPT, only an exact empty cod_roc gives "N".
                    if (VarGlobal.pro_roc.cod_roc == "")
                    {
                        navigation.PushAsync(new Procesos.pg_pro_roc_mnt("N") { Title = VarGlobal.pro_roc.titulo });
                    }
                    else
                    {
                        navigation.PushAsync(new Procesos.pg_pro_roc_mnt("B") { Title = VarGlobal.pro_roc.titulo });
                    }
                    break;
            }
        }

        private void LugarListView_Refreshing(object sender, EventArgs e)
        {
            // Brings back the full list without a database read and stops the spinner.
            LugarListView.ItemsSource = lista_cat_lugar;
            LugarListView.IsRefreshing = false;
        }
    }
}
