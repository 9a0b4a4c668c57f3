/*
 * Builds the order maintenance page from the shared VarGlobal.pro_orden according to a command. N
 * starts a new order, M loads a saved order with its collaborators, activities and locations from
 * local tables, and B redraws the in-memory order after a picker or a delete. The constructor's
 * order matters: LoadComando fills or resets the order's lists before the Mostrar methods draw
 * rows from them. CargarVariables then stamps company and unit, and VerParametros hides sections
 * according to company parameters. Static fields keep the location type and the last command
 * across the new instances that the event handlers push.
 */
using System;
using System.Linq;
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Recursos;
using ZALREVIA.Infraestructura;
using ZALREVIA.Infraestructura.Parametros;
using Plugin.Connectivity;
using Plugin.Iconize;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Procesos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_orden_mnt : ContentPage
    {
        public static string ubicacion;
        /// <summary>
        /// Last N or M command. "B" leaves it unchanged, so a redraw keeps whether the order was
        /// new or being edited.
        /// </summary>
        public static string s_comando;

        public pg_pro_orden_mnt(string comando)
        {
            // Created before InitializeComponent, so the save and exit handlers have a popup page
            // to show.
            loadingPage = new pg_Loading();
            InitializeComponent();

            OnBackButtonPressed();
            NavigationPage.SetHasBackButton(this, false);

            CargarFontSize();
            LoadComando(comando);
            MostrarParticipantes();
            MostrarActividades();
            MostrarUbicaciones();
            CargarVariables();
            VerParametros();
        }
        public pg_Loading loadingPage;

        private void VerParametros()
        {
            // Each section follows its own company-level parameter from Param_pro_orden.
            // ValidarOrden checks the same header location and origin flags, so a hidden field is
            // never required.
            slCabUbicacion.IsVisible = Param_pro_orden.bVerCabUbicacion(VarGlobal.cod_empresa);
            slActividad.IsVisible = Param_pro_orden.bVerCabActividad(VarGlobal.cod_empresa);
            slOrigen.IsVisible = Param_pro_orden.bVerModulo(VarGlobal.cod_empresa);
            stPriUbi.IsVisible = Param_pro_orden.bVerDetUbicacion(VarGlobal.cod_empresa);
            stPriAct.IsVisible = Param_pro_orden.bVerDetActividad(VarGlobal.cod_empresa);
        }

        private void CargarFontSize()
        {
            // Label and content font sizes come from global settings and are applied across the
            // header fields.
            lbFechaLabel.FontSize = VarGlobal.i_etiqueta;
            dpFechaLabel.FontSize = VarGlobal.i_contenido;
            lbTurnoLabel.FontSize = VarGlobal.i_etiqueta;
            pkTurnoLabel.FontSize = VarGlobal.i_contenido;

            eti_reportado.FontSize = VarGlobal.i_etiqueta;
            lbl_reportado.FontSize = VarGlobal.i_contenido;
            lbl_report.FontSize = VarGlobal.i_contenido;
            lbl_actividad.FontSize = VarGlobal.i_contenido;

            lbUbicacionLabel.FontSize = VarGlobal.i_etiqueta;
            lbl_ubicacion.FontSize = VarGlobal.i_contenido;
            pkUbicacionLabel.FontSize = VarGlobal.i_contenido;

            lbOrigenLabel.FontSize = VarGlobal.i_etiqueta;
            pkOrigenLabel.FontSize = VarGlobal.i_contenido;
        }

        private void LoadComando(string comando)
        {
            // Reads the picker's initial date; only the N branch uses it.
            DateTime fecha = dpFecha.Date;

            switch (comando)
            {
                // N clears the code so that saving assigns a new one, and it resets the
                // collaborator and activity lists; the location list is not reset here. The
                // reporter defaults to the logged-in person. A location preset on the order in
                // pro_orden.ubicacion is resolved by MostrarUbicacionQr.
                case "N":     
                    //Graba en variable global
                    VarGlobal.pro_orden.cod_orden = "";
                    VarGlobal.pro_orden.fec_orden = fecha.ToString("dd/MM/yyyy");
                    VarGlobal.pro_orden.lst_lc_pro_orden_personal = new System.Collections.Generic.List<lc_pro_orden_personal>();
                    VarGlobal.pro_orden.lst_lc_pro_orden_actividad = new System.Collections.Generic.List<lc_pro_orden_actividad>();

                    // pintamos datos variable global en pantalla
                    dpFechaLabel.Text = VarGlobal.pro_orden.fec_orden;

                    lbl_reportado.Text = VarGlobal.nom_personal;
                    lbl_cod_personal.Text = VarGlobal.cod_personal;

                    if(!string.IsNullOrEmpty(VarGlobal.pro_orden.ubicacion))
                    {
                        MostrarUbicacionQr();
                    }

                    s_comando = "N";

                    break;
                // B redraws what is already in memory. The reporter falls back to the logged-in
                // person when the order has none.
                case "B":
                    dpFechaLabel.Text = VarGlobal.pro_orden.fec_orden;
                    pkTurnoLabel.Text = VarGlobal.pro_orden.nom_turno;
                    pkUbicacionLabel.Text = VarGlobal.pro_orden.nom_tipoubicacion;
                    pkOrigenLabel.Text = VarGlobal.pro_orden.nom_modulo;
                    pkActividadLabel.Text = VarGlobal.pro_orden.nom_actividad;

                    if (string.IsNullOrEmpty(VarGlobal.pro_orden.nom_personal))
                    {
                        lbl_reportado.Text = VarGlobal.nom_personal;
                        lbl_cod_personal.Text = VarGlobal.cod_personal;
                    }
                    else
                    {
                        lbl_reportado.Text = VarGlobal.pro_orden.nom_personal;
                        lbl_cod_personal.Text = VarGlobal.pro_orden.cod_personal;
                    }

                    MostrarUbicacion();
                    break;
                // M replaces the three lists with rows read from local tables for this order code,
                // before the constructor draws them.
                case "M":
                    dpFechaLabel.Text = VarGlobal.pro_orden.fec_orden;
                    pkTurnoLabel.Text = VarGlobal.pro_orden.nom_turno;
                    pkUbicacionLabel.Text = VarGlobal.pro_orden.nom_tipoubicacion;
                    pkOrigenLabel.Text = VarGlobal.pro_orden.nom_modulo;
                    pkActividadLabel.Text = VarGlobal.pro_orden.nom_actividad;
                    lbl_cod_personal.Text = VarGlobal.pro_orden.cod_personal;
                    lbl_reportado.Text = VarGlobal.pro_orden.nom_personal;

                    CargarParticipantes();
                    CargarActividades();
                    CargarUbicaciones();

                    MostrarUbicacion();

                    s_comando = "M";

                    break;
            }
        }
        /// <summary>
        /// Looks up the preset location code in the equipment, labor or place catalog for the
        /// current company and unit, copies the code and name onto the order, and then fills in the
        /// type name. Each lookup expects a matching row to exist.
        /// </summary>
        private void MostrarUbicacionQr()
        {
            var ubicacion = VarGlobal.pro_orden.cod_tipoubicacion;
            switch (ubicacion)
            {
                case "E":
                    var dt_equipo = new lc_cat_equipo_Data();
                    lbl_ubicacion.Text = dt_equipo.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad && x.cod_equipo == VarGlobal.pro_orden.ubicacion).FirstOrDefault().nom_equipo;
                    VarGlobal.pro_orden.cod_equipo = VarGlobal.pro_orden.ubicacion;
                    VarGlobal.pro_orden.nom_equipo = lbl_ubicacion.Text;
                    break;
                case "I":
                    var dt_labor = new lc_cat_labor_Data();
                    lbl_ubicacion.Text = dt_labor.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad && x.cod_labor == VarGlobal.pro_orden.ubicacion).FirstOrDefault().nom_labor;
                    VarGlobal.pro_orden.cod_labor = VarGlobal.pro_orden.ubicacion;
                    VarGlobal.pro_orden.nom_labor = lbl_ubicacion.Text;
                    break;
                case "S":
                    var dt_lugar = new lc_cat_lugar_Data();
                    lbl_ubicacion.Text = dt_lugar.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad && x.cod_lugar == VarGlobal.pro_orden.ubicacion).FirstOrDefault().nom_lugar;
                    VarGlobal.pro_orden.cod_lugar = VarGlobal.pro_orden.ubicacion;
                    VarGlobal.pro_orden.nom_lugar = lbl_ubicacion.Text;
                    break;
            }

            var dt_ubicacion = new lc_acc_unidad_tipoubicacion_Data();
            VarGlobal.pro_orden.nom_tipoubicacion = dt_ubicacion.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad && x.cod_tipoubicacion == VarGlobal.pro_orden.cod_tipoubicacion).FirstOrDefault().nom_tipoubicacion;
            pkUbicacionLabel.Text = VarGlobal.pro_orden.nom_tipoubicacion;
        }
		/// <summary>
		/// Shows the name for the order's location type and blanks the other two kinds, so only one
		/// kind stays on the order. It also copies the type into the static ubicacion field. An
		/// unknown or empty type clears nothing and leaves the label as it was.
		/// </summary>
		private void MostrarUbicacion()
        {
            ubicacion = VarGlobal.pro_orden.cod_tipoubicacion;
            switch (VarGlobal.pro_orden.cod_tipoubicacion)
            {
                case "E":
                    lbl_ubicacion.Text = VarGlobal.pro_orden.nom_equipo;
                    VarGlobal.pro_orden.cod_labor = "";
                    VarGlobal.pro_orden.nom_labor = "";
                    VarGlobal.pro_orden.cod_lugar = "";
                    VarGlobal.pro_orden.nom_lugar = "";
                    break;
                case "I":
                    lbl_ubicacion.Text = VarGlobal.pro_orden.nom_labor;
                    VarGlobal.pro_orden.cod_lugar = "";
                    VarGlobal.pro_orden.nom_lugar = "";
                    VarGlobal.pro_orden.cod_equipo = "";
                    VarGlobal.pro_orden.nom_equipo = "";
                    break;
                case "S":
                    lbl_ubicacion.Text = VarGlobal.pro_orden.nom_lugar;
                    VarGlobal.pro_orden.cod_labor = "";
                    VarGlobal.pro_orden.nom_labor = "";
                    VarGlobal.pro_orden.cod_equipo = "";
                    VarGlobal.pro_orden.nom_equipo = "";
                    break;
            }
        }
        /// <summary>
        /// Runs after LoadComando, so whatever the command, the order ends up with the current
        /// company and unit.
        /// </summary>
        private void CargarVariables()
        {
            VarGlobal.pro_orden.cod_empresa = VarGlobal.cod_empresa;
            VarGlobal.pro_orden.cod_unidad = VarGlobal.cod_unidad;
        }

        /// <summary>
        /// Loads this order's activities from the local table, filtering by company and order code
        /// only.
        /// </summary>
        private void CargarActividades()
        {
            var dt = new lc_pro_orden_actividad_Data();
            var lista = dt.Listar().Where(x => x.cod_empresa == VarGlobal.pro_orden.cod_empresa
                       && x.cod_orden == VarGlobal.pro_orden.cod_orden
                       ).ToList();
            VarGlobal.pro_orden.lst_lc_pro_orden_actividad = lista;
        }

        /// <summary>
        /// Appends one row per activity to stInfAct, each with an edit button and a delete button
        /// that both carry num_actividad. A null list leaves the counter label unset.
        /// </summary>
        private void MostrarActividades()
        {
            var lst_personal = VarGlobal.pro_orden.lst_lc_pro_orden_actividad;
            if (lst_personal != null)
            {
                lbl_actividad.Text = "Actividades (" + lst_personal.Count.ToString().Trim() + ")";

                for (var i = 0; i < lst_personal.Count; i++)
                {
                    var btnElim = new IconButton
                    {
                        WidthRequest = 40,
                        Text = "fas-times",
                        BackgroundColor = Color.Transparent,
                        HorizontalOptions = LayoutOptions.Center,
                        FontSize = 20,
                        TextColor = Color.FromHex("#B40404"),
                        CommandParameter = lst_personal[i].num_actividad
                    };
                    btnElim.Clicked += btnEliActividadClicked;

                    var btnEdit = new IconButton
                    {
                        WidthRequest = 44,
                        Text = "fas-pen",
                        BackgroundColor = Color.Transparent,
                        HorizontalOptions = LayoutOptions.Center,
                        FontSize = 16,
                        TextColor = Color.FromHex("#0199DC"),
                        CommandParameter = lst_personal[i].num_actividad
                    };
                    btnEdit.Clicked += btnModiActividad_Clicked;

                    var sLabel = new StackLayout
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
                                Icon = "fas-bolt",
                                IconColor = Color.Black,
                                VerticalOptions = LayoutOptions.Center,
                                IconSize = 20,
                                WidthRequest = 30,
                                HeightRequest = 30
                            },

                            new Label()
                            {
                                Text = lst_personal[i].des_actividad,
                                TextColor = Color.Black,
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.Center,
                                FontSize = 12
                            },
                            btnEdit,
                            btnElim,
                        }
                    };

                    stInfAct.Children.Add(sLabel);
                }
            }
        }

        /// <summary>
        /// Same company and order-code filter as CargarActividades, applied to collaborators.
        /// </summary>
        private void CargarParticipantes()
        {
            var dt = new lc_pro_orden_personal_Data();
            var lista = dt.Listar().Where(x => x.cod_empresa == VarGlobal.pro_orden.cod_empresa
                       && x.cod_orden == VarGlobal.pro_orden.cod_orden
                       ).ToList();
            VarGlobal.pro_orden.lst_lc_pro_orden_personal = lista;
        }

        /// <summary>
        /// Appends one row per collaborator to stInf; the delete button carries cod_personal for
        /// btnEliParticipanteClicked.
        /// </summary>
        private void MostrarParticipantes()
        {
            var lst_personal = VarGlobal.pro_orden.lst_lc_pro_orden_personal;
            if (lst_personal != null)
            {
                lbl_report.Text = "Colaboradores (" + lst_personal.Count.ToString().Trim() + ")";

                for (var i = 0; i < lst_personal.Count; i++)
                {
                    var btnElim = new IconButton
                    {
                        WidthRequest = 40,
                        Text = "fas-times",
                        BackgroundColor = Color.Transparent,
                        HorizontalOptions = LayoutOptions.Center,
                        FontSize = 20,
                        TextColor = Color.FromHex("#B40404"),
                        CommandParameter = lst_personal[i].cod_personal
                    };
                    btnElim.Clicked += btnEliParticipanteClicked;

                    var sLabel = new StackLayout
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
                        Icon = "fas-user-circle",
                        IconColor = Color.Black,
                        VerticalOptions = LayoutOptions.Center,
                        IconSize = 20,
                        WidthRequest = 30,
                        HeightRequest = 30
                    },

                    new Label()
                    {
                        Text = lst_personal[i].nom_personal,
                        TextColor = Color.Black,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.Center,
                        FontSize = 12
                    },
                    btnElim,
                }
                    };

                    stInf.Children.Add(sLabel);
                }
            }
        }

        /// <summary>
        /// Same filter for locations; the resulting list is what MostrarUbicaciones draws.
        /// </summary>
        private void CargarUbicaciones()
        {
            var dt = new lc_pro_orden_ubicacion_Data();
            var lista = dt.Listar().Where(x => x.cod_empresa == VarGlobal.pro_orden.cod_empresa
                       && x.cod_orden == VarGlobal.pro_orden.cod_orden
                       ).ToList();
            VarGlobal.pro_orden.lst_lc_pro_orden_ubicacion = lista;
        }
    }
}
