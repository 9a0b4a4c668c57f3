/*
 * Shows the routes of the current company and unit, read from the route data store and sorted by
 * prefix, and lets the user narrow them by name or pick one. The full list is kept in a field, so
 * each search filters from it. When the global return module code is "AS", picking a route writes
 * its code and name into the shared pro_ias object and opens the maintenance page with "B". The
 * exit button opens the same page without changing the route.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Extensions;
using valrarex.Recursos;
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Pages.Procesos;
using valrarex.Pages.Popup;

namespace valrarex.Pages.Busquedas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_ruta : ContentPage
    {
        /// <summary>
        /// The full company and unit list that the name search filters, so one search does not
        /// narrow the results of an earlier one.
        /// </summary>
        public List<lc_cat_ruta> lista_cat_ruta;

        public pg_ruta()
        {
            InitializeComponent();
            NavigationPage.SetHasBackButton(this, false);
            CargarRuta();
        }

        void CargarRuta()
        {
            lc_cat_ruta_Data _datos = new lc_cat_ruta_Data();
            this.lista_cat_ruta = _datos.Listar().Where(x=> x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad).OrderBy(x=> x.pre_ruta).ToList();

            for (int i = 0; i < lista_cat_ruta.Count; i++)
            {
                lista_cat_ruta[i].int_contenido = VarGlobal.i_contenido;
                // The label joins the trimmed prefix and name, so prefix " 01 " with name "Norte "
                // gives "01 - Norte".
                lista_cat_ruta[i].des_ruta = lista_cat_ruta[i].pre_ruta.Trim() + " - " + lista_cat_ruta[i].nom_ruta.Trim();
            }

            RutaListView.ItemsSource = lista_cat_ruta;
        }

        private void btnRuta_Clicked(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(edRuta.Text))
            {
                // Matches case-insensitively on the name only, not the prefix, so "nor" finds
                // "Norte" but "01" finds nothing.
                var ls_lista_cat_ruta = lista_cat_ruta.Where(x => x.nom_ruta.ToUpper().Contains(edRuta.Text.Trim().ToUpper())).ToList();

                RutaListView.ItemsSource = ls_lista_cat_ruta;
            }
            else
            {
                // An empty search box shows an error popup and leaves the current list as it is.
                VarGlobal._mensaje = new pg_mensaje(

                    new ent_mensaje()
                    {
                        tip_mensaje = "ERR",
                        tit_mensaje = "Error de Usuario",
                        tex_mensaje = "Ingrese lo que desea buscar "
                    });

                Navigation.PushPopupAsync(VarGlobal._mensaje);
            }
        }

        private void RutaListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var itemSeleccionado = sender as ListView;
            var ls_cat_ruta = itemSeleccionado.SelectedItem as lc_cat_ruta;

            // Null when no item is selected.
            if (ls_cat_ruta == null)
                return;

            // Any other return module code does nothing on selection.
            if (VarGlobal.cod_modulo_ret == "AS")
            {
                VarGlobal.pro_ias.cod_ruta = ls_cat_ruta.cod_ruta;
                VarGlobal.pro_ias.nom_ruta = ls_cat_ruta.nom_ruta;

                pg_pro_ias_mnt pg_pro_ias = new Procesos.pg_pro_ias_mnt("B")
                {
                    Title = VarGlobal.pro_ias.titulo
                };

                Navigation.PushAsync(pg_pro_ias);
            }
        }

        private void btnSalir_Clicked(object sender, EventArgs e)
        {
            if (VarGlobal.cod_modulo_ret == "AS")
            {
                pg_pro_ias_mnt pg_pro_ias = new Procesos.pg_pro_ias_mnt("B")
                {
                    Title = VarGlobal.pro_ias.titulo
                };

                Navigation.PushAsync(pg_pro_ias);
            }
        }

        private void RutaListView_Refreshing(object sender, EventArgs e)
        {
            CargarRuta();
            // Loading runs synchronously, so the refresh indicator can be cleared straight after.
            RutaListView.IsRefreshing = false;
        }
    }
}
