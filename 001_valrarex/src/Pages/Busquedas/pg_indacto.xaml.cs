/*
 * Shows the lc_cat_indacto records for the current company in a searchable list and hands a chosen
 * record back to a process page. The constructor loads, filters, sorts and labels the records once
 * into lista_cat_indacto. Search narrows that cached list without reloading it, and
 * pull-to-refresh rebuilds it. Selecting an item writes its code and name into the shared
 * VarGlobal.pro_ias_indacto, then pushes pg_pro_ias_cat("B"); this happens only when
 * VarGlobal.cod_modulo_ret is "AS".
 */
using valrarex.Pages.Popup;
using valrarex.Recursos;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Extensions;
using valrarex.Data.DataLite;
using valrarex.Data.ORM;

namespace valrarex.Pages.Busquedas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_indacto : ContentPage
    {
        /// <summary>
        /// Search results are always taken from this list, so it holds the full company list, not
        /// the last filtered view.
        /// </summary>
        public List<lc_cat_indacto> lista_cat_indacto;
        public pg_indacto()
        {
            InitializeComponent();
            NavigationPage.SetHasBackButton(this, false);
            CargarIndActo();
        }

        void CargarIndActo()
        {
            lc_cat_indacto_Data db = new lc_cat_indacto_Data();
            // Listar returns rows that are then filtered by company and ordered by sig_indacto in
            // memory.
            lista_cat_indacto = db.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa).OrderBy(x => x.sig_indacto).ToList();
            for (int i = 0; i < lista_cat_indacto.Count; i++)
            {
                lista_cat_indacto[i].int_contenido = VarGlobal.i_contenido;
                // Builds the display label; e.g. sig_indacto " A1 " and nom_indacto "Acta " give
                // "A1 - Acta".
                lista_cat_indacto[i].des_indacto =lista_cat_indacto[i].sig_indacto.Trim() + " - " + lista_cat_indacto[i].nom_indacto.Trim();
            }

            IndActoListView.ItemsSource = lista_cat_indacto;
        }

        private void btnIndActo_Clicked(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(edIndActo.Text))
            {
                // Case-insensitive substring match on nom_indacto only. Whitespace-only input
                // passes the check above, trims to empty and so matches every item.
                var dat_act = lista_cat_indacto.Where(x => x.nom_indacto.ToUpper().Contains(edIndActo.Text.Trim().ToUpper())).ToList();
                IndActoListView.ItemsSource = dat_act;
            }
            else
            {
                VarGlobal._mensaje = new pg_mensaje(new ent_mensaje() { tip_mensaje = "ERR", tit_mensaje = "Error de Usuario", tex_mensaje = "Ingrese lo que desea buscar " });
                Navigation.PushPopupAsync(VarGlobal._mensaje, true);
            }
        }

        private void IndActoListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = ((ListView)sender).SelectedItem as lc_cat_indacto;
            if (item == null)
                return;

            // For any other return module, selecting an item does nothing.
            if (VarGlobal.cod_modulo_ret == "AS")
            {
                VarGlobal.pro_ias_indacto.cod_indacto = item.cod_indacto;
                VarGlobal.pro_ias_indacto.nom_indacto = item.nom_indacto;
                Navigation.PushAsync(new Procesos.pg_pro_ias_cat("B")
                {
                    Title = VarGlobal.pro_ias_indacto.titulo
                });
            }
        }

        private void btnSalir_Clicked(object sender, EventArgs e)
        {
            if (VarGlobal.cod_modulo_ret == "AS")
            {
                Navigation.PushAsync(new Procesos.pg_pro_ias_cat("B")
                {
                    Title = VarGlobal.pro_ias_indacto.titulo
                });
            }
        }

        private void IndActoListView_Refreshing(object sender, EventArgs e)
        {
            CargarIndActo();
            // The reload runs synchronously, so the refresh indicator can be cleared right after
            // it.
            IndActoListView.IsRefreshing = false;
        }
    }
}
