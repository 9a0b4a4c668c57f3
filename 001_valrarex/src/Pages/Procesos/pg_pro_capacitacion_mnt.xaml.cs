/*
 * Edits one training record that lives in the shared global VarGlobal.pro_capacitacion: the
 * constructor puts the record in the state its command asks for, copies it into the labels, and
 * every handler writes the user's change straight back into that same object. The date and time
 * are kept together in one string, fec_capacitacion, laid out as "dd/MM/yyyy HH:mm:ss"; the date,
 * hour and minute handlers each rewrite their own slice of it by position. Choices for time unit,
 * training type and instructor type come from a pg_lista popup that returns a code, or null when
 * nothing is picked. Personnel, location, course and evidence are chosen on pages pushed onto the
 * navigation stack. Removing a participant pushes a new copy of this page with command "B" to
 * redraw it.
 */
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Pages.Busquedas;
using valrarex.Pages.Popup;
using valrarex.Recursos;
using ZALREVIA.Infraestructura.Parametros;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Procesos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_capacitacion_mnt : ContentPage
    {
        /// <summary>
        /// Static, so the value is shared by every instance of the page. LoadComando turns "B" into
        /// "N" or "M", so the value read later is never "B".
        /// </summary>
        public static string s_comando;
        public static string ubicacion;

        public pg_Loading loadingPage;

        /// <summary>
        /// Steps run in a fixed order: LoadComando must come before CargarCabecera, because for "N"
        /// it is LoadComando that builds the fec_capacitacion string that CargarCabecera cuts up by
        /// position.
        /// </summary>
        public pg_pro_capacitacion_mnt(string comando)
        {
            loadingPage = new pg_Loading();

            InitializeComponent();

            OnBackButtonPressed();

            NavigationPage.SetHasBackButton(this, false);
            s_comando = comando;

            CargarFontSize();
            VerParametro();

            LoadComando();

            CargarCabecera();
            MostrarPersonal();
            MostrarEvidencias();
        }

        private void VerParametro()
        {
            // Company parameters decide whether the location row and the specific-location row are
            // shown at all.
            this.slLugar.IsVisible = Param_pro_capacitacion.bVerUbicacion(VarGlobal.cod_empresa);
            this.slDesLugar.IsVisible = Param_pro_capacitacion.bVerUbiEspecifica(VarGlobal.cod_empresa);
        }

        /// <summary>
        /// "N" starts a new record, "B" rebuilds the screen from a record already held in memory,
        /// and "M" reloads the record's participants and evidence from the local stores.
        /// </summary>
        private void LoadComando()
        {
            DateTime fecha = dpFecha.Date;
            TimeSpan hora = DateTime.Now.TimeOfDay;

            switch (s_comando)
            {
                case "N":
                    // TimeSpan.ToString gives "hh:mm:ss" plus a fraction when there is one, for
                    // example "14:05:09.1234567"; taking 19 characters keeps the 10-character
                    // date, the space and "14:05:09". With no fraction the string is already
                    // exactly 19 characters long.
                    VarGlobal.pro_capacitacion.fec_capacitacion = fecha.ToString("dd/MM/yyyy") + " " + hora.ToString() + "";
                    VarGlobal.pro_capacitacion.fec_capacitacion = VarGlobal.pro_capacitacion.fec_capacitacion.Substring(0, 19);
                    VarGlobal.pro_capacitacion.hora = hora.ToString();
                    VarGlobal.pro_capacitacion.cod_empresa = VarGlobal.cod_empresa;
                    VarGlobal.pro_capacitacion.cod_unidad = VarGlobal.cod_unidad;
                    // A new record starts with the signed-in person as the instructor, with type
                    // "E".
                    VarGlobal.pro_capacitacion.tip_instructor = "E";
                    VarGlobal.pro_capacitacion.cod_instructor = VarGlobal.cod_personal;
                    this.lbNomInstructor.Text = VarGlobal.nom_personal;
                    this.lb_cod_instructor.Text = VarGlobal.cod_personal;
                    VarGlobal.pro_capacitacion.lst_lc_pro_evidencia = new List<lc_pro_evidencia>();
                    break;
                case "B":
                    // A record whose code is exactly 12 characters long is treated as an existing
                    // one ("M"); any other length is treated as new ("N"). Only the labels are
                    // refilled here; the lists already held on the record are kept.
                    s_comando = VarGlobal.pro_capacitacion.cod_capacitacion.Length != 12 ? "N" : "M";
                    this.lbDesExterno.Text = VarGlobal.pro_capacitacion.ext_instructor;
                    this.lbDesComentario.Text = VarGlobal.pro_capacitacion.com_capacitacion;
                    this.lbDesCantidad.Text = VarGlobal.pro_capacitacion.can_tiempo.ToString();
                    this.lbNomInstructor.Text = VarGlobal.pro_capacitacion.nom_instructor;
                    this.lb_cod_instructor.Text = VarGlobal.pro_capacitacion.cod_instructor;
                    break;
                case "M":
                    CargarPersonal();
                    // Evidence is matched on company, module "CA" and the training code, the same
                    // "CA" that IconButton_Clicked stores before it opens the evidence page.
                    VarGlobal.pro_capacitacion.lst_lc_pro_evidencia = new lc_pro_evidencia_Data().Listar().Where(x => x.cod_empresa == VarGlobal.pro_capacitacion.cod_empresa && x.cod_modulo == "CA" && x.cod_referencia == VarGlobal.pro_capacitacion.cod_capacitacion).ToList();
                    break;
            }
        }

        /// <summary>
        /// Title labels get the global label size i_etiqueta and value fields get the content size
        /// i_contenido.
        /// </summary>
        private void CargarFontSize()
        {
            this.lbFechaLabel.FontSize = VarGlobal.i_etiqueta;
            this.dpFechaLabel.FontSize = VarGlobal.i_contenido;

            this.lbHoraLabel.FontSize = VarGlobal.i_etiqueta;
            this.pkHoraLabel.FontSize = VarGlobal.i_contenido;
            this.lbMinutoLabel.FontSize = VarGlobal.i_contenido;
            this.pkMinutoLabel.FontSize = VarGlobal.i_contenido;

            this.lbTitInstructor.FontSize = VarGlobal.i_etiqueta;
            this.lbNomInstructor.FontSize = VarGlobal.i_contenido;

            this.lbTitCurso.FontSize = VarGlobal.i_etiqueta;
            this.lbNomCurso.FontSize = VarGlobal.i_contenido;

            this.lbTitTipo.FontSize = VarGlobal.i_etiqueta;
            this.pkTipo.FontSize = VarGlobal.i_contenido;

            this.lbTitCantidad.FontSize = VarGlobal.i_etiqueta;
            this.lbDesCantidad.FontSize = VarGlobal.i_contenido;

            this.lbTitTiempo.FontSize = VarGlobal.i_etiqueta;
            this.pkTiempo.FontSize = VarGlobal.i_contenido;
            this.lbTitTipoInstructor.FontSize = VarGlobal.i_etiqueta;
            this.pkTipoInstructor.FontSize = VarGlobal.i_contenido;

            this.lbTitInstructor.FontSize = VarGlobal.i_etiqueta;
            this.lbNomInstructor.FontSize = VarGlobal.i_contenido;

            this.lbTitExterno.FontSize = VarGlobal.i_etiqueta;
            this.lbDesExterno.FontSize = VarGlobal.i_contenido;

            this.lbTitComentario.FontSize = VarGlobal.i_etiqueta;
            this.lbDesComentario.FontSize = VarGlobal.i_contenido;

            this.lbTitLugar.FontSize = VarGlobal.i_etiqueta;
            this.lbNomLugar.FontSize = VarGlobal.i_contenido;

            this.lbTitDesLugar.FontSize = VarGlobal.i_etiqueta;
            this.lbDesLugar.FontSize = VarGlobal.i_contenido;

            this.lbl_evidencia.FontSize = VarGlobal.i_contenido;
        }

        /// <summary>
        /// Replaces the participant list on the record with every stored row that matches both the
        /// company and the training code.
        /// </summary>
        private void CargarPersonal()
        {
            lc_pro_capacitacion_personal_Data obj_data = new lc_pro_capacitacion_personal_Data();
            var q = from x in obj_data.Listar()
                    where x.cod_empresa == VarGlobal.pro_capacitacion.cod_empresa
                    && x.cod_capacitacion == VarGlobal.pro_capacitacion.cod_capacitacion
                    select x;

            var l = q.ToList<lc_pro_capacitacion_personal>();
            VarGlobal.pro_capacitacion.lst_lc_pro_capacitacion_personal = l;
        }

        private void CargarCabecera()
        {
            // Reads the fixed layout: characters 0–9 hold the date, 11–12 the hour and 14–15 the
            // minutes. A string shorter than 16 characters would make these calls throw.
            this.dpFechaLabel.Text = VarGlobal.pro_capacitacion.fec_capacitacion.Substring(0, 10);
            this.pkHoraLabel.Text = VarGlobal.pro_capacitacion.fec_capacitacion.Substring(11, 2);
            this.pkMinutoLabel.Text = VarGlobal.pro_capacitacion.fec_capacitacion.Substring(14, 2);

            this.lbNomCurso.Text = string.IsNullOrEmpty(VarGlobal.pro_capacitacion.tit_curso) ? "" : VarGlobal.pro_capacitacion.tit_curso;

            this.pkTipo.Text = string.IsNullOrEmpty(VarGlobal.pro_capacitacion.nom_capacitaciontipo) ? "" : VarGlobal.pro_capacitacion.nom_capacitaciontipo;

            this.lbDesCantidad.Text = VarGlobal.pro_capacitacion.can_tiempo.ToString();
            this.pkTiempo.Text = string.IsNullOrEmpty(VarGlobal.pro_capacitacion.nom_tiempo) ? "" : VarGlobal.pro_capacitacion.nom_tiempo;
            // Any value other than "I" is shown as "Externo".
            this.pkTipoInstructor.Text = VarGlobal.pro_capacitacion.tip_instructor == "I" ? "Interno" : "Externo";

            this.lbNomInstructor.Text = string.IsNullOrEmpty(VarGlobal.pro_capacitacion.nom_instructor) ? "" : VarGlobal.pro_capacitacion.nom_instructor;
            this.lbDesExterno.Text = string.IsNullOrEmpty(VarGlobal.pro_capacitacion.ext_instructor) ? "" : VarGlobal.pro_capacitacion.ext_instructor;

            this.lbDesComentario.Text = string.IsNullOrEmpty(VarGlobal.pro_capacitacion.com_capacitacion) ? "" : VarGlobal.pro_capacitacion.com_capacitacion;
            this.lbNomLugar.Text = string.IsNullOrEmpty(VarGlobal.pro_capacitacion.nom_lugar) ? "" : VarGlobal.pro_capacitacion.nom_lugar;
            this.lbDesLugar.Text = string.IsNullOrEmpty(VarGlobal.pro_capacitacion.des_lugar) ? "" : VarGlobal.pro_capacitacion.des_lugar;
        }

        private void btInstructor_Clicked(object sender, EventArgs e)
        {
            // Opens the same personnel page as btnSelPersona_Clicked, but passes "Inst" where that
            // handler passes "Par".
            Navigation.PushAsync(new pg_personal("CA", "Inst", "") { Title = "Seleccionar" });
        }

        private void btLugar_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new pg_lugar() { Title = "Seleccionar" });
        }

        private void btCurso_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new pg_curso() { Title = "Seleccionar" });
        }

        /// <summary>
        /// The three editor handlers copy every keystroke onto the shared record, so the text stays
        /// on the object without any separate save step.
        /// </summary>
        private void lbDesLugar_TextChanged(object sender, TextChangedEventArgs e)
        {
            string des_lugar = ((Editor)sender).Text;
            VarGlobal.pro_capacitacion.des_lugar = des_lugar;
        }

        private void lbDesComentario_TextChanged(object sender, TextChangedEventArgs e)
        {
            string des_comentario = ((Editor)sender).Text;
            VarGlobal.pro_capacitacion.com_capacitacion = des_comentario;
        }

        private void lbDesExterno_TextChanged(object sender, TextChangedEventArgs e)
        {
            string des_externo = ((Editor)sender).Text;
            VarGlobal.pro_capacitacion.ext_instructor = des_externo;
        }

        private async void pkTiempo_Tapped(object sender, EventArgs e)
        {
            lc_glb_tiempo_Data obj_data = new lc_glb_tiempo_Data();
            List<lc_glb_tiempo> lst_tiempo = obj_data.Listar();
            List<ent_mensaje> lst_mensaje = new List<ent_mensaje>();
            // The title is set on the shared VarGlobal before the list is shown.
            VarGlobal.tit_mensaje = "TIEMPO";

            for (int i = 0; i < lst_tiempo.Count; i++)
            {
                lst_mensaje.Add(new ent_mensaje { cod_mensaje = lst_tiempo[i].cod_tiempo, ico_mensaje = "fas-check", tex_mensaje = lst_tiempo[i].nom_tiempo });
            }

            pg_lista ventana = new pg_lista(lst_mensaje);
            // The popup returns the chosen cod_mensaje, which here is a cod_tiempo, or null if
            // nothing was picked; on null the record is left unchanged.
            var result = await ventana.Show();

            if (result != null)
            {
                VarGlobal.pro_capacitacion.cod_tiempo = result;
                // The display name is looked up again by code in the list that built the options.
                VarGlobal.pro_capacitacion.nom_tiempo = lst_tiempo.Where(x => x.cod_tiempo == result).FirstOrDefault().nom_tiempo.ToString();
                this.pkTiempo.Text = VarGlobal.pro_capacitacion.nom_tiempo;
            }
        }

        private async void pkTipo_Tapped(object sender, EventArgs e)
        {
            lc_aux_capacitaciontipo_Data obj_data = new lc_aux_capacitaciontipo_Data();
            List<lc_aux_capacitaciontipo> lst_tipo = obj_data.Listar();
            List<ent_mensaje> lst_mensaje = new List<ent_mensaje>();
            VarGlobal.tit_mensaje = "TIPO DE CAPACITACIÓN";

            for (int i = 0; i < lst_tipo.Count; i++)
            {
                // Option codes are cod_capacitaciontipo values, so the result can be matched back
                // to lst_tipo below.
                lst_mensaje.Add(new ent_mensaje { cod_mensaje = lst_tipo[i].cod_capacitaciontipo, ico_mensaje = "fas-check", tex_mensaje = lst_tipo[i].nom_capacitaciontipo });
            }

            pg_lista ventana = new pg_lista(lst_mensaje);
            var result = await ventana.Show();

            if (result != null)
            {
                VarGlobal.pro_capacitacion.cod_capacitaciontipo = result;
                VarGlobal.pro_capacitacion.nom_capacitaciontipo = lst_tipo.Where(x => x.cod_capacitaciontipo == result).FirstOrDefault().nom_capacitaciontipo.ToString();
                this.pkTipo.Text = VarGlobal.pro_capacitacion.nom_capacitaciontipo;
            }
        }

        private async void pkTipoInstructor_Tapped(object sender, EventArgs e)
        {
            List<ent_mensaje> lst_mensaje = new List<ent_mensaje>();
            VarGlobal.tit_mensaje = "Tipo Instructor";

            // Only two codes are offered, "I" and "E", the same values that CargarCabecera maps to
            // display text.
            lst_mensaje.Add(new ent_mensaje
            {
                cod_mensaje = "I",
                ico_mensaje = "fas-check",
                tex_mensaje = "Interno"
            });
            lst_mensaje.Add(new ent_mensaje
            {
                cod_mensaje = "E",
                ico_mensaje = "fas-check",
                tex_mensaje = "Externo"
            });

            pg_lista ventana = new pg_lista(lst_mensaje);
            var tipo_instructor = await ventana.Show();

            if (tipo_instructor != null)
            {
                VarGlobal.pro_capacitacion.tip_instructor = tipo_instructor;
                this.pkTipoInstructor.Text = VarGlobal.pro_capacitacion.tip_instructor == "I" ? "Interno" : "Externo";
            }
        }

        private void btnSelPersona_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new pg_personal("CA", "Par", "") { Title = "Seleccionar" });
        }

        /// <summary>
        /// The button's CommandParameter carries the personnel code of the row to remove.
        /// </summary>
        private void btnEliParticipanteClicked(object sender, EventArgs e)
        {
            var btnSender = (Button)sender;
            object cod_personal = btnSender.CommandParameter;

            List<lc_pro_capacitacion_personal> l = VarGlobal.pro_capacitacion.lst_lc_pro_capacitacion_personal;

            for (int i = 0; i < l.Count; i++)
            {
                if (l[i].cod_personal == cod_personal.ToString())
                {
                    // Stepping i back after RemoveAt keeps the next element, which has shifted
                    // into slot i, from being skipped, so every entry with that code is removed.
                    l.RemoveAt(i); i--;
                }
            }

            VarGlobal.pro_capacitacion.lst_lc_pro_capacitacion_personal = l;
            this.stItem.Children.Remove(this.stItem);

            // Opens a new page with "B", so the header and participant list are rebuilt from the
            // changed record.
            Navigation.PushAsync(new pg_pro_capacitacion_mnt("B") { Title = VarGlobal.pro_capacitacion.titulo });
        }

        private void IconButton_Clicked(object sender, EventArgs e)
        {
            // Stores the module code "CA" in the shared VarGlobal before the evidence page opens.
            VarGlobal.cod_modulo_ret = "CA";
            Navigation.PushAsync(new pg_evidencia() { Title = "Agregar Evidencia" });
        }

        private void dpFecha_DateSelected(object sender, DateChangedEventArgs e)
        {
            DateTime dt = ((DatePicker)sender).Date;
            this.dpFechaLabel.Text = dt.ToString("dd/MM/yyyy");
            // Replaces only the first 10 characters and keeps everything from index 10 on (the
            // space and the time). For example, "… 14:05:09" becomes "<new date> 14:05:09".
            VarGlobal.pro_capacitacion.fec_capacitacion = dt.ToString("dd/MM/yyyy") + VarGlobal.pro_capacitacion.fec_capacitacion.Substring(10);
        }

        private void dpFechaLabel_Tapped(object sender, EventArgs e)
        {
            // The label is what the user sees; focusing the hidden DatePicker opens its selector.
            this.dpFecha.Focus();
        }

        private void pkHora_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selhor = ((Picker)sender).SelectedItem;
            this.pkHoraLabel.Text = selhor.ToString();
            // hora is rebuilt from both labels, as "HH:mm".
            VarGlobal.pro_capacitacion.hora = this.pkHoraLabel.Text + ":" + this.pkMinutoLabel.Text;
            // Characters 11–15 are replaced by the 5-character hora and the seconds from index 16
            // are kept; picking hour 09 turns "… 14:05:09" into "… 09:05:09". This only works if
            // both labels hold two digits.
            VarGlobal.pro_capacitacion.fec_capacitacion = VarGlobal.pro_capacitacion.fec_capacitacion.Substring(0, 11) + VarGlobal.pro_capacitacion.hora + VarGlobal.pro_capacitacion.fec_capacitacion.Substring(16);
        }
        private void pkMinuto_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selmin = ((Picker)sender).SelectedItem;
            this.pkMinutoLabel.Text = selmin.ToString();
            VarGlobal.pro_capacitacion.hora = this.pkHoraLabel.Text + ":" + this.pkMinutoLabel.Text;
            // Same splice as the hour handler: minute 30 turns "… 14:05:09" into "… 14:30:09".
            VarGlobal.pro_capacitacion.fec_capacitacion = VarGlobal.pro_capacitacion.fec_capacitacion.Substring(0, 11) + VarGlobal.pro_capacitacion.hora + VarGlobal.pro_capacitacion.fec_capacitacion.Substring(16);
        }

        private void pkHoraLabel_Tapped(object sender, EventArgs e)
        {
            // The hour and minute labels open their hidden pickers in the same way the date label
            // does.
            this.pkHora.Focus();
        }

        private void pkMinutoLabel_Tapped(object sender, EventArgs e)
        {
            this.pkMinuto.Focus();
        }
    }
}
