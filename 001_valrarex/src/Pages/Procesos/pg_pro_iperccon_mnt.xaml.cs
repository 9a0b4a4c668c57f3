/*
 * Edit form for the IPERC record held in VarGlobal.pro_iperccon, driven by a one-letter command.
 * The constructor sets font sizes, runs LoadComando to start or load the record, copies the
 * record's fields into the header controls, and then calls the display routines. The record and
 * s_comando are both static, so every instance of this page works on the same shared data. A page
 * that comes back here can resume the record by constructing a new instance with "B".
 */
using valrarex.Pages.Popup;
using valrarex.Recursos;
using System;
using Xamarin.Forms;

namespace valrarex.Pages.Procesos
{
    public partial class pg_pro_iperccon_mnt : ContentPage
    {
        /// <summary>
        /// Static, so constructing another instance of the page replaces the command that every
        /// instance sees; LoadComando rewrites "B" to "M" or "N".
        /// </summary>
        public static string s_comando = "";
        public static string ubicacion = "";
        public pg_Loading loadingPage;

        public pg_pro_iperccon_mnt(string comando)
        {
            loadingPage = new pg_Loading();
            InitializeComponent();

            OnBackButtonPressed();
            NavigationPage.SetHasBackButton(this, false);

            s_comando = comando;

            // LoadComando must run before CargarCabecera, because on a first "N" it fills
            // fec_iperccon, which CargarCabecera slices by character position.
            CargarFontSize();
            CargarVariables();
            LoadComando();
            CargarCabecera();

            MostrarUbicacion();
            MostrarParticipantes();
            MostrarEvalua();
            MostrarListaIper();
        }

        void LoadComando()
        {
            switch (s_comando)
            {
                case "N":
                    // pg_actividad vuelve con "N" mientras el registro no tiene código: solo la primera vez se inicia
                    if (string.IsNullOrEmpty(VarGlobal.pro_iperccon.fec_iperccon))
                    {
                        TimeSpan ahora = DateTime.Now.TimeOfDay;
                        // The value is dd/MM/yyyy (10 characters), a space, and the TimeSpan text,
                        // which has a .fffffff tail when there are fractional seconds, cut to 19
                        // characters; for example, picker date + " " + "14:07:33.1234567" keeps
                        // "14:07:33", and hor_iperccon keeps the first five characters, "14:07".
                        VarGlobal.pro_iperccon.fec_iperccon = (dpFecha.Date.ToString("dd/MM/yyyy") + " " + ahora.ToString()).Substring(0, 19);
                        VarGlobal.pro_iperccon.hor_iperccon = ahora.ToString().Substring(0, 5);
                        VarGlobal.pro_iperccon.cod_personal = VarGlobal.cod_personal;
                        VarGlobal.pro_iperccon.nom_personal = VarGlobal.nom_personal;
                        PredeterminarParticipantes();
                    }
                    break;
                case "B":
                    // A 12-character code marks a stored record and gives "M"; any other length
                    // gives "N". Only s_comando changes here, so neither the first-time set-up nor
                    // the M reload runs on this pass, and the in-memory record stays as it is.
                    s_comando = VarGlobal.pro_iperccon.cod_iperccon.Length == 12 ? "M" : "N";
                    break;
                case "M":
                    // For an existing record, reloads participants and evaluation data before the
                    // display routines that the constructor calls next.
                    CargarParticipantes();
                    CargarEvalua();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// fec_iperccon must hold at least 16 characters in "dd/MM/yyyy HH:mm" layout: characters
        /// 0–9 give the date, 11–12 the hour and 14–15 the minutes. A shorter value makes Substring
        /// throw ArgumentOutOfRangeException.
        /// </summary>
        void CargarCabecera()
        {
            dpFechaLabel.Text = VarGlobal.pro_iperccon.fec_iperccon.Substring(0, 10);
            pkHoraLabel.Text = VarGlobal.pro_iperccon.fec_iperccon.Substring(11, 2);
            pkMinutoLabel.Text = VarGlobal.pro_iperccon.fec_iperccon.Substring(14, 2);

            pk_TurnoLabel.Text = VarGlobal.pro_iperccon.nom_turno;
            pkTipoUbicacion.Text = VarGlobal.pro_iperccon.nom_tipoubicacion;
            lblActividad.Text = VarGlobal.pro_iperccon.nom_actividad;
            ed_Actividad.Text = VarGlobal.pro_iperccon.des_actividad;

            lb_Responsable.Text = VarGlobal.pro_iperccon.nom_personal;
            lb_cod_personal.Text = VarGlobal.pro_iperccon.cod_personal;
            lb_Supervisor.Text = VarGlobal.pro_iperccon.nom_supervisor;
            lb_cod_supervisor.Text = VarGlobal.pro_iperccon.cod_supervisor;

            pk_ClaTarea.Text = VarGlobal.pro_iperccon.nom_cla_tarea;
            pk_ReqPetar.Text = VarGlobal.pro_iperccon.nom_sel_requiere;
            pk_RevMatriz.Text = VarGlobal.pro_iperccon.nom_sel_revision;

            et_Tarea.Text = VarGlobal.pro_iperccon.des_tarea;
            et_DesUbi.Text = VarGlobal.pro_iperccon.des_ubicacion;
            et_DesOrden.Text = VarGlobal.pro_iperccon.des_orden;
            et_Pets.Text = VarGlobal.pro_iperccon.des_pets;
            et_Elabora.Text = VarGlobal.pro_iperccon.des_elaborar;
            ed_Equipo.Text = VarGlobal.pro_iperccon.equ_iperccon;
            ed_Herramienta.Text = VarGlobal.pro_iperccon.her_iperccon;
            ed_Material.Text = VarGlobal.pro_iperccon.mat_iperccon;
        }

        /// <summary>
        /// Captions mostly take i_etiqueta and value controls take i_contenido; lbMinutoLabel uses
        /// the content size.
        /// </summary>
        void CargarFontSize()
        {
            lbFechaLabel.FontSize = VarGlobal.i_etiqueta;
            dpFechaLabel.FontSize = VarGlobal.i_contenido;

            lbHoraLabel.FontSize = VarGlobal.i_etiqueta;
            pkHoraLabel.FontSize = VarGlobal.i_contenido;

            lbMinutoLabel.FontSize = VarGlobal.i_contenido;
            pkMinutoLabel.FontSize = VarGlobal.i_contenido;

            lbTurnoLabel.FontSize = VarGlobal.i_etiqueta;
            pk_TurnoLabel.FontSize = VarGlobal.i_contenido;

            lbTitTipoUbicacion.FontSize = VarGlobal.i_etiqueta;
            pkTipoUbicacion.FontSize = VarGlobal.i_contenido;
            lbNomUbicacion.FontSize = VarGlobal.i_contenido;

            lbActividad.FontSize = VarGlobal.i_etiqueta;
            lblActividad.FontSize = VarGlobal.i_contenido;
            ed_Actividad.FontSize = VarGlobal.i_contenido;

            lbTitResponsable.FontSize = VarGlobal.i_etiqueta;
            lb_Responsable.FontSize = VarGlobal.i_contenido;

            lbTitSupervisor.FontSize = VarGlobal.i_etiqueta;
            lb_Supervisor.FontSize = VarGlobal.i_contenido;

            lbl_report.FontSize = VarGlobal.i_etiqueta;
            lbLinea.FontSize = VarGlobal.i_etiqueta;
        }
    }
}
