/*
 * Shows the current company's cargo records in a searchable list and hands the chosen one to the
 * pg_pro_roc_mnt form through the shared VarGlobal.pro_roc record. The module code given to the
 * constructor sets the title and decides what selecting or leaving does, and only "OC" takes any
 * action. Search filters the list already loaded, while pull-to-refresh reloads it from local
 * data.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using valrarex.Recursos;
using Plugin.Iconize;
using Xamarin.Forms.Internals;
using valrarex.Data.ORM;
using valrarex.Data.DataLite;
using valrarex.Pages.Procesos;

namespace valrarex.Pages.Busquedas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_cargo : ContentPage
    {
        /// <summary>
        /// Static, so every instance shares it, and each new page overwrites it.
        /// </summary>
        public static string s_modulo;
        public List<lc_aux_cargo> lista_aux_cargo;

        public pg_cargo(string s_cod_modulo)
        {
            InitializeComponent();
            NavigationPage.SetHasBackButton(this, false);

            if(s_cod_modulo == "OC")
            {
                lb_titulo.Text = "Puesto";
            }

            s_modulo = s_cod_modulo;
            CargarCargo();
        }

        void CargarCargo()
        {
            lc_aux_cargo_Data metodos = new lc_aux_cargo_Data();

            // Keeps only rows whose cod_empresa matches the global company, sorted by name, and
            // caches them for later searches.
            lista_aux_cargo = metodos.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa).OrderBy(x => x.nom_cargo).ToList();

            for (int i = 0; i < lista_aux_cargo.Count; i++)
            {
                lista_aux_cargo[i].int_contenido = VarGlobal.i_contenido;
                lista_aux_cargo[i].nom_cargo = lista_aux_cargo[i].nom_cargo;
            }

            CargoListView.ItemsSource = lista_aux_cargo;
        }

        void btnCargo_Clicked(System.Object sender, System.EventArgs e)
        {
            // Null text becomes empty, and Contains("") is true for every name, so an empty search
            // brings back the full cached list.
            string texto = (edCargo.Text ?? "").Trim().ToUpper();

            var Cargo = from c in lista_aux_cargo
                        where c.nom_cargo.ToUpper().Contains(texto)
                        select c;

            CargoListView.ItemsSource = Cargo.ToList();
        }

        void CargoListView_ItemSelected(System.Object sender, Xamarin.Forms.SelectedItemChangedEventArgs e)
        {
            var lv = sender as ListView;
            lc_aux_cargo obj = lv.SelectedItem as lc_aux_cargo;

            if (obj == null)
            {
                return;
            }

            if(s_modulo == "OC")
            {
                VarGlobal.pro_roc.cod_cargo = obj.cod_cargo;
                VarGlobal.pro_roc.nom_cargo = obj.nom_cargo;

                // An empty cod_roc opens the form in "N" mode, and any other value opens it in "B"
                // mode.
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

        /// <summary>
        /// Opens the same form as a selection would, but without changing the cargo already in
        /// pro_roc.
        /// </summary>
        void btnSalir_Clicked(System.Object sender, System.EventArgs e)
        {
            if(s_modulo == "OC")
            {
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

        void CargoListView_Refreshing(System.Object sender, System.EventArgs e)
        {
            CargarCargo();
            // The reload above runs synchronously, so the refresh indicator can be cleared right
            // after it.
            CargoListView.IsRefreshing = false;
        }
    }
}
