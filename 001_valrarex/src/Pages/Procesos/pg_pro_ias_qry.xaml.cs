/*
 * Shows the IAS records in local storage that match the company, unit and personnel held in
 * Recursos.VarGlobal, with each one coloured by sync state and the highest code first. The
 * constructor lists local data at once and, when a connection exists, starts a background sync
 * that lists again when it finishes. The new and modify buttons fill the shared
 * Recursos.VarGlobal.pro_ias and then push pg_pro_ias_mnt in mode "N" or "M", so that page reads
 * the record from that global. Delete lets only the creator remove a record, and for some codes it
 * also queues the deletion in lc_pro_elimina for a later sync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Procesos {
    
    [Xamarin.Forms.Xaml.XamlCompilationAttribute(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class pg_pro_ias_qry : global::Xamarin.Forms.ContentPage {
        
        /// <summary>
        /// Only btnEli_Clicked uses this field; the other handlers create their own local
        /// pg_Loading, which hides it.
        /// </summary>
        public pg_Loading loadingPage = new pg_Loading();
        
        public pg_pro_ias_qry() {
            this.InitializeComponent();
            this.BindingContext = this;
            Xamarin.Forms.NavigationPage.SetHasBackButton(this, false);
            CargarFontSize();
            // Sincronizar is async void, so the constructor goes on as soon as its first await
            // yields; the next call lists local data right away, and Sincronizar lists again once
            // the sync is done.
            Sincronizar();
            ListarRegistros();
            slPendiente.IsVisible = true;
        }
        
        private void CargarFontSize() {
        }
        
        private void ListarRegistros() {
            var atn_pro_ias_Datos = new valrarex.Data.DataLite.lc_pro_ias_Data();
            var LstRegistros = new List<valrarex.Data.ORM.lc_pro_ias>();
            atn_pro_ias_Datos.Listar();
            string var_mensaje = "";
            
            var_mensaje = "Indice de Actos Seguros";
            
            // Only rows whose company, unit and aud_personal equal the current session globals are
            // shown.
            LstRegistros = (atn_pro_ias_Datos.Listar()).Where(x => x.cod_empresa == Recursos.VarGlobal.cod_empresa && x.cod_unidad == Recursos.VarGlobal.cod_unidad && x.aud_personal == Recursos.VarGlobal.cod_personal).ToList();
            lbTitulo.Text = "Lista de I.A.S. registrados";
            lbiMensaje.Text = var_mensaje;
            // The empty-state message panel is visible only when no record matches the filter.
            slMensaje.IsVisible = LstRegistros.Count <= 0;
            var LstRecorrido = RecorrerLista(LstRegistros);
            // cod_ias is sorted as a string, so a suffix such as "-9" comes before "-10" in
            // descending order.
            lvLista.ItemsSource = LstRecorrido.OrderByDescending(x => x.cod_ias).ToList();
        }
        
        /// <summary>
        /// Changes each item in place and returns the same list: green for synced rows, red for the
        /// rest, plus the label and content font sizes from the globals for the row template.
        /// </summary>
        private List<valrarex.Data.ORM.lc_pro_ias> RecorrerLista(List<valrarex.Data.ORM.lc_pro_ias> lst_Base) {
            for (int i = 0; i < lst_Base.Count; i++) {
                if (lst_Base[i].sincronizado) {
                    lst_Base[i].sincr_color = "#04B404";
                }
                else {
                    lst_Base[i].sincr_color = "#DF0101";
                }
                lst_Base[i].int_etiqueta = Recursos.VarGlobal.i_etiqueta;
                lst_Base[i].int_contenido = Recursos.VarGlobal.i_contenido;
            }
            return lst_Base;
        }
        
        public async void btnNuevo_Clicked(object sender, EventArgs e) {
            // The page is disabled while the loading popup is up and navigation runs, so taps
            // can't start a second push; it is enabled again after the popup is removed.
            Content.IsEnabled = false;
            pg_Loading loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);
            IniciamosVariables();
            await Navigation.PushAsync(new pg_pro_ias_mnt("N") {Title = Recursos.VarGlobal.pro_ias.titulo});
            await Navigation.RemovePopupPageAsync(loadingPage);
            Content.IsEnabled = true;
        }
        
        private void IniciamosVariables() {
            //Creamos fecha de registro
            DateTime var_fecha = System.DateTime.Now;
            string var_hora = System.DateTime.Now.TimeOfDay.ToString();
            // The date (10 chars) plus a space plus TimeOfDay, which has at least 8 chars as
            // hh:mm:ss, cut to 19 chars gives "dd/MM/yyyy hh:mm:ss" without fractional seconds.
            String var_f_ini = (var_fecha.ToString("dd/MM/yyyy") + " " + var_hora).Substring(0, 19);
            var atn_pro_ias_Datos = new valrarex.Data.DataLite.lc_pro_ias_Data();
            var LstRegistros = atn_pro_ias_Datos.Listar();
            // The counter starts from the count of every stored record, not just the filtered
            // ones, and the loop then moves past any code already taken.
            int var_Correlativo = LstRegistros.Count + 1;
            // Positions 8-9 of var_f_ini hold the last two digits of the year and positions 3-4
            // the month.
            var var_Anio = var_f_ini.Substring(8, 2);
            var var_Mes = var_f_ini.Substring(3, 2);
            // For example, with 7 stored records and "AS" + year + month + "-8" already present,
            // the loop stops at 9 and the new code ends in "-9".
            while (LstRegistros.Any(x => x.cod_ias == "AS" + var_Anio + var_Mes + "-" + var_Correlativo.ToString())) {
                var_Correlativo++;
            }
            string var_cod_ias = "AS" + var_Anio + var_Mes + "-" + var_Correlativo.ToString();
            // A fresh object replaces whatever record the global held before, and pg_pro_ias_mnt
            // reads this object.
            valrarex.Recursos.VarGlobal.pro_ias = new valrarex.Data.ORM.lc_pro_ias();
            valrarex.Recursos.VarGlobal.pro_ias.cod_empresa = valrarex.Recursos.VarGlobal.cod_empresa;
            valrarex.Recursos.VarGlobal.pro_ias.cod_unidad = valrarex.Recursos.VarGlobal.cod_unidad;
            valrarex.Recursos.VarGlobal.pro_ias.usuario = valrarex.Recursos.VarGlobal.cod_usuario;
            valrarex.Recursos.VarGlobal.pro_ias.cod_ias = var_cod_ias;
            valrarex.Recursos.VarGlobal.pro_ias.ini_ias = var_f_ini;
            valrarex.Recursos.VarGlobal.pro_ias.fin_ias = var_f_ini;
            valrarex.Recursos.VarGlobal.pro_ias.titulo = "Nuevo IAS";
            valrarex.Recursos.VarGlobal.pro_ias.num_con = 0;
            valrarex.Recursos.VarGlobal.pro_ias.num_emp = 0;
            // Names the page to go back to once the child maintenance page is done.
            valrarex.Recursos.VarGlobal.ret_ias_hijo = "pg_pro_ias_qry";
            valrarex.Recursos.VarGlobal.pro_ias.usu_crea = valrarex.Recursos.VarGlobal.cod_usuario;
            valrarex.Recursos.VarGlobal.pro_ias.aud_personal = valrarex.Recursos.VarGlobal.cod_personal;
            valrarex.Recursos.VarGlobal.pro_ias.nom_aud_personal = valrarex.Recursos.VarGlobal.nom_personal;
        }
        
        private async void btnModi_Clicked(object sender, EventArgs e) {
            Content.IsEnabled = false;
            pg_Loading loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);
            // The record comes from the CommandParameter bound on the row's button, so the edit
            // page works on the same object shown in the list.
            valrarex.Recursos.VarGlobal.pro_ias = (sender as Button).CommandParameter as valrarex.Data.ORM.lc_pro_ias;
            CargarDetalles();
            
            Recursos.VarGlobal.pro_ias.titulo = "Modificar IAS";
            Recursos.VarGlobal.ret_ias_hijo = "pg_pro_ias_qry";
            await Navigation.PushAsync(new pg_pro_ias_mnt("M") {Title = Recursos.VarGlobal.pro_ias.titulo});
            await Navigation.RemovePopupPageAsync(loadingPage);
            Content.IsEnabled = true;
        }
        
        private void CargarDetalles() {
            var dt_detalle_Datos = new valrarex.Data.DataLite.lc_pro_ias_acto_Data();
            // The record's act list is loaded through Syncr.FiltroIasActo by company and IAS code
            // before the edit page opens.
            Recursos.VarGlobal.pro_ias.lst_lc_pro_ias_acto = Recursos.Syncr.FiltroIasActo(Recursos.VarGlobal.pro_ias.cod_empresa, Recursos.VarGlobal.pro_ias.cod_ias);
        }
        
        private void lvLista_Refreshing(object sender, EventArgs e) {
            ListarRegistros();
            // The reload is synchronous, so the pull-to-refresh spinner can be cleared right after
            // it.
            lvLista.IsRefreshing = false;
        }
        
        private void TapGestureRecognizer_Tapped_sincro(object sender, EventArgs e) {
            // The record is read from the CommandParameter of the label's first gesture
            // recognizer, so that recognizer must be the tap one.
            valrarex.Recursos.VarGlobal.pro_ias = ((((sender as Label).GestureRecognizers[0] as TapGestureRecognizer).CommandParameter) as valrarex.Data.ORM.lc_pro_ias);
            Recursos.VarGlobal._mensaje = new valrarex.Pages.Popup.pg_mensaje(new Pages.Popup.ent_mensaje {
                    ico_mensaje = "fas-cloud-upload-alt",
                    tit_mensaje = "Sincronizado",
                    tex_mensaje = Recursos.VarGlobal.pro_ias.sincronizado ? "Registro Sincronizado" : "Registro NO Sincronizado",
                    col_mensaje = Recursos.VarGlobal.pro_ias.sincronizado ? "#04B404" : "#DF0101",
            });
            Navigation.PushPopupAsync(Recursos.VarGlobal._mensaje);
        }
        
        private async void btnEli_Clicked(object sender, EventArgs e) {
            Content.IsEnabled = false;
            valrarex.Recursos.VarGlobal.pro_ias = (sender as Button).CommandParameter as valrarex.Data.ORM.lc_pro_ias;
            
            // Only the user who created the record can delete it; anyone else gets the validation
            // error popup.
            if (Recursos.VarGlobal.pro_ias.usu_crea == Recursos.VarGlobal.cod_usuario) {
                valrarex.Pages.Popup.pg_confirmacion _mensaje = new valrarex.Pages.Popup.pg_confirmacion(new Pages.Popup.ent_mensaje {
                    tip_mensaje = "WAR",
                    tit_mensaje = "IAS",
                    tex_mensaje = "¿Desea Eliminar Registro?",
                });
                // The confirmation result is awaited before the loading popup appears, and that
                // popup is shown and then removed whether the user confirms or cancels.
                bool result = await _mensaje.Show();
                await Navigation.PushPopupAsync(loadingPage);
                
                if (result) {
                    var atn_pro_hallazgo_Datos = new valrarex.Data.DataLite.lc_pro_ias_Data();
                    atn_pro_hallazgo_Datos.EliminarUno(valrarex.Recursos.VarGlobal.pro_ias);
                    ListarRegistros();
                    // Only codes exactly 12 characters long get a deletion entry queued with
                    // module "AS" and the record code as reference.
                    if (valrarex.Recursos.VarGlobal.pro_ias.cod_ias.Length == 12) {
                        var atn_pro_elimina_Datos = new valrarex.Data.DataLite.lc_pro_elimina_Data();
                        //Insertamos para sincronizar la eliminación
                        valrarex.Data.ORM.lc_pro_elimina var_obj = new valrarex.Data.ORM.lc_pro_elimina {
                            cod_empresa = Recursos.VarGlobal.cod_empresa,
                            cod_unidad = Recursos.VarGlobal.cod_unidad,
                            cod_modulo = "AS",
                            cod_referencia = Recursos.VarGlobal.pro_ias.cod_ias,
                            ip = Recursos.VarGlobal.ip
                        };
                        atn_pro_elimina_Datos.Insertar(var_obj);
                    }
                }
                await Navigation.RemovePopupPageAsync(loadingPage);
            } 
            else {
                Recursos.VarGlobal._mensaje = new valrarex.Pages.Popup.pg_mensaje(new Pages.Popup.ent_mensaje {
                    tip_mensaje = "ERR",
                    tit_mensaje = "Error de validación",
                    tex_mensaje = "No se puede eliminar Hallazgo",
                });
                await Navigation.PushPopupAsync(Recursos.VarGlobal._mensaje);
            }
            Content.IsEnabled = true;
        }
        
        private async void btnMenu_Clicked(object sender, EventArgs e) {
            pg_Loading loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);
            // Opens the master-detail menu modally with "pg_factores" as its argument.
            await Navigation.PushModalAsync(new Pages.MasterMenu.MasterDetailPage1("pg_factores"));
            await Navigation.RemovePopupPageAsync(loadingPage);
        }
        
        private async void Sincronizar() {
            //Verificamos si hay conexión a la base de datos online
            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected) {
                pg_Loading loadingPage = new pg_Loading();
                await Navigation.PushPopupAsync(loadingPage);
                // onLineProIAS runs on a worker thread so the UI thread stays free to show the
                // loading popup.
                await Task.Run(() => Recursos.Syncr.onLineProIAS());
                await Navigation.RemovePopupPageAsync(loadingPage);
                // Listing again after the sync shows the updated sincronizado flags and their
                // colours.
                ListarRegistros();
            }
        }
    }
}
