/*
 * Lists the locations of the order that matches the current collection's reference code. When one
 * is picked, it copies that location's fields into the shared collection record in
 * VarGlobal.pro_recoleccion. It then replaces the collection's waste lines with one blank line per
 * waste type of the location and opens a maintenance page. That shared record is both read and
 * rewritten here, so pages opened afterwards see the chosen location.
 */
using valrarex.Data.ORM;
using valrarex.Recursos;
using Rg.Plugins.Popup.Services;
using System;
using System.Net.NetworkInformation;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using Plugin.Connectivity;
using SQLite;

namespace valrarex.Pages.Busquedas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_ordenubi : ContentPage
    {
        /// <summary>
        /// Order matched in the constructor; FirstOrDefault leaves it null when no order's
        /// cod_orden equals the collection's cod_referencia.
        /// </summary>
        public lc_pro_orden ent_lc_pro_orden;

        public List<lc_pro_orden_ubicacion> lst_lc_pro_orden_ubicacion;

        public List<lc_cat_residuo> lst_lc_cat_residuo;

        public pg_ordenubi(List<lc_pro_orden> lst_orden)
        {
            InitializeComponent();
            
            NavigationPage.SetHasBackButton(this, false);

            // Filtering on the collection's cod_referencia limits the page to that single order's
            // locations.
            ent_lc_pro_orden = lst_orden.Where(
                x => x.cod_orden == VarGlobal.pro_recoleccion.cod_referencia).FirstOrDefault();

            CargarOrdenUbi();
        }

        private void CargarOrdenUbi()
        {
            lc_pro_orden ent_lc_pro_orden = this.ent_lc_pro_orden;
            // The bound list is the order's own list, so a refresh rebinds the same items rather
            // than fetching new ones.
            lst_lc_pro_orden_ubicacion = ent_lc_pro_orden.lst_lc_pro_orden_ubicacion;
            OrdenUbiListView.ItemsSource = ent_lc_pro_orden.lst_lc_pro_orden_ubicacion;
        }

        private void OrdenUbiListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing this collection's waste lines first keeps a second selection from stacking
            // lines onto the first; lines with another cod_recoleccion stay.
            VarGlobal.pro_recoleccion.lst_lc_pro_recoleccion_residuo.RemoveAll(
                x => x.cod_recoleccion == VarGlobal.pro_recoleccion.cod_recoleccion);

            ListView listView = (ListView)sender;
            lc_pro_orden_ubicacion ent_lc_pro_orden_ubicacion = listView.SelectedItem as lc_pro_orden_ubicacion;

            VarGlobal.pro_recoleccion.nom_tipoubicacion = ent_lc_pro_orden_ubicacion.nom_tipoubicacion;
            VarGlobal.pro_recoleccion.nom_ubicacion = ent_lc_pro_orden_ubicacion.nom_ubicacion;
            VarGlobal.pro_recoleccion.cod_tipoubicacion = ent_lc_pro_orden_ubicacion.cod_tipoubicacion;
            VarGlobal.pro_recoleccion.cod_lugar = ent_lc_pro_orden_ubicacion.cod_lugar;

            // A location with three waste types adds three lines, each with quantity 0, empty
            // comment, state "A", command "INS" and sincronizado false, ready for the maintenance
            // page to fill in.
            for (int i = 0; i < ent_lc_pro_orden_ubicacion.lst_lc_cat_residuo.Count(); i++)
            {
                VarGlobal.pro_recoleccion.lst_lc_pro_recoleccion_residuo.Add(new lc_pro_recoleccion_residuo
                {
                    cod_empresa = VarGlobal.cod_empresa,
                    cod_recoleccion = VarGlobal.pro_recoleccion.cod_recoleccion,
                    cod_residuo = ent_lc_pro_orden_ubicacion.lst_lc_cat_residuo[i].cod_residuo,
                    nom_residuo = ent_lc_pro_orden_ubicacion.lst_lc_cat_residuo[i].nom_residuo,
                    can_residuo = 0,
                    com_residuo = "",
                    sincronizado = false,
                    usuario = VarGlobal.cod_usuario,
                    ip = VarGlobal.ip,
                    estado = "A",
                    comando = "INS",
                    
                });

            }

            // Type "I" opens the internment page and any other type the collection page; both
            // receive "B" and the collection's title.
            this.Navigation.PushAsync(VarGlobal.pro_recoleccion.tip_recoleccion == "I" ? (Page)new Procesos.pg_pro_internamiento_mnt("B") { Title = VarGlobal.pro_recoleccion.titulo } : new Procesos.pg_pro_recoleccion_mnt("B") { Title = VarGlobal.pro_recoleccion.titulo });
        }

        private void btnsalir_Clicked(object sender, EventArgs e)
        {
            // Goes to the same page choice as a selection but leaves the collection's location and
            // waste lines unchanged.
            this.Navigation.PushAsync(VarGlobal.pro_recoleccion.tip_recoleccion == "I" ? (Page)new Procesos.pg_pro_internamiento_mnt("B") { Title = VarGlobal.pro_recoleccion.titulo } : new Procesos.pg_pro_recoleccion_mnt("B") { Title = VarGlobal.pro_recoleccion.titulo });
        }

        private void OrdenUbiListView_Refreshing(object sender, EventArgs e)
        {
            CargarOrdenUbi();
            // Turning IsRefreshing off ends the pull-to-refresh indicator once the list is
            // rebound.
            OrdenUbiListView.IsRefreshing = false;
        }
    }
}
