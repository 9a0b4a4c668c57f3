/*
 * Lists activity and equipment-type template rows for the current company and unit, lets the user
 * narrow them with two text filters, and on selection fills the shared VarGlobal.pro_veoregistro
 * record before opening the maintenance page in "N" mode. Selection runs three steps in a fixed
 * order: AsignarVeoPlantilla copies the template and blanks the location fields,
 * UbicacionVeoPlantilla refills them from the matching template, and CargarLineaControl rebuilds
 * the control-line list. The static retorno keeps the code given to the constructor and decides
 * which menu the exit button opens.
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
    public partial class pg_equipotipo : ContentPage
    {
        /// <summary>
        /// Unfiltered rows for the current company and unit; every search runs against this list
        /// rather than the displayed one, so successive searches do not narrow each other.
        /// </summary>
        public List<lc_cat_actividad_equipotipo> lista_cat_actividad_equipotipo;
        /// <summary>
        /// Static, so it is shared by all instances and each new page overwrites it.
        /// </summary>
        public static string retorno;
        public pg_equipotipo(string s_cod)
        {
            InitializeComponent();
            CargarFontSize();
            // Empties the shared record's control lines and participants so nothing from an
            // earlier record remains before a template is chosen.
            VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol = new List<lc_pro_veoregistro_lncontrol>();
            VarGlobal.pro_veoregistro.lst_lc_pro_participante = new List<lc_pro_participante>();
            NavigationPage.SetHasBackButton(this, false);
            if (VarGlobal.cod_modulo=="VE")
            {
                this.lb_titulo.Text = "Plantilla PETS";
            }
            retorno = s_cod;
            CargarPlantilla(s_cod);
        }

        private void CargarPlantilla(string s_cod)
        {
            lc_cat_actividad_equipotipo_Data data = new lc_cat_actividad_equipotipo_Data();
            // Listar loads every row and the company and unit filter is applied in memory.
            lista_cat_actividad_equipotipo = data.Listar()
                   .Where(x => x.cod_empresa == VarGlobal.cod_empresa
                   && x.cod_unidad == VarGlobal.cod_unidad).ToList();

            // Only the displayed copy is sorted by cod_veoplantilla descending; the field keeps
            // load order.
            EquipoTipoListView.ItemsSource = lista_cat_actividad_equipotipo
                .OrderByDescending(x => x.cod_veoplantilla).ToList();
        }
        private async void btnsalir_Clicked(object sender, EventArgs e)
        {
            pg_confirmacion confirmacionPage = new pg_confirmacion(
                                  new ent_mensaje
                                  {
                                      tip_mensaje = "WAR",
                                      tit_mensaje = "Plantillas " + Param_pro_veoregistro.sTitSingular(VarGlobal.cod_empresa),
                                      tex_mensaje = "¿Seguro que deseas salir?"
                                  }
            );

            // Waits for the user's answer; the loading popup is shown and removed whether or not
            // the user confirmed.
            bool result = await confirmacionPage.Show();
            var loadingPage = new valrarex.Pages.pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);
            if (result)
            {
                // "qry" opens the query menu, "fac" the factors menu, and any other value,
                // including null, the grid menu.
                switch (retorno)
                {
                    case "qry": await Navigation.PushModalAsync(new valrarex.Pages.MasterMenu.MasterDetailPage1("pg_pro_veopets_qry", null)); break;
                    case "fac": await Navigation.PushModalAsync(new valrarex.Pages.MasterMenu.MasterDetailPage1("pg_factores", null)); break;
                    default: await Navigation.PushModalAsync(new valrarex.Pages.MasterMenu.MasterDetailPage1("pg_gridmenu", null)); break;
                }
            }
            await Navigation.RemovePopupPageAsync(loadingPage);
        }

        private void btnFiltro_Clicked(object sender, EventArgs e)
        {
            // Runs when at least one box has text; an empty box becomes "", which Contains always
            // matches, so typing only "grua" in the equipment box keeps every row whose equipment
            // type contains "GRUA" whatever its activity. Upper-casing both sides makes the match
            // case-insensitive.
            if (!(String.IsNullOrEmpty(edFilTipoEquipo.Text) && String.IsNullOrEmpty(edFilActividad.Text)))
            {
                List<lc_cat_actividad_equipotipo> Lstfiltro;
                Lstfiltro = lista_cat_actividad_equipotipo.Where(x =>
                x.nom_equipotipo.ToUpper().Contains((edFilTipoEquipo.Text ?? "").Trim().ToUpper()) &&
                x.nom_actividad.ToUpper().Contains((edFilActividad.Text ?? "").Trim().ToUpper())).ToList();

                EquipoTipoListView.ItemsSource = Lstfiltro;
                return;
            }
            // Both boxes empty shows an error popup, which is pushed without awaiting.
            VarGlobal._mensaje = new pg_mensaje(
            new ent_mensaje
            {
                tip_mensaje = "ERR",
                tit_mensaje = "Error de Usuario",
                tex_mensaje = "Ingrese lo que desea buscar "
            });
            Navigation.PushPopupAsync(VarGlobal._mensaje);
        }

        private async void EquipoTipoListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // ItemSelected also fires when the selection is cleared, so a null item simply
            // returns.
            var item = (sender as ListView).SelectedItem as lc_cat_actividad_equipotipo;
            if (item == null)
                return;
            // Disabling the content blocks a second tap while the record is being built.
            Content.IsEnabled = false;
            var loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);
            // The order matters: AsignarVeoPlantilla blanks cod_tipoubicacion, nom_tipoubicacion
            // and cod_sisgestion, which UbicacionVeoPlantilla then refills; swapping the calls
            // would leave them empty.
            AsignarVeoPlantilla(item);
            UbicacionVeoPlantilla(item);
            CargarLineaControl(item);
            VarGlobal.pro_veoregistro.cod_evaluador = VarGlobal.cod_personal;
            VarGlobal.pro_veoregistro.nom_evaluador = VarGlobal.nom_personal;
            await Navigation.PushAsync(new Procesos.pg_pro_veopets_mnt("N") { Title = VarGlobal.pro_veoregistro.titulo });
            await Navigation.RemovePopupPageAsync(loadingPage);
            Content.IsEnabled = true;
        }

        private void CargarLineaControl(lc_cat_actividad_equipotipo entidad)
        {
            lc_cat_veoplantilla_lncontrol_Data data = new lc_cat_veoplantilla_lncontrol_Data();
            // Recreated on each selection so lines from a previous template do not accumulate.
            VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol = new List<lc_pro_veoregistro_lncontrol>();

            // Filtered by company and template code only; the unit is taken from the session for
            // each copied line.
            List<lc_cat_veoplantilla_lncontrol> List = data.Listar().Where(x =>
            x.cod_empresa == VarGlobal.cod_empresa &&
            x.cod_veoplantilla == entidad.cod_veoplantilla
            ).ToList();

            // With no matching lines the record keeps an empty list.
            if (List.Count > 0)
            {
                for (int i = 0; i < List.Count; i++)
                {
                    lc_pro_veoregistro_lncontrol lncontrol = new lc_pro_veoregistro_lncontrol();
                    lncontrol.cod_empresa = List[i].cod_empresa;
                    lncontrol.cod_unidad = VarGlobal.cod_unidad;
                    lncontrol.cod_lncontrol = List[i].cod_lncontrol;
                    lncontrol.cod_riesgo = List[i].cod_riesgo;
                    lncontrol.nom_lncontrol = List[i].nom_lncontrol;
                    lncontrol.ord_lncontrol = List[i].ord_lncontrol;
                    lncontrol.pes_lncontrol = List[i].pes_lncontrol;
                    lncontrol.cod_simbolo = List[i].cod_simbolo;
                    lncontrol.val_simbolo = List[i].val_simbolo;
                    lncontrol.cod_medida = List[i].cod_medida;
                    lncontrol.pa1_lncontrol = List[i].pa1_lncontrol;
                    lncontrol.pa2_lncontrol = List[i].pa2_lncontrol;
                    lncontrol.cod_tipodato = List[i].cod_tipodato;
                    lncontrol.nom_simbolo = List[i].nom_simbolo;
                    // The comment starts blank; the other values come from the template line,
                    // while unit, user and ip come from the session.
                    lncontrol.com_lncontrol = "";
                    lncontrol.val_lncontrol = List[i].val_lncontrol;
                    lncontrol.ale_lncontrol = List[i].ale_lncontrol;
                    lncontrol.cod_mejorsi = List[i].cod_mejorsi;
                    lncontrol.usuario = VarGlobal.cod_usuario;
                    lncontrol.ip = VarGlobal.ip;
                    VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol.Add(lncontrol);
                }
            }
        }

        private void UbicacionVeoPlantilla(lc_cat_actividad_equipotipo entidad)
        {
            // Class is fixed to "PT" and labor, place and equipment are cleared for every
            // selection.
            VarGlobal.pro_veoregistro.cod_veoclase = "PT";
            VarGlobal.pro_veoregistro.nom_tipoubicacion = "";
            VarGlobal.pro_veoregistro.cod_labor = "";
            VarGlobal.pro_veoregistro.nom_labor = "";
            VarGlobal.pro_veoregistro.cod_lugar = "";
            VarGlobal.pro_veoregistro.nom_lugar = "";
            VarGlobal.pro_veoregistro.cod_equipo = "";
            VarGlobal.pro_veoregistro.nom_equipo = "";
            lc_cat_veoplantilla_Data data = new lc_cat_veoplantilla_Data();
            // First template matching company and code; if none matches, location type and
            // management system stay blank as AsignarVeoPlantilla left them, and nom_sisgestion is
            // never set here.
            lc_cat_veoplantilla List = data.Listar().Where(x =>
            x.cod_empresa == entidad.cod_empresa &&
            x.cod_veoplantilla == entidad.cod_veoplantilla
            ).FirstOrDefault();
            if (List!=null)
            {
                VarGlobal.pro_veoregistro.cod_sisgestion = List.cod_sisgestion;
                VarGlobal.pro_veoregistro.cod_tipoubicacion = List.cod_tipoubicacion;
                VarGlobal.pro_veoregistro.nom_tipoubicacion = List.nom_tipoubicacion;
            }
        }

        private void AsignarVeoPlantilla(lc_cat_actividad_equipotipo entidad)
        {
            VarGlobal.pro_veoregistro.cod_veoplantilla = entidad.cod_veoplantilla;
            VarGlobal.pro_veoregistro.nom_veoplantilla = entidad.nom_veoplantilla;
            VarGlobal.pro_veoregistro.cod_actividad = entidad.cod_actividad;
            VarGlobal.pro_veoregistro.nom_actividad = entidad.nom_actividad;
            // The equipment type code of the selected row is stored in fil_veoregistro.
            VarGlobal.pro_veoregistro.fil_veoregistro = entidad.cod_equipotipo;
            VarGlobal.pro_veoregistro.cod_tipoubicacion = "";
            VarGlobal.pro_veoregistro.nom_tipoubicacion = "";
            VarGlobal.pro_veoregistro.cod_sisgestion = "";
            VarGlobal.pro_veoregistro.nom_sisgestion = "";

            // Fixed defaults for every new record from this page, whatever template was chosen.
            VarGlobal.pro_veoregistro.par_veoregistro = 100;
            VarGlobal.pro_veoregistro.tit_cumple = "C";
            VarGlobal.pro_veoregistro.tit_nocumple = "NC";
            VarGlobal.pro_veoregistro.tit_noaplica = "NA";
            VarGlobal.pro_veoregistro.ip = VarGlobal.ip;
            VarGlobal.pro_veoregistro.usuario = VarGlobal.cod_usuario;
        }
        /// <summary>
        /// Applies the global label and content font sizes to the two filter labels and their
        /// entries.
        /// </summary>
        private void CargarFontSize()
        {

            lbFilTipoEquipo.FontSize = VarGlobal.i_etiqueta;
            edFilTipoEquipo.FontSize = VarGlobal.i_contenido;
            lbFilActividad.FontSize = VarGlobal.i_etiqueta;
            edFilActividad.FontSize = VarGlobal.i_contenido;
        }
    }
}
