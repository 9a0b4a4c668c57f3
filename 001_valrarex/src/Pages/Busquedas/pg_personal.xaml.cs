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
                case "GR":
                    if (s_rol == "Cli")
                    {
                        VarGlobal.pro_recoleccion.cod_cliente = personal_sel.cod_personal;
                        VarGlobal.pro_recoleccion.nom_cliente = personal_sel.nom_personal;
                    }
                    else
                    {
                        VarGlobal.pro_recoleccion.cod_personal = personal_sel.cod_personal;
                        VarGlobal.pro_recoleccion.nom_personal = personal_sel.nom_personal;
                    }
                    if (s_rol == "Rep")
                    {
                        Navigation.PushAsync(new Procesos.pg_pro_recoleccion_mnt("B") { Title = VarGlobal.pro_recoleccion.titulo });
                    }
                    else
                    {
                        Navigation.PushAsync(new Procesos.pg_pro_internamiento_mnt("B") { Title = VarGlobal.pro_recoleccion.titulo });
                    }
                    break;
                case "CA":
                    if (s_rol == "Inst")
                    {
                        VarGlobal.pro_capacitacion.cod_instructor = personal_sel.cod_personal;
                        VarGlobal.pro_capacitacion.nom_instructor = personal_sel.nom_personal;
                    }
                    else
                    {
                        VarGlobal.pro_capacitacion.lst_lc_pro_capacitacion_personal.Add(new lc_pro_capacitacion_personal
                        {
                            cod_empresa = VarGlobal.pro_capacitacion.cod_empresa,
                            cod_capacitacion = VarGlobal.pro_capacitacion.cod_capacitacion,
                            cod_personal = personal_sel.cod_personal,
                            nom_personal = personal_sel.nom_personal,
                            num_personal = personal_sel.num_personal,
                            apr_personal = false,
                            usuario = VarGlobal.cod_usuario,
                            ip = VarGlobal.ip,
                            estado = "A"
                        });
                    }
                    Navigation.PushAsync(new Procesos.pg_pro_capacitacion_mnt("B") { Title = VarGlobal.pro_capacitacion.titulo });
                    break;
                case "CT":
                    VarGlobal.pro_cuestionario.lst_lc_pro_cuestionario_evaluador.Add(new lc_pro_cuestionario_evaluador
                    {
                        cod_empresa = VarGlobal.pro_cuestionario.cod_empresa,
                        cod_cuestregistro = VarGlobal.pro_cuestionario.cod_cuestregistro,
                        cod_personal = personal_sel.cod_personal,
                        nom_personal = personal_sel.nom_personal,
                        eml_personal = personal_sel.eml_personal,
                        usuario = VarGlobal.cod_usuario,
                        ip = VarGlobal.ip,
                        estado = "A"
                    });
                    Navigation.PushAsync(new Procesos.pg_pro_cuestionario_mnt(string.IsNullOrEmpty(VarGlobal.pro_cuestionario.cod_cuestregistro) ? "N" : "B") { Title = VarGlobal.pro_cuestionario.titulo });
                    break;
                case "OT":
                    if (s_rol == "Colab")
                    {
                        VarGlobal.pro_orden.lst_lc_pro_orden_personal.Add(new lc_pro_orden_personal
                        {
                            cod_empresa = VarGlobal.pro_orden.cod_empresa,
                            cod_orden = VarGlobal.pro_orden.cod_orden,
                            cod_personal = personal_sel.cod_personal,
                            nom_personal = personal_sel.nom_personal,
                            eml_personal = personal_sel.eml_personal,
                            sincronizado = false,
                            usuario = VarGlobal.cod_usuario,
                            ip = VarGlobal.ip,
                            estado = "A",
                            comando = "INS"
                        });
                    }
                    else
                    {
                        VarGlobal.pro_orden.cod_personal = personal_sel.cod_personal;
                        VarGlobal.pro_orden.nom_personal = personal_sel.nom_personal;
                    }
                    Navigation.PushAsync(new Procesos.pg_pro_orden_mnt("B") { Title = VarGlobal.pro_orden.titulo });
                    break;
                case "JR":
                    VarGlobal.pro_jornada.cod_personal = personal_sel.cod_personal;
                    VarGlobal.pro_jornada.nom_personal = personal_sel.nom_personal;
                    Navigation.PushAsync(new Procesos.pg_pro_jornada_mnt("B"));
                    break;
            }
        }

        private void btnSalir_Clicked(object sender, EventArgs e)
        {
            switch (s_modulo)
            {
                case "GR":
                    if (s_rol == "Rep")
                    {
                        Navigation.PushAsync(new Procesos.pg_pro_recoleccion_mnt("B") { Title = VarGlobal.pro_recoleccion.titulo });
                    }
                    else
                    {
                        Navigation.PushAsync(new Procesos.pg_pro_internamiento_mnt("B") { Title = VarGlobal.pro_recoleccion.titulo });
                    }
                    break;
                case "CA":
                    Navigation.PushAsync(new Procesos.pg_pro_capacitacion_mnt("B") { Title = VarGlobal.pro_capacitacion.titulo });
                    break;
                case "CT":
                    Navigation.PushAsync(new Procesos.pg_pro_cuestionario_mnt(string.IsNullOrEmpty(VarGlobal.pro_cuestionario.cod_cuestregistro) ? "N" : "B") { Title = VarGlobal.pro_cuestionario.titulo });
                    break;
                case "OT":
                    Navigation.PushAsync(new Procesos.pg_pro_orden_mnt("B") { Title = VarGlobal.pro_orden.titulo });
                    break;
                case "JR":
                    Navigation.PushAsync(new Procesos.pg_pro_jornada_mnt("B"));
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
