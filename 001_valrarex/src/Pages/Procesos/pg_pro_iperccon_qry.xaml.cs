/*
 * A Xamarin.Forms page that lists the current user's continuous IPERC records from local storage
 * and lets the user add, edit, delete, sign, share and sync them. Rows are filtered by the
 * company, unit and personal codes in VarGlobal. Before binding, RecorrerLista sets per-row
 * visibility flags, names and colors. The handlers pass the chosen record to other pages through
 * VarGlobal.pro_iperccon, so that global must be set before any helper that reads it. Sincronizar
 * runs at construction and after signing: when online it resets pending rows and runs
 * Syncr.onLineProIpercCon on a background task.
 */
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Pages.MasterMenu;
using valrarex.Pages.Popup;
using valrarex.Recursos;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Procesos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_iperccon_qry : ContentPage
    {
        /// <summary>
        /// Shared loading popup used by the action handlers; btnMenu_Clicked and Sincronizar create
        /// their own local instances instead.
        /// </summary>
        public pg_Loading loadingPage = new pg_Loading();
        public pg_pro_iperccon_qry()
        {
            InitializeComponent();
            // Sincronizar is async void, so the constructor does not wait for it and
            // ListarIperccon shows local data at once; Sincronizar lists again after the sync only
            // when rows were pending.
            Sincronizar();
            ListarIperccon();
        }

        #region Metodo

        private void ListarIperccon()
        {
            var o_DataApseg = new lc_pro_iperccon_Data();
            // All local rows are loaded and then filtered in memory by the three global codes.
            var lst_Base = o_DataApseg.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad && x.cod_personal == VarGlobal.cod_personal).ToList();
            // The empty-list message depends on the filtered count, before any decoration.
            slMensaje.IsVisible = lst_Base.Count <= 0;
            var lst_Local = RecorrerLista(lst_Base);
            // Sorting is descending by the cod_iperccon string, so the order is lexical, not
            // numeric.
            IpercconlistView.ItemsSource = lst_Local.OrderByDescending(x => x.cod_iperccon).ToList();
        }

        /// <summary>
        /// Changes the passed items in place and returns the same list; for each row it loads that
        /// row's participants by company and cod_iperccon, calling Listar once per row.
        /// </summary>
        private System.Collections.Generic.List<valrarex.Data.ORM.lc_pro_iperccon> RecorrerLista(System.Collections.Generic.List<valrarex.Data.ORM.lc_pro_iperccon> lst_Base)
        {
            for (int i = 0; i < lst_Base.Count; i++)
            {
                var o_DataLocal = new lc_pro_iperccon_personal_Data();
                var lst_Local = o_DataLocal.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_iperccon == lst_Base[i].cod_iperccon).ToList();

                // Once a row has an attachment (adj_iperccon non-empty), modify and delete are
                // hidden and the attachment button is shown instead.
                lst_Base[i].ver_modificar = string.IsNullOrEmpty(lst_Base[i].adj_iperccon);
                lst_Base[i].ver_eliminar = string.IsNullOrEmpty(lst_Base[i].adj_iperccon);

                // Header signing is offered only in state "01" and only when the company parameter
                // enables header signatures.
                lst_Base[i].ver_firmar = lst_Base[i].cod_estado == "01" && ZALREVIA.Infraestructura.Parametros.Param_pro_iperccon.bFirmaCabecera(VarGlobal.cod_empresa);
                lst_Base[i].gen_firmar = ZALREVIA.Infraestructura.Parametros.Param_pro_iperccon.bFirmaParticipantes(VarGlobal.cod_empresa) && string.IsNullOrEmpty(lst_Base[i].adj_iperccon);
                // For company E00003, generating the signature also needs at least one participant
                // with actor "S" and every participant signed. For example, 3 participants with 2
                // signed gives false; 3 signed including one "S" gives true; no participants gives
                // false.
                if (VarGlobal.cod_empresa == "E00003" && lst_Base[i].gen_firmar)
                {
                    var cnt_total = lst_Local.Count();
                    var cnt_firma = lst_Local.Where(x => x.firmado == true).Count();
                    var lst_support = lst_Local.Where(x => x.cod_actor == "S").ToList();
                    lst_Base[i].gen_firmar = lst_support.Count() <= 0 ? false : (cnt_total == cnt_firma);
                }

                lst_Base[i].ver_adjunto = !string.IsNullOrEmpty(lst_Base[i].adj_iperccon);

                // An empty supervisor name falls back to the trimmed name of the first "S"
                // participant, or to an empty string if there is none.
                if (string.IsNullOrEmpty(lst_Base[i].nom_supervisor))
                {
                    var lst_support = lst_Local.Where(x => x.cod_actor == "S").ToList();
                    lst_Base[i].nom_supervisor = lst_support.Count() > 0 ? lst_support[0].nom_personal.Trim() : "";
                }

                lst_Base[i].nom_actividad = (string.IsNullOrEmpty(lst_Base[i].nom_actividad) ?
                                             lst_Base[i].des_actividad : lst_Base[i].nom_actividad);

                // Green marks synced rows and red marks unsynced ones;
                // TapGestureRecognizer_Tapped_sincro uses the same two colors.
                if (lst_Base[i].sincronizado)
                {
                    lst_Base[i].sincr_color = "#04B404";
                }
                else
                {
                    lst_Base[i].sincr_color = "#DF0101";
                }

                // Global label and content sizes are copied onto every row so the item template
                // can bind to them.
                lst_Base[i].int_etiqueta = VarGlobal.i_etiqueta;
                lst_Base[i].int_contenido = VarGlobal.i_contenido;
            }
            return lst_Base;
        }

        #endregion

        #region Invocar Eventos

        /// <summary>
        /// Starts a new record: a blank code, a checklist from the catalog, then the maintenance
        /// page in mode "N".
        /// </summary>
        private async void btnNuevo_Clicked(object sender, EventArgs e)
        {
            Content.IsEnabled = false;
            await Navigation.PushPopupAsync(loadingPage);

            // Replaces the shared current record; InsertarLista writes into this new instance, so
            // it must come after this line.
            VarGlobal.pro_iperccon = new lc_pro_iperccon();
            VarGlobal.pro_iperccon.titulo = "Nuevo IPERC Cont.";
            VarGlobal.pro_iperccon.cod_iperccon = "";

            InsertarLista();

            await Navigation.PushAsync(new pg_pro_iperccon_mnt("N")
            {
                Title = VarGlobal.pro_iperccon.titulo,
            });

            await Navigation.RemovePopupPageAsync(loadingPage);
            Content.IsEnabled = true;
        }

        /// <summary>
        /// Builds one checklist item per catalog entry of the current unit. Defaults are cum 0, noc
        /// 0, noa 1 and an empty comment.
        /// </summary>
        private void InsertarLista()
        {
            var o_DataGrupos = new lc_cat_listaiper_Data();
            var lst_cat_listaiper = o_DataGrupos.Listar().Where(x => x.cod_unidad == VarGlobal.cod_unidad).ToList();

            var lst_pro_listaiper = new System.Collections.Generic.List<lc_pro_iperccon_listaiper>();
            for (int i = 0; i < lst_cat_listaiper.Count; i++)
            {
                lst_pro_listaiper.Add(new lc_pro_iperccon_listaiper
                {
                    cod_empresa = VarGlobal.cod_empresa,
                    cod_listaiper = lst_cat_listaiper[i].cod_listaiper,
                    nom_listaiper = lst_cat_listaiper[i].nom_listaiper,
                    cod_tblgrupolistaiper = lst_cat_listaiper[i].cod_tblgrupolistaiper,
                    nom_tblgrupolistaiper = lst_cat_listaiper[i].nom_tblgrupolistaiper,
                    cum_listaiper = 0,
                    noc_listaiper = 0,
                    noa_listaiper = 1,
                    com_listaiper = "",
                });
            }

            VarGlobal.pro_iperccon.lst_lc_pro_iperccon_listaiper = lst_pro_listaiper;
        }

        /// <summary>
        /// Edits the row bound to the button; changing the title changes that object, then the
        /// saved checklist is loaded before the page opens in mode "M".
        /// </summary>
        private async void btnMod_Clicked(object sender, EventArgs e)
        {
            Content.IsEnabled = false;
            await Navigation.PushPopupAsync(loadingPage);

            VarGlobal.pro_iperccon = (sender as Button).CommandParameter as lc_pro_iperccon;
            VarGlobal.pro_iperccon.titulo = "Modificar IPERC Cont.";

            // RecuperarLista reads the company and code of VarGlobal.pro_iperccon, so it must
            // follow the assignment above.
            RecuperarLista();

            await Navigation.PushAsync(new pg_pro_iperccon_mnt("M")
            {
                Title = VarGlobal.pro_iperccon.titulo
            });

            await Navigation.RemovePopupPageAsync(loadingPage);
            Content.IsEnabled = true;
        }

        private void RecuperarLista()
        {
            var o_DataLocal = new lc_pro_iperccon_listaiper_Data();
            var lst_Local = o_DataLocal.Listar().Where(x => x.cod_empresa == VarGlobal.pro_iperccon.cod_empresa &&
                                                            x.cod_iperccon == VarGlobal.pro_iperccon.cod_iperccon).ToList();
            VarGlobal.pro_iperccon.lst_lc_pro_iperccon_listaiper = lst_Local;
        }

        /// <summary>
        /// The loading popup is pushed after the confirmation closes, whatever the answer.
        /// </summary>
        private async void btnEli_Clicked(object sender, EventArgs e)
        {
            Content.IsEnabled = false;

            VarGlobal.pro_iperccon = (sender as Button).CommandParameter as lc_pro_iperccon;
            var popupPage = new pg_confirmacion(new ent_mensaje
            {
                tip_mensaje = "WAR",
                tit_mensaje = "Iperccon",
                tex_mensaje = "¿Desea Eliminar Registro?"
            });

            var result = await popupPage.Show();
            await Navigation.PushPopupAsync(loadingPage);

            if (result)
            {
                var o_Data = new lc_pro_iperccon_Data();
                o_Data.EliminarUno(VarGlobal.pro_iperccon);

                // Only 12-character codes get an lc_pro_elimina entry with unit, module and ip; a
                // shorter code is only removed locally.
                if (VarGlobal.pro_iperccon.cod_iperccon.Length == 12) 
                {
                    var o_DataApseg = new lc_pro_elimina_Data();
                    o_DataApseg.Insertar(new lc_pro_elimina
                    {
                        cod_empresa = VarGlobal.cod_empresa,
                        cod_unidad = VarGlobal.cod_unidad,
                        cod_modulo = VarGlobal.cod_modulo,
                        cod_referencia = VarGlobal.pro_iperccon.cod_iperccon,
                        ip = VarGlobal.ip,
                    });
                }
            }

            // The list is refreshed whether or not the deletion was confirmed.
            ListarIperccon();

            await Navigation.RemovePopupPageAsync(loadingPage);
            Content.IsEnabled = true;
        }

        #endregion

        /// <summary>
        /// Worker signature: options come from auxiliary table group "I04". Title and button text
        /// are placed in VarGlobal before pg_seleccion opens.
        /// </summary>
        private async void btnFirTra_Clicked(object sender, EventArgs e)
        {
            var o_Local = new lc_aux_tbldetalle_Data();
            var lst_Base = o_Local.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_tblgrupo == "I04").ToList();

            var lst_Local = new System.Collections.Generic.List<ent_mensaje>();
            VarGlobal.tit_mensaje = "¿Como te sientes hoy?";
            VarGlobal.tit_boton = "AUTORIZAR FIRMA";
            for (int i = 0; i < lst_Base.Count; i++)
            {
                lst_Local.Add(new ent_mensaje
                {
                    cod_mensaje = lst_Base[i].cod_tbldetalle,
                    ico_mensaje = "fas-check",
                    tex_mensaje = lst_Base[i].nom_tbldetalle,
                });
            }
            Content.IsEnabled = false;
            var popupPage = new pg_seleccion(lst_Local);
            var result = await popupPage.Show();

            await Navigation.PushPopupAsync(loadingPage);
            // A null result means the selection was cancelled: nothing is saved, but sync and
            // refresh still run below.
            if (result != null)
            {
                var o_DataLocal = new lc_pro_iperccon_Data();
                VarGlobal.pro_iperccon = (sender as Button).CommandParameter as lc_pro_iperccon;

                var o_DataEval = new lc_pro_iperccon_evalua_Data();
                // Evaluation rows are attached to the record before Modificar so they are saved
                // with it.
                var lst_Eval = o_DataEval.Listar().Where(x => x.cod_empresa == VarGlobal.pro_iperccon.cod_empresa &&
                                                              x.cod_iperccon == VarGlobal.pro_iperccon.cod_iperccon).ToList();
                VarGlobal.pro_iperccon.lst_lc_pro_iperccon_evalua = lst_Eval;

                for (int i = 0; i < result.Count; i++)
                {
                    // Adds one safe-start row per returned option, marked "X" when selected and
                    // empty otherwise, all with comando "INS".
                    VarGlobal.pro_iperccon.lst_lc_pro_iperccon_safestart.Add(new lc_pro_iperccon_safestart
                    {
                        cod_iperccon = VarGlobal.pro_iperccon.cod_iperccon,
                        cod_tblsafestart = result[i].cod_mensaje,
                        mar_tblsafestart = (result[i].sel_mensaje) ? "X" : "",
                        usuario = VarGlobal.cod_usuario,
                        ip = VarGlobal.ip,
                        estado = "A",
                        comando = "INS",
                    });
                }

                // The state moves to "02" and the record is flagged unsynced only if the
                // safe-start list has entries, so Sincronizar will pick it up.
                if (VarGlobal.pro_iperccon.lst_lc_pro_iperccon_safestart.Count > 0)
                {
                    VarGlobal.pro_iperccon.cod_estado = "02";
                    VarGlobal.pro_iperccon.nom_estado = "FIRMADO TRABAJADOR";
                    VarGlobal.pro_iperccon.sincronizado = false;
                    o_DataLocal.Modificar(VarGlobal.pro_iperccon);
                }
            }

            Sincronizar();

            ListarIperccon();
            await Navigation.RemovePopupPageAsync(loadingPage);
            Content.IsEnabled = true;
        }

        /// <summary>
        /// Header signature: the record is sent with a PUT to "pro_iperccon/1", and the response
        /// body is read by blocking on Result.
        /// </summary>
        private async void btnGenFir_Clicked(object sender, EventArgs e)
        {
            var o_DataIper = new lc_pro_iperccon_Data();
            VarGlobal.pro_iperccon = (sender as Button).CommandParameter as lc_pro_iperccon;
            VarGlobal.pro_iperccon.usuario = VarGlobal.cod_usuario;
            VarGlobal.pro_iperccon.ip = VarGlobal.ip;

            await Navigation.PushPopupAsync(loadingPage);
            var jsonResponse = VarGlobal.LoadWebApiPut("pro_iperccon/1", VarGlobal.pro_iperccon);
            var response = JsonConvert.DeserializeObject<lc_pro_iperccon>(jsonResponse.Content.ReadAsStringAsync().Result);
            // The local header is updated and synced only when the HTTP call succeeds and the
            // response carries no s_error; otherwise the list is just reloaded.
            if (jsonResponse.IsSuccessStatusCode && string.IsNullOrEmpty(response.s_error))
            {
                VarGlobal.pro_iperccon.estado = "A";
                VarGlobal.pro_iperccon.comando = "INS";
                VarGlobal.pro_iperccon.sincronizado = false;
                o_DataIper.ModificarCabecera(VarGlobal.pro_iperccon);
                Sincronizar();
            }

            ListarIperccon();
            await Navigation.RemovePopupPageAsync(loadingPage);
            Content.IsEnabled = true;
        }

        /// <summary>
        /// Shares the trimmed attachment text through the platform share sheet; the button is only
        /// visible when adj_iperccon is non-empty.
        /// </summary>
        private async void btnCompartir_Clicked(object sender, EventArgs e)
        {
            VarGlobal.pro_iperccon = (sender as Button).CommandParameter as lc_pro_iperccon;
            await Share.RequestAsync(new ShareTextRequest
            {
                Text = VarGlobal.pro_iperccon.adj_iperccon.Trim(),
                Title = "Compartir Evaluación IPERC Continuo"
            });
        }

        /// <summary>
        /// Pull-to-refresh only rereads local data; it does not sync.
        /// </summary>
        private void IpercconlistView_Refreshing(object sender, EventArgs e)
        {
            ListarIperccon();
            IpercconlistView.IsRefreshing = false;
        }



        /// <summary>
        /// The record comes from the CommandParameter of the label's first gesture recognizer; the
        /// status popup is pushed without await.
        /// </summary>
        private void TapGestureRecognizer_Tapped_sincro(object sender, EventArgs e)
        {
            VarGlobal.pro_iperccon = ((TapGestureRecognizer)(sender as Label).GestureRecognizers[0]).CommandParameter as lc_pro_iperccon;
            VarGlobal._mensaje = new pg_mensaje(new ent_mensaje
            {
                ico_mensaje = "fas-cloud-upload-alt",
                tit_mensaje = "Sincronizado",
                tex_mensaje = VarGlobal.pro_iperccon.sincronizado ? "Registro Sincronizado" : "Registro NO Sincronizado",
                col_mensaje = VarGlobal.pro_iperccon.sincronizado ? "#04B404" : "#DF0101"
            });
            this.Navigation.PushPopupAsync(VarGlobal._mensaje);
        }

        /// <summary>
        /// Opens the master-detail menu modally with "pg_factores", with a loading popup around the
        /// navigation.
        /// </summary>
        private async void btnMenu_Clicked(object sender, EventArgs e)
        {
            var loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);
            await Navigation.PushModalAsync(new MasterDetailPage1("pg_factores"));
            await Navigation.RemovePopupPageAsync(loadingPage);
        }

        #region Sincronizar

        /// <summary>
        /// Does nothing when offline. The popup push and removal are not awaited.
        /// </summary>
        private async void Sincronizar()
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                var loadingPage = new pg_Loading();
                this.Navigation.PushPopupAsync(loadingPage);

                var o_Data = new lc_pro_iperccon_Data();
                // Selects rows whose trimmed code is shorter than 12 characters, or that are
                // unsynced and not processing. A row with code "123" is selected even if synced.
                var lst_Sincr = o_Data.Listar().Where(x => x.cod_iperccon.Trim().Length < 12 || (!x.sincronizado && !x.procesando)).ToList();
                for (int i = 0; i < lst_Sincr.Count; i++)
                {
                    lst_Sincr[i].procesando = false;
                    o_Data.ModificarEstado(lst_Sincr[i]);
                }

                // The sync task starts even when nothing was selected, but it is awaited and
                // followed by a relist only when pending rows exist.
                Task tarea = Task.Run(() => { Syncr.onLineProIpercCon(); });

                if (lst_Sincr.Count > 0)
                {
                    await tarea;
                    ListarIperccon();
                }

                this.Navigation.RemovePopupPageAsync(loadingPage);
            }
        }

        #endregion
    }
}
