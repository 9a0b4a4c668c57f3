/*
 * Lists the activity catalog entries for the current company, lets the user filter them by name,
 * and writes the chosen activity into a shared global record before opening the matching
 * maintenance page. The constructor stores the module code in a static field that the loading,
 * selection and exit handlers all read. "VE" and "PT" both write to VarGlobal.pro_veoregistro but
 * open different pages, while "IC" writes to VarGlobal.pro_iperccon. Selection and exit both open
 * their page in mode "N" when that record's code is empty and in mode "B" otherwise.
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
    public partial class pg_actividad : ContentPage
    {
        /// <summary>
        /// Holds the full loaded list; the search handler filters this list rather than the current
        /// ItemsSource, so each new search starts from every loaded activity.
        /// </summary>
        public List<lc_cat_actividad> lista_cat_actividad;
        /// <summary>
        /// Static, so it is shared by all instances; constructing a new page overwrites the module
        /// seen by any earlier instance still on the navigation stack.
        /// </summary>
        public static string s_modulo;        

        public pg_actividad(string s_cod_modulo)
        {
            InitializeComponent();
            // The back button is hidden, so btnSalir_Clicked is the page's way out.
            NavigationPage.SetHasBackButton(this, false);            
            // Only these three codes set the title; other codes keep the XAML text, and the
            // switches below have no default, so selecting or exiting does nothing for them.
            if (s_cod_modulo == "VE" || s_cod_modulo == "IC" || s_cod_modulo == "PT")
            {
                this.lb_titulo.Text = "Actividad";
            }
            s_modulo = s_cod_modulo;
            this.CargarActividad();
        }

        private void CargarActividad()
        {
            var x = new lc_cat_actividad_Data();
            lista_cat_actividad = x.Listar().Where(y => y.cod_empresa == VarGlobal.cod_empresa).OrderBy(y => y.nom_actividad).ToList();
            // For module "IC" with this company only, activities are narrowed to those whose
            // description contains the current unit code.
            if (s_modulo == "IC" && VarGlobal.cod_empresa == "E00003")
            {
                lista_cat_actividad = lista_cat_actividad.Where(y => y.des_actividad.Contains(VarGlobal.cod_unidad)).ToList();
            }
            // Stamps each item with the global int_contenido value every time the list is loaded.
            for (int i = 0; i < lista_cat_actividad.Count; i++)
            {
                lista_cat_actividad[i].int_contenido = VarGlobal.i_contenido;
                lista_cat_actividad[i].nom_actividad = lista_cat_actividad[i].nom_actividad;
            }
            ActividadListView.ItemsSource = lista_cat_actividad;
        }

        private void btnActividad_Clicked(object sender, EventArgs e)
        {
            // Case-insensitive substring match on the trimmed search text: " exca " becomes "EXCA"
            // and matches "Excavación". Null or blank text becomes "", which every name contains,
            // so the full list comes back.
            List<lc_cat_actividad> filteredList = lista_cat_actividad.Where(x => x.nom_actividad.ToUpper().Contains((edActividad.Text ?? "").Trim().ToUpper())).ToList();
            ActividadListView.ItemsSource = filteredList;
        }

        private void ActividadListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = ((ListView)sender).SelectedItem as lc_cat_actividad;            
            // ItemSelected can also fire with no selected item, which is ignored here.
            if (item == null)
                return;
            switch (s_modulo)
            {
                case "VE":
                    VarGlobal.pro_veoregistro.cod_actividad = item.cod_actividad;
                    VarGlobal.pro_veoregistro.nom_actividad = item.nom_actividad;
                    // The stored risk is cleared whenever an activity is chosen here.
                    VarGlobal.pro_veoregistro.cod_riesgo = "";
                    VarGlobal.pro_veoregistro.nom_riesgo = "";
                    // An empty record code opens the page in mode "N"; any other value opens it in
                    // mode "B".
                    if (VarGlobal.pro_veoregistro.cod_veoregistro == "")
                    {
                        Navigation.PushAsync(new pg_pro_veoregistro_mnt("N") { Title = VarGlobal.pro_veoregistro.titulo });
                    }
                    else
                    {
                        Navigation.PushAsync(new pg_pro_veoregistro_mnt("B") { Title = VarGlobal.pro_veoregistro.titulo });
                    }
                    break;
                case "IC":
                    VarGlobal.pro_iperccon.cod_actividad = item.cod_actividad;
                    VarGlobal.pro_iperccon.nom_actividad = item.nom_actividad;
                    if (VarGlobal.pro_iperccon.cod_iperccon == "")
                    {
                        Navigation.PushAsync(new pg_pro_iperccon_mnt("N") { Title = VarGlobal.pro_iperccon.titulo });
                    }
                    else
                    {
                        Navigation.PushAsync(new pg_pro_iperccon_mnt("B") { Title = VarGlobal.pro_iperccon.titulo });
                    }
                    break;
                // Same global record and field updates as "VE", but a different maintenance page
                // is opened.
                case "PT":
                    VarGlobal.pro_veoregistro.cod_actividad = item.cod_actividad;
                    VarGlobal.pro_veoregistro.nom_actividad = item.nom_actividad;
                    VarGlobal.pro_veoregistro.cod_riesgo = "";
                    VarGlobal.pro_veoregistro.nom_riesgo = "";
                    if (VarGlobal.pro_veoregistro.cod_veoregistro == "")
                    {
                        Navigation.PushAsync(new pg_pro_veopets_mnt("N") { Title = VarGlobal.pro_veoregistro.titulo });
                    }
                    else
                    {
                        Navigation.PushAsync(new pg_pro_veopets_mnt("B") { Title = VarGlobal.pro_veoregistro.titulo });
                    }
                    break;
            }            
        }

        /// <summary>
        /// Pushes a new maintenance page instead of popping this one, using the same "N"/"B" choice
        /// as selection but leaving the activity fields untouched.
        /// </summary>
        private void btnSalir_Clicked(object sender, EventArgs e)
        {
            switch (s_modulo)
            {
                case "VE":
                    if (VarGlobal.pro_veoregistro.cod_veoregistro == "")
                    {
                        Navigation.PushAsync(new pg_pro_veoregistro_mnt("N") { Title = VarGlobal.pro_veoregistro.titulo });
                    }
                    else
                    {
                        Navigation.PushAsync(new pg_pro_veoregistro_mnt("B") { Title = VarGlobal.pro_veoregistro.titulo });
                    }
                    break;
                case "IC":
                    if (VarGlobal.pro_iperccon.cod_iperccon == "")
                    {
                        Navigation.PushAsync(new pg_pro_iperccon_mnt("N") { Title = VarGlobal.pro_iperccon.titulo });
                    }
                    else
                    {
                        Navigation.PushAsync(new pg_pro_iperccon_mnt("B") { Title = VarGlobal.pro_iperccon.titulo });
                    }
                    break;
                case "PT":
                    if (VarGlobal.pro_veoregistro.cod_veoregistro == "")
                    {
                        Navigation.PushAsync(new pg_pro_veopets_mnt("N") { Title = VarGlobal.pro_veoregistro.titulo });
                    }
                    else
                    {
                        Navigation.PushAsync(new pg_pro_veopets_mnt("B") { Title = VarGlobal.pro_veoregistro.titulo });
                    }
                    break;
            }
        }

        private void ActividadListView_Refreshing(object sender, EventArgs e)
        {
            this.CargarActividad();
            // The reload runs synchronously, so the refresh indicator can be turned off right
            // after it; this shows the full list again even if a search filter was applied.
            ActividadListView.IsRefreshing = false;
        }
    }
}
