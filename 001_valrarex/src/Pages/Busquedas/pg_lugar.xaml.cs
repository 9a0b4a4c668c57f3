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
        public List<lc_cat_lugar> lista_cat_lugar;

        // el formulario que llama deja su módulo en VarGlobal.cod_modulo_ret
        public pg_lugar()
        {
            InitializeComponent();
            NavigationPage.SetHasBackButton(this, false);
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
            var lista_filtrada = lista_cat_lugar.Where(x => x.nom_lugar.ToUpper().Contains((edLugar.Text ?? "").Trim().ToUpper())).ToList();
            LugarListView.ItemsSource = lista_filtrada;
        }

        private void LugarListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var lista = (ListView)sender;
            var lugar_sel = lista.SelectedItem as lc_cat_lugar;
            if (lugar_sel == null)
            {
                return;
            }
            //verifica modulos
            switch (s_modulo)
            {
                case "OB":
                    VarGlobal.pro_hallazgo.cod_lugar = lugar_sel.cod_lugar;
                    VarGlobal.pro_hallazgo.nom_lugar = lugar_sel.nom_lugar;
                    Navigation.PushAsync(new Procesos.pg_pro_hallazgo_mnt(string.IsNullOrEmpty(VarGlobal.pro_hallazgo.cod_hallazgo) ? "N" : "B") { Title = VarGlobal.pro_hallazgo.titulo });
                    break;
                case "HG":
                    VarGlobal.pro_hallazgogrupo.cod_lugar = lugar_sel.cod_lugar;
                    VarGlobal.pro_hallazgogrupo.nom_lugar = lugar_sel.nom_lugar;
                    Navigation.PushAsync(new Procesos.pg_pro_hallazgogrupo_mnt("B") { Title = VarGlobal.pro_hallazgogrupo.titulo });
                    break;
                case "IN":
                    VarGlobal.pro_incidente.cod_lugar = lugar_sel.cod_lugar;
                    Navigation.PushAsync(new Procesos.pg_pro_incidente_mnt("B") { Title = VarGlobal.pro_incidente.titulo });
                    break;
            }
        }

        private void btnSalir_Clicked(object sender, EventArgs e)
        {
            switch (s_modulo)
            {
                case "OB":
                    Navigation.PushAsync(new Procesos.pg_pro_hallazgo_mnt(string.IsNullOrEmpty(VarGlobal.pro_hallazgo.cod_hallazgo) ? "N" : "B") { Title = VarGlobal.pro_hallazgo.titulo });
                    break;
                case "HG":
                    Navigation.PushAsync(new Procesos.pg_pro_hallazgogrupo_mnt("B") { Title = VarGlobal.pro_hallazgogrupo.titulo });
                    break;
                case "IN":
                    Navigation.PushAsync(new Procesos.pg_pro_incidente_mnt("B") { Title = VarGlobal.pro_incidente.titulo });
                    break;
            }
        }

        private void LugarListView_Refreshing(object sender, EventArgs e)
        {
            LugarListView.ItemsSource = lista_cat_lugar;
            LugarListView.IsRefreshing = false;
        }
    }
}
