/*
 * Builds a Xamarin.Forms page that shows and edits the record held in the static
 * VarGlobal.pro_veoregistro, which the page and its selection pages share. The constructor runs
 * its setup steps in a fixed order: font sizes, company parameters, then the command. Command "N"
 * starts a new record, "B" resumes after returning from another page and "M" reloads child lists
 * from the local store. After that it sets section visibility from the record's flags, fills the
 * header labels and builds the participant rows. The click handlers open a selection popup or push
 * a selection page, then write the chosen code and name back into the shared record.
 */
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Pages.Busquedas;
using valrarex.Pages.Popup;
using Plugin.Iconize;
using System;
using System.Collections.Generic;
using System.Linq;
using valrarex.Recursos;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZALREVIA.Infraestructura.Parametros;

namespace valrarex.Pages.Procesos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_veopets_mnt : ContentPage
    {
        /// <summary>
        /// Static, so every instance of the page shares it. LoadComando may overwrite it when
        /// handling "B", and any code that runs later sees the resolved "M" or "N" instead.
        /// </summary>
        public static string s_comando = "";
        public static string ubicacion = "";
        public pg_pro_veopets_mnt(string comando)
        {
            // Created before InitializeComponent, so the loading page exists before any XAML-wired
            // code runs.
            loadingPage = new pg_Loading();
            InitializeComponent();

            // Calls the page's back-button override once during construction and ignores its
            // return value.
            OnBackButtonPressed();
            // Hides the navigation bar's back arrow, so this page offers no back arrow of its own.
            NavigationPage.SetHasBackButton(this, false);

            // Must be stored before LoadComando, which switches on it.
            s_comando = comando;

            // Order matters here. In "N", LoadComando copies the template flags that
            // CargarVariables reads, and it sets the fec_veoregistro that CargarCabecera slices.
            // In "M", it replaces the participant list that MostrarEvaluadores renders.
            CargarFontSize();
            VerParametro();
            LoadComando();
            CargarVariables();
            CargarCabecera();

            MostrarEvaluadores();
            MostrarUbicacion();
            MostrarLnControl();

            CalcularCumplimiento();
        }
        public pg_Loading loadingPage;
        void VerParametro()
        {
            // The three settings are looked up by the current company code and control the
            // evaluator button, the comment caption and the comment section.
            btEvaluador.IsEnabled = Param_pro_veoregistro.bActivarReportante(VarGlobal.cod_empresa);
            lbTitComentario.Text = Param_pro_veoregistro.sEtiquetaComentario(VarGlobal.cod_empresa);
            slComentario.IsVisible = Param_pro_veoregistro.bVerComentario(VarGlobal.cod_empresa);
        }
        void CargarVariables()
        {
            // A section is shown only when its flag, once trimmed, equals "S". Any other value
            // hides it, and a null flag throws on Trim. stPri and stInf both follow eva_personal.
            stPri.IsVisible = VarGlobal.pro_veoregistro.eva_personal.Trim() == "S" ? true : false;
            stInf.IsVisible = VarGlobal.pro_veoregistro.eva_personal.Trim() == "S" ? true : false;
            stAct.IsVisible = VarGlobal.pro_veoregistro.ver_actividad.Trim() == "S" ? true : false;
            stRie.IsVisible = VarGlobal.pro_veoregistro.ver_riesgo.Trim() == "S" ? true : false;
            stUbi.IsVisible = VarGlobal.pro_veoregistro.ver_ubicacion.Trim() == "S" ? true : false;
            stAux.IsVisible = VarGlobal.pro_veoregistro.ver_tblauxiliar.Trim() == "S" ? true : false;
        }

        void LoadComando()
        {
            switch (s_comando)
            {
                case "N":
                    // TimeSpan.ToString() gives "hh:mm:ss" plus an optional seven-digit fraction,
                    // for example "14:07:33.1234567".
                    TimeSpan ahora = DateTime.Now.TimeOfDay;
                    // A new record starts with an empty coordinate list.
                    VarGlobal.pro_veoregistro.lst_lc_pro_coordenada = new List<lc_pro_coordenada>();
                    // The date text (10 characters), a space and the time are cut to 19
                    // characters, so "dd/MM/yyyy 14:07:33.1234567" becomes "dd/MM/yyyy 14:07:33".
                    // CargarCabecera relies on this layout.
                    VarGlobal.pro_veoregistro.fec_veoregistro = (dpFecha.Date.ToString("dd/MM/yyyy") + " " + ahora.ToString()).Substring(0, 19);
                    // Unlike fec_veoregistro, hora keeps the full time text, fraction included.
                    VarGlobal.pro_veoregistro.hora = ahora.ToString();
                    VarGlobal.pro_veoregistro.cod_empresa = VarGlobal.cod_empresa;
                    VarGlobal.pro_veoregistro.cod_unidad = VarGlobal.cod_unidad;

                    lbNomEvaluador.Text = VarGlobal.nom_personal;
                    lb_cod_personal.Text = VarGlobal.cod_personal;

                    lc_cat_veoplantilla_Data DataCabecera = new lc_cat_veoplantilla_Data();
                    // Finds the template by company and trimmed template code. If none matches,
                    // _lst is null and the record keeps whatever flags and captions it already
                    // had.
                    var _lst = DataCabecera.ListarUno(new lc_cat_veoplantilla
                    {
                        cod_empresa = VarGlobal.cod_empresa,
                        cod_veoplantilla = VarGlobal.pro_veoregistro.cod_veoplantilla.Trim()
                    }).FirstOrDefault();
                    if (_lst != null)
                    {
                        VarGlobal.pro_veoregistro.eva_personal = _lst.eva_personal;
                        VarGlobal.pro_veoregistro.ver_actividad = _lst.ver_actividad;
                        VarGlobal.pro_veoregistro.ver_riesgo = _lst.ver_riesgo;
                        VarGlobal.pro_veoregistro.ver_ubicacion = _lst.ver_ubicacion;
                        VarGlobal.pro_veoregistro.ver_cumplimiento = _lst.ver_cumplimiento;
                        VarGlobal.pro_veoregistro.ver_tblauxiliar = _lst.ver_tblauxiliar;
                        VarGlobal.pro_veoregistro.tit_cumple = _lst.tit_cumple;
                        VarGlobal.pro_veoregistro.tit_nocumple = _lst.tit_nocumple;
                        VarGlobal.pro_veoregistro.tit_noaplica = _lst.tit_noaplica;
                    }

                    var _lncontrol = VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol;
                    // Every control line gets exactly one of cum_lncontrol or noc_lncontrol set to
                    // 1. For example, cod_mejorsi "C" gives cum 1 and noc 0, and any other value
                    // gives cum 0 and noc 1. Type "01" and all other types are computed the same
                    // way.
                    for (int i = 0; i < VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol.Count; i++)
                    {
                        if (_lncontrol[i].cod_tipodato == "01")
                        {
                            _lncontrol[i].cum_lncontrol = (_lncontrol[i].cod_mejorsi == "C") ? 1 : 0;
                            _lncontrol[i].noc_lncontrol = (_lncontrol[i].cod_mejorsi != "C") ? 1 : 0;
                        }
                        else
                        {
                            _lncontrol[i].cum_lncontrol = (_lncontrol[i].cod_mejorsi == "C") ? 1 : 0;
                            _lncontrol[i].noc_lncontrol = (_lncontrol[i].cod_mejorsi != "C") ? 1 : 0;
                        }
                    }

                    break;
                case "B":

                    // A record code exactly 12 characters long counts as an existing record ("M"),
                    // and any other length counts as new ("N"). This case does not reload the
                    // child lists; it only resolves the mode and restores the labels.
                    s_comando = VarGlobal.pro_veoregistro.cod_veoregistro.Length == 12 ? "M" : "N";
                    lbDesComentario.Text = VarGlobal.pro_veoregistro.com_veoregistro;

                    // With no evaluator stored on the record yet, the logged-in user's name and
                    // code are shown instead.
                    if (string.IsNullOrEmpty(VarGlobal.pro_veoregistro.nom_evaluador))
                    {
                        lbNomEvaluador.Text = VarGlobal.nom_personal;
                        lb_cod_personal.Text = VarGlobal.cod_personal;
                    }
                    else
                    {
                        lbNomEvaluador.Text = VarGlobal.pro_veoregistro.nom_evaluador;
                        lb_cod_personal.Text = VarGlobal.pro_veoregistro.cod_evaluador;
                    }
                    break;
                case "M":
                    // Replaces the in-memory participant and control-line lists with the rows
                    // saved locally for this record.
                    CargarEvaluadores();
                    CargarLineasControl();
                    break;
                default:
                    break;
            }
        }
        void CargarFontSize()
        {
            // Captions take the size in i_etiqueta and values take the size in i_contenido. The
            // minute caption uses i_contenido as well.
            lbFechaLabel.FontSize = VarGlobal.i_etiqueta;
            dpFechaLabel.FontSize = VarGlobal.i_contenido;

            lbHoraLabel.FontSize = VarGlobal.i_etiqueta;
            pkHoraLabel.FontSize = VarGlobal.i_contenido;

            lbMinutoLabel.FontSize = VarGlobal.i_contenido;
            pkMinutoLabel.FontSize = VarGlobal.i_contenido;

            lb_nomplantilla.FontSize = VarGlobal.i_etiqueta;
            lbl_nomplantilla.FontSize = VarGlobal.i_contenido;

            lbTitTipoUbicacion.FontSize = VarGlobal.i_etiqueta;
            pkTipoUbicacion.FontSize = VarGlobal.i_contenido;
            lbNomUbicacion.FontSize = VarGlobal.i_contenido;

            lbTitComentario.FontSize = VarGlobal.i_etiqueta;
            lbDesComentario.FontSize = VarGlobal.i_contenido;

            lbActividad.FontSize = VarGlobal.i_etiqueta;
            lblActividad.FontSize = VarGlobal.i_contenido;

            lbRiesgo.FontSize = VarGlobal.i_etiqueta;
            lblRiesgo.FontSize = VarGlobal.i_contenido;

            lbTitEvaluador.FontSize = VarGlobal.i_etiqueta;
            lbNomEvaluador.FontSize = VarGlobal.i_contenido;

            lbTitEvaluados.FontSize = VarGlobal.i_etiqueta;

            lbAuxiliar.FontSize = VarGlobal.i_etiqueta;
            lblAuxiliar.FontSize = VarGlobal.i_contenido;

            lbLinea.FontSize = VarGlobal.i_etiqueta;
        }
        void CargarLineasControl()
        {
            lc_pro_veoregistro_lncontrol_Data DataDet = new lc_pro_veoregistro_lncontrol_Data();

            // Listar loads every row and filters in memory by company, unit and record code. The
            // result replaces the record's current list, even if it is empty.
            var lstLnControl = DataDet.Listar().Where(x =>
            x.cod_empresa == VarGlobal.pro_veoregistro.cod_empresa && x.cod_unidad == VarGlobal.pro_veoregistro.cod_unidad &&
            x.cod_veoregistro == VarGlobal.pro_veoregistro.cod_veoregistro).ToList();
            VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol = lstLnControl;
        }
        void CargarEvaluadores()
        {
            lc_pro_participante_Data DataDet = new lc_pro_participante_Data();

            // Only participants of type "E" whose cod_referencia matches this record's code are
            // kept.
            var lstEva = DataDet.Listar().Where(x =>
            x.cod_empresa == VarGlobal.pro_veoregistro.cod_empresa && x.cod_unidad == VarGlobal.pro_veoregistro.cod_unidad &&
            x.cod_referencia == VarGlobal.pro_veoregistro.cod_veoregistro && x.tip_participante == "E").ToList();
            VarGlobal.pro_veoregistro.lst_lc_pro_participante = lstEva;
        }
        void CargarCabecera()
        {
            // Slices the "dd/MM/yyyy hh:mm:ss" layout: characters 0–9 give the date, 11–12 the
            // hour and 14–15 the minute. For "dd/MM/yyyy 14:07:33" that gives hour "14" and minute
            // "07". The text must be at least 16 characters long.
            dpFechaLabel.Text = VarGlobal.pro_veoregistro.fec_veoregistro.Substring(0, 10);
            pkHoraLabel.Text = VarGlobal.pro_veoregistro.fec_veoregistro.Substring(11, 2);
            pkMinutoLabel.Text = VarGlobal.pro_veoregistro.fec_veoregistro.Substring(14, 2);

            lbl_nomplantilla.Text = VarGlobal.pro_veoregistro.nom_veoplantilla;
            // Runs after LoadComando, so this replaces the evaluator name set there, while
            // lb_cod_personal keeps the code set there.
            lbNomEvaluador.Text = VarGlobal.pro_veoregistro.nom_evaluador;

            // Turns a null or empty name into "", so the label never receives null.
            lblActividad.Text = string.IsNullOrEmpty(VarGlobal.pro_veoregistro.nom_actividad) ? "" : VarGlobal.pro_veoregistro.nom_actividad;
            lblRiesgo.Text = string.IsNullOrEmpty(VarGlobal.pro_veoregistro.nom_riesgo) ? "" : VarGlobal.pro_veoregistro.nom_riesgo;

            pkTipoUbicacion.Text = string.IsNullOrEmpty(VarGlobal.pro_veoregistro.nom_tipoubicacion) ? "" : VarGlobal.pro_veoregistro.nom_tipoubicacion;
            lbNomUbicacion.Text = string.IsNullOrEmpty(VarGlobal.pro_veoregistro.nom_ubicacion) ? "" : VarGlobal.pro_veoregistro.nom_ubicacion;
            lblAuxiliar.Text = string.IsNullOrEmpty(VarGlobal.pro_veoregistro.nom_tblauxiliar) ? "" : VarGlobal.pro_veoregistro.nom_tblauxiliar;
        }

        async void btn_Auxiliar_Clicked(object sender, EventArgs e)
        {
            lc_aux_tbldetalle_Data DataTbl = new lc_aux_tbldetalle_Data();
            // Options come from auxiliary table group "V01" for the current company.
            var lst_aux = DataTbl.Listar().Where(x =>
            x.cod_empresa == VarGlobal.cod_empresa && x.cod_tblgrupo == "V01").ToList();

            List<ent_mensaje> _lstBusqueda = new List<ent_mensaje>();

            // Sets the shared popup title before the list popup is created.
            VarGlobal.tit_mensaje = "MOMENTO";
            for (int i = 0; i < lst_aux.Count; i++)
            {
                // Each option carries the detail code as its result value and the detail name as
                // its visible text.
                _lstBusqueda.Add(new ent_mensaje
                {
                    cod_mensaje = lst_aux[i].cod_tbldetalle,
                    ico_mensaje = "fas-check",
                    tex_mensaje = lst_aux[i].nom_tbldetalle
                });
            }

            pg_lista _popupAlerta = new pg_lista(_lstBusqueda);

            // When result is null, nothing is changed; otherwise the chosen code is stored.
            string result = await _popupAlerta.Show();
            if (result != null)
            {
                VarGlobal.pro_veoregistro.cod_tblauxiliar = result;
                // Looks the name up again by the returned code, so the code and the name stored on
                // the record always come from the same row.
                VarGlobal.pro_veoregistro.nom_tblauxiliar = lst_aux.Where(x => x.cod_tbldetalle == result).FirstOrDefault().nom_tbldetalle.ToString();

                lblAuxiliar.Text = VarGlobal.pro_veoregistro.nom_tblauxiliar;
            }
        }
        void btn_Actividad_Clicked(object sender, EventArgs e)
        {
            // Pushes the activity selection page without waiting for it. Any choice made there is
            // written into the shared record by that page, not here.
            Navigation.PushAsync(new pg_actividad("PT")
            {
                Title = "Seleccionar"
            });
        }
        async void btn_Riesgo_Clicked(object sender, EventArgs e)
        {
            // Risks are listed only for the activity currently on the record, so with no matching
            // activity the popup list is empty.
            string s_cod_actividad = VarGlobal.pro_veoregistro.cod_actividad;
            lc_cat_actividad_riesgo_Data DataDet = new lc_cat_actividad_riesgo_Data();
            var lst_riesgo = DataDet.Listar().Where(x =>
            x.cod_empresa == VarGlobal.cod_empresa && x.cod_actividad == s_cod_actividad).ToList();

            List<ent_mensaje> _lstBusqueda = new List<ent_mensaje>();

            VarGlobal.tit_mensaje = "RIESGOS";
            for (int i = 0; i < lst_riesgo.Count; i++)
            {
                _lstBusqueda.Add(new ent_mensaje
                {
                    cod_mensaje = lst_riesgo[i].cod_riesgo,
                    ico_mensaje = "fas-check",
                    tex_mensaje = lst_riesgo[i].nom_riesgo
                });
            }

            pg_lista _popupAlerta = new pg_lista(_lstBusqueda);

            string result = await _popupAlerta.Show();
            if (result != null)
            {
                VarGlobal.pro_veoregistro.cod_riesgo = result;
                VarGlobal.pro_veoregistro.nom_riesgo = lst_riesgo.Where(x => x.cod_riesgo == result).FirstOrDefault().nom_riesgo.ToString();

                lblRiesgo.Text = VarGlobal.pro_veoregistro.nom_riesgo;
            }
        }

        void btEvaluador_Clicked(object sender, EventArgs e)
        {
            // Opens the personnel selection page with the arguments "VE" and "VEO_Evaluador". As
            // with the activity page, the selection is not awaited here.
            Navigation.PushAsync(new pg_personal("VE", "VEO_Evaluador", "")
            {
                Title = "Seleccionar"
            });
        }


        void MostrarEvaluadores()
        {
            // A null list adds no rows. Rows are appended to stInf without clearing it first.
            var _lst = VarGlobal.pro_veoregistro.lst_lc_pro_participante;
            if (_lst != null)
            {
                for (int i = 0; i < _lst.Count; i++)
                {
                    // The delete button carries the participant's cod_personal in
                    // CommandParameter, so btnEliInfractorClicked can tell which row was tapped.
                    IconButton _btn = new IconButton
                    {
                        WidthRequest = 40,
                        Text = "far-trash-alt",
                        BackgroundColor = Color.Transparent,
                        HorizontalOptions = LayoutOptions.Center,
                        FontSize = 20,
                        TextColor = Color.FromHex("#B40404"),
                        CommandParameter = _lst[i].cod_personal,
                    };
                    _btn.Clicked += btnEliInfractorClicked;

                    // Each row is laid out as a user icon, a name that fills the remaining width
                    // and the delete button. The 1-unit bottom margin leaves a thin gap between
                    // rows.
                    StackLayout _stk = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.Fill,
                        Margin = new Thickness(0, 0, 0, 1),
                        Padding = new Thickness(10, 0, 10, 0),
                        BackgroundColor = Color.White,

                        Children =
                        {
                            new IconImage
                            {
                                VerticalOptions = LayoutOptions.Center,
                                Icon = "fas-user-circle",
                                IconColor = Color.Black,
                                IconSize=20,
                                WidthRequest=30,
                                HeightRequest=30
                            },
                            new Label
                            {
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.Center,
                                FontSize = 12,
                                Text = _lst[i].nom_personal,
                                TextColor = Color.Black
                            }
                            ,_btn
                        }
                    };
                    stInf.Children.Add(_stk);
                }
            }
        }
    }
}
