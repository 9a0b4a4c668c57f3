/*
 * Lists checklist templates for the current company and, when one is picked, seeds the shared
 * checklist record in VarGlobal.pro_chkregistro before opening the entry page in "N" mode. The
 * constructor's code argument sets both the template filter and the static retorno, which later
 * decides where the exit button navigates. Selection runs AsignarChkPlantilla,
 * UbicacionChkPlantilla and CargarLineaControl in that order, each writing into the same global
 * record that pg_pro_chkregistro_mnt then reads. Template and control rows come from local data
 * classes, filtered in memory after a full Listar().
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Connectivity;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using SignaturePad.Forms;

using System.Net.Http;
using Newtonsoft.Json;

using valrarex.Data.ORM;
using valrarex.Data.DataLite;
using valrarex.Recursos;
using Rg.Plugins.Popup.Extensions;
using Newtonsoft.Json.Linq;
using Plugin.Media;
using Plugin.Media.Abstractions;
using ZALREVIA.Infraestructura.Parametros;

namespace valrarex.Pages.Busquedas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_plantillachk : ContentPage
    {
        public List<lc_cat_chkplantilla> lista_cat_chkplantilla;
        /// <summary>
        /// Static, so it is shared by every instance: the most recently constructed page decides
        /// the exit target for all of them.
        /// </summary>
        public static string retorno;
        public pg_plantillachk(string s_cod)
        {
            InitializeComponent();
            // Starts with an empty control list, so lines from an earlier record are gone even if
            // the user leaves without choosing a template.
            VarGlobal.pro_chkregistro.lst_lc_pro_chkregistro_chkcontrol = new List<lc_pro_chkregistro_chkcontrol>();
            NavigationPage.SetHasBackButton(this, false);
            if (VarGlobal.cod_modulo == "VM")
            {
                lb_titulo.Text = "Plantilla";
            }
            retorno = s_cod;
            // s_cod must be passed unchanged: "qry", null or empty means no location filter, and
            // any other value is matched against cod_tipoubicacion.
            CargarPlantillaChk(s_cod);
        }

        private void CargarPlantillaChk(string s_cod)
        {
            lc_cat_chkplantilla_Data lc_cat_chkplantilla_data = new lc_cat_chkplantilla_Data();
            List<lc_cat_chkplantilla> cat_chkplantilla = new List<lc_cat_chkplantilla>();
            // "qry" and empty input give the same list, so "qry" only changes exit navigation. For
            // example, s_cod "E" keeps only templates whose cod_tipoubicacion is "E". A null s_cod
            // reaches the IsNullOrEmpty branch because the == comparison is simply false.
            if (s_cod == "qry")
            {
                cat_chkplantilla = lc_cat_chkplantilla_data.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa).ToList();
            }
            else if (string.IsNullOrEmpty(s_cod))
            {
                cat_chkplantilla = lc_cat_chkplantilla_data.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa).ToList();
            }
            else
            {
                cat_chkplantilla = lc_cat_chkplantilla_data.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa &&
                                                                              x.cod_tipoubicacion == s_cod).ToList();
            }
            // Each listed template gets the current VarGlobal.i_contenido value before binding.
            for (int i = 0; i <cat_chkplantilla.Count; i++)
            {
                cat_chkplantilla[i].int_contenido = VarGlobal.i_contenido;
            }
            this.ChkPlantillaListView.ItemsSource = cat_chkplantilla.OrderByDescending(x => x.cod_chkplantilla).ToList();
        }


        private async void btnsalir_Clicked(object sender, EventArgs e)
        {
            valrarex.Pages.Popup.pg_confirmacion popup = new valrarex.Pages.Popup.pg_confirmacion(new valrarex.Pages.Popup.ent_mensaje() { tip_mensaje = "WAR", tit_mensaje = "Plantillas", tex_mensaje = "¿Seguro que deseas salir?" });
            bool result = await popup.Show();

            // The loading popup is shown even when the user answers no, and is removed at the end
            // in both cases.
            pg_Loading loadingPage = new pg_Loading();
            await this.Navigation.PushPopupAsync(loadingPage);

            if (result)
            {
                // Leaving pushes a new modal master-detail page rather than popping back: "qry"
                // goes to the record query screen, and anything else goes to the grid menu.
                if (retorno == "qry")
                {
                    await Navigation.PushModalAsync(new Pages.MasterMenu.MasterDetailPage1("pg_pro_chkregistro_qry", null));
                }
                else
                {
                    await Navigation.PushModalAsync(new Pages.MasterMenu.MasterDetailPage1("pg_gridmenu", null));
                }
            }
            await Navigation.RemovePopupPageAsync(loadingPage);
        }

        private async void ChkPlantillaListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Disabling the page blocks further taps while the awaited navigation runs. It is
            // re-enabled only after the entry page has been pushed and the loading popup removed.
            this.Content.IsEnabled = false;
            pg_Loading loadingPage = new pg_Loading();
            await this.Navigation.PushPopupAsync(loadingPage);

            var item = sender as ListView;
            lc_cat_chkplantilla cat_chkplantilla = item.SelectedItem as lc_cat_chkplantilla;
            // Order matters: AsignarChkPlantilla copies the header first, UbicacionChkPlantilla
            // then blanks the location fields that do not apply, and CargarLineaControl rebuilds
            // the control lines.
            this.AsignarChkPlantilla(cat_chkplantilla);
            //UbicacionChkPlantilla
            this.UbicacionChkPlantilla(cat_chkplantilla);
            this.CargarLineaControl(cat_chkplantilla);

            VarGlobal.pro_chkregistro.cod_evaluador = VarGlobal.cod_personal;
            VarGlobal.pro_chkregistro.nom_evaluador = VarGlobal.nom_personal;
            // The page title comes from pro_chkregistro.titulo, which none of these methods set,
            // so it carries whatever value the record already held.
            await this.Navigation.PushAsync(new Pages.Procesos.pg_pro_chkregistro_mnt("N") { Title = VarGlobal.pro_chkregistro.titulo });
            await this.Navigation.RemovePopupPageAsync(loadingPage);
            this.Content.IsEnabled = true;
        }

        /// <summary>
        /// Turns every control row of the chosen template into a new record line, copying its
        /// definition fields and adding session unit, user and IP.
        /// </summary>
        private void CargarLineaControl(lc_cat_chkplantilla entidad)
        {
            lc_cat_chkplantilla_chkcontrol_Data lc_cat_chkplantilla_chkcontrol_data = new lc_cat_chkplantilla_chkcontrol_Data();
            List<lc_cat_chkplantilla_chkcontrol> chkcontrol = lc_cat_chkplantilla_chkcontrol_data.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa &&
                                                                                                       x.cod_chkplantilla == entidad.cod_chkplantilla).ToList();

            // Replacing the list rather than clearing it keeps lines from an earlier selection
            // from accumulating. A template with no controls leaves it empty.
            VarGlobal.pro_chkregistro.lst_lc_pro_chkregistro_chkcontrol = new List<lc_pro_chkregistro_chkcontrol>();
            for (int i = 0; i < chkcontrol.Count; i++)
            {
                lc_pro_chkregistro_chkcontrol detalle = new lc_pro_chkregistro_chkcontrol();
                detalle.cod_empresa = chkcontrol[i].cod_empresa;
                detalle.cod_unidad = VarGlobal.cod_unidad;
                detalle.cod_chkcontrol = chkcontrol[i].cod_chkcontrol;
                detalle.nom_chkcontrol = chkcontrol[i].nom_chkcontrol;
                detalle.ord_chkcontrol = chkcontrol[i].ord_chkcontrol;
                detalle.pes_chkcontrol = chkcontrol[i].pes_chkcontrol;
                detalle.cod_simbolo = chkcontrol[i].cod_simbolo;
                detalle.val_simbolo = chkcontrol[i].val_simbolo;
                detalle.cod_medida = chkcontrol[i].cod_medida;

                detalle.pa1_chkcontrol = chkcontrol[i].pa1_chkcontrol;
                detalle.pa2_chkcontrol = chkcontrol[i].pa2_chkcontrol;
                detalle.cod_tipodato = chkcontrol[i].cod_tipodato;
                detalle.nom_simbolo = chkcontrol[i].nom_simbolo;
                detalle.val_chkcontrol = chkcontrol[i].val_chkcontrol;

                detalle.ale_chkcontrol = chkcontrol[i].ale_chkcontrol;
                detalle.cod_mejorsi = chkcontrol[i].cod_mejorsi;

                // Comment text starts blank and is filled later on the entry page.
                detalle.com_chkcontrol = "";
                detalle.usuario = VarGlobal.cod_usuario;
                detalle.ip = VarGlobal.ip;

                VarGlobal.pro_chkregistro.lst_lc_pro_chkregistro_chkcontrol.Add(detalle);
            }
        }

        private void UbicacionChkPlantilla(lc_cat_chkplantilla entidad)
        {
            // Keeps only the location fields that match the template's type and blanks the rest:
            // "S" keeps lugar, "E" keeps equipo and "I" keeps labor. Any other code leaves every
            // location field as it was.
            switch (entidad.cod_tipoubicacion)
            {
                case "S":
                    VarGlobal.pro_chkregistro.nom_tipoubicacion = entidad.nom_tipoubicacion;
                    VarGlobal.pro_chkregistro.cod_labor = "";
                    VarGlobal.pro_chkregistro.nom_labor = "";
                    VarGlobal.pro_chkregistro.cod_equipo = "";
                    VarGlobal.pro_chkregistro.nom_equipo = "";
                    break;
                case "E": // Equipo
                    VarGlobal.pro_chkregistro.nom_tipoubicacion = entidad.nom_tipoubicacion;
                    VarGlobal.pro_chkregistro.cod_labor = "";
                    VarGlobal.pro_chkregistro.nom_labor = "";
                    VarGlobal.pro_chkregistro.cod_lugar = "";
                    VarGlobal.pro_chkregistro.nom_lugar = "";
                    break;
                case "I":
                    VarGlobal.pro_chkregistro.nom_tipoubicacion = entidad.nom_tipoubicacion;
                    VarGlobal.pro_chkregistro.cod_lugar = "";
                    VarGlobal.pro_chkregistro.nom_lugar = "";
                    VarGlobal.pro_chkregistro.cod_equipo = "";
                    VarGlobal.pro_chkregistro.nom_equipo = "";
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Copies the template's identity, location type, parameter and answer captions into the
        /// record header. par_chkplantilla is stored as par_chkregistro, and user and IP come from
        /// the session globals.
        /// </summary>
        private void AsignarChkPlantilla(lc_cat_chkplantilla entidad)
        {
            VarGlobal.pro_chkregistro.cod_chkplantilla = entidad.cod_chkplantilla;
            VarGlobal.pro_chkregistro.nom_chkplantilla = entidad.nom_chkplantilla;
            VarGlobal.pro_chkregistro.cod_tipoubicacion = entidad.cod_tipoubicacion;
            VarGlobal.pro_chkregistro.nom_tipoubicacion = entidad.nom_tipoubicacion;
            VarGlobal.pro_chkregistro.par_chkregistro = entidad.par_chkplantilla;
            VarGlobal.pro_chkregistro.tit_cumple = entidad.tit_cumple;
            VarGlobal.pro_chkregistro.tit_nocumple = entidad.tit_nocumple;
            VarGlobal.pro_chkregistro.tit_noaplica = entidad.tit_noaplica;
            VarGlobal.pro_chkregistro.tit_chkcontrol = entidad.tit_chkcontrol;
            VarGlobal.pro_chkregistro.ip = VarGlobal.ip;
            VarGlobal.pro_chkregistro.usuario = VarGlobal.cod_usuario;
        }


    }
}
