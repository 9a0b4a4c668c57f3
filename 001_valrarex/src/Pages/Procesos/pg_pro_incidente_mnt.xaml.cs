/*
 * Edits the incident held in VarGlobal.pro_incidente, and every handler here reads and writes that
 * one shared record instead of a copy kept by the page. The constructor sets captions from company
 * parameters, fills missing defaults, and resolves the stored codes to names through the local
 * catalogs. System and class are chosen in pg_lista popups, while type and location are chosen on
 * separate search pages. On save, the visible labels are validated and confirmation is asked. A
 * code is generated if the record has none, then the record is marked unsynchronized, written with
 * Modificar, and the app navigates to a menu page.
 */
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Pages.Popup;
using valrarex.Recursos;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZALREVIA.Infraestructura.Parametros;

namespace valrarex.Pages.Procesos
{
    // Incidente sobre VarGlobal.pro_incidente ("N" nuevo, "B" de vuelta de un buscador); el registro guarda solo códigos,
    // los nombres se buscan en los catálogos bajados
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_incidente_mnt : ContentPage
    {
        /// <summary>
        /// Static, so it holds the command of the most recently built page; it is set as the last
        /// step of LoadComando.
        /// </summary>
        public static string s_comando;
        public pg_Loading loadingPage;
        /// <summary>
        /// Location-type code shared by MostrarUbicacion, pkTipoUbicacion_Tapped and
        /// btnSelUbicacion_Clicked; only "E", "I" and "S" lead to a lookup or a search page.
        /// </summary>
        public static string ubicacion;

        /// <summary>
        /// InitializeComponent must run first because CargarParametros and LoadComando write into
        /// the XAML controls.
        /// </summary>
        public pg_pro_incidente_mnt(string comando)
        {
            loadingPage = new pg_Loading();
            InitializeComponent();
            // With the back button hidden, the page is left through btn_salir_Clicked or a save,
            // and both end in Retornar.
            NavigationPage.SetHasBackButton(this, false);
            CargarParametros();
            LoadComando(comando);
        }

        /// <summary>
        /// Captions and visibility depend on the session company; the type row's picker and button
        /// follow the visibility of its label.
        /// </summary>
        private void CargarParametros()
        {
            lbClaseLabel.Text = Param_pro_incidente.sTexClase(VarGlobal.cod_empresa);
            lbDescripcion.Text = Param_pro_incidente.sTexOcurrido(VarGlobal.cod_empresa);
            eti_reportado.Text = Param_pro_incidente.sEtiquetaPersonal(VarGlobal.cod_empresa);
            lbFechaLabel.Text = Param_pro_incidente.sEtiquetaFecha(VarGlobal.cod_empresa);
            lbTipoLabel.IsVisible = Param_pro_incidente.bVerTipo(VarGlobal.cod_empresa);
            pkTipoLabel.IsVisible = lbTipoLabel.IsVisible;
            btnTipo.IsVisible = lbTipoLabel.IsVisible;
            stUbi.IsVisible = Param_pro_incidente.bVerUbicacion(VarGlobal.cod_empresa);
        }

        private void LoadComando(string comando)
        {
            // An empty date marks a new record, which gets the current timestamp and the session
            // user as reporter. Company and unit are overwritten with the session values in every
            // case.
            if (string.IsNullOrEmpty(VarGlobal.pro_incidente.fec_incidente))
            {
                // The date part of "dd/MM/yyyy HH:mm:ss" is always 10 characters, so Substring(0,
                // 10) below gives the date and Substring(10) in dpFecha_DateSelected gives "
                // HH:mm:ss".
                VarGlobal.pro_incidente.fec_incidente = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
                VarGlobal.pro_incidente.cod_personal = VarGlobal.cod_personal;
            }
            VarGlobal.pro_incidente.cod_empresa = VarGlobal.cod_empresa;
            VarGlobal.pro_incidente.cod_unidad = VarGlobal.cod_unidad;

            dpFechaLabel.Text = VarGlobal.pro_incidente.fec_incidente.Substring(0, 10);
            // When a code has no catalog match, the lookups leave the label null, and
            // ValidarIncidente then rejects the save.
            pkSistemaLabel.Text = new lc_acc_unidad_sisgestion_Data().Listar().FirstOrDefault(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad && x.cod_sisgestion == VarGlobal.pro_incidente.cod_sisgestion)?.nom_sisgestion;
            pkClaseLabel.Text = new lc_aux_incidenteclase_Data().Listar().FirstOrDefault(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_sisgestion == VarGlobal.pro_incidente.cod_sisgestion && x.cod_incidenteclase == VarGlobal.pro_incidente.cod_incidenteclase)?.nom_incidenteclase;
            // The type name is kept on the record itself, not looked up in a catalog.
            pkTipoLabel.Text = VarGlobal.pro_incidente.nom_incidentetipo;
            edDescripcion.Text = VarGlobal.pro_incidente.des_incidente;
            // If the reporter is not in the personnel catalog, the session user's name is shown
            // instead.
            lbl_reportado.Text = new lc_cat_personal_Data().Listar().FirstOrDefault(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_personal == VarGlobal.pro_incidente.cod_personal)?.nom_personal ?? VarGlobal.nom_personal;
            MostrarUbicacion();
            s_comando = comando;
        }

        /// <summary>
        /// Shows the location type and the name of the item picked for it. The location button is
        /// enabled only when the type resolves to a catalog name.
        /// </summary>
        private void MostrarUbicacion()
        {
            ubicacion = VarGlobal.pro_incidente.cod_tipoubicacion;
            pkTipoUbicacion.Text = new lc_acc_unidad_tipoubicacion_Data().Listar().FirstOrDefault(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad && x.cod_tipoubicacion == ubicacion)?.nom_tipoubicacion;
            btnUbicacion.IsEnabled = !string.IsNullOrEmpty(pkTipoUbicacion.Text);
            // Each case clears the two codes that do not belong to the type, so at most one of
            // equipo, labor or lugar stays set. Any other code clears nothing and leaves
            // lbNomUbicacion unchanged.
            switch (ubicacion)
            {
                case "E":
                    lbNomUbicacion.Text = new lc_cat_equipo_Data().Listar().FirstOrDefault(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_equipo == VarGlobal.pro_incidente.cod_equipo)?.nom_equipo;
                    VarGlobal.pro_incidente.cod_labor = "";
                    VarGlobal.pro_incidente.cod_lugar = "";
                    break;
                case "I":
                    lbNomUbicacion.Text = new lc_cat_labor_Data().Listar().FirstOrDefault(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_labor == VarGlobal.pro_incidente.cod_labor)?.nom_labor;
                    VarGlobal.pro_incidente.cod_lugar = "";
                    VarGlobal.pro_incidente.cod_equipo = "";
                    break;
                case "S":
                    lbNomUbicacion.Text = new lc_cat_lugar_Data().Listar().FirstOrDefault(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_lugar == VarGlobal.pro_incidente.cod_lugar)?.nom_lugar;
                    VarGlobal.pro_incidente.cod_labor = "";
                    VarGlobal.pro_incidente.cod_equipo = "";
                    break;
            }
        }

        /// <summary>
        /// Lists only the systems of the session unit. A cancelled pick (null) or the same system
        /// changes nothing.
        /// </summary>
        private async void pkSistemaLabel_Tapped(object sender, EventArgs e)
        {
            List<lc_acc_unidad_sisgestion> lst_sisgestion = new lc_acc_unidad_sisgestion_Data().Listar()
                .Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad).ToList();
            VarGlobal.tit_mensaje = "SISTEMAS";
            var result = await new pg_lista(lst_sisgestion.Select(x => new ent_mensaje { cod_mensaje = x.cod_sisgestion, ico_mensaje = "fas-check", tex_mensaje = x.nom_sisgestion }).ToList()).Show();
            if (result != null && result != VarGlobal.pro_incidente.cod_sisgestion)
            {
                VarGlobal.pro_incidente.cod_sisgestion = result;
                // Class and type are filtered by system, so picking a new system clears both codes
                // and their labels.
                VarGlobal.pro_incidente.cod_incidenteclase = "";
                VarGlobal.pro_incidente.cod_incidentetipo = "";
                VarGlobal.pro_incidente.nom_incidentetipo = "";
                pkSistemaLabel.Text = lst_sisgestion.First(x => x.cod_sisgestion == result).nom_sisgestion;
                pkClaseLabel.Text = "";
                pkTipoLabel.Text = "";
            }
        }

