/*
 * Edits one observation held in the shared VarGlobal.pro_hallazgo. The constructor fills in a
 * missing code, date and reporter, copies the record into the labels and sums up evidence and
 * tasks. Each picker or search page then writes its choice straight back into that shared record.
 * Simple catalogues are chosen through the pg_lista popup via Seleccionar, while risk, location
 * and reporter open search pages. Saving validates the labels, gives a new observation and each
 * new task a yyMM-based code, points evidence and tasks at that code, and hands the entity to
 * Syncr.InsertarProHallazgo before returning to the menu host.
 */
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Pages.Popup;
using valrarex.Recursos;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Procesos
{
    // Observación (acto o condición) sobre VarGlobal.pro_hallazgo; "N" no borra lo ya elegido (los buscadores vuelven con "N")
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_hallazgo_mnt : ContentPage
    {
        #region "VARIABLES"
        /// <summary>
        /// Last command passed to LoadComando; static, so shared across instances.
        /// </summary>
        public static string s_comando;
        /// <summary>
        /// One loading popup, created before InitializeComponent and reused by the exit and save
        /// flows.
        /// </summary>
        public pg_Loading loadingPage;
        /// <summary>
        /// Location kind ("E", "I" or "S") that btnSelUbicacion_Clicked uses to choose a search
        /// page. It is set from the record on load and from the picker afterwards.
        /// </summary>
        public static string ubicacion;
        #endregion

        public pg_pro_hallazgo_mnt(string comando)
        {
            loadingPage = new pg_Loading();
            InitializeComponent();

            NavigationPage.SetHasBackButton(this, false);
            // Order matters. LoadComando fills the labels and trims the location fields, then
            // CargarVariables overwrites company and unit with the session values. The evidence
            // and task summaries read lists that must already exist on the shared record.
            CargarFontSize();
            LoadComando(comando);
            CargarVariables();
            MostrarEvidencias();
            MostrarTareas();
        }

        #region "FUNCIONES DEL CONTROLADOR"
        private void CargarFontSize()
        {
            lbFechaLabel.FontSize = VarGlobal.i_etiqueta;
            dpFechaLabel.FontSize = VarGlobal.i_contenido;
            lbClaseLabel.FontSize = VarGlobal.i_etiqueta;
            pkClaseLabel.FontSize = VarGlobal.i_contenido;
            lbSistemaLabel.FontSize = VarGlobal.i_etiqueta;
            pkSistemaLabel.FontSize = VarGlobal.i_contenido;
            lbDescripcion.FontSize = VarGlobal.i_etiqueta;
            edDescripcion.FontSize = VarGlobal.i_contenido;
            lbTitTipoUbicacion.FontSize = VarGlobal.i_etiqueta;
            pkTipoUbicacion.FontSize = VarGlobal.i_contenido;
            lbNomUbicacion.FontSize = VarGlobal.i_contenido;
            lbNivelRiesgoLabel.FontSize = VarGlobal.i_etiqueta;
            pkNivelRiesgoLabel.FontSize = VarGlobal.i_contenido;
            lbTitRiesgo.FontSize = VarGlobal.i_etiqueta;
            lbNomRiesgo.FontSize = VarGlobal.i_contenido;
            eti_reportado.FontSize = VarGlobal.i_etiqueta;
            lbl_reportado.FontSize = VarGlobal.i_contenido;
        }

        private void LoadComando(string comando)
        {
            // A null code becomes an empty string; the save still treats an empty code as a new
            // observation.
            if (VarGlobal.pro_hallazgo.cod_hallazgo == null)
            {
                VarGlobal.pro_hallazgo.cod_hallazgo = "";
            }
            // Only a new observation with no date gets the current time, in dd/MM/yyyy HH:mm:ss.
            // In "N" mode a date that is already set is kept.
            if (comando == "N" && string.IsNullOrEmpty(VarGlobal.pro_hallazgo.fec_hallazgo))
            {
                VarGlobal.pro_hallazgo.fec_hallazgo = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
            }
            // The session person becomes the reporter only when none is recorded yet.
            if (string.IsNullOrEmpty(VarGlobal.pro_hallazgo.cod_personal))
            {
                VarGlobal.pro_hallazgo.cod_personal = VarGlobal.cod_personal;
                VarGlobal.pro_hallazgo.nom_personal = VarGlobal.nom_personal;
            }

            // The first ten characters are the dd/MM/yyyy part of the stored date-time.
            dpFechaLabel.Text = VarGlobal.pro_hallazgo.fec_hallazgo.Substring(0, 10);
            pkClaseLabel.Text = VarGlobal.pro_hallazgo.nom_hallazgoclase;
            pkSistemaLabel.Text = VarGlobal.pro_hallazgo.nom_sisgestion;
            edDescripcion.Text = VarGlobal.pro_hallazgo.des_hallazgo;
            pkTipoUbicacion.Text = VarGlobal.pro_hallazgo.nom_tipoubicacion;
            // The location button stays disabled until the location type has a name.
            btnUbicacion.IsEnabled = !string.IsNullOrEmpty(VarGlobal.pro_hallazgo.nom_tipoubicacion);
            pkNivelRiesgoLabel.Text = VarGlobal.pro_hallazgo.nom_tblnivelriesgo;
            lbNomRiesgo.Text = VarGlobal.pro_hallazgo.nom_riesgo;
            lbl_reportado.Text = VarGlobal.pro_hallazgo.nom_personal;
            lbl_cod_personal.Text = VarGlobal.pro_hallazgo.cod_personal;
            MostrarUbicacion();
            s_comando = comando;
        }

        private void CargarVariables()
        {
            VarGlobal.pro_hallazgo.cod_empresa = VarGlobal.cod_empresa;
            VarGlobal.pro_hallazgo.cod_unidad = VarGlobal.cod_unidad;
        }

        private void MostrarUbicacion()
        {
            // Each known kind shows its own name and blanks the code and name of the other two
            // kinds, so only one location kind survives into the save. "E" shows the equipment,
            // "I" the labor and "S" the place; any other value leaves the label as it was.
            ubicacion = VarGlobal.pro_hallazgo.cod_tipoubicacion;
            switch (VarGlobal.pro_hallazgo.cod_tipoubicacion)
            {
                case "E":
                    lbNomUbicacion.Text = VarGlobal.pro_hallazgo.nom_equipo;
                    VarGlobal.pro_hallazgo.cod_labor = "";
                    VarGlobal.pro_hallazgo.nom_labor = "";
                    VarGlobal.pro_hallazgo.cod_lugar = "";
                    VarGlobal.pro_hallazgo.nom_lugar = "";
                    break;
                case "I":
                    lbNomUbicacion.Text = VarGlobal.pro_hallazgo.nom_labor;
                    VarGlobal.pro_hallazgo.cod_lugar = "";
                    VarGlobal.pro_hallazgo.nom_lugar = "";
                    VarGlobal.pro_hallazgo.cod_equipo = "";
                    VarGlobal.pro_hallazgo.nom_equipo = "";
                    break;
                case "S":
                    lbNomUbicacion.Text = VarGlobal.pro_hallazgo.nom_lugar;
                    VarGlobal.pro_hallazgo.cod_labor = "";
                    VarGlobal.pro_hallazgo.nom_labor = "";
                    VarGlobal.pro_hallazgo.cod_equipo = "";
                    VarGlobal.pro_hallazgo.nom_equipo = "";
                    break;
            }
            // nom_ubicacion is copied from the label, so for an unknown kind it keeps whatever
            // text the label already had.
            VarGlobal.pro_hallazgo.nom_ubicacion = lbNomUbicacion.Text;
        }

        private void MostrarEvidencias()
        {
            // The count is read from the shared list, which btnFoto_Clicked appends to before
            // calling this again.
            lbl_evidencia.Text = "Evidencias (" + VarGlobal.pro_hallazgo.lst_lc_pro_evidencia.Count.ToString().Trim() + ")";
        }

        private void MostrarTareas()
        {
            // Each task adds one row to stInf showing description, executor name and end date; in
            // this file the method runs only from the constructor.
            List<lc_pro_tarea> lst = VarGlobal.pro_hallazgo.lst_lc_pro_tarea;
            lbl_tarea.Text = "Tareas (" + lst.Count.ToString().Trim() + ")";
            for (int i = 0; i < lst.Count; i++)
            {
                stInf.Children.Add(new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Margin = new Thickness(0, 0, 0, 1),
                    Padding = new Thickness(10, 0, 10, 0),
                    BackgroundColor = Color.White,
                    Children =
                    {
                        new Plugin.Iconize.IconImage { Icon = "fas-tasks", IconColor = Color.Black, IconSize = 20, WidthRequest = 30, HeightRequest = 30 },
                        new Label { Text = lst[i].des_tarea + " - " + lst[i].nom_eje_personal + " (" + lst[i].fin_tarea + ")", TextColor = Color.Black, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Center, FontSize = 12 }
                    }
                });
            }
        }

        /// <summary>
        /// Shared picker. It sets the popup title through VarGlobal.tit_mensaje, waits for
        /// pg_lista, and calls asignar with the chosen code only when a result comes back, so a
        /// cancelled choice leaves the record untouched. Because it is async void, callers carry on
        /// before the choice is made.
        /// </summary>
        private async void Seleccionar(string titulo, List<ent_mensaje> lista, Action<string> asignar)
        {
            VarGlobal.tit_mensaje = titulo;
            var result = await new pg_lista(lista).Show();
            if (result != null)
            {
                asignar(result);
            }
        }
        #endregion

        #region "OTROS EVENTOS"
        private void pkClaseLabel_Tapped(object sender, EventArgs e)
        {
            // The callback looks the name up by the returned code with First, so the code must
            // come from this same list.
            List<lc_glb_hallazgoclase> lst_clase = new lc_glb_hallazgoclase_Data().Listar();
            Seleccionar("TIPO", lst_clase.Select(x => new ent_mensaje { cod_mensaje = x.cod_hallazgoclase, ico_mensaje = "fas-check", tex_mensaje = x.nom_hallazgoclase }).ToList(), result =>
            {
                VarGlobal.pro_hallazgo.cod_hallazgoclase = result;
                VarGlobal.pro_hallazgo.nom_hallazgoclase = lst_clase.First(x => x.cod_hallazgoclase == result).nom_hallazgoclase;
                pkClaseLabel.Text = VarGlobal.pro_hallazgo.nom_hallazgoclase;
            });
        }

        private void pkSistemaLabel_Tapped(object sender, EventArgs e)
        {
            List<lc_acc_unidad_sisgestion> lst_sisgestion = new lc_acc_unidad_sisgestion_Data().Listar()
                .Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad).ToList();
            Seleccionar("SISTEMAS", lst_sisgestion.Select(x => new ent_mensaje { cod_mensaje = x.cod_sisgestion, ico_mensaje = "fas-check", tex_mensaje = x.nom_sisgestion }).ToList(), result =>
            {
                VarGlobal.pro_hallazgo.cod_sisgestion = result;
                VarGlobal.pro_hallazgo.nom_sisgestion = lst_sisgestion.First(x => x.cod_sisgestion == result).nom_sisgestion;
                pkSistemaLabel.Text = VarGlobal.pro_hallazgo.nom_sisgestion;
            });
        }

        private void pkNivelRiesgoLabel_Tapped(object sender, EventArgs e)
        {
            // Risk levels are rows of the detail table, filtered by the company and group code
            // "003".
            List<lc_aux_tbldetalle> lst_nivel = new lc_aux_tbldetalle_Data().Listar()
                .Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_tblgrupo == "003").ToList();
            Seleccionar("NIVEL DE RIESGO", lst_nivel.Select(x => new ent_mensaje { cod_mensaje = x.cod_tbldetalle, ico_mensaje = "fas-check", tex_mensaje = x.nom_tbldetalle }).ToList(), result =>
            {
                VarGlobal.pro_hallazgo.cod_tblnivelriesgo = result;
                VarGlobal.pro_hallazgo.nom_tblnivelriesgo = lst_nivel.First(x => x.cod_tbldetalle == result).nom_tbldetalle;
                pkNivelRiesgoLabel.Text = VarGlobal.pro_hallazgo.nom_tblnivelriesgo;
            });
        }

        private void lbNomRiesgo_Tapped(object sender, EventArgs e)
        {
            // The return module is set to "OB" before the risk search opens, and the record's
            // current system code is passed along.
            VarGlobal.cod_modulo_ret = "OB";
            Navigation.PushAsync(new Busquedas.pg_riesgo("OB", VarGlobal.pro_hallazgo.cod_sisgestion) { Title = "Seleccionar" });
        }

        private void pkTipoUbicacion_Tapped(object sender, EventArgs e)
        {
            List<lc_acc_unidad_tipoubicacion> lst_ubicacion = new lc_acc_unidad_tipoubicacion_Data().Listar()
                .Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad).ToList();
            Seleccionar("UBICACIÓN", lst_ubicacion.Select(x => new ent_mensaje { cod_mensaje = x.cod_tipoubicacion, ico_mensaje = "fas-check", tex_mensaje = x.nom_tipoubicacion }).ToList(), result =>
            {
                // After a kind is chosen, ubicacion is updated and the matching search page opens
                // straight away through btnSelUbicacion_Clicked. Location fields chosen earlier
                // are not cleared here; MostrarUbicacion clears them when the constructor runs.
                VarGlobal.pro_hallazgo.cod_tipoubicacion = result;
                VarGlobal.pro_hallazgo.nom_tipoubicacion = lst_ubicacion.First(x => x.cod_tipoubicacion == result).nom_tipoubicacion;
                pkTipoUbicacion.Text = VarGlobal.pro_hallazgo.nom_tipoubicacion;
                ubicacion = result;
                btnSelUbicacion_Clicked(sender, e);
            });
        }

        private void btnSelUbicacion_Clicked(object sender, EventArgs e)
        {
            VarGlobal.cod_modulo_ret = "OB";
            // Nothing opens when ubicacion is empty or holds any value other than "E", "I" or "S".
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

        private void btn_reportado_Clicked(object sender, EventArgs e)
        {
            // The save later reads the reporter from lbl_cod_personal and lbl_reportado rather
            // than from the record.
            Navigation.PushAsync(new Busquedas.pg_personal("OB", "Rep", "") { Title = "Seleccionar" });
        }

        private async void btnFoto_Clicked(object sender, EventArgs e)
        {
            // Picks an existing photo at the Small size; a cancelled pick returns null and nothing
            // is added.
            var foto = await Plugin.Media.CrossMedia.Current.PickPhotoAsync(new Plugin.Media.Abstractions.PickMediaOptions
            {
                PhotoSize = Plugin.Media.Abstractions.PhotoSize.Small
            });
            if (foto != null)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    // The photo stream is copied into memory so both its bytes and its length can
                    // be stored on the evidence.
                    foto.GetStream().CopyTo(ms);
                    // num_evidencia is Count + 1 evaluated before Add, so with two evidences the
                    // new one is number 3. cod_referencia is the current code, which stays empty
                    // for a new observation until the save rewrites it.
                    VarGlobal.pro_hallazgo.lst_lc_pro_evidencia.Add(new lc_pro_evidencia
                    {
                        cod_empresa = VarGlobal.cod_empresa,
                        cod_unidad = VarGlobal.cod_unidad,
                        cod_modulo = "HL",
                        cod_referencia = VarGlobal.pro_hallazgo.cod_hallazgo,
                        num_evidencia = VarGlobal.pro_hallazgo.lst_lc_pro_evidencia.Count + 1,
                        fec_evidencia = DateTime.Now.ToString("dd/MM/yyyy"),
                        dat_evidencia = ms.ToArray(),
                        nom_evidencia = "evidencia.jpg",
                        tip_evidencia = "image/jpeg",
                        tam_evidencia = ms.Length,
                        com_evidencia = "Generado desde el App",
                        sincronizado = false,
                        usuario = VarGlobal.cod_usuario,
                        ip = VarGlobal.ip,
                        estado = "A",
                        comando = "INS"
                    });
                }
                MostrarEvidencias();
            }
        }

        private async void btnTarea_Clicked(object sender, EventArgs e)
        {
            // A fresh shared task is set up with module "HL" and this page's key in ret_hijo
            // before pg_pro_tarea_mnt opens in "N" mode.
            VarGlobal.pro_tarea = new lc_pro_tarea();
            VarGlobal.pro_tarea.cod_modulo = "HL";
            VarGlobal.pro_tarea.des_origen = "Observación";
            VarGlobal.pro_tarea.ret_titulo = "Nueva Tarea";
            VarGlobal.pro_tarea.ret_hijo = "pg_pro_hallazgo_mnt";
            await Navigation.PushAsync(new pg_pro_tarea_mnt("N") { Title = VarGlobal.pro_tarea.ret_titulo });
        }

        private async void btn_salir_Clicked(object sender, EventArgs e)
        {
            var result = await new pg_confirmacion(new ent_mensaje
            {
                tip_mensaje = "WAR",
                tit_mensaje = "Observaciones",
                tex_mensaje = "¿Seguro que deseas salir?",
            }).Show();

            if (result)
            {
                // Retornar is async void, so it returns once the modal push has started, and the
                // popup is then removed.
                await Navigation.PushPopupAsync(loadingPage, true);
                Retornar();
                await Navigation.RemovePopupPageAsync(loadingPage, true);
            }
        }

        private async void Retornar()
        {
            // Goes to the page named in VarGlobal.ret_hallazgo_hijo, or to the observation query
            // when that is null or empty.
            string pagina = string.IsNullOrEmpty(VarGlobal.ret_hallazgo_hijo) ? "pg_pro_hallazgo_qry" : VarGlobal.ret_hallazgo_hijo;
            await Navigation.PushModalAsync(new MasterMenu.MasterDetailPage1(pagina, null));
        }

        private async void btn_grabar_Clicked(object sender, EventArgs e)
        {
            // ValidarHallazgo returns true when it finds a problem, so saving goes ahead only on
            // false.
            if (!ValidarHallazgo())
            {
                var result = await new pg_confirmacion(new ent_mensaje
                {
                    tip_mensaje = "INF",
                    tit_mensaje = "Observación",
                    tex_mensaje = "¿Desea Grabar Registro?",
                }).Show();

                if (result)
                {
                    await Navigation.PushPopupAsync(loadingPage, true);
                    lc_pro_hallazgo_Data hallazgo_Data = new lc_pro_hallazgo_Data();
                    lc_pro_hallazgo entidad = VarGlobal.pro_hallazgo;

                    // In dd/MM/yyyy HH:mm:ss, characters 8-9 are the last two year digits and 3-4
                    // the month, giving the yyMM part of generated codes.
                    string anio = entidad.fec_hallazgo.Substring(8, 2);
                    string mes = entidad.fec_hallazgo.Substring(3, 2);
                    // A new observation gets cod_modulo + yyMM + "-" + n. n starts at the stored
                    // count plus one and steps past codes already taken: with 7 stored rows it
                    // tries 8, and if that code exists, 9. The new observation's state is set to
                    // "01".
                    if (string.IsNullOrEmpty(entidad.cod_hallazgo))
                    {
                        var lst_hallazgo = hallazgo_Data.Listar();
                        int num = lst_hallazgo.Count + 1;
                        while (lst_hallazgo.Any(x => x.cod_hallazgo == entidad.cod_modulo + anio + mes + "-" + num)) num++;
                        entidad.cod_hallazgo = entidad.cod_modulo + anio + mes + "-" + num;
                        entidad.cod_estado = "01";
                    }
                    // New tasks get "TR" + yyMM + "-" + (n_tarea + i + 1), where n_tarea starts at
                    // the stored task count and grows while the candidate exists. With 10 stored
                    // tasks, the first new task tries 11 and the second 12. Tasks that already
                    // have a code keep it, but every task is pointed at the observation.
                    var lst_tarea = new lc_pro_tarea_Data().Listar();
                    int n_tarea = lst_tarea.Count;
                    for (int i = 0; i < entidad.lst_lc_pro_tarea.Count; i++)
                    {
                        entidad.lst_lc_pro_tarea[i].cod_referencia = entidad.cod_hallazgo;
                        if (string.IsNullOrEmpty(entidad.lst_lc_pro_tarea[i].cod_tarea))
                        {
                            while (lst_tarea.Any(x => x.cod_tarea == "TR" + anio + mes + "-" + (n_tarea + i + 1))) n_tarea++;
                            entidad.lst_lc_pro_tarea[i].cod_tarea = "TR" + anio + mes + "-" + (n_tarea + i + 1);
                        }
                    }
                    // Evidences are pointed at the observation code, which may have only just been
                    // generated above.
                    for (int i = 0; i < entidad.lst_lc_pro_evidencia.Count; i++)
                    {
                        entidad.lst_lc_pro_evidencia[i].cod_referencia = entidad.cod_hallazgo;
                    }
                    // The reporter comes from the labels, which LoadComando or the reporter search
                    // filled.
                    entidad.cod_personal = lbl_cod_personal.Text;
                    entidad.nom_personal = lbl_reportado.Text;
                    entidad.gen_pare = "N";
                    entidad.sincronizado = false;
                    entidad.procesando = false;

                    hallazgo_Data.EliminarUno(entidad, true);
                    Syncr.InsertarProHallazgo(new List<lc_pro_hallazgo> { entidad });

                    Retornar();
                    await Navigation.RemovePopupPageAsync(loadingPage, true);
                }
            }
        }

        private bool ValidarHallazgo()
        {
            // Checks the fields in display order and reports only the first empty one; an empty
            // message means every field is filled.
            string mensaje = "";

            if (string.IsNullOrEmpty(pkClaseLabel.Text))
            {
                mensaje = "Seleccionar Tipo...";
            }
            else if (string.IsNullOrEmpty(pkSistemaLabel.Text))
            {
                mensaje = "Seleccionar Sistema...";
            }
            else if (string.IsNullOrEmpty(edDescripcion.Text))
            {
                mensaje = "Ingresar Descripción...";
            }
            else if (string.IsNullOrEmpty(lbNomUbicacion.Text))
            {
                mensaje = "Seleccionar Ubicación...";
            }
            else if (string.IsNullOrEmpty(pkNivelRiesgoLabel.Text))
            {
                mensaje = "Seleccionar Nivel de Riesgo...";
            }
            else if (string.IsNullOrEmpty(lbl_reportado.Text))
            {
                mensaje = "Seleccionar Reportante...";
            }

            if (mensaje != "")
            {
                VarGlobal._mensaje = new pg_mensaje(new ent_mensaje
                {
                    tip_mensaje = "ERR",
                    tit_mensaje = "Error de validación",
                    tex_mensaje = mensaje
                });
                // The error popup is pushed without await, and the method returns straight away.
                Navigation.PushPopupAsync(VarGlobal._mensaje, true);
            }

            return mensaje != "";
        }

        private void dpFecha_DateSelected(object sender, DateChangedEventArgs e)
        {
            DateTime fecha = (sender as DatePicker).Date;
            dpFechaLabel.Text = fecha.ToString("dd/MM/yyyy");
            // Replaces the date part and keeps everything from index 10, the " HH:mm:ss" time, so
            // the time set on load survives a date change.
            VarGlobal.pro_hallazgo.fec_hallazgo = fecha.ToString("dd/MM/yyyy") + VarGlobal.pro_hallazgo.fec_hallazgo.Substring(10);
        }

        private void dpFechaLabel_Tapped(object sender, EventArgs e)
        {
            // Tapping the date label opens the DatePicker by focusing it.
            dpFecha.Focus();
        }

        private void edDescripcion_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The description is written to the shared record on every change, so LoadComando can
            // restore it when the page is built again.
            VarGlobal.pro_hallazgo.des_hallazgo = (sender as Editor).Text;
        }
        #endregion
    }
}
