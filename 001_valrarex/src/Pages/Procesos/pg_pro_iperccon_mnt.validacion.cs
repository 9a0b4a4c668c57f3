/*
 * Event handlers that copy what the user enters on the form into the shared record
 * VarGlobal.pro_iperccon, plus the check run on that form's fields. Date, hour and minute handlers
 * also update their display labels. Tapping a label focuses the picker behind it. ValidarIperccon
 * reads the labels and editors, not the shared record, so it depends on the handlers having kept
 * the labels filled.
 */
using valrarex.Pages.Popup;
using valrarex.Recursos;
using SQLite;
using Rg.Plugins.Popup.Extensions;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Procesos
{
    public partial class pg_pro_iperccon_mnt : ContentPage
    {
        private void et_Tarea_TextChanged(object sender, TextChangedEventArgs e)
        {
            string Texto = ((Editor)sender).Text;
            // Each edit overwrites the shared task description, so the record always holds the
            // editor's current text.
            VarGlobal.pro_iperccon.des_tarea = Texto;
        }
        #region " Validar IPERC_CON "
        /// <summary>
        /// Returns true when validation fails, so callers must stop on true. Checks run in a fixed
        /// order and the !Mensaje guard keeps only the first failure's text. For example, with no
        /// shift and no responsible person chosen, only "Seleccionar Turno..." is shown.
        /// </summary>
        private bool ValidarIperccon()
        {
            bool Mensaje = false;
            string TextoMensaje = "";

            /* VALIDACIONES */
            if (string.IsNullOrEmpty(pk_TurnoLabel.Text) && !Mensaje)
            {
                Mensaje = true;
                TextoMensaje = "Seleccionar Turno...";
            }

            if (string.IsNullOrEmpty(pkTipoUbicacion.Text) && !Mensaje)
            {
                Mensaje = true;
                TextoMensaje = "Seleccionar Ubicación...";
            }
            if (ZALREVIA.Infraestructura.Parametros.Param_pro_iperccon.bTexActividad(VarGlobal.cod_empresa) && string.IsNullOrEmpty(ed_Actividad.Text) && !Mensaje)
            {
                Mensaje = true;
                TextoMensaje = "Ingresar Actividad...";
            }
            if (ZALREVIA.Infraestructura.Parametros.Param_pro_iperccon.bSelActividad(VarGlobal.cod_empresa) && string.IsNullOrEmpty(lblActividad.Text) && !Mensaje)
            {
                Mensaje = true;
                TextoMensaje = "Seleccionar Actividad...";
            }
            if (string.IsNullOrEmpty(lb_Responsable.Text) && !Mensaje)
            {
                Mensaje = true;
                TextoMensaje = "Seleccionar Responsable...";
            }
            // The supervisor is required only when the company parameter bVerParticipantes is
            // false.
            if (!ZALREVIA.Infraestructura.Parametros.Param_pro_iperccon.bVerParticipantes(VarGlobal.cod_empresa))
            {
                if(string.IsNullOrEmpty(lb_cod_supervisor.Text) && !Mensaje)
                {
                    Mensaje = true;
                    TextoMensaje = "Seleccionar Supervisor...";
                }
            }
            if (Mensaje)
            {
                VarGlobal._mensaje = new pg_mensaje(new ent_mensaje()
                {
                    tip_mensaje = "ERR",
                    tit_mensaje = "Error de validación",
                    tex_mensaje = TextoMensaje
                });
                // The popup is not awaited, so the method returns while the message is still
                // showing.
                Navigation.PushPopupAsync(VarGlobal._mensaje);
            }
            return Mensaje;
        }
        #endregion
        private void dpFecha_DateSelected(object sender, DateChangedEventArgs e)
        {
            DateTime fecha = ((DatePicker)sender).Date;
            dpFechaLabel.Text = fecha.ToString("dd/MM/yyyy");
            // Replaces only the first ten characters, the length of "dd/MM/yyyy", and keeps
            // whatever follows, such as a time part. fec_iperccon must already have at least ten
            // characters or Substring throws.
            VarGlobal.pro_iperccon.fec_iperccon = fecha.ToString("dd/MM/yyyy") + VarGlobal.pro_iperccon.fec_iperccon.Substring(10);
        }
        private void dpFechaLabel_Tapped(object sender, EventArgs e)
        {
            dpFecha.Focus();
        }

        private void pkHora_SelectedIndexChanged(object sender, EventArgs e)
        {
            var Hora = ((Picker)sender).SelectedItem;
            pkHoraLabel.Text = Hora.ToString();
            // The time is rebuilt from both labels, so a new hour keeps the minute already shown.
            // An hour of 08 with a minute of 30 gives "08:30"; with no minute shown yet it gives
            // "08:".
            VarGlobal.pro_iperccon.hor_iperccon = pkHoraLabel.Text + ":" + pkMinutoLabel.Text;
        }

        private void pkMinuto_SelectedIndexChanged(object sender, EventArgs e)
        {
            var Minuto = ((Picker)sender).SelectedItem;
            pkMinutoLabel.Text = Minuto.ToString();
            // The minute is recombined with the hour label's current text, in the same way as the
            // hour handler.
            VarGlobal.pro_iperccon.hor_iperccon = pkHoraLabel.Text + ":" + pkMinutoLabel.Text;
        }

        private void pkHoraLabel_Tapped(object sender, EventArgs e)
        {
            pkHora.Focus();
        }

        private void pkMinutoLabel_Tapped(object sender, EventArgs e)
        {
            pkMinuto.Focus();
        }
    }
}
