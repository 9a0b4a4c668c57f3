/*
 * Event handlers for the V.E.O. record page, all reading and writing the shared global record
 * VarGlobal.pro_veoregistro rather than page-local state. Date, hour, minute and comment controls
 * copy their values into that record as they change. Selection buttons push other pages to pick
 * the evaluated person or the location. Saving first passes ValidarVEO, then checks that each
 * control line has a comment, asks for confirmation, recomputes the totals and stores the record
 * before returning to the master-detail page. Exiting clears the record's lists and deletes its
 * unsynchronized tasks before returning.
 */
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Pages.Busquedas;
using valrarex.Pages.MasterMenu;
using valrarex.Pages.Popup;
using valrarex.Recursos;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Procesos
{
    public partial class pg_pro_veopets_mnt : ContentPage
    {
        private void btnEliInfractorClicked(object sender, EventArgs e)
        {
            // The button's CommandParameter carries the participant's cod_personal, which is
            // compared as a string against each participant in the shared list.
            Button button = (Button)sender;
            object CommandParameter = button.CommandParameter;
            List<lc_pro_participante> lstInfra = VarGlobal.pro_veoregistro.lst_lc_pro_participante;

            // Stepping i back after RemoveAt re-checks the element that shifted into the freed
            // slot, so every match is removed; e.g. [A,B,B,C] removing B: at i=1 the list becomes
            // [A,B,C], i returns to 1, and the second B goes too, leaving [A,C].
            for (int i = 0; i < lstInfra.Count; i++)
            {
                if (lstInfra[i].cod_personal == CommandParameter.ToString())
                {
                    lstInfra.RemoveAt(i);
                    i--;
                }
            }

            VarGlobal.pro_veoregistro.lst_lc_pro_participante = lstInfra;

            stInf.Children.Remove(stInf);
            // A new instance of this page built with "B" is pushed so the participant section
            // shows the shortened list.
            Navigation.PushAsync(new pg_pro_veopets_mnt("B") { Title = VarGlobal.pro_veoregistro.titulo });

        }

        private void MostrarUbicacion()
        {
            // The location type is kept in the page field ubicacion, which btnSelUbicacion_Clicked
            // reads to choose the selection page.
            ubicacion = VarGlobal.pro_veoregistro.cod_tipoubicacion;
            // Only the fields of the chosen location type are kept and the other two are blanked;
            // e.g. "I" shows nom_labor and clears lugar and equipo. Any other code leaves the
            // label and all fields unchanged.
            switch (VarGlobal.pro_veoregistro.cod_tipoubicacion)
            {
                case "E":
                    lbNomUbicacion.Text = VarGlobal.pro_veoregistro.nom_equipo;
                    VarGlobal.pro_veoregistro.cod_labor = "";
                    VarGlobal.pro_veoregistro.nom_labor = "";
                    VarGlobal.pro_veoregistro.cod_lugar = "";
                    VarGlobal.pro_veoregistro.nom_lugar = "";
                    break;
                case "I":
                    lbNomUbicacion.Text = VarGlobal.pro_veoregistro.nom_labor;
                    VarGlobal.pro_veoregistro.cod_lugar = "";
                    VarGlobal.pro_veoregistro.nom_lugar = "";
                    VarGlobal.pro_veoregistro.cod_equipo = "";
                    VarGlobal.pro_veoregistro.nom_equipo = "";
                    break;
                case "S":
                    lbNomUbicacion.Text = VarGlobal.pro_veoregistro.nom_lugar;
                    VarGlobal.pro_veoregistro.cod_labor = "";
                    VarGlobal.pro_veoregistro.nom_labor = "";
                    VarGlobal.pro_veoregistro.cod_equipo = "";
                    VarGlobal.pro_veoregistro.nom_equipo = "";
                    break;
            }
        }

        private void dpFecha_DateSelected(object sender, DateChangedEventArgs e)
        {
            DatePicker datePicker = (DatePicker)sender;
            DateTime newDate = datePicker.Date;
            dpFechaLabel.Text = newDate.ToString("dd/MM/yyyy");
            // "dd/MM/yyyy" is ten characters, so only the date part of fec_veoregistro is replaced
            // and whatever follows index 10 is kept. The existing value must be at least ten
            // characters long or Substring throws.
            VarGlobal.pro_veoregistro.fec_veoregistro = newDate.ToString("dd/MM/yyyy") + VarGlobal.pro_veoregistro.fec_veoregistro.Substring(10);

        }

        private void dpFechaLabel_Tapped(object sender, EventArgs e)
        {
            dpFecha.Focus();
        }

        private void pkHora_SelectedIndexChanged(object sender, EventArgs e)
        {
            Picker picker = (Picker)sender;
            object selectedItem = picker.SelectedItem;
            pkHoraLabel.Text = selectedItem.ToString();

            // hora is rebuilt from both labels, so changing either picker yields a full value;
            // labels "08" and "30" give "08:30".
            VarGlobal.pro_veoregistro.hora = pkHoraLabel.Text + ":" + pkMinutoLabel.Text;
        }
        private void pkMinuto_SelectedIndexChanged(object sender, EventArgs e)
        {
            Picker picker = (Picker)sender;
            object selectedItem = picker.SelectedItem;
            pkMinutoLabel.Text = selectedItem.ToString();

            VarGlobal.pro_veoregistro.hora = pkHoraLabel.Text + ":" + pkMinutoLabel.Text;
        }

        private void pkHoraLabel_Tapped(object sender, EventArgs e)
        {
            pkHora.Focus();
        }
        private void pkMinutoLabel_Tapped(object sender, EventArgs e)
        {
            pkMinuto.Focus();
        }

        private void btEvaluado_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new pg_personal("VE", "VEO_Evaluado","") { Title = "Seleccionar" });
        }

        private void btnSelUbicacion_Clicked(object sender, EventArgs e)
        {
            // The global return code is set before the push so it is already in place when the
            // selection page opens.
            VarGlobal.cod_modulo_ret = "PT";
            switch (ubicacion)
            {
                case "E":
                    Navigation.PushAsync(new pg_equipo() { Title = "Seleccionar" });
                    break;
                case "I":
                    Navigation.PushAsync(new pg_labor() { Title = "Seleccionar" });
                    break;
                case "S":
                    Navigation.PushAsync(new pg_lugar() { Title = "Seleccionar" });
                    break;
                // An empty or unknown location type opens no page.
                default:
                    break;
            }

        }

        private void lbDesComentario_TextChanged(object sender, TextChangedEventArgs e)
        {
            string comentario = ((Editor)sender).Text;
            VarGlobal.pro_veoregistro.com_veoregistro = comentario;
        }

        private async void btn_Grabar_Clicked(object sender, EventArgs e)
        {
            // ValidarVEO returns true when something is wrong, so this block runs only for a valid
            // form.
            if (!ValidarVEO())
            {
                for (int i = 0; i < VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol.Count; i++)
                {
                    // A control line needs a comment unless it is marked not applicable
                    // (noa_lncontrol 1) or its result matches cod_mejorsi: cum_lncontrol 1 with
                    // "C", or noc_lncontrol 1 with "N". The first line that breaks this stops the
                    // save and is named in the message.
                    if (!((VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol[i].cum_lncontrol == 1 && VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol[i].cod_mejorsi == "C") ||
                        (VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol[i].noc_lncontrol == 1 && VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol[i].cod_mejorsi == "N")) &&
                        VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol[i].com_lncontrol.Length == 0 &&
                        VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol[i].noa_lncontrol != 1)
                    {
                        VarGlobal._mensaje = new pg_mensaje(new ent_mensaje()
                        {
                            tip_mensaje = "ERR",
                            tit_mensaje = "Error de validación",
                            tex_mensaje = "Ingresar COMENTARIO en LC: " + VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol[i].nom_lncontrol.Trim()
                        });
                        await Navigation.PushPopupAsync(VarGlobal._mensaje);
                        return;

                    }
                }

                pg_confirmacion _confirmacion = new pg_confirmacion(new ent_mensaje()
                {
                    tip_mensaje = "INF",
                    tit_mensaje = "V.E.O.",
                    tex_mensaje = "¿Desea Grabar Registro?"
                });
                var result = await _confirmacion.Show();

                // The loading popup is shown whatever the answer and is removed once the branch
                // below finishes.
                await Navigation.PushPopupAsync(loadingPage);

                if (result)
                {
                    lc_pro_veoregistro_Data lc_Pro_VEORegistro_Data = new lc_pro_veoregistro_Data();
                    // The flag is reset to false on every save, including edits of records already
                    // synchronized.
                    VarGlobal.pro_veoregistro.sincronizado = false;

                    // The totals are recomputed from the control lines on each save, so they
                    // follow any edits made to the lines.
                    int sum_cum = VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol.Sum(x => x.cum_lncontrol);
                    int sum_noc = VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol.Sum(x => x.noc_lncontrol);
                    int sum_noa = VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol.Sum(x => x.noa_lncontrol);

                    VarGlobal.pro_veoregistro.cum_veoregistro = sum_cum;
                    VarGlobal.pro_veoregistro.noc_veoregistro = sum_noc;
                    VarGlobal.pro_veoregistro.noa_veoregistro = sum_noa;
                    // The percentage is compliant over compliant plus non-compliant, as a
                    // fraction; not-applicable lines are excluded. E.g. 3 and 1 give 0.75, and 0
                    // and 0 give 0 instead of dividing by zero.
                    VarGlobal.pro_veoregistro.por_veoregistro = (sum_cum + sum_noc) == 0 ? 0m : Convert.ToDecimal((sum_cum * 1.0) / (sum_cum + sum_noc));

                    // The record is passed for deletion first and then inserted with the totals
                    // just set.
                    lc_Pro_VEORegistro_Data.EliminarUno(VarGlobal.pro_veoregistro);

                    lc_Pro_VEORegistro_Data.Insertar(VarGlobal.pro_veoregistro);

                    // Retornar is async void and is not awaited, so the loading popup may be
                    // removed before the modal push completes.
                    Retornar();
                }

                await Navigation.RemovePopupPageAsync(loadingPage);
            }
        }

        /// <summary>
        /// Returns true when the form is invalid. The checks run in a fixed order, and the !error
        /// guards keep only the first failing message. Location is checked only when its section is
        /// visible. The message popup is pushed without being awaited.
        /// </summary>
        private bool ValidarVEO()
        {
            bool error = false;
            string mensaje = "";
            //validaciones
            if (stUbi.IsVisible && string.IsNullOrEmpty(lbNomUbicacion.Text))
            {
                error = true;
                mensaje = "Seleccionar Ubicación...";
            }
            if (string.IsNullOrEmpty(lbl_nomplantilla.Text) && !error)
            {
                error = true;
                mensaje = "Ingresar Plantilla...";
            }
            if (string.IsNullOrEmpty(lbNomEvaluador.Text) && !error)
            {
                error = true;
                mensaje = "Ingresar Evaluador...";
            }
            if (VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol.Count == 0 && !error)
            {
                error = true;
                mensaje = "Ingresar Líneas de Control...";
            }
            if (error)
            {
                VarGlobal._mensaje = new pg_mensaje(new ent_mensaje()
                {
                    tip_mensaje = "ERR",
                    tit_mensaje = "Error de validación",
                    tex_mensaje = mensaje
                });
                Navigation.PushPopupAsync(VarGlobal._mensaje);
            }

            return error;

        }

        private async void btn_salir_Clicked(object sender, EventArgs e)
        {
            pg_confirmacion _confirmacion = new pg_confirmacion(new ent_mensaje()
            {
                tip_mensaje = "WAR",
                tit_mensaje = "V.E.O.",
                tex_mensaje = "¿Seguro que deseas salir?"
            });
            var result = await _confirmacion.Show();

            // The loading popup is pushed even when the user cancels and is removed after the
            // branch.
            await Navigation.PushPopupAsync(loadingPage);

            if (result)
            {
                // The lists are replaced with new empty ones rather than cleared, so code still
                // holding the old list objects keeps their contents.
                VarGlobal.pro_veoregistro.lst_lc_pro_participante = new List<lc_pro_participante>();
                VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol = new List<lc_pro_veoregistro_lncontrol>();
                EliminarTareas();
                string pagRet = VarGlobal.pro_veoregistro.retorno;
                // The target page comes from the record's retorno value, read before navigation.
                await Navigation.PushModalAsync(new MasterDetailPage1(pagRet, null));
            }
            await Navigation.RemovePopupPageAsync(loadingPage);
        }

        private void EliminarTareas()
        {
            lc_pro_tarea_Data lc_pro_tarea_Data = new lc_pro_tarea_Data();
            var lstTareas = lc_pro_tarea_Data.Listar();
            // Only tasks that are not synchronized, whose trimmed cod_referencia equals this
            // record's code and whose cod_tarea length is not 12 are deleted. Each one is passed
            // to EliminarUno with true.
            var arrTareas = lstTareas.Where(x => !x.sincronizado && x.cod_referencia.Trim() == VarGlobal.pro_veoregistro.cod_veoregistro && x.cod_tarea.Length != 12).ToList();
            for (int i = 0; i < arrTareas.Count; i++)
            {
                lc_pro_tarea_Data.EliminarUno(arrTareas[i], true);
            }
        }

        private async void Retornar()
        {
            string pagRet = VarGlobal.pro_veoregistro.retorno;
            await Navigation.PushModalAsync(new MasterDetailPage1(pagRet, null));
        }

        private async void lncontrol_Clicked(object sender, EventArgs e)
        {
            if (!ValidarVEO())
            {
                // The page content is disabled while the control-lines page is pushed, and a local
                // loading popup is used instead of the loadingPage field. The same ValidarVEO
                // check as saving must pass first.
                this.Content.IsEnabled = false;
                pg_Loading loadingPage = new pg_Loading();
                await Navigation.PushPopupAsync(loadingPage);

                // s_comando and 1 are passed on to the control-lines page unchanged.
                await Navigation.PushAsync(new pg_lnControl(s_comando, 1) { Title = "Lineas de Control" });

                await Navigation.RemovePopupPageAsync(loadingPage);
                this.Content.IsEnabled = true;
            }
        }
    }
}