        /// <summary>
        /// Classes are filtered by the record's current system; with no system chosen, the list
        /// holds only classes whose system code matches the empty value.
        /// </summary>
        private async void pkClaseLabel_Tapped(object sender, EventArgs e)
        {
            List<lc_aux_incidenteclase> lst_clase = new lc_aux_incidenteclase_Data().Listar()
                .Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_sisgestion == VarGlobal.pro_incidente.cod_sisgestion).ToList();
            VarGlobal.tit_mensaje = Param_pro_incidente.sTexClase(VarGlobal.cod_empresa).ToUpper();
            var result = await new pg_lista(lst_clase.Select(x => new ent_mensaje { cod_mensaje = x.cod_incidenteclase, ico_mensaje = "fas-check", tex_mensaje = x.nom_incidenteclase }).ToList()).Show();
            if (result != null && result != VarGlobal.pro_incidente.cod_incidenteclase)
            {
                VarGlobal.pro_incidente.cod_incidenteclase = result;
                // A new class clears the type, which depends on it; re-picking the same class
                // keeps it.
                VarGlobal.pro_incidente.cod_incidentetipo = "";
                VarGlobal.pro_incidente.nom_incidentetipo = "";
                pkClaseLabel.Text = lst_clase.First(x => x.cod_incidenteclase == result).nom_incidenteclase;
                pkTipoLabel.Text = "";
            }
        }

        /// <summary>
        /// The type is picked on a separate search page pushed on the navigation stack, and no
        /// result is awaited here.
        /// </summary>
        private async void pkTipoLabel_Tapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Busquedas.pg_incidentetipo() { Title = "Seleccionar" });
        }

        private async void pkTipoUbicacion_Tapped(object sender, EventArgs e)
        {
            List<lc_acc_unidad_tipoubicacion> lst_ubicacion = new lc_acc_unidad_tipoubicacion_Data().Listar()
                .Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad).ToList();
            VarGlobal.tit_mensaje = "UBICACIÓN";
            var result = await new pg_lista(lst_ubicacion.Select(x => new ent_mensaje { cod_mensaje = x.cod_tipoubicacion, ico_mensaje = "fas-check", tex_mensaje = x.nom_tipoubicacion }).ToList()).Show();
            // Any pick is stored, even the current one, and then opens the search page for that
            // type at once.
            if (result != null)
            {
                VarGlobal.pro_incidente.cod_tipoubicacion = result;
                ubicacion = result;
                btnSelUbicacion_Clicked(sender, e);
            }
        }

        private void btnSelUbicacion_Clicked(object sender, EventArgs e)
        {
            VarGlobal.cod_modulo_ret = "IN";
            // An unhandled type code pushes no page.
            switch (ubicacion)
            {
                case "E":
                    Navigation.PushAsync(new Busquedas.pg_equipo() { Title = "Seleccionar" });
                    break;
                case "I":
                    Navigation.PushAsync(new Busquedas.pg_labor() { Title = "Seleccionar" });
                    break;
                case "S":
                    Navigation.PushAsync(new Busquedas.pg_lugar() { Title = "Seleccionar" });
                    break;
            }
        }

        private void edDescripcion_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Copied on every keystroke, so the shared record always holds the typed text.
            VarGlobal.pro_incidente.des_incidente = (sender as Editor).Text;
        }

        private void dpFecha_DateSelected(object sender, DateChangedEventArgs e)
        {
            DateTime fecha = (sender as DatePicker).Date;
            dpFechaLabel.Text = fecha.ToString("dd/MM/yyyy");
            // Only the date part is replaced and the time part is kept, e.g. a new date plus the
            // existing " HH:mm:ss". This relies on fec_incidente being at least 10 characters
            // long, which LoadComando ensures.
            VarGlobal.pro_incidente.fec_incidente = fecha.ToString("dd/MM/yyyy") + VarGlobal.pro_incidente.fec_incidente.Substring(10);
        }

        private void dpFechaLabel_Tapped(object sender, EventArgs e)
        {
            // Focusing the DatePicker opens its date dialog, which lets the label act as the
            // visible control.
            dpFecha.Focus();
        }

        private async void btn_salir_Clicked(object sender, EventArgs e)
        {
            // Exiting needs confirmation; edits stay in VarGlobal.pro_incidente because nothing is
            // cleared here.
            var result = await new pg_confirmacion(new ent_mensaje
            {
                tip_mensaje = "WAR",
                tit_mensaje = Param_pro_incidente.sTitCorreo(VarGlobal.cod_empresa),
                tex_mensaje = "¿Seguro que deseas salir?",
            }).Show();
            if (result)
            {
                Retornar();
            }
        }

        private async void Retornar()
        {
            // Goes to the record's retorno page if set, otherwise to "pg_pro_incidente_qry", by
            // pushing a new modal MasterDetailPage1.
            string pagina = string.IsNullOrEmpty(VarGlobal.pro_incidente.retorno) ? "pg_pro_incidente_qry" : VarGlobal.pro_incidente.retorno;
            await Navigation.PushModalAsync(new MasterMenu.MasterDetailPage1(pagina, null));
        }

        private async void btn_grabar_Clicked(object sender, EventArgs e)
        {
            // ValidarIncidente returns true when there is an error, and it has already shown the
            // message.
            if (ValidarIncidente())
            {
                return;
            }
            var result = await new pg_confirmacion(new ent_mensaje
            {
                tip_mensaje = "INF",
                tit_mensaje = Param_pro_incidente.sTexTitulo(VarGlobal.cod_empresa),
                tex_mensaje = "¿Desea Grabar Registro?",
            }).Show();
            if (result)
            {
                await Navigation.PushPopupAsync(loadingPage, true);
                lc_pro_incidente_Data incidente_Data = new lc_pro_incidente_Data();
                lc_pro_incidente entidad = VarGlobal.pro_incidente;
                // A code is generated only for records without one; an existing code is kept when
                // a record is edited.
                if (string.IsNullOrEmpty(entidad.cod_incidente))
                {
                    // Characters 8–9 of the date are the year's last two digits and 3–4 are the
                    // month. With 41 local incidents, num starts at 42 and rises until
                    // "IN"+yy+MM+"-42" (or later) is not taken. The count covers every stored
                    // incident, not just that month's.
                    string prefijo = "IN" + entidad.fec_incidente.Substring(8, 2) + entidad.fec_incidente.Substring(3, 2) + "-";
                    var lst_incidente = incidente_Data.Listar();
                    int num = lst_incidente.Count + 1;
                    while (lst_incidente.Any(x => x.cod_incidente == prefijo + num)) num++;
                    entidad.cod_incidente = prefijo + num;
                    entidad.cod_estado = "01";
                }
                // Marked as not yet synchronized; Modificar is used for new and existing records
                // alike.
                entidad.sincronizado = false;
                incidente_Data.Modificar(entidad);
                // Retornar is async void and is not awaited, so the loading popup is removed after
                // navigation has only been started.
                Retornar();
                await Navigation.RemovePopupPageAsync(loadingPage, true);
            }
        }

        /// <summary>
        /// Checks the labels, not the record's codes, in a fixed order, and reports only the first
        /// failure. Type and location are required only when the company parameters show them.
        /// </summary>
        private bool ValidarIncidente()
        {
            string mensaje = "";
            if (string.IsNullOrEmpty(pkSistemaLabel.Text))
            {
                mensaje = "Seleccionar Sistema...";
            }
            else if (string.IsNullOrEmpty(pkClaseLabel.Text))
            {
                mensaje = "Seleccionar " + Param_pro_incidente.sTexClase(VarGlobal.cod_empresa) + "...";
            }
            else if (Param_pro_incidente.bVerTipo(VarGlobal.cod_empresa) && string.IsNullOrEmpty(pkTipoLabel.Text))
            {
                mensaje = "Seleccionar Tipo...";
            }
            else if (string.IsNullOrEmpty(edDescripcion.Text))
            {
                mensaje = "Ingresar Descripción...";
            }
            else if (Param_pro_incidente.bVerUbicacion(VarGlobal.cod_empresa) && string.IsNullOrEmpty(lbNomUbicacion.Text))
            {
                mensaje = "Seleccionar Ubicación...";
            }

            if (mensaje != "")
            {
                VarGlobal._mensaje = new pg_mensaje(new ent_mensaje { tip_mensaje = "ERR", tit_mensaje = "Error de validación", tex_mensaje = mensaje });
                Navigation.PushPopupAsync(VarGlobal._mensaje, true);
            }
            // True means invalid; the error popup is pushed without waiting.
            return mensaje != "";
        }
    }
}
