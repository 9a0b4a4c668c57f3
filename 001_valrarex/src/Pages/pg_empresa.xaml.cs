/*
 * Lets the user pick a company and then one of its units from the locally stored lists, and stores
 * the chosen codes in VarGlobal before opening the main menu.
 */
using System.Linq;
using Rg.Plugins.Popup.Extensions;
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Pages.MasterMenu;
using valrarex.Recursos;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages
{
    // Las empresas y unidades bajadas; la elegida queda en VarGlobal para todo el programa
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_empresa : ContentPage
    {
        /// <summary>
        /// Set by the company list; the unit handler reads it, so a company must be chosen before a
        /// unit.
        /// </summary>
        lc_acc_empresa o_empresa;

        public pg_empresa()
        {
            InitializeComponent();
            lvEmpresa.ItemsSource = new lc_acc_empresa_Data().Listar();
        }

        private void lvEmpresa_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            o_empresa = e.SelectedItem as lc_acc_empresa;
            lvUnidad.ItemsSource = new lc_acc_unidad_Data().Listar().Where(x => x.cod_empresa == o_empresa.cod_empresa).ToList();
        }

        /// <summary>
        /// A null selection returns early, and no code is copied. Otherwise the company, personnel
        /// and unit values all come from the pair chosen last, and the menu opens modally on
        /// pg_factores.
        /// </summary>
        private async void lvUnidad_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var o_unidad = e.SelectedItem as lc_acc_unidad;
            if (o_unidad == null) return;
            VarGlobal.cod_empresa = o_empresa.cod_empresa;
            VarGlobal.cod_personal = o_empresa.cod_personal;
            VarGlobal.nom_personal = o_empresa.nom_personal;
            VarGlobal.cod_unidad = o_unidad.cod_unidad;
            VarGlobal.nom_unidad = o_unidad.nom_unidad;

            var loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);
            await Navigation.PushModalAsync(new MasterDetailPage1("pg_factores"));
            await Navigation.RemovePopupPageAsync(loadingPage);
        }
    }
}
