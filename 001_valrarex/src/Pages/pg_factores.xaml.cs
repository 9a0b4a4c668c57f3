/*
 * Builds the app's home page. On construction it works out the current year-month period and shows
 * it, then fetches that period's key-factor list from the web API in the background and binds it
 * to the list view. It also starts permission requests, a data sync and an app-version check, none
 * of which the constructor waits for. Each shortcut button follows the same pattern: block input,
 * show a loading popup, write the record or route the next page reads into shared `VarGlobal`
 * state, push that page, then remove the popup and unblock.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.Iconize;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Recursos;
using Rg.Plugins.Popup.Services;
using valrarex.Pages.Popup;
using valrarex.Pages.Busquedas;
using Plugin.Permissions;
using Newtonsoft.Json;
using valrarex.Pages.Procesos;
using Plugin.Connectivity;
using System.Net.Http;
using ZALREVIA.Infraestructura.Parametros;

namespace valrarex.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_factores : ContentPage
    {
        /// <summary>
        /// Holds the period as "yyyy-MM". `ObtenerPeriodo` sets it and `ImportarFactores` sends it
        /// as `cod_periodo`, so it must be filled before the factor list is requested.
        /// </summary>
        public string ps_periodo = "";
        /// <summary>
        /// The call order matters: `InitializeComponent` creates the named controls the later
        /// methods write to, and `ObtenerPeriodo` must set `ps_periodo` before `ListarFactores`
        /// uses it. `ListarFactores`, `SolicitarPermisos`, `Sincronizar` and `ValidarVersion` only
        /// start background work, so the page appears before any network result arrives.
        /// </summary>
        public pg_factores()
        {
            InitializeComponent();
            ObtenerPeriodo();

            VerParametros();

            CargarFontSize();
            ListarFactores();
            AccesoDirecto();
            SolicitarPermisos();

            Sincronizar();

            Task.Run(() => { ValidarVersion(); });
        }
        private void VerParametros()
        {
            // Uses the same company-dependent singular title that `btnVEO_Clicked` puts after
            // "Nuevo" for a new record.
            lbAtVEO.Text = Param_pro_veoregistro.sTitSingular(VarGlobal.cod_empresa);
        }
        private void CargarFontSize()
        {
            // Both period labels are drawn one point larger than the global content font size.
            lb_per.FontSize = VarGlobal.i_contenido + 1;
            lbl_per.FontSize = VarGlobal.i_contenido + 1;
        }
        
        private void ObtenerPeriodo()
        {
            var _anho = DateTime.Now.Year.ToString().Trim();
            // Prepending "0" and keeping the last two characters pads the month to two digits.
            // Month 3 gives "03" and stays "03". Month 11 gives "011" and becomes "11".
            var _mes = "0" + DateTime.Now.Month.ToString().Trim();
            ps_periodo = _anho + "-" + _mes.Substring(_mes.Length - 2, 2);
            // Shows the month name followed by the four-digit year, while `ps_periodo` keeps the
            // numeric form.
            lbl_per.Text = NombreMes(_mes.Substring(_mes.Length - 2, 2)) + ", " + _anho;
            lbUnd.Text = VarGlobal.nom_unidad;
        }
        /// <summary>
        /// Maps a two-digit month string to its Spanish name. Anything outside "01" to "12", such
        /// as an unpadded "3", returns an empty string.
        /// </summary>
        private String NombreMes(string s_mes)
        {
            String _nommes = "";
            switch (s_mes)
            {
                case "01":
                    _nommes = "Enero";
                    break;
                case "02":
                    _nommes = "Febrero";
                    break;
                case "03":
                    _nommes = "Marzo";
                    break;
                case "04":
                    _nommes = "Abril";
                    break;
                case "05":
                    _nommes = "Mayo";
                    break;
                case "06":
                    _nommes = "Junio";
                    break;
                case "07":
                    _nommes = "Julio";
                    break;
                case "08":
                    _nommes = "Agosto";
                    break;
                case "09":
                    _nommes = "Septiembre";
                    break;
                case "10":
                    _nommes = "Octubre";
                    break;
                case "11":
                    _nommes = "Noviembre";
                    break;
                case "12":
                    _nommes = "diciembre";
                    break;
            }
            return _nommes;
        }
        /// <summary>
        /// Runs the download on a thread pool thread and awaits it. An exception thrown inside
        /// `ImportarFactores` is therefore caught here and written to debug output. Because this
        /// method is async void, the constructor and the refresh handler continue without waiting
        /// for it.
        /// </summary>
        async void ListarFactores()
        {
            try
            {
                await Task.Run(() => {
                    ImportarFactores();
                });
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }
        }
        private void ImportarFactores() 
        {
            // When offline, only the message label changes and the list keeps whatever it already
            // shows.
            if (CrossConnectivity.Current.IsConnected == true)
            {
                // A blocking POST to "rep_factorclave" with company, period and staff code. It
                // runs on the background thread started by `ListarFactores`.
                HttpResponseMessage response = VarGlobal.LoadWebApiPost("rep_factorclave", new lc_rep_factorclave() { 
                    cod_empresa = VarGlobal.cod_empresa,
                    cod_periodo= ps_periodo,
                    cod_personal= VarGlobal.cod_personal
                });
                // A non-success status leaves the page unchanged, with no message shown.
                if (response.IsSuccessStatusCode == true)
                {
                    // `.Result` blocks this background thread until the body is read. The body is
                    // parsed as a JSON array of `lc_rep_factorclave`.
                    List<lc_rep_factorclave> myDeserializedObjList = JsonConvert.DeserializeObject<List<lc_rep_factorclave>>(response.Content.ReadAsStringAsync().Result);

                    // Control changes are sent to the main thread because this method runs on a
                    // pool thread. An empty list leaves `slMensaje` visible and the previous items
                    // in place.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        if (myDeserializedObjList.Count > 0)
                        {
                            slMensaje.IsVisible = false;
                            CargarFactores(myDeserializedObjList);
                        }//fin contar
                    });//fin evento

                }//fin response
            }
            else
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    lbiMensaje.Text = "Buscando Conexión a Internet";
                });
            }
        }
        /// <summary>
        /// Copies the global label and content font sizes onto every item so item templates can
        /// bind to them. It also stores integer copies of the minimum, satisfactory, outstanding
        /// and factor values beside the originals.
        /// </summary>
        private void CargarFactores(List<lc_rep_factorclave> lista) 
        {
            for(int i = 0; i < lista.Count; i++)
            {
                lista[i].int_etiqueta = VarGlobal.i_etiqueta;
                lista[i].int_contenido = VarGlobal.i_contenido;
                lista[i].ival_min = Convert.ToInt32(lista[i].val_min);
                lista[i].ival_sat = Convert.ToInt32(lista[i].val_sat);
                lista[i].ival_sob = Convert.ToInt32(lista[i].val_sob);
                lista[i].iv00_factorclave = Convert.ToInt32(lista[i].v00_factorclave);
            }
            // Assigning a new list replaces the whole item source instead of merging with earlier
            // results.
            AccionlistView.ItemsSource = lista;
        }

        /// <summary>
        /// `IsRefreshing` is cleared straight away because `ListarFactores` returns before the
        /// download ends. The spinner stops first, and the rows change later when `CargarFactores`
        /// runs.
        /// </summary>
        private void AccionlistView_Refreshing(object sender, EventArgs e)
        {
            ListarFactores();
            AccionlistView.IsRefreshing = false;
        }

        /// <summary>
        /// Each shortcut panel's visibility comes from a per-user flag in `VarGlobal`. The
        /// dashboard shortcut depends only on the company code matching one literal.
        /// </summary>
        private void AccesoDirecto()
        {
            // en los botones
            slAtOP.IsVisible = VarGlobal.b_atajo_op;
            slAtOP_Acto.IsVisible = VarGlobal.b_atajo_op_acto;
            slAtOP_Cond.IsVisible = VarGlobal.b_atajo_op_cond;
            slAtVeo.IsVisible = VarGlobal.b_atajo_veo;
            slAtChk.IsVisible = VarGlobal.b_atajo_chk;
            slAtDash.IsVisible = VarGlobal.cod_empresa == "E00015";
        }

        // on line libre
        private async void btnOP_Clicked(object sender, EventArgs e)
        {
            // Disabling `Content` blocks repeat taps while the popup is shown. It is re-enabled
            // only after the new page's push completes.
            Content.IsEnabled = false;
            var loadingPage = new pg_Loading();
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(loadingPage, true);

            // The target page reads its record from `VarGlobal.pro_hallazgo`, so it must be set
            // before the push. This variant leaves `cod_tblocurrenciatipo` unset and passes an
            // empty type to `sTitNuevo`.
            VarGlobal.pro_hallazgo = new lc_pro_hallazgo { cod_modulo = "OB", cod_referencia = "",
                titulo = Param_pro_hallazgo.sTitNuevo(VarGlobal.cod_empresa, "") };
            // All three finding buttons set this same value before opening the maintenance page.
            VarGlobal.ret_hallazgo_hijo = "pg_pro_hallazgo_qry";
            await Navigation.PushAsync(new pg_pro_hallazgo_mnt("N") { Title = VarGlobal.pro_hallazgo.titulo });

            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.RemovePageAsync(loadingPage, true);
            Content.IsEnabled = true;
        }

        // on line directo
        private async void btnOP_Acto_Clicked(object sender, EventArgs e)
        {
            Content.IsEnabled = false;
            var loadingPage = new pg_Loading();
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(loadingPage, true);

            // Unlike `btnOP_Clicked`, this variant also sets the routing globals `ruta_boton`,
            // `cod_modulo`, `cod_modulo_2do` and `s_menu`. It also fixes the record's type code,
            // which feeds both the record and its title.
            VarGlobal.ruta_boton = "pg_pro_hallazgo_qry"; 
            VarGlobal.cod_modulo = "OB"; 
            VarGlobal.cod_modulo_2do = "OB"; 
            VarGlobal.s_menu = "08_66_11_";
            VarGlobal.pro_hallazgo = new lc_pro_hallazgo
            {
                cod_modulo = "OB", cod_referencia = ""
                , cod_tblocurrenciatipo = "00000001"
                , titulo = Param_pro_hallazgo.sTitNuevo(VarGlobal.cod_empresa, "00000001")
            };
            VarGlobal.ret_hallazgo_hijo = "pg_pro_hallazgo_qry";
            await Navigation.PushAsync(new pg_pro_hallazgo_mnt("N") { Title = VarGlobal.pro_hallazgo.titulo });

            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.RemovePageAsync(loadingPage, true);
            Content.IsEnabled = true;
        }
        private async void btnOP_Cond_Clicked(object sender, EventArgs e)
        {
            Content.IsEnabled = false;
            var loadingPage = new pg_Loading();
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(loadingPage, true);
            
            // Compared with `btnOP_Acto_Clicked`, this adds the two `rm_` fields and uses a
            // different type code and menu string.
            VarGlobal.rm_cod_modulo = "OB"; 
            VarGlobal.rm_page_origen = "CONS-HALLA"; 
            VarGlobal.ruta_boton = "pg_pro_hallazgo_qry"; 
            VarGlobal.cod_modulo = "OB"; 
            VarGlobal.cod_modulo_2do = "OB"; 
            VarGlobal.s_menu = "08_66_12_";
            VarGlobal.pro_hallazgo = new lc_pro_hallazgo
            {
                cod_modulo = "OB",
                cod_referencia = "",
                cod_tblocurrenciatipo = "00000003",
                titulo = Param_pro_hallazgo.sTitNuevo(VarGlobal.cod_empresa, "00000003")
            };
            VarGlobal.ret_hallazgo_hijo = "pg_pro_hallazgo_qry";
            await Navigation.PushAsync(new pg_pro_hallazgo_mnt("N") { Title = VarGlobal.pro_hallazgo.titulo });

            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.RemovePageAsync(loadingPage, true);
            Content.IsEnabled = true;
        }

        private async void btnTR_Clicked(object sender, EventArgs e)
        {
            Content.IsEnabled = false;
            var loadingPage = new pg_Loading();
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(loadingPage, true);

            // An empty `cod_tarea` marks a new task context. The title is "Mis " plus the
            // company's singular task name.
            VarGlobal.pro_tarea = new lc_pro_tarea { cod_tarea = "", cod_modulo = "TR", cod_referencia = "",
                ret_titulo = "Mis " + Param_pro_tarea.sTitSingular(VarGlobal.cod_empresa) };
            // Points the task page's return value back at this page.
            VarGlobal.ret_tarea_hijo = "pg_factores";
            await Navigation.PushAsync(new pg_pro_tarea_tab { Title = VarGlobal.pro_tarea.ret_titulo });

            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.RemovePageAsync(loadingPage, true);
            Content.IsEnabled = true;
        }

        private async void btnVEO_Clicked(object sender, EventArgs e)
        {
            Content.IsEnabled = false;
            var loadingPage = new pg_Loading();
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(loadingPage, true);

            // Builds a record code "VE" + two-digit year + two-digit month + "-" + a number. The
            // number starts at one more than the count of locally stored records and rises until
            // the code is unused. For example, with four stored records where "VEYYMM-5" already
            // exists, `num` goes from 5 to 6 and the code is "VEYYMM-6".
            var n_correlativo = new lc_pro_veoregistro_Data();
            // Correlativo kodigo programa y año último dígito
            var lst_veo = n_correlativo.Listar();
            int num = lst_veo.Count + 1;
            // The `Substring` positions 8 and 3 pick the year's last two digits and the month.
            // This relies on the date separator being one character.
            string s_fecha = DateTime.Now.ToString("dd/MM/yyyy");
            string s_anio = s_fecha.Substring(8, 2);
            string s_mes = s_fecha.Substring(3, 2);
            while (lst_veo.Exists(x => x.cod_veoregistro == "VE" + s_anio + s_mes + "-" + num.ToString())) num++;
            string s_codcorrel = "VE" + s_anio + s_mes + "-" + num.ToString();
            VarGlobal.pro_veoregistro = new lc_pro_veoregistro
            {
                titulo = "Nuevo " + Param_pro_veoregistro.sTitSingular(VarGlobal.cod_empresa),
                retorno = "pg_pro_veoregistro_qry", 
                cod_veoregistro = s_codcorrel,
                nom_ubicacion = "", nom_labor = "", nom_lugar = "", nom_equipo = ""
            };
            // The template picker receives "fac" and reads the record prepared above from
            // `VarGlobal.pro_veoregistro`.
            await Navigation.PushAsync(new pg_plantillaveo("fac") { Title = "Seleccionar" });

            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.RemovePageAsync(loadingPage, true);
            Content.IsEnabled = true;
        }

        /// <summary>
        /// Repeats `btnVEO_Clicked` step for step: same code rule, same record fields and same
        /// picker argument.
        /// </summary>
        private async void btnPETS_Clicked(object sender, EventArgs e)
        {
            Content.IsEnabled = false;
            var loadingPage = new pg_Loading();
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(loadingPage, true);

            var n_correlativo = new lc_pro_veoregistro_Data();
            // Correlativo kodigo programa y año último dígito
            var lst_veo = n_correlativo.Listar();
            int num = lst_veo.Count + 1;
            string s_fecha = DateTime.Now.ToString("dd/MM/yyyy");
            string s_anio = s_fecha.Substring(8, 2);
            string s_mes = s_fecha.Substring(3, 2);
            while (lst_veo.Exists(x => x.cod_veoregistro == "VE" + s_anio + s_mes + "-" + num.ToString())) num++;
            string s_codcorrel = "VE" + s_anio + s_mes + "-" + num.ToString();
            VarGlobal.pro_veoregistro = new lc_pro_veoregistro
            {
                titulo = "Nuevo " + Param_pro_veoregistro.sTitSingular(VarGlobal.cod_empresa),
                retorno = "pg_pro_veoregistro_qry",
                cod_veoregistro = s_codcorrel,
                nom_ubicacion = "",
                nom_labor = "", nom_lugar = "", nom_equipo = ""
            };
            await Navigation.PushAsync(new pg_plantillaveo("fac") { Title = "Seleccionar" });

            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.RemovePageAsync(loadingPage, true);
            Content.IsEnabled = true;
        }

        private async void btnCHK_Clicked(object sender, EventArgs e)
        {
            Content.IsEnabled = false;
            var loadingPage = new pg_Loading();
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(loadingPage, true);

            // This record starts with an empty code, unlike the VEO record. The template picker is
            // opened with "qry".
            VarGlobal.pro_chkregistro = new lc_pro_chkregistro { titulo = "Nuevo", retorno = "pg_pro_chkregistro_qry",
                cod_chkregistro = "",
                nom_ubicacion = "", nom_labor = "", nom_lugar = "", nom_equipo = ""
            };
            await Navigation.PushAsync(new pg_plantillachk("qry") { Title = "Seleccionar" });

            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.RemovePageAsync(loadingPage, true);
            Content.IsEnabled = true;
        }

        /// <summary>
        /// Unlike the other buttons, this one does not disable `Content` while the popup is shown.
        /// </summary>
        private async void btnDash_Clicked(object sender, EventArgs e)
        {
            var loadingPage = new pg_Loading();
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(loadingPage, true);
            await Navigation.PushAsync(new pg_dashboard("001") { Title = "DashBoard" });
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.RemovePageAsync(loadingPage, true);
        }
        private async void btnTMP_Clicked(object sender, EventArgs e)
        {
            Content.IsEnabled = false;
            var loadingPage = new pg_Loading();
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(loadingPage, true);
            
            // The new temperature record starts at zero and is pre-filled with the signed-in
            // person's code and name.
            VarGlobal.pro_temperatura = new lc_pro_temperatura { titulo = "Nuevo", retorno = "pg_pro_temperatura_qry"
                , num_temperatura = 0
                ,cod_personal= VarGlobal.cod_personal,
                nom_personal= VarGlobal.nom_personal
            };
            await Navigation.PushAsync(new pg_pro_temperatura_mnt("N") { Title = VarGlobal.pro_temperatura.titulo });

            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.RemovePageAsync(loadingPage, true);
            Content.IsEnabled = true;
        }

        private async void btnAlerta_Clicked(object sender, EventArgs e)
        {
            Content.IsEnabled = false;
            var loadingPage = new pg_Loading();
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(loadingPage, true);

            await Navigation.PushAsync(new pg_alerta());

            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.RemovePageAsync(loadingPage, true);
            Content.IsEnabled = true;
        }

        /// <summary>
        /// Each permission check runs on its own task, so the three requests can overlap. None is
        /// awaited.
        /// </summary>
        private void SolicitarPermisos()
        {
            Task.Run(() => {VerificarPermisoUbicacion();});
            Task.Run(() => {VerificarPermisoCamara();});
            Task.Run(() => { VerificarPermisoAlmacenamiento(); });
        }

        private async void VerificarPermisoCamara()
        {
            // A request is made only when the current status is not Granted. The returned status
            // is not used here.
            var status = await CrossPermissions.Current.CheckPermissionStatusAsync<CameraPermission>();
            if (status != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
            {
                var results = await CrossPermissions.Current.RequestPermissionAsync<CameraPermission>();
            }
        }

        private async void VerificarPermisoUbicacion()
        {
            var status = await CrossPermissions.Current.CheckPermissionStatusAsync<LocationPermission>();
            if (status != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
            {
                var results = await CrossPermissions.Current.RequestPermissionAsync<LocationPermission>();
            }
        }

        private async void VerificarPermisoAlmacenamiento()
        {
            var status = await CrossPermissions.Current.CheckPermissionStatusAsync<StoragePermission>();
            if (status != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
            {
                var results = await CrossPermissions.Current.RequestPermissionAsync<StoragePermission>();
            }
        }

        private async void btnMisDatos_Clicked(object sender, EventArgs e)
        {
            Content.IsEnabled = false;
            var loadingPage = new pg_Loading();
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(loadingPage, true);

            await Navigation.PushAsync(new pg_datos());

            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.RemovePageAsync(loadingPage, true);
            Content.IsEnabled = true;
        }

        /// <summary>
        /// Syncs only if a connection exists while the page is being built. There is no later retry
        /// from this page.
        /// </summary>
        private void Sincronizar()
        {
            //Sincronizamos si es que hay internet
            if (CrossConnectivity.Current.IsConnected == true)
            {
                Task.Run(() => { Recursos.Syncr.onLineMisDatos(); });
            }
        }

        /// <summary>
        /// Runs on the thread pool started in the constructor. It compares the server's `cod_movil`
        /// on the first returned row with `VarGlobal.versionApp`. Any difference, not only a newer
        /// server value, triggers the notice.
        /// </summary>
        private void ValidarVersion()
        {
            if (CrossConnectivity.Current.IsConnected == true)
            {
                // The same sync endpoint is asked for the "version" table for this company and
                // user.
                HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_sincronizar", new lc_acc_usuario
                {
                    cod_empresa = VarGlobal.cod_empresa,
                    cod_usuario = VarGlobal.cod_usuario,
                    tip_tabla = "version"
                });
                if (response.IsSuccessStatusCode == true)
                {
                    List<lc_acc_usuario> myDeserializedObjList = JsonConvert.DeserializeObject<List<lc_acc_usuario>>(response.Content.ReadAsStringAsync().Result);
                    if(myDeserializedObjList.Count > 0)
                    {
                        if (myDeserializedObjList[0].cod_movil != VarGlobal.versionApp)
                        {
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                // The message page is kept in `VarGlobal._mensaje`. Its push is
                                // discarded with `_` and not awaited, so this callback does not
                                // wait for the popup.
                                VarGlobal._mensaje = new pg_mensaje(new ent_mensaje { tip_mensaje = "INF"
                                    , tit_mensaje = "Tenemos nueva versión"
                                    , tex_mensaje = "CIERRE SESIÓN y DESCARGUE la nueva versión"
                                });
                                _ = Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(VarGlobal._mensaje, true);
                            });
                             
                        }
                    }
                }//fin response
            }//fin internet
        }
    }
}
