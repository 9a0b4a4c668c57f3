/*
 * Shows the companies of the current VarGlobal.cod_empresa in a list, sorted by name, and lets the
 * user narrow the list by a name search and pick one entry. The constructor stores the filter mode
 * in the static s_filtro, then loads the list. When VarGlobal.cod_modulo_ret is "OC", picking an
 * entry writes it into VarGlobal.pro_roc and opens pg_pro_roc_mnt. The Exit button opens the same
 * page without changing anything.
 */
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Recursos;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using valrarex.Pages.Procesos;

namespace valrarex.Pages.Busquedas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_compania : ContentPage
    {
        /// <summary>
        /// Static, so it is shared by every instance; each new page overwrites it.
        /// </summary>
        public static string s_filtro;
        public List<lc_cat_compania> lista_cat_compania;

        public pg_compania(string s_fil)
        {
            InitializeComponent();

            NavigationPage.SetHasBackButton(this, false);
            if (VarGlobal.cod_modulo_ret == "OC")
            {
                lb_titulo.Text = "Empresa";
            }
            // Must be set before CargarCompania, which reads it.
            s_filtro = s_fil;
            CargarCompania();
        }

        private void CargarCompania()
        {
            lc_cat_compania_Data _Dcompania = new lc_cat_compania_Data();
            lista_cat_compania = _Dcompania.Listar()
                .Where(x => x.cod_empresa == VarGlobal.cod_empresa)
                .OrderBy(x => x.nom_compania).ToList();
            // Filter "L" keeps only companies whose loc_compania is "S".
            if (s_filtro == "L")
            {
                lista_cat_compania = lista_cat_compania.Where(x => x.loc_compania == "S").OrderBy(x => x.nom_compania).ToList();
            }
            for (int i = 0; i < lista_cat_compania.Count; i++)
            {
                // Copies the global VarGlobal.i_contenido onto every listed item.
                lista_cat_compania[i].int_contenido = VarGlobal.i_contenido;
                lista_cat_compania[i].nom_compania = lista_cat_compania[i].nom_compania;
            }
            CompaniaListView.ItemsSource = lista_cat_compania;
        }

        private void btnCompania_Clicked(object sender, EventArgs e)
        {
            // Case-insensitive substring match over the full loaded list, not the currently shown
            // one; empty or null text matches every item.
            var list = lista_cat_compania.Where(x => x.nom_compania.ToUpper().Contains((edCompania.Text ?? "").Trim().ToUpper())).ToList();
            CompaniaListView.ItemsSource = list;
        }

        private void CompaniaListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = ((ListView)sender).SelectedItem as lc_cat_compania;
            if (item == null)
            {
                return;
            }
            if (VarGlobal.cod_modulo_ret == "OC")
            {
                // Filter "L" fills the compania fields; any other filter fills the tercero fields
                // with the same values.
                if (s_filtro == "L")
                {
                    VarGlobal.pro_roc.cod_compania = item.cod_compania;
                    VarGlobal.pro_roc.nom_compania = item.nom_compania;
                }
                else
                {
                    VarGlobal.pro_roc.cod_tercero = item.cod_compania;
                    VarGlobal.pro_roc.nom_tercero = item.nom_compania;
                }
                // An empty cod_roc opens the page with "N", otherwise with "B".
                if (VarGlobal.pro_roc.cod_roc == "")
                {
                    Navigation.PushAsync(new pg_pro_roc_mnt("N") { Title = VarGlobal.pro_roc.titulo });
                }
                else { Navigation.PushAsync(new pg_pro_roc_mnt("B") { Title = VarGlobal.pro_roc.titulo }); }
            }

        }

        private void btnSalir_Clicked(object sender, EventArgs e)
        {
            // The back button is hidden, and outside "OC" this button does nothing.
            if (VarGlobal.cod_modulo_ret == "OC")
            {
                if (VarGlobal.pro_roc.cod_roc == "")
                {
                    Navigation.PushAsync(new pg_pro_roc_mnt("N") { Title = VarGlobal.pro_roc.titulo });
                }
                else { Navigation.PushAsync(new pg_pro_roc_mnt("B") { Title = VarGlobal.pro_roc.titulo }); }
            }
        }

        private void CompaniaListView_Refreshing(object sender, EventArgs e)
        {
            CargarCompania();
            // Clears the pull-to-refresh spinner once the reload has finished.
            CompaniaListView.IsRefreshing = false;
        }
    }

}
