/*
 * Lists the inspection templates linked to the session's company and unit. When one is tapped, it
 * turns that template into the start of a new record held in the shared VarGlobal.pro_veoregistro.
 * Selection copies the template's header settings into that record, rebuilds its control-line list
 * from the template's lines and stamps the current person as evaluator. Only then does it open
 * pg_pro_veoregistro_mnt in "N" mode, so that page is built after the shared record is filled. The
 * exit button asks for confirmation and reopens the menu host on a page chosen from the code given
 * to the constructor.
 */
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Pages.Popup;
using valrarex.Recursos;
using ZALREVIA.Infraestructura.Parametros;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Busquedas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_plantillaveo : ContentPage
    {
        /// <summary>
        /// Static, so every instance shares it and the last page built decides where the exit
        /// button goes.
        /// </summary>
        public static string retorno;
        public pg_plantillaveo(string s_cod)
        {
            InitializeComponent();
            // Both child lists of the shared record are replaced with empty ones on entry, so
            // lines or participants left from an earlier record are not carried into the next one.
            VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol = new List<lc_pro_veoregistro_lncontrol>();
            VarGlobal.pro_veoregistro.lst_lc_pro_participante = new List<lc_pro_participante>();
            NavigationPage.SetHasBackButton(this, false);
            lb_titulo.Text = "Plantillas " + Param_pro_veoregistro.sTitSingular(VarGlobal.cod_empresa);
            retorno = s_cod;
            CargarPlantilla();
        }

        private void CargarPlantilla()
        {
            // First step of a two-step filter: collect the template codes assigned to the current
            // company and unit. The next query keeps only company templates whose code is in this
            // list and sorts them by name. With no assignments the view shows nothing.
            var lst_unidad = new lc_cat_veoplantilla_unidad_Data().Listar()
                .Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad)
                .Select(x => x.cod_veoplantilla).ToList();

            List<lc_cat_veoplantilla> lista = new lc_cat_veoplantilla_Data().Listar()
                .Where(x => x.cod_empresa == VarGlobal.cod_empresa && lst_unidad.Contains(x.cod_veoplantilla))
                .OrderBy(x => x.nom_veoplantilla).ToList();
            // Each item gets the session's content font size, written on the item objects
            // themselves so the rows can use it.
            for (int i = 0; i < lista.Count; i++)
            {
                lista[i].int_contenido = VarGlobal.i_contenido;
            }
            PlantillaListView.ItemsSource = lista;
        }

        private async void PlantillaListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // The page is disabled and a loading popup shown while the record is prepared; both
            // are undone after the new page has been pushed.
            Content.IsEnabled = false;
            var loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);
            var item = (sender as ListView).SelectedItem as lc_cat_veoplantilla;
            // Header first, then control lines, then evaluator: all three write the shared record,
            // which must be complete before pg_pro_veoregistro_mnt is constructed below.
            AsignarVeoPlantilla(item);
            CargarLineaControl(item);
            VarGlobal.pro_veoregistro.cod_evaluador = VarGlobal.cod_personal;
            VarGlobal.pro_veoregistro.nom_evaluador = VarGlobal.nom_personal;
            await Navigation.PushAsync(new Procesos.pg_pro_veoregistro_mnt("N") { Title = VarGlobal.pro_veoregistro.titulo });
            await Navigation.RemovePopupPageAsync(loadingPage);
            Content.IsEnabled = true;
        }

        private void AsignarVeoPlantilla(lc_cat_veoplantilla entidad)
        {
            VarGlobal.pro_veoregistro.cod_veoplantilla = entidad.cod_veoplantilla;
            VarGlobal.pro_veoregistro.nom_veoplantilla = entidad.nom_veoplantilla;
            VarGlobal.pro_veoregistro.cod_tipoubicacion = entidad.cod_tipoubicacion;
            VarGlobal.pro_veoregistro.nom_tipoubicacion = entidad.nom_tipoubicacion;
            VarGlobal.pro_veoregistro.cod_sisgestion = entidad.cod_sisgestion;
            VarGlobal.pro_veoregistro.nom_sisgestion = entidad.nom_sisgestion;
            VarGlobal.pro_veoregistro.par_veoregistro = entidad.par_veoplantilla;
            VarGlobal.pro_veoregistro.cod_veoclase = entidad.cod_veoclase;
            VarGlobal.pro_veoregistro.eva_personal = entidad.eva_personal;
            VarGlobal.pro_veoregistro.ver_actividad = entidad.ver_actividad;
            VarGlobal.pro_veoregistro.ver_riesgo = entidad.ver_riesgo;
            VarGlobal.pro_veoregistro.ver_ubicacion = entidad.ver_ubicacion;
            VarGlobal.pro_veoregistro.ver_cumplimiento = entidad.ver_cumplimiento;
            VarGlobal.pro_veoregistro.ver_tblauxiliar = entidad.ver_tblauxiliar;
            VarGlobal.pro_veoregistro.tit_cumple = entidad.tit_cumple;
            VarGlobal.pro_veoregistro.tit_nocumple = entidad.tit_nocumple;
            VarGlobal.pro_veoregistro.tit_noaplica = entidad.tit_noaplica;
            // Labor, place and equipment are blanked so no location from a previous record
            // survives into this one.
            VarGlobal.pro_veoregistro.cod_labor = "";
            VarGlobal.pro_veoregistro.nom_labor = "";
            VarGlobal.pro_veoregistro.cod_lugar = "";
            VarGlobal.pro_veoregistro.nom_lugar = "";
            VarGlobal.pro_veoregistro.cod_equipo = "";
            VarGlobal.pro_veoregistro.nom_equipo = "";
            VarGlobal.pro_veoregistro.ip = VarGlobal.ip;
            VarGlobal.pro_veoregistro.usuario = VarGlobal.cod_usuario;
        }

        private void CargarLineaControl(lc_cat_veoplantilla entidad)
        {
            // The list is recreated here too, so calling this method twice for the same record
            // does not duplicate lines.
            VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol = new List<lc_pro_veoregistro_lncontrol>();
            // Only lines of the selected template within the session's company are used; an empty
            // result leaves the record with no control lines.
            List<lc_cat_veoplantilla_lncontrol> List = new lc_cat_veoplantilla_lncontrol_Data().Listar().Where(x =>
                x.cod_empresa == VarGlobal.cod_empresa &&
                x.cod_veoplantilla == entidad.cod_veoplantilla).ToList();

            for (int i = 0; i < List.Count; i++)
            {
                // Each template line becomes one record line with the same order, weight, symbol,
                // measure and parameter values. The unit comes from the session rather than the
                // template, and the comment starts empty.
                VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol.Add(new lc_pro_veoregistro_lncontrol
                {
                    cod_empresa = List[i].cod_empresa,
                    cod_unidad = VarGlobal.cod_unidad,
                    cod_lncontrol = List[i].cod_lncontrol,
                    cod_riesgo = List[i].cod_riesgo,
                    nom_lncontrol = List[i].nom_lncontrol,
                    ord_lncontrol = List[i].ord_lncontrol,
                    pes_lncontrol = List[i].pes_lncontrol,
                    cod_simbolo = List[i].cod_simbolo,
                    val_simbolo = List[i].val_simbolo,
                    cod_medida = List[i].cod_medida,
                    pa1_lncontrol = List[i].pa1_lncontrol,
                    pa2_lncontrol = List[i].pa2_lncontrol,
                    cod_tipodato = List[i].cod_tipodato,
                    nom_simbolo = List[i].nom_simbolo,
                    com_lncontrol = "",
                    val_lncontrol = List[i].val_lncontrol,
                    ale_lncontrol = List[i].ale_lncontrol,
                    cod_mejorsi = List[i].cod_mejorsi,
                    usuario = VarGlobal.cod_usuario,
                    ip = VarGlobal.ip
                });
            }
        }

        private async void btnsalir_Clicked(object sender, EventArgs e)
        {
            bool result = await new pg_confirmacion(new ent_mensaje
            {
                tip_mensaje = "WAR",
                tit_mensaje = "Plantillas " + Param_pro_veoregistro.sTitSingular(VarGlobal.cod_empresa),
                tex_mensaje = "¿Seguro que deseas salir?"
            }).Show();

            if (result)
            {
                // The menu host is pushed modally with a page key picked from retorno. "qry"
                // reopens the record query and "fac" the factors page. Any other value, null
                // included, opens the grid menu.
                switch (retorno)
                {
                    case "qry": await Navigation.PushModalAsync(new MasterMenu.MasterDetailPage1("pg_pro_veoregistro_qry", null)); break;
                    case "fac": await Navigation.PushModalAsync(new MasterMenu.MasterDetailPage1("pg_factores", null)); break;
                    default: await Navigation.PushModalAsync(new MasterMenu.MasterDetailPage1("pg_gridmenu", null)); break;
                }
            }
        }
    }
}
