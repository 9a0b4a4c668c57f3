/*
 * Edits the inspection held in VarGlobal.pro_inspeccion. The constructor fills defaults for a new
 * record and resolves the stored codes to names from the local catalogs. The type, pre-inspection
 * and system pickers each show a pg_lista popup and write the chosen code back into the shared
 * record; the title and objective editors update it as the user types. Saving validates the
 * fields, asks for confirmation, generates an "IP" code for new records, marks the record
 * unsynchronized, stores it with Modificar and returns to a menu page.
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

namespace valrarex.Pages.Procesos
{
    // Inspección sobre VarGlobal.pro_inspeccion; sus hallazgos (módulo IP) se registran desde su lista
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_inspeccion_mnt : ContentPage
    {
        /// <summary>
        /// Static; it holds the command of the most recently built page and is set at the end of
        /// LoadComando.
        /// </summary>
        public static string s_comando;
        public pg_Loading loadingPage;

        public pg_pro_inspeccion_mnt(string comando)
        {
            loadingPage = new pg_Loading();
            InitializeComponent();
            // With the back button hidden, the page is left only through the exit or save buttons,
            // both of which call Retornar.
            NavigationPage.SetHasBackButton(this, false);
            LoadComando(comando);
        }

        private void LoadComando(string comando)
        {
            // An empty date marks a new inspection, which gets today's date (date only,
            // "dd/MM/yyyy") and the session user as reporter. Company and unit are always
            // overwritten.
            if (string.IsNullOrEmpty(VarGlobal.pro_inspeccion.fec_inspeccion))
            {
                VarGlobal.pro_inspeccion.fec_inspeccion = DateTime.Now.ToString("dd/MM/yyyy");
                VarGlobal.pro_inspeccion.cod_personal = VarGlobal.cod_personal;
            }
            VarGlobal.pro_inspeccion.cod_empresa = VarGlobal.cod_empresa;
            VarGlobal.pro_inspeccion.cod_unidad = VarGlobal.cod_unidad;

            dpFechaLabel.Text = VarGlobal.pro_inspeccion.fec_inspeccion;
            edTitulo.Text = VarGlobal.pro_inspeccion.tit_inspeccion;
            edObjetivo.Text = VarGlobal.pro_inspeccion.obj_inspeccion;
            // The inspection type catalog is not filtered by company, unlike the pre-inspection
            // and system lookups below.
            pkTipoLabel.Text = new lc_glb_inspecciontipo_Data().Listar().FirstOrDefault(x => x.cod_inspecciontipo == VarGlobal.pro_inspeccion.cod_inspecciontipo)?.nom_inspecciontipo;
            pkPreLabel.Text = new lc_cat_inspeccionpre_Data().Listar().FirstOrDefault(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_inspeccionpre == VarGlobal.pro_inspeccion.cod_inspeccionpre)?.nom_inspeccionpre;
            pkSistemaLabel.Text = new lc_acc_unidad_sisgestion_Data().Listar().FirstOrDefault(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad && x.cod_sisgestion == VarGlobal.pro_inspeccion.cod_sisgestion)?.nom_sisgestion;
            // Falls back to the session user's name when the reporter is not in the personnel
            // catalog.
            lbl_reportado.Text = new lc_cat_personal_Data().Listar().FirstOrDefault(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_personal == VarGlobal.pro_inspeccion.cod_personal)?.nom_personal ?? VarGlobal.nom_personal;
            s_comando = comando;
        }

        /// <summary>
        /// The type list is not filtered by company. Any non-null pick overwrites the code, and no
        /// other field depends on it.
        /// </summary>
        private async void pkTipoLabel_Tapped(object sender, EventArgs e)
        {
            List<lc_glb_inspecciontipo> lst_tipo = new lc_glb_inspecciontipo_Data().Listar();
            VarGlobal.tit_mensaje = "TIPO";
            var result = await new pg_lista(lst_tipo.Select(x => new ent_mensaje { cod_mensaje = x.cod_inspecciontipo, ico_mensaje = "fas-check", tex_mensaje = x.nom_inspecciontipo }).ToList()).Show();
            if (result != null)
            {
                VarGlobal.pro_inspeccion.cod_inspecciontipo = result;
                pkTipoLabel.Text = lst_tipo.First(x => x.cod_inspecciontipo == result).nom_inspecciontipo;
            }
        }

        private async void pkPreLabel_Tapped(object sender, EventArgs e)
        {
            // Only the session company's pre-inspections are offered.
            List<lc_cat_inspeccionpre> lst_pre = new lc_cat_inspeccionpre_Data().Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa).ToList();
            VarGlobal.tit_mensaje = "INSPECCIÓN";
            var result = await new pg_lista(lst_pre.Select(x => new ent_mensaje { cod_mensaje = x.cod_inspeccionpre, ico_mensaje = "fas-check", tex_mensaje = x.nom_inspeccionpre }).ToList()).Show();
            if (result != null)
            {
                VarGlobal.pro_inspeccion.cod_inspeccionpre = result;
                pkPreLabel.Text = lst_pre.First(x => x.cod_inspeccionpre == result).nom_inspeccionpre;
            }
        }

        private async void pkSistemaLabel_Tapped(object sender, EventArgs e)
        {
            // Lists the unit's systems. Unlike the incident page, a new system clears no other
            // field.
            List<lc_acc_unidad_sisgestion> lst_sisgestion = new lc_acc_unidad_sisgestion_Data().Listar()
                .Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad).ToList();
            VarGlobal.tit_mensaje = "SISTEMAS";
            var result = await new pg_lista(lst_sisgestion.Select(x => new ent_mensaje { cod_mensaje = x.cod_sisgestion, ico_mensaje = "fas-check", tex_mensaje = x.nom_sisgestion }).ToList()).Show();
            if (result != null)
            {
                VarGlobal.pro_inspeccion.cod_sisgestion = result;
                pkSistemaLabel.Text = lst_sisgestion.First(x => x.cod_sisgestion == result).nom_sisgestion;
            }
        }

        private void edTitulo_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Editors write straight into the shared record on every change.
            VarGlobal.pro_inspeccion.tit_inspeccion = (sender as Editor).Text;
        }

        private void edObjetivo_TextChanged(object sender, TextChangedEventArgs e)
        {
            VarGlobal.pro_inspeccion.obj_inspeccion = (sender as Editor).Text;
        }

        private void dpFecha_DateSelected(object sender, DateChangedEventArgs e)
        {
            // Stored in the same "dd/MM/yyyy" form that btn_grabar_Clicked slices to build the
            // code.
            VarGlobal.pro_inspeccion.fec_inspeccion = (sender as DatePicker).Date.ToString("dd/MM/yyyy");
            dpFechaLabel.Text = VarGlobal.pro_inspeccion.fec_inspeccion;
        }

        private void dpFechaLabel_Tapped(object sender, EventArgs e)
        {
            // Focusing the DatePicker opens its dialog, so the label stands in for it.
            dpFecha.Focus();
        }

        private async void btn_salir_Clicked(object sender, EventArgs e)
        {
            // Exit needs confirmation; unsaved edits remain in VarGlobal.pro_inspeccion.
            var result = await new pg_confirmacion(new ent_mensaje
            {
                tip_mensaje = "WAR",
                tit_mensaje = "Inspecciones",
                tex_mensaje = "¿Seguro que deseas salir?",
            }).Show();
            if (result)
            {
                Retornar();
            }
        }

        private async void Retornar()
        {
            // Returns to the grid menu only when VarGlobal.retorno is exactly "pg_gridmenu",
            // otherwise to the inspection query page.
            string pagina = VarGlobal.retorno == "pg_gridmenu" ? "pg_gridmenu" : "pg_pro_inspeccion_qry";
            await Navigation.PushModalAsync(new MasterMenu.MasterDetailPage1(pagina, null));
        }

        private async void btn_grabar_Clicked(object sender, EventArgs e)
        {
            // ValidarInspeccion returns true on an error, and it has already shown the message.
            if (ValidarInspeccion())
            {
                return;
            }
            var result = await new pg_confirmacion(new ent_mensaje
            {
                tip_mensaje = "INF",
                tit_mensaje = "Inspección",
                tex_mensaje = "¿Desea Grabar Registro?",
            }).Show();
            if (result)
            {
                await Navigation.PushPopupAsync(loadingPage, true);
                lc_pro_inspeccion_Data inspeccion_Data = new lc_pro_inspeccion_Data();
                lc_pro_inspeccion entidad = VarGlobal.pro_inspeccion;
                // Only records without a code get one and the initial state "01"; edits keep their
                // code and state.
                if (string.IsNullOrEmpty(entidad.cod_inspeccion))
                {
                    // Date characters 8–9 are the year's last two digits and 3–4 are the month.
                    // With 9 local inspections, num starts at 10 and rises past any
                    // "IP"+yy+MM+"-n" already used.
                    string prefijo = "IP" + entidad.fec_inspeccion.Substring(8, 2) + entidad.fec_inspeccion.Substring(3, 2) + "-";
                    var lst_inspeccion = inspeccion_Data.Listar();
                    int num = lst_inspeccion.Count + 1;
                    while (lst_inspeccion.Any(x => x.cod_inspeccion == prefijo + num)) num++;
                    entidad.cod_inspeccion = prefijo + num;
                    entidad.cod_estado = "01";
                }
                entidad.sincronizado = false;
                inspeccion_Data.Modificar(entidad);
                // Retornar is not awaited, so the loading popup is removed after navigation has
                // only started.
                Retornar();
                await Navigation.RemovePopupPageAsync(loadingPage, true);
            }
        }

        /// <summary>
        /// Checks title, type, system and objective in that order; the pre-inspection field is not
        /// required.
        /// </summary>
        private bool ValidarInspeccion()
        {
            string mensaje = "";
            if (string.IsNullOrEmpty(edTitulo.Text))
            {
                mensaje = "Ingresar Título...";
            }
            else if (string.IsNullOrEmpty(pkTipoLabel.Text))
            {
                mensaje = "Seleccionar Tipo...";
            }
            else if (string.IsNullOrEmpty(pkSistemaLabel.Text))
            {
                mensaje = "Seleccionar Sistema...";
            }
            else if (string.IsNullOrEmpty(edObjetivo.Text))
            {
                mensaje = "Ingresar Objetivo...";
            }

            if (mensaje != "")
            {
                VarGlobal._mensaje = new pg_mensaje(new ent_mensaje { tip_mensaje = "ERR", tit_mensaje = "Error de validación", tex_mensaje = mensaje });
                Navigation.PushPopupAsync(VarGlobal._mensaje, true);
            }
            return mensaje != "";
        }
    }
}
