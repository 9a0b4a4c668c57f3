/*
 * Creates or updates the task held in VarGlobal.pro_tarea. With "N" it fills defaults and lets the
 * user set description, responsible person, flow and due date. With "M" those fields are locked,
 * and the record's own s_comando decides whether progress is edited ("ATE"), the task is closed as
 * verified ("VER"), or only a comment is added. A task whose ret_hijo is "pg_pro_hallazgo_mnt" is
 * only appended to the finding's list in memory. Other tasks are inserted or header-updated
 * locally, then synchronization is run on a background thread before Retornar picks the next page.
 */
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Pages.Popup;
using valrarex.Recursos;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Procesos
{
    // Tarea sobre VarGlobal.pro_tarea: "N"/"B" nueva (sola o de una observación, según ret_hijo);
    // "M" atender (ATE), verificar (VER) o comentar (COM) una tarea del servidor, según s_comando
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_tarea_mnt : ContentPage
    {
        /// <summary>
        /// Static; compared with "M" across handlers to lock editing, and set at the end of
        /// LoadComando.
        /// </summary>
        public static string s_comando;
        public pg_Loading loadingPage;

        public pg_pro_tarea_mnt(string comando)
        {
            loadingPage = new pg_Loading();
            InitializeComponent();
            NavigationPage.SetHasBackButton(this, false);
            CargarFontSize();
            LoadComando(comando);
        }

        /// <summary>
        /// Font sizes come from session-wide VarGlobal settings for labels and content.
        /// </summary>
        private void CargarFontSize()
        {
            lbDescripcion.FontSize = VarGlobal.i_etiqueta;
            edDescripcion.FontSize = VarGlobal.i_contenido;
            eti_responsable.FontSize = VarGlobal.i_etiqueta;
            lbl_responsable.FontSize = VarGlobal.i_contenido;
            lbFlujoLabel.FontSize = VarGlobal.i_etiqueta;
            pkFlujoLabel.FontSize = VarGlobal.i_contenido;
            lbFechaLabel.FontSize = VarGlobal.i_etiqueta;
            dpFechaLabel.FontSize = VarGlobal.i_contenido;
        }

        private void LoadComando(string comando)
        {
            // Defaults apply only to a new task that has no start date yet. It starts today, is
            // due in 7 days, and the session user is the requester.
            if (comando == "N" && string.IsNullOrEmpty(VarGlobal.pro_tarea.ini_tarea))
            {
                VarGlobal.pro_tarea.ini_tarea = DateTime.Now.ToString("dd/MM/yyyy");
                VarGlobal.pro_tarea.fin_tarea = DateTime.Now.AddDays(7).ToString("dd/MM/yyyy");
                VarGlobal.pro_tarea.sol_personal = VarGlobal.cod_personal;
                VarGlobal.pro_tarea.nom_sol_personal = VarGlobal.nom_personal;
                // The module defaults to "TR" only when a caller has not already set one, so a
                // preset module and reference are kept.
                if (string.IsNullOrEmpty(VarGlobal.pro_tarea.cod_modulo))
                {
                    VarGlobal.pro_tarea.cod_modulo = "TR";
                    VarGlobal.pro_tarea.cod_referencia = "";
                }
            }
            edDescripcion.Text = VarGlobal.pro_tarea.des_tarea;
            lbl_responsable.Text = VarGlobal.pro_tarea.nom_eje_personal;
            pkFlujoLabel.Text = VarGlobal.pro_tarea.nom_tareaflujo;
            dpFechaLabel.Text = VarGlobal.pro_tarea.fin_tarea;

            // "M" locks the task fields. Progress is shown only for ATE, while the comment box is
            // always shown.
            if (comando == "M")
            {
                edDescripcion.IsEnabled = false;
                btnResponsable.IsEnabled = false;
                btnFlujo.IsEnabled = false;
                stAvance.IsVisible = VarGlobal.pro_tarea.s_comando == "ATE";
                stComentario.IsVisible = true;
                // Convert.ToInt32 on a decimal rounds half to even, so a stored 12.5 shows as 12.
                edAvance.Text = Convert.ToInt32(VarGlobal.pro_tarea.por_avance).ToString();
            }
            s_comando = comando;
        }

        private async void pkFlujoLabel_Tapped(object sender, EventArgs e)
        {
            // Blocked in "M" mode even though btnFlujo is also disabled there.
            if (s_comando == "M")
            {
                return;
            }
            // Flows are listed in ord_tareaflujo order. The name is kept on the record next to the
            // code.
            List<lc_glb_tareaflujo> lst_flujo = new lc_glb_tareaflujo_Data().Listar().OrderBy(x => x.ord_tareaflujo).ToList();
            VarGlobal.tit_mensaje = "FLUJO";
            var result = await new pg_lista(lst_flujo.Select(x => new ent_mensaje { cod_mensaje = x.cod_tareaflujo, ico_mensaje = "fas-check", tex_mensaje = x.nom_tareaflujo }).ToList()).Show();
            if (result != null)
            {
                VarGlobal.pro_tarea.cod_tareaflujo = result;
                VarGlobal.pro_tarea.nom_tareaflujo = lst_flujo.First(x => x.cod_tareaflujo == result).nom_tareaflujo;
                pkFlujoLabel.Text = VarGlobal.pro_tarea.nom_tareaflujo;
            }
        }

        private void btnResponsable_Clicked(object sender, EventArgs e)
        {
            // The responsible person is chosen on a search page; the name is read back from the
            // record in LoadComando.
            Navigation.PushAsync(new Busquedas.pg_personal("TR", "Resp", "") { Title = "Seleccionar" });
        }

        private void dpFecha_DateSelected(object sender, DateChangedEventArgs e)
        {
            VarGlobal.pro_tarea.fin_tarea = (sender as DatePicker).Date.ToString("dd/MM/yyyy");
            dpFechaLabel.Text = VarGlobal.pro_tarea.fin_tarea;
        }

        private void dpFechaLabel_Tapped(object sender, EventArgs e)
        {
            // The due date is fixed in "M" mode.
            if (s_comando != "M")
            {
                dpFecha.Focus();
            }
        }

        private void edDescripcion_TextChanged(object sender, TextChangedEventArgs e)
        {
            VarGlobal.pro_tarea.des_tarea = (sender as Editor).Text;
        }

        private async void btn_salir_Clicked(object sender, EventArgs e)
        {
            var result = await new pg_confirmacion(new ent_mensaje
            {
                tip_mensaje = "WAR",
                tit_mensaje = ZALREVIA.Infraestructura.Parametros.Param_pro_tarea.sTitPlural(VarGlobal.cod_empresa),
                tex_mensaje = "¿Seguro que deseas salir?",
            }).Show();
            if (result)
            {
                Retornar();
            }
        }

        private async void Retornar()
        {
            // A task coming from a finding goes back to a new pg_pro_hallazgo_mnt("B"). Otherwise
            // "M" returns to the task tabs, and a new task returns to ret_tarea_hijo or the tabs.
            if (VarGlobal.pro_tarea.ret_hijo == "pg_pro_hallazgo_mnt")
            {
                await Navigation.PushAsync(new pg_pro_hallazgo_mnt("B") { Title = VarGlobal.pro_hallazgo.titulo });
            }
            else if (s_comando == "M")
            {
                await Navigation.PushModalAsync(new MasterMenu.MasterDetailPage1("pg_pro_tarea_tab", null));
            }
            else
            {
                await Navigation.PushModalAsync(new MasterMenu.MasterDetailPage1(string.IsNullOrEmpty(VarGlobal.ret_tarea_hijo) ? "pg_pro_tarea_tab" : VarGlobal.ret_tarea_hijo, null));
            }
        }

        private async void btn_grabar_Clicked(object sender, EventArgs e)
        {
            // ValidarTarea returns true on an error and has already shown the message.
            if (ValidarTarea())
            {
                return;
            }
            lc_pro_tarea entidad = VarGlobal.pro_tarea;
            entidad.cod_empresa = VarGlobal.cod_empresa;
            entidad.cod_unidad = VarGlobal.cod_unidad;
            entidad.sincronizado = false;
            entidad.procesando = false;

            // A task for a finding is only added to VarGlobal.pro_hallazgo.lst_lc_pro_tarea, with
            // no confirmation, code, local storage or sync here.
            if (entidad.ret_hijo == "pg_pro_hallazgo_mnt")
            {
                entidad.cod_estado = "01";
                VarGlobal.pro_hallazgo.lst_lc_pro_tarea.Add(entidad);
                Retornar();
                return;
            }

            var result = await new pg_confirmacion(new ent_mensaje
            {
                tip_mensaje = "INF",
                tit_mensaje = ZALREVIA.Infraestructura.Parametros.Param_pro_tarea.sTitSingular(VarGlobal.cod_empresa),
                tex_mensaje = "¿Desea Grabar Registro?",
            }).Show();
            if (!result)
            {
                return;
            }

            await Navigation.PushPopupAsync(loadingPage, true);
            lc_pro_tarea_Data tarea_Data = new lc_pro_tarea_Data();
            if (s_comando == "M")
            {
                if (entidad.s_comando == "ATE")
                {
                    // Validation has already required a whole number from 0 to 100 while the
                    // progress box is visible; the empty-text branch maps to 0.
                    entidad.por_avance = Convert.ToDecimal(string.IsNullOrEmpty(edAvance.Text) ? "0" : edAvance.Text);
                }
                if (entidad.s_comando == "VER")
                {
                    // Verification sets state "04"; ATE and COM keep the current state.
                    entidad.cod_estado = "04";
                }
                entidad.des_avance = edComentario.Text;
                // The same comment text goes into both des_avance and com_avance.
                entidad.com_avance = edComentario.Text;
                tarea_Data.ModificarCabecera(entidad);
                // Sync runs on a background thread and is awaited, so the loading popup stays up
                // until it ends.
                await Task.Run(() => { Syncr.onLineTareasModificadas(); });
            }
            else
            {
                // ini_tarea characters 8–9 are the year's last two digits and 3–4 are the month.
                // With 5 local tasks, num starts at 6 and rises until "TR"+yy+MM+"-"+num is
                // unused. New tasks always get a new code and state "01".
                string prefijo = "TR" + entidad.ini_tarea.Substring(8, 2) + entidad.ini_tarea.Substring(3, 2) + "-";
                var lst_tarea = tarea_Data.Listar();
                int num = lst_tarea.Count + 1;
                while (lst_tarea.Any(x => x.cod_tarea == prefijo + num)) num++;
                entidad.cod_tarea = prefijo + num;
                entidad.cod_estado = "01";
                tarea_Data.Insertar(entidad);
                await Task.Run(() => { Syncr.onLineTareasNuevas("", "", "TR"); });
            }
            // Unlike the save on the incident and inspection pages, the loading popup is removed
            // before Retornar.
            await Navigation.RemovePopupPageAsync(loadingPage, true);
            Retornar();
        }

        /// <summary>
        /// In "M" mode only progress (when shown) and the comment are checked. Otherwise
        /// description, responsible person and flow are checked, and the due date is not.
        /// </summary>
        private bool ValidarTarea()
        {
            string mensaje = "";
            if (s_comando == "M")
            {
                // TryParse rejects empty or non-numeric text, so "50" passes while "", "abc" and
                // "101" fail.
                if (stAvance.IsVisible && (!int.TryParse(edAvance.Text, out int avance) || avance < 0 || avance > 100))
                {
                    mensaje = "Ingresar Avance (0 a 100)...";
                }
                else if (string.IsNullOrEmpty(edComentario.Text))
                {
                    mensaje = "Ingresar Comentario...";
                }
            }
            else if (string.IsNullOrEmpty(edDescripcion.Text))
            {
                mensaje = "Ingresar Descripción...";
            }
            else if (string.IsNullOrEmpty(lbl_responsable.Text))
            {
                mensaje = "Seleccionar Responsable...";
            }
            else if (string.IsNullOrEmpty(pkFlujoLabel.Text))
            {
                mensaje = "Seleccionar Flujo...";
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
