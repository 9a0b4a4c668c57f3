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
    public partial class pg_personal : ContentPage
    {
        //variables de modulos
        public static string s_modulo;
        public static string s_rol;
        public List<lc_cat_personal> lista_cat_personal;

        // modulo: el formulario que llama; rol: el campo que se llena; filtro: loc_compania ("" = todos)
        public pg_personal(string s_cod_modulo, string s_cod_rol, string s_filtro)
        {
            InitializeComponent();
            NavigationPage.SetHasBackButton(this, false);
            s_modulo = s_cod_modulo;
            s_rol = s_cod_rol;
            CargarPersonal(s_filtro);
        }
        private void CargarPersonal(string s_filtro)
        {
            lc_cat_personal_Data cat_personal_Data = new lc_cat_personal_Data();
            lista_cat_personal = cat_personal_Data.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && (s_filtro == "" || x.loc_compania == s_filtro)).OrderBy(x2 => x2.nom_personal).ToList();
            for (int i = 0; i < lista_cat_personal.Count; i++)
            {
                lista_cat_personal[i].int_contenido = VarGlobal.i_contenido;
            }
            PersonalListView.ItemsSource = lista_cat_personal;
        }

        private void btnPersonal_Clicked(object sender, EventArgs e)
        {
            var lista_filtrada = lista_cat_personal.Where(x => x.nom_personal.ToUpper().Contains((edPersonal.Text ?? "").Trim().ToUpper())).ToList();
            PersonalListView.ItemsSource = lista_filtrada;
        }

        private void PersonalListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var lista = (ListView)sender;
            var personal_sel = lista.SelectedItem as lc_cat_personal;
            if (personal_sel == null)
            {
                return;
            }
            //verifica modulos
            switch (s_modulo)
            {
                case "OB":
                    VarGlobal.pro_hallazgo.cod_personal = personal_sel.cod_personal;
                    VarGlobal.pro_hallazgo.nom_personal = personal_sel.nom_personal;
                    Navigation.PushAsync(new Procesos.pg_pro_hallazgo_mnt(string.IsNullOrEmpty(VarGlobal.pro_hallazgo.cod_hallazgo) ? "N" : "B") { Title = VarGlobal.pro_hallazgo.titulo });
                    break;
                case "HG":
                    if (s_rol == "Rep")
                    {
                        VarGlobal.pro_hallazgogrupo.cod_personal = personal_sel.cod_personal;
                        VarGlobal.pro_hallazgogrupo.nom_personal = personal_sel.nom_personal;
                    }
                    else if (!VarGlobal.pro_hallazgogrupo.lst_lc_pro_participante.Any(x => x.cod_personal == personal_sel.cod_personal))
                    {
                        VarGlobal.pro_hallazgogrupo.lst_lc_pro_participante.Add(new lc_pro_participante
                        {
                            cod_empresa = VarGlobal.cod_empresa,
                            cod_unidad = VarGlobal.cod_unidad,
                            cod_referencia = VarGlobal.pro_hallazgogrupo.cod_hgrupo,
                            tip_participante = "E",
                            cod_personal = personal_sel.cod_personal,
                            nom_personal = personal_sel.nom_personal
                        });
                    }
                    Navigation.PushAsync(new Procesos.pg_pro_hallazgogrupo_mnt("B") { Title = VarGlobal.pro_hallazgogrupo.titulo });
                    break;
                case "TR":
                    VarGlobal.pro_tarea.eje_personal = personal_sel.cod_personal;
                    VarGlobal.pro_tarea.nom_eje_personal = personal_sel.nom_personal;
                    Navigation.PushAsync(new Procesos.pg_pro_tarea_mnt("B") { Title = VarGlobal.pro_tarea.ret_titulo });
                    break;
                case "AS":
                    switch (s_rol)
                    {
                        case "Resp":
                            VarGlobal.pro_ias.res_personal = personal_sel.cod_personal;
                            VarGlobal.pro_ias.nom_res_personal = personal_sel.nom_personal;
                            break;
                        case "PriA":
                            VarGlobal.pro_ias.aud_personal = personal_sel.cod_personal;
                            VarGlobal.pro_ias.nom_aud_personal = personal_sel.nom_personal;
                            break;
                        case "SegA":
                            VarGlobal.pro_ias.par_personal = personal_sel.cod_personal;
                            VarGlobal.pro_ias.nom_par_personal = personal_sel.nom_personal;
                            break;
                    }
                    Navigation.PushAsync(new Procesos.pg_pro_ias_mnt("B") { Title = VarGlobal.pro_ias.titulo });
                    break;
                case "AS-TR":
                    VarGlobal.pro_tarea.eje_personal = personal_sel.cod_personal;
                    VarGlobal.pro_tarea.nom_eje_personal = personal_sel.nom_personal;
                    Navigation.PushAsync(new Procesos.pg_pro_ias_tarea("B") { Title = VarGlobal.pro_tarea.titulo });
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
                case "TR":
                    Navigation.PushAsync(new Procesos.pg_pro_tarea_mnt("B") { Title = VarGlobal.pro_tarea.ret_titulo });
                    break;
                case "AS":
                    Navigation.PushAsync(new Procesos.pg_pro_ias_mnt("B") { Title = VarGlobal.pro_ias.titulo });
                    break;
                case "AS-TR":
                    Navigation.PushAsync(new Procesos.pg_pro_ias_tarea("B") { Title = VarGlobal.pro_tarea.titulo });
                    break;
            }
        }

        private void PersonalListView_Refreshing(object sender, EventArgs e)
        {
            PersonalListView.ItemsSource = lista_cat_personal;
            PersonalListView.IsRefreshing = false;
        }
    }
}
