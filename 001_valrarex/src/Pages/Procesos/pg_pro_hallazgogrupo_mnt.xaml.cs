/*
 * Runs a Xamarin.Forms screen that creates or edits a finding-group record kept in the shared
 * object VarGlobal.pro_hallazgogrupo, which every handler reads and writes directly. The
 * constructor's command picks the mode: "N" starts a blank record, "M" fills the screen from the
 * record and reloads its participants from local data, and "B" redraws whatever is already in
 * memory, as the page itself does after a participant is removed. The type, system and
 * location-type pickers show a pg_lista popup and copy the chosen code and name onto the shared
 * record; a location-type choice then opens a search page. Saving validates the on-screen fields,
 * gives a new record a generated code, marks it unsynchronized and stores it through Modificar
 * before Retornar navigates away.
 */
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static valrarex.Recursos.VarGlobal;

namespace valrarex.Pages.Procesos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_hallazgogrupo_mnt : ContentPage
    {
        #region "VARIABLES"
        /// <summary>
        /// Static, so every instance of this page shares it: LoadComando sets it to "N" or "M", and
        /// "B" leaves the previous value in place.
        /// </summary>
        public static string s_comando;
        /// <summary>
        /// Loading popup shown while a confirmed exit or save runs; each page instance builds its
        /// own in the constructor.
        /// </summary>
        public pg_Loading loadingPage;
        /// <summary>
        /// Location type code ("E", "I" or "S") that btnSelUbicacion_Clicked uses to pick a search
        /// page. MostrarUbicacion and pkTipoUbicacion_Tapped set it, and being static it carries
        /// over to new instances of the page.
        /// </summary>
        public static string ubicacion;
        #endregion

        #region "EVENTOS DE USUARIO"
        /// <summary>
        /// Order matters: CargarFontSize needs the controls InitializeComponent creates, and
        /// LoadComando runs before MostrarParticipantes because "N" empties the participant list
        /// and "M" reloads it. CargarVariables stamps company, unit and user last, so in "M" mode
        /// CargarParticipantes filters by the company and unit already on the shared record.
        /// </summary>
        public pg_pro_hallazgogrupo_mnt(string comando)
        {
            loadingPage = new pg_Loading();
            InitializeComponent();

            base.OnBackButtonPressed();
            // Hides the navigation bar's back button, leaving btn_salir_Clicked as the on-screen
            // way out.
            Xamarin.Forms.NavigationPage.SetHasBackButton(this, false);
            CargarFontSize();
            LoadComando(comando);
            MostrarParticipantes();
            CargarVariables();
        }

        #region "FUNCIONES DEL CONTROLADOR"
        /// <summary>
        /// Captions take the shared i_etiqueta size and values or inputs take i_contenido;
        /// lbNomUbicacion and lbl_infract count as content.
        /// </summary>
        private void CargarFontSize()
        {
            lbFechaLabel.FontSize = valrarex.Recursos.VarGlobal.i_etiqueta;
            dpFechaLabel.FontSize = valrarex.Recursos.VarGlobal.i_contenido;

            lbTipoGrupoLabel.FontSize = valrarex.Recursos.VarGlobal.i_etiqueta;
            pkTipoGrupoLabel.FontSize = valrarex.Recursos.VarGlobal.i_contenido;

            lbTitulo.FontSize = valrarex.Recursos.VarGlobal.i_etiqueta;
            edTitulo.FontSize = valrarex.Recursos.VarGlobal.i_contenido;

            lbTitTipoUbicacion.FontSize = valrarex.Recursos.VarGlobal.i_etiqueta;
            pkTipoUbicacion.FontSize = valrarex.Recursos.VarGlobal.i_contenido;
            lbNomUbicacion.FontSize = valrarex.Recursos.VarGlobal.i_contenido;

            eti_reportado.FontSize = valrarex.Recursos.VarGlobal.i_etiqueta;
            lbl_reportado.FontSize = valrarex.Recursos.VarGlobal.i_contenido;

            lbSistemaLabel.FontSize = valrarex.Recursos.VarGlobal.i_etiqueta;
            pkSistemaLabel.FontSize = valrarex.Recursos.VarGlobal.i_contenido;

            lbl_infract.FontSize = valrarex.Recursos.VarGlobal.i_contenido;
        }

        /// <summary>
        /// A command other than "N", "B" or "M" matches no case, so nothing is loaded and s_comando
        /// keeps its old value.
        /// </summary>
        private void LoadComando(string comando)
        {
            // The picker's current date seeds the date of a new record.
            DateTime dtActual = dpFecha.Date;
            switch (comando)
            {
                case "N":
                    // An empty code marks the record as new; btn_grabar_Clicked generates a code
                    // only when this is empty.
                    valrarex.Recursos.VarGlobal.pro_hallazgogrupo.cod_hgrupo = "";
                    // The dd/MM/yyyy format matters: saving takes the month from characters 3-4
                    // and the two-digit year from characters 8-9 of this string.
                    valrarex.Recursos.VarGlobal.pro_hallazgogrupo.fec_hgrupo = dtActual.ToString("dd/MM/yyyy");
                    // Replaces any participant list left by an earlier record, so the counter
                    // shows "Participantes (0)".
                    valrarex.Recursos.VarGlobal.pro_hallazgogrupo.lst_lc_pro_participante = new List<Data.ORM.lc_pro_participante>();

                    dpFechaLabel.Text = valrarex.Recursos.VarGlobal.pro_hallazgogrupo.fec_hgrupo;

                    // A new record is reported by the logged-in user; lbl_cod_personal holds the
                    // code that is copied to the record on save.
                    lbl_reportado.Text = valrarex.Recursos.VarGlobal.nom_personal;
                    lbl_cod_personal.Text = valrarex.Recursos.VarGlobal.cod_personal;
                    // The location search button stays disabled while the shared record has no
                    // location type name.
                    if (string.IsNullOrEmpty(valrarex.Recursos.VarGlobal.pro_hallazgogrupo.nom_tipoubicacion))
                    {
                        btnUbicacion.IsEnabled = false;
                    }

                    s_comando = "N";
                    break;

                // "B" reloads neither participants nor s_comando, so the in-memory list, including
                // any removals, is what gets displayed.
                case "B":
                    dpFechaLabel.Text = valrarex.Recursos.VarGlobal.pro_hallazgogrupo.fec_hgrupo;
                    edTitulo.Text = valrarex.Recursos.VarGlobal.pro_hallazgogrupo.tit_hgrupo;
                    pkSistemaLabel.Text = valrarex.Recursos.VarGlobal.pro_hallazgogrupo.nom_sisgestion;
                    pkTipoGrupoLabel.Text = valrarex.Recursos.VarGlobal.pro_hallazgogrupo.nom_tbltipohgrupo;
                    pkTipoUbicacion.Text = valrarex.Recursos.VarGlobal.pro_hallazgogrupo.nom_tipoubicacion;
                    if (string.IsNullOrEmpty(valrarex.Recursos.VarGlobal.pro_hallazgogrupo.nom_tipoubicacion))
                    {
                        btnUbicacion.IsEnabled = false;
                    }
                    else
                    {
                        btnUbicacion.IsEnabled = true;
                    }
                    // A record without a reporter falls back to the logged-in user.
                    if (string.IsNullOrEmpty(valrarex.Recursos.VarGlobal.pro_hallazgogrupo.nom_personal))
                    {
                        lbl_reportado.Text = valrarex.Recursos.VarGlobal.nom_personal;
                        lbl_cod_personal.Text=valrarex.Recursos.VarGlobal.cod_personal;

                    }
                    else
                    {
                        lbl_reportado.Text = valrarex.Recursos.VarGlobal.pro_hallazgogrupo.nom_personal;
                        lbl_cod_personal.Text = valrarex.Recursos.VarGlobal.pro_hallazgogrupo.cod_personal;


                    }


                    // Shows the chosen location's name and clears the fields of the other location
                    // kinds.
                    MostrarUbicacion();
                    break;
                // "M" takes the reporter straight from the record, with no fallback to the
                // logged-in user.
                case "M":
                    dpFechaLabel.Text = valrarex.Recursos.VarGlobal.pro_hallazgogrupo.fec_hgrupo;
                    edTitulo.Text = valrarex.Recursos.VarGlobal.pro_hallazgogrupo.tit_hgrupo;
                    pkSistemaLabel.Text = valrarex.Recursos.VarGlobal.pro_hallazgogrupo.nom_sisgestion;
                    pkTipoGrupoLabel.Text = valrarex.Recursos.VarGlobal.pro_hallazgogrupo.nom_tbltipohgrupo;
                    lbl_cod_personal.Text = valrarex.Recursos.VarGlobal.pro_hallazgogrupo.cod_personal;
                    lbl_reportado.Text = valrarex.Recursos.VarGlobal.pro_hallazgogrupo.nom_personal;
                    pkTipoUbicacion.Text = valrarex.Recursos.VarGlobal.pro_hallazgogrupo.nom_tipoubicacion;
                    // Replaces the in-memory participant list with the stored one, before the
                    // constructor calls MostrarParticipantes to draw it.
                    CargarParticipantes();
                    MostrarUbicacion();
                    s_comando = "M";
                    break;
            }
        }

        /// <summary>
        /// cod_empresa, cod_unidad and cod_usuario resolve to VarGlobal members through the using
        /// static directive.
        /// </summary>
        private void CargarVariables()
        {
            valrarex.Recursos.VarGlobal.pro_hallazgogrupo.cod_empresa = cod_empresa;
            valrarex.Recursos.VarGlobal.pro_hallazgogrupo.cod_unidad = cod_unidad;
            valrarex.Recursos.VarGlobal.pro_hallazgogrupo.cod_usuario = cod_usuario;
        }

        /// <summary>
        /// Keeps ubicacion in step with the record and blanks code and name of the two other
        /// location kinds, so only one kind of location stays on the record. Any other code leaves
        /// the label and all fields unchanged.
        /// </summary>
        private void MostrarUbicacion()
        {
            ubicacion = valrarex.Recursos.VarGlobal.pro_hallazgogrupo.cod_tipoubicacion;
            switch (valrarex.Recursos.VarGlobal.pro_hallazgogrupo.cod_tipoubicacion)
            {
                case "E":

                    lbNomUbicacion.Text = valrarex.Recursos.VarGlobal.pro_hallazgogrupo.nom_equipo;
                    valrarex.Recursos.VarGlobal.pro_hallazgogrupo.cod_labor = "";
                    valrarex.Recursos.VarGlobal.pro_hallazgogrupo.nom_labor = "";
                    valrarex.Recursos.VarGlobal.pro_hallazgogrupo.cod_lugar = "";
                    valrarex.Recursos.VarGlobal.pro_hallazgogrupo.nom_lugar = "";
                    break;
                case "I":

                    lbNomUbicacion.Text = valrarex.Recursos.VarGlobal.pro_hallazgogrupo.nom_labor;
                    valrarex.Recursos.VarGlobal.pro_hallazgogrupo.cod_lugar = "";
                    valrarex.Recursos.VarGlobal.pro_hallazgogrupo.nom_lugar = "";
                    valrarex.Recursos.VarGlobal.pro_hallazgogrupo.cod_equipo = "";
                    valrarex.Recursos.VarGlobal.pro_hallazgogrupo.nom_equipo = "";
                    break;
                case "S":

                    lbNomUbicacion.Text = valrarex.Recursos.VarGlobal.pro_hallazgogrupo.nom_lugar;
                    valrarex.Recursos.VarGlobal.pro_hallazgogrupo.cod_labor = "";
                    valrarex.Recursos.VarGlobal.pro_hallazgogrupo.nom_labor = "";
                    valrarex.Recursos.VarGlobal.pro_hallazgogrupo.cod_equipo = "";
                    valrarex.Recursos.VarGlobal.pro_hallazgogrupo.nom_equipo = "";
                    break;
            }
        }

        /// <summary>
        /// Listar loads every participant, and the filter then runs in memory. It keeps only rows
        /// of type "E" whose cod_referencia equals this group's code within the record's company
        /// and unit.
        /// </summary>
        private void CargarParticipantes()
        {
            Data.DataLite.lc_pro_participante_Data pro_participante_Data = new Data.DataLite.lc_pro_participante_Data();
            List<Data.ORM.lc_pro_participante> lpro_participantes = pro_participante_Data.Listar()
                .Where(x => x.cod_empresa == valrarex.Recursos.VarGlobal.pro_hallazgogrupo.cod_empresa
                         && x.cod_unidad == valrarex.Recursos.VarGlobal.pro_hallazgogrupo.cod_unidad
                         && x.cod_referencia == valrarex.Recursos.VarGlobal.pro_hallazgogrupo.cod_hgrupo
                         && x.tip_participante == "E").ToList();
            valrarex.Recursos.VarGlobal.pro_hallazgogrupo.lst_lc_pro_participante = lpro_participantes;

        }

        /// <summary>
        /// With a null list nothing is drawn and the counter label is left as is. Rows are only
        /// appended to stInf, never cleared, so a redraw is done by building a new page (see
        /// btnEliParticipanteClicked).
        /// </summary>
        private void MostrarParticipantes()
        {
            List<Data.ORM.lc_pro_participante> lpro_participantes = valrarex.Recursos.VarGlobal.pro_hallazgogrupo.lst_lc_pro_participante;

            if (lpro_participantes != null)
            {
                lbl_infract.Text = "Participantes (" + lpro_participantes.Count.ToString().Trim() + ")";
                for (int i = 0; i < lpro_participantes.Count; i++)
                {
                    // The delete button carries the participant's cod_personal, and
                    // btnEliParticipanteClicked removes every entry with that code.
                    Plugin.Iconize.IconButton btnEliParticipante = new Plugin.Iconize.IconButton
                    {
                        WidthRequest = 40,
                        Text = "fas-times",
                        BackgroundColor = Color.Transparent,
                        HorizontalOptions = LayoutOptions.Center,
                        FontSize = 20,
                        TextColor = Color.FromHex("#B40404"),
                        CommandParameter = lpro_participantes[i].cod_personal
                    };
                    btnEliParticipante.Clicked += btnEliParticipanteClicked;

                    Xamarin.Forms.StackLayout stSolicitud = new Xamarin.Forms.StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.Fill,
                        Margin = new Thickness(0, 0, 0, 1),
                        Padding = new Thickness(10, 0, 10, 0),
                        BackgroundColor = Color.White,

                        Children =
                        {
                            new Plugin.Iconize.IconImage
                            {
                                Icon = "fas-user-circle",
                                IconColor = Color.Black,
                                VerticalOptions = LayoutOptions.Center,
                                IconSize = 20,
                                WidthRequest = 30,
                                HeightRequest = 30,
                            },
                            new Xamarin.Forms.Label
                            {
                                Text = lpro_participantes[i].nom_personal,
                                TextColor = Color.Black,
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.Center,
                                FontSize = 12
                            },

                        },
                    };
                    stSolicitud.Children.Add(btnEliParticipante);
                    stInf.Children.Add(stSolicitud);
                }
            }
        }
        #endregion

        #region "OTROS EVENTOS"
        /// <summary>
        /// Offers the location types of the session's company and unit, which come from VarGlobal
        /// and not from the record. A null result skips everything, so the record is left
        /// unchanged.
        /// </summary>
        private async void pkTipoUbicacion_Tapped(object sender, EventArgs e)
        {
            Data.DataLite.lc_acc_unidad_tipoubicacion_Data lc_acc_unidad_tipoubicacion_Data = new Data.DataLite.lc_acc_unidad_tipoubicacion_Data();

            List<Data.ORM.lc_acc_unidad_tipoubicacion> lst_ubicacion = lc_acc_unidad_tipoubicacion_Data.Listar()
               .Where(x => x.cod_empresa == valrarex.Recursos.VarGlobal.cod_empresa
                          && x.cod_unidad == valrarex.Recursos.VarGlobal.cod_unidad).ToList();

            var lista = new List<Pages.Popup.ent_mensaje>();

            // Sets the shared title tit_mensaje before the list popup is built.
            valrarex.Recursos.VarGlobal.tit_mensaje = "UBICACIÓN";
            for (int i = 0; i < lst_ubicacion.Count; i++)
            {
                lista.Add(new Pages.Popup.ent_mensaje
                {
                    cod_mensaje = lst_ubicacion[i].cod_tipoubicacion,
                    ico_mensaje = "fas-check",
                    tex_mensaje = lst_ubicacion[i].nom_tipoubicacion
                });
            }

            Pages.Popup.pg_lista popupPage = new Pages.Popup.pg_lista(lista);

            var result = await popupPage.Show();

            if (result != null)
            {
                valrarex.Recursos.VarGlobal.pro_hallazgogrupo.cod_tipoubicacion = result;
                // The name is looked up by the returned code in the same list that fed the popup.
                valrarex.Recursos.VarGlobal.pro_hallazgogrupo.nom_tipoubicacion = lst_ubicacion.Where(x => x.cod_tipoubicacion == result).FirstOrDefault().nom_tipoubicacion.ToString();

                // Marks the return module as "HG" before any search page is pushed.
                valrarex.Recursos.VarGlobal.cod_modulo_ret = "HG";

                // A code other than "E", "I" or "S" stores the type without opening a search page.
                switch (result)
                {
                    case "E":
                        ubicacion = "E";
                        await this.Navigation.PushAsync(new Busquedas.pg_equipo() { Title = "Seleccionar" });
                        break;

                    case "I":
                        ubicacion = "I";
                        await this.Navigation.PushAsync(new Busquedas.pg_labor() { Title = "Seleccionar" });
                        break;

                    case "S":
                        ubicacion = "S";
                        await this.Navigation.PushAsync(new Busquedas.pg_lugar() { Title = "Seleccionar" });
                        break;
                }

                // Runs after PushAsync completes, which happens once the search page is shown, not
                // when it closes.
                pkTipoUbicacion.Text = valrarex.Recursos.VarGlobal.pro_hallazgogrupo.nom_tipoubicacion;
            }
        }

        /// <summary>
        /// Same popup pattern as the location picker, but the choice only updates the record and
        /// the label.
        /// </summary>
        private async void pkSistemaLabel_Tapped(object sender, EventArgs e)
        {
            Data.DataLite.lc_acc_unidad_sisgestion_Data lc_acc_unidad_sisgestion_Data = new Data.DataLite.lc_acc_unidad_sisgestion_Data();

            List<Data.ORM.lc_acc_unidad_sisgestion> lst_sisgestion = lc_acc_unidad_sisgestion_Data.Listar()
               .Where(x => x.cod_empresa == valrarex.Recursos.VarGlobal.cod_empresa
                          && x.cod_unidad == valrarex.Recursos.VarGlobal.cod_unidad).ToList();

            var lista = new List<Pages.Popup.ent_mensaje>();

            valrarex.Recursos.VarGlobal.tit_mensaje = "SISTEMAS";
            for (int i = 0; i < lst_sisgestion.Count; i++)
            {
                lista.Add(new Pages.Popup.ent_mensaje
                {
                    cod_mensaje = lst_sisgestion[i].cod_sisgestion,
                    ico_mensaje = "fas-check",
                    tex_mensaje = lst_sisgestion[i].nom_sisgestion
                });
            }

            Pages.Popup.pg_lista popupPage = new Pages.Popup.pg_lista(lista);

            var result = await popupPage.Show();

            if (result != null)
            {
                valrarex.Recursos.VarGlobal.pro_hallazgogrupo.cod_sisgestion = result;
                valrarex.Recursos.VarGlobal.pro_hallazgogrupo.nom_sisgestion = lst_sisgestion.Where(x => x.cod_sisgestion == result).FirstOrDefault().nom_sisgestion.ToString();

                pkSistemaLabel.Text = valrarex.Recursos.VarGlobal.pro_hallazgogrupo.nom_sisgestion;
            }
        }

        /// <summary>
        /// Types come from the auxiliary detail table rows of group "HG1", with no company or unit
        /// filter.
        /// </summary>
        private async void pkTipoGrupoLabel_Tapped(object sender, EventArgs e)
        {
            Data.DataLite.lc_aux_tbldetalle_Data lc_aux_tbldetalle_Data = new Data.DataLite.lc_aux_tbldetalle_Data();

            List<Data.ORM.lc_aux_tbldetalle> lst_tipo = lc_aux_tbldetalle_Data.Listar()
               .Where(x => x.cod_tblgrupo == "HG1").ToList();

            var lista = new List<Pages.Popup.ent_mensaje>();

            valrarex.Recursos.VarGlobal.tit_mensaje = "TIPO";
            for (int i = 0; i < lst_tipo.Count; i++)
            {
                lista.Add(new Pages.Popup.ent_mensaje
                {
                    cod_mensaje = lst_tipo[i].cod_tbldetalle,
                    ico_mensaje = "fas-check",
                    tex_mensaje = lst_tipo[i].nom_tbldetalle
                });
            }

            Pages.Popup.pg_lista popupPage = new Pages.Popup.pg_lista(lista);

            var result = await popupPage.Show();

            if (result != null)
            {
                valrarex.Recursos.VarGlobal.pro_hallazgogrupo.cod_tbltipohgrupo = result;
                valrarex.Recursos.VarGlobal.pro_hallazgogrupo.nom_tbltipohgrupo = lst_tipo.Where(x => x.cod_tbldetalle == result).FirstOrDefault().nom_tbldetalle.ToString();

                pkTipoGrupoLabel.Text = valrarex.Recursos.VarGlobal.pro_hallazgogrupo.nom_tbltipohgrupo;
            }
        }

        /// <summary>
        /// The loading popup is shown whether or not the user confirms. Retornar is async void and
        /// not awaited, so the popup is removed without waiting for the navigation to finish.
        /// </summary>
        private async void btn_salir_Clicked(object sender, EventArgs e)
        {
            var evento = new Pages.Popup.pg_confirmacion(new Pages.Popup.ent_mensaje
            {
                tip_mensaje = "WAR",
                tit_mensaje = "Inspecciones",
                tex_mensaje = "¿Seguro que deseas salir?",
            });
            var result = await evento.Show();

            await Navigation.PushPopupAsync(loadingPage, true);
            if (result)
            {
                Retornar();
            }
            await Navigation.RemovePopupPageAsync(loadingPage, true);
        }

        /// <summary>
        /// Any retorno value other than "pg_gridmenu" leads to the query page; either way a new
        /// MasterDetailPage1 is pushed modally.
        /// </summary>
        private async void Retornar()
        {
            string pagina = "";

            if (retorno == "pg_gridmenu")
            {
                pagina = "pg_gridmenu";
            }
            else
            {
                pagina = "pg_pro_hallazgogrupo_qry";
            }

            await this.Navigation.PushModalAsync(new MasterMenu.MasterDetailPage1(pagina, null));
        }

        /// <summary>
        /// ValidarInspeccion returns true when a field is missing, so the save goes ahead only when
        /// it returns false.
        /// </summary>
        private async void btn_grabar_Clicked(object sender, EventArgs e)
        {
            if (!ValidarInspeccion())
            {
                var evento = new Pages.Popup.pg_confirmacion(new Pages.Popup.ent_mensaje
                {
                    tip_mensaje = "INF",
                    tit_mensaje = "Inspección",
                    tex_mensaje = "¿Desea Grabar Registro?",
                });
                var result = await evento.Show();

                await Navigation.PushPopupAsync(loadingPage, true);

                if (result)
                {
                    Data.DataLite.lc_pro_hallazgogrupo_Data hallazgogrupo_Data = new Data.DataLite.lc_pro_hallazgogrupo_Data();

                    // Code format is cod_modulo + yy + MM + "-" + n. n starts at the stored count
                    // plus one and goes up while taken: with 4 stored records and a "-5" code
                    // already present for that prefix, the new code ends in "-6".
                    if (string.IsNullOrEmpty(valrarex.Recursos.VarGlobal.pro_hallazgogrupo.cod_hgrupo))
                    {
                        var lst_hgrupo = hallazgogrupo_Data.Listar();
                        int codigo_generado = lst_hgrupo.Count + 1;
                        string anio = valrarex.Recursos.VarGlobal.pro_hallazgogrupo.fec_hgrupo.Substring(8, 2);
                        string mes = valrarex.Recursos.VarGlobal.pro_hallazgogrupo.fec_hgrupo.Substring(3, 2);
                        while (lst_hgrupo.Any(x => x.cod_hgrupo == valrarex.Recursos.VarGlobal.cod_modulo + anio + mes + "-" + codigo_generado)) codigo_generado++;
                        string cod_formato = valrarex.Recursos.VarGlobal.cod_modulo + anio + mes + "-" + codigo_generado;
                        valrarex.Recursos.VarGlobal.pro_hallazgogrupo.cod_hgrupo = cod_formato;
                        // Reporter code and name are copied from the labels only for new records;
                        // existing records keep the values on the shared object.
                        valrarex.Recursos.VarGlobal.pro_hallazgogrupo.cod_personal = lbl_cod_personal.Text;
                        valrarex.Recursos.VarGlobal.pro_hallazgogrupo.nom_personal = lbl_reportado.Text;
                        // New records start in state "01".
                        valrarex.Recursos.VarGlobal.pro_hallazgogrupo.cod_estado = "01";
                    }

                    // Every save, new or edited, flags the record as not yet synchronized.
                    valrarex.Recursos.VarGlobal.pro_hallazgogrupo.sincronizado = false;

                    // Modificar is used for both new and existing records.
                    hallazgogrupo_Data.Modificar(valrarex.Recursos.VarGlobal.pro_hallazgogrupo);

                    Retornar();
                }
                await Navigation.RemovePopupPageAsync(loadingPage, true);
            }
        }

        /// <summary>
        /// The button's CommandParameter picks the role passed to the personal search, always with
        /// module "HG"; other values do nothing. The pushes are not awaited.
        /// </summary>
        private void btn_reportado_Clicked(object sender, EventArgs e)
        {
            var value = (sender as Button).CommandParameter as string;
            switch (value)
            {
                case "Rep":
                    Navigation.PushAsync(new Busquedas.pg_personal("HG", "Rep", "") { Title = "Seleccionar" });
                    break;
                case "Inf":
                    Navigation.PushAsync(new Busquedas.pg_personal("HG", "Inf", "") { Title = "Seleccionar" });
                    break;
                case "EvaHG":
                    Navigation.PushAsync(new Busquedas.pg_personal("HG","EvaHG","") { Title = "Seleccionar" });
                    break;
            }
        }

        /// <summary>
        /// Edits the same list object the shared record holds, then pushes a new page in "B" mode
        /// so the participant rows are rebuilt from that list.
        /// </summary>
        private void btnEliParticipanteClicked(object sender, EventArgs e)
        {
            var item = (sender as Button).CommandParameter;

            List<Data.ORM.lc_pro_participante> lst = valrarex.Recursos.VarGlobal.pro_hallazgogrupo.lst_lc_pro_participante;

            // Stepping i back after RemoveAt keeps the element that slid into slot i from being
            // skipped, so adjacent duplicates are all removed.
            for (int i = 0; i < lst.Count; i++)
            {
                if (lst[i].cod_personal == item.ToString())
                {
                    lst.RemoveAt(i);
                    i--;
                }
            }

            valrarex.Recursos.VarGlobal.pro_hallazgogrupo.lst_lc_pro_participante = lst;

            stInf.Children.Remove(stInf);

            // Pushed on top of the current page rather than replacing it, titled with the record's
            // titulo.
            this.Navigation.PushAsync(new pg_pro_hallazgogrupo_mnt("B") { Title = valrarex.Recursos.VarGlobal.pro_hallazgogrupo.titulo });
        }

        /// <summary>
        /// Reopens the search for the current ubicacion; a null or unknown value does nothing.
        /// </summary>
        private void btnSelUbicacion_Clicked(object sender, EventArgs e)
        {
            valrarex.Recursos.VarGlobal.cod_modulo_ret = "HG";
            switch (ubicacion)
            {
                case "E":
                    this.Navigation.PushAsync(new Busquedas.pg_equipo());
                    break;

                case "I":
                    this.Navigation.PushAsync(new Busquedas.pg_labor());
                    break;

                case "S":
                    this.Navigation.PushAsync(new Busquedas.pg_lugar());
                    break;
            }
        }

        /// <summary>
        /// Returns true when validation fails. The !valida guards keep the message of the first
        /// failure, checked in the order title, type, system, location type, reporter. For example,
        /// with title and system both empty the message is "Ingresar Título...".
        /// </summary>
        private bool ValidarInspeccion()
        {
            bool valida = false;

            string mensaje = "";

            if (string.IsNullOrEmpty(edTitulo.Text) && !valida)
            {
                valida = true;
                mensaje = "Ingresar Título...";
            }

            if (string.IsNullOrEmpty(pkTipoGrupoLabel.Text) && !valida)
            {
                valida = true;
                mensaje = "Seleccionar Tipo...";
            }

            if (string.IsNullOrEmpty(pkSistemaLabel.Text) && !valida)
            {
                valida = true;
                mensaje = "Seleccionar Sistema...";
            }

            if (string.IsNullOrEmpty(pkTipoUbicacion.Text) && !valida)
            {
                valida = true;
                mensaje = "Seleccionar Ubicación...";
            }

            if (string.IsNullOrEmpty(lbl_reportado.Text) && !valida)
            {
                valida = true;
                mensaje = "Seleccionar Reportante...";
            }

            if (valida)
            {
                valrarex.Recursos.VarGlobal._mensaje = new valrarex.Pages.Popup.pg_mensaje(new valrarex.Pages.Popup.ent_mensaje
                {
                    tip_mensaje = "ERR",
                    tit_mensaje = "Error de validación",
                    tex_mensaje = mensaje
                });
                // The error popup is pushed without awaiting, so the method returns while it is
                // still opening.
                Navigation.PushPopupAsync(valrarex.Recursos.VarGlobal._mensaje, true);
            }

            return valida;
        }

        /// <summary>
        /// Writes the same dd/MM/yyyy text that saving slices for year and month.
        /// </summary>
        private void dpFecha_DateSelected(object sender, DateChangedEventArgs e)
        {
            DateTime data = (sender as DatePicker).Date;
            dpFechaLabel.Text = data.ToString("dd/MM/yyyy");
            valrarex.Recursos.VarGlobal.pro_hallazgogrupo.fec_hgrupo = data.ToString("dd/MM/yyyy");
        }

        /// <summary>
        /// Focusing dpFecha lets the user pick a date, which comes back through
        /// dpFecha_DateSelected.
        /// </summary>
        private void dpFechaLabel_Tapped(object sender, EventArgs e)
        {
            dpFecha.Focus();
        }

        /// <summary>
        /// Each text change is copied into the record right away, so a "B" redraw shows the current
        /// title.
        /// </summary>
        private void edTitulo_TextChanged(object sender, TextChangedEventArgs e)
        {
            string titulo = (sender as Editor).Text;
            valrarex.Recursos.VarGlobal.pro_hallazgogrupo.tit_hgrupo = titulo;
        }
        #endregion

        #endregion
    }
}
