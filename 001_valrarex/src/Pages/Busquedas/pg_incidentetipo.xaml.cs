/*
 * Lets the user pick an incident type for the incident held in VarGlobal.pro_incidente, which must
 * be set before this page is built. Types come from the repository, narrowed to the current
 * company and the incident's cod_sisgestion and cod_incidenteclase. A name search filters that
 * loaded set in memory. Choosing a row writes its code and name into the shared incident and opens
 * pg_pro_incidente_mnt with "B".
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
    public partial class pg_incidentetipo : ContentPage
    {
        /// <summary>
        /// The full filtered load, kept so searches narrow this set rather than whatever the list
        /// is showing.
        /// </summary>
        public List<lc_aux_incidentetipo> lista_aux_incidentetipo;

        public pg_incidentetipo()
        {
            InitializeComponent();
            NavigationPage.SetHasBackButton(this, false);
            CargarTipo();
            edTipo.FontSize = VarGlobal.i_contenido;
            btnSalir.HeightRequest = VarGlobal.i_font_boton + 8;
            btnSalir.WidthRequest = VarGlobal.i_font_boton + 8;
            btnSalir.CornerRadius = VarGlobal.i_font_boton + 16;
            il_Salir.FontSize = VarGlobal.i_font_boton + 12;
        }

        private void CargarTipo()
        {
            lc_aux_incidentetipo_Data repo = new lc_aux_incidentetipo_Data();
            lista_aux_incidentetipo = repo.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_sisgestion == VarGlobal.pro_incidente.cod_sisgestion
                && x.cod_incidenteclase == VarGlobal.pro_incidente.cod_incidenteclase).ToList();
            // Stores the current content font size on every item.
            for (int i = 0; i < lista_aux_incidentetipo.Count; i++)
                lista_aux_incidentetipo[i].int_contenido = VarGlobal.i_contenido;
            TipoListView.ItemsSource = lista_aux_incidentetipo;
        }

        private void btnTipo_Clicked(object sender, EventArgs e)
        {
            // Null text becomes empty, and an empty filter matches every item, so clearing the box
            // restores the full list; "  gas " becomes "GAS".
            string filtro = (edTipo.Text ?? string.Empty).Trim().ToUpper();
            List<lc_aux_incidentetipo> lista = lista_aux_incidentetipo.Where(x => x.nom_incidentetipo.ToUpper().Contains(filtro)).ToList();
            TipoListView.ItemsSource = lista;
        }

        private void TipoListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            lc_aux_incidentetipo aux_incidentetipo = (sender as ListView).SelectedItem as lc_aux_incidentetipo;
            // SelectedItem is null when the selection is cleared, so nothing is written then.
            if (aux_incidentetipo == null)
                return;
            VarGlobal.pro_incidente.cod_incidentetipo = aux_incidentetipo.cod_incidentetipo;
            VarGlobal.pro_incidente.nom_incidentetipo = aux_incidentetipo.nom_incidentetipo;

            Navigation.PushAsync(new Procesos.pg_pro_incidente_mnt("B") { Title = VarGlobal.pro_incidente.titulo });
        }

        private void btnsalir_Clicked(object sender, EventArgs e)
        {
            // Opens the same page as a selection does, but leaves the incident type unchanged.
            Navigation.PushAsync(new Procesos.pg_pro_incidente_mnt("B") { Title = VarGlobal.pro_incidente.titulo });
        }

        private void TipoListView_Refreshing(object sender, EventArgs e)
        {
            CargarTipo();
            // Reloading replaces any search result with the full list, then stops the refresh
            // spinner.
            TipoListView.IsRefreshing = false;
        }
    }
}
