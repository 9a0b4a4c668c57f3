/*
 * Shows the current company's areas in a searchable list and, for module "OC", writes the chosen
 * area into the shared VarGlobal.pro_roc record before opening pg_pro_roc_mnt. That page opens in
 * mode "N" when the record has no cod_roc yet, otherwise in mode "B". s_modulo is static, so every
 * instance shares the code set by the last constructor call.
 */
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Pages.Procesos;
using valrarex.Recursos;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Busquedas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_area : ContentPage
    {
        //variables de modulos
        public static string s_modulo;
        /// <summary>
        /// Keeps the full loaded list, so each search filters this list rather than the list
        /// currently shown.
        /// </summary>
        public List<lc_aux_area> lista_aux_area;

        public pg_area(string s_cod_modulo)
        {
            InitializeComponent();
            NavigationPage.SetHasBackButton(this, false);
            // Only "OC" changes the title; other codes keep the title set in the XAML.
            if (s_cod_modulo=="OC")
            {
                lb_titulo.Text = "Área";
            }
            s_modulo = s_cod_modulo;
            CargarArea();
        }
        private void CargarArea()
        {
            lc_aux_area_Data aux_area_Data = new lc_aux_area_Data();
            // Keeps only rows of VarGlobal.cod_empresa and sorts them by name; this runs again on
            // every pull-to-refresh.
            lista_aux_area = aux_area_Data.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa).OrderBy(x2 => x2.nom_area).ToList();
            for (int i = 0; i < lista_aux_area.Count; i++)
            {
                // Copies the global VarGlobal.i_contenido value into each row.
                lista_aux_area[i].int_contenido = VarGlobal.i_contenido;
                lista_aux_area[i].nom_area = lista_aux_area[i].nom_area;
            }
            AreaListView.ItemsSource = lista_aux_area;
        }

        private void btnArea_Clicked(object sender, EventArgs e)
        {
            // A null search box counts as empty, which matches every area; matching ignores case,
            // so "ven" finds "VENTAS".
            var lista_filtrada = lista_aux_area.Where(x => x.nom_area.ToUpper().Contains((edArea.Text ?? "").Trim().ToUpper())).ToList();
            AreaListView.ItemsSource = lista_filtrada;
        }

        private void AreaListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var lista = (ListView)sender;
            var area_sel = lista.SelectedItem as lc_aux_area;
            // Clearing the selection raises this event with no item, so there is nothing to store.
            if (area_sel == null)
            {
                return;
            }
            //verifica modulos
            if (s_modulo =="OC")
            {
                VarGlobal.pro_roc.cod_area = area_sel.cod_area;
                VarGlobal.pro_roc.nom_area = area_sel.nom_area;

                if (VarGlobal.pro_roc.cod_roc =="")
                {
                    Navigation.PushAsync(new pg_pro_roc_mnt("N") { Title = VarGlobal.pro_roc.titulo });
                }
                else
                {
                    Navigation.PushAsync(new pg_pro_roc_mnt("B") { Title = VarGlobal.pro_roc.titulo });
                }

            }
        }

        private void btnSalir_Clicked(object sender, EventArgs e)
        {
            if (s_modulo == "OC")
            {
                // Leaves without changing the area, but opens the same page as a selection would.
                if (VarGlobal.pro_roc.cod_roc == "")
                {
                    Navigation.PushAsync(new pg_pro_roc_mnt("N") { Title = VarGlobal.pro_roc.titulo });
                }
                else
                {
                    Navigation.PushAsync(new pg_pro_roc_mnt("B") { Title = VarGlobal.pro_roc.titulo });
                }
            }
        }

        private void AreaListView_Refreshing(object sender, EventArgs e)
        {
            CargarArea();
            // The reload is synchronous, so the refresh spinner can be stopped right away.
            AreaListView.IsRefreshing = false;
        }
    }
}
