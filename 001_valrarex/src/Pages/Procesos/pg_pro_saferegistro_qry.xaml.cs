/*
 * Lists the SAFE START evaluations stored on the device for the current company and unit, and lets
 * the user create, modify and delete them or start a sync. Records pass between pages through
 * VarGlobal.pro_saferegistro: the new and modify handlers fill it with the record, a title and
 * this page's name as the return target, then open the next page. The constructor syncs before
 * listing, and ListarSafes refreshes the list after each delete and sync. While each new, modify
 * and delete handler awaits, the page is disabled and a loading popup is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using valrarex.Pages.Busquedas;
using valrarex.Pages.MasterMenu;
using valrarex.Recursos;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Procesos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_saferegistro_qry : ContentPage
    {
        public pg_pro_saferegistro_qry()
        {
            InitializeComponent();
            this.BindingContext = this;
            // Sincronizar runs synchronously until its first await, so its state reset finishes
            // before the first ListarSafes call, and it lists again when the sync ends.
            Sincronizar();
            ListarSafes();
        }

        #region Eventos

        private void ListarSafes()
        {
            //Variables del Servicio            
            Data.DataLite.lc_pro_saferegistro_Data o_Ligal = new Data.DataLite.lc_pro_saferegistro_Data();

            // Only records whose company and unit match the global session values are shown.
            List<Data.ORM.lc_pro_saferegistro> lista = o_Ligal.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa &&
                                                                                   x.cod_unidad == VarGlobal.cod_unidad).ToList();
            lbiMensaje.Text = "No tiene Evaluaciones SAFE START";
            // The empty-list message is visible only when the filter leaves no records.
            slMensaje.IsVisible = lista.Count <= 0;

            //Resultado
            int valor;
            for (valor = 0; valor < lista.Count; valor++)
            {
                // Synced records get a green status color and unsynced ones red, and each item
                // also gets the global i_etiqueta and i_contenido values for its bindings.
                if (lista[valor].sincronizado)
                    lista[valor].sincr_color = "#04B404";
                else
                    lista[valor].sincr_color = "#DF0101";
                lista[valor].int_etiqueta = VarGlobal.i_etiqueta;
                lista[valor].int_contenido = VarGlobal.i_contenido;
            }

            //Lista
            lvLista.ItemsSource = lista.OrderByDescending(x => x.cod_saferegistro).ToList();
        }

        private void lvLista_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
        }

        private async void btnNue_Clicked(object sender, EventArgs e)
        {
            this.Content.IsEnabled = false;
            pg_Loading loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);
            VarGlobal.pro_saferegistro = new Data.ORM.lc_pro_saferegistro();
            VarGlobal.pro_saferegistro.titulo = "Nuevo SAFESTART";
            VarGlobal.pro_saferegistro.retorno = "pg_pro_saferegistro_qry";

            Data.DataLite.lc_pro_saferegistro_Data o_Ligal = new Data.DataLite.lc_pro_saferegistro_Data();
            List<Data.ORM.lc_pro_saferegistro> lsTodos = o_Ligal.Listar();
            // The sequence counts every stored record, not just those of the current company and
            // unit.
            int numPla = lsTodos.Count + 1;
            string fecSis = DateTime.Now.ToString("dd/MM/yyyy");
            // From "dd/MM/yyyy", position 8 gives the last two year digits and position 3 the
            // month, so with 2 stored records the first candidate is "SF" + yy + MM + "-3".
            string fecva_a = fecSis.Substring(8, 2);
            string fecva_m = fecSis.Substring(3, 2);
            string nueValor = ("SF" + fecva_a + fecva_m + "-" + numPla);
            // The number keeps going up until no stored code matches, so deleted records cannot
            // cause a duplicate code.
            while (lsTodos.Any(x => x.cod_saferegistro == nueValor))
            {
                numPla++;
                nueValor = ("SF" + fecva_a + fecva_m + "-" + numPla);
            }

            VarGlobal.pro_saferegistro.cod_saferegistro = nueValor;
            VarGlobal.pro_saferegistro.nom_ubicacion = "";
            VarGlobal.pro_saferegistro.nom_labor = "";
            VarGlobal.pro_saferegistro.nom_lugar = "";
            VarGlobal.pro_saferegistro.nom_equipo = "";

            // The new record is not saved here; the template page opened with "qry" carries it on
            // from VarGlobal.
            await Navigation.PushAsync(new pg_plantillasafe("qry") { Title = "Seleccionar" });

            await Navigation.RemovePopupPageAsync(loadingPage);
            this.Content.IsEnabled = true;
        }

        //Evento de boton modificar
        private async void btnModi_Clicked(object sender, EventArgs e)
        {
            this.Content.IsEnabled = false;
            pg_Loading loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);
            // The list's own item object becomes the global record, so edits made on the
            // maintenance page change this instance.
            VarGlobal.pro_saferegistro = (sender as Button).CommandParameter as Data.ORM.lc_pro_saferegistro;
            VarGlobal.pro_saferegistro.titulo = "Modificar SAFESTART";
            VarGlobal.pro_saferegistro.retorno = "pg_pro_saferegistro_qry";
            await Navigation.PushAsync(new pg_pro_saferegistro_mnt("M") { Title = VarGlobal.pro_saferegistro.titulo });
            await Navigation.RemovePopupPageAsync(loadingPage);
            this.Content.IsEnabled = true;
        }

        //Evento de boton eliminar
        private async void btnElim_Clicked(object sender, EventArgs e)
        {
            Data.ORM.lc_pro_saferegistro o_Entidad = (sender as Button).CommandParameter as Data.ORM.lc_pro_saferegistro;
            // The dialog title is the record's template name.
            bool result = await DisplayAlert(o_Entidad.nom_safeplantilla, "¿Desea Eliminar Registro?", "Si", "No");
            if (result)
            {
                // EliminarSAFE is async void, so this handler does not wait for the delete to
                // finish.
                EliminarSAFE(o_Entidad);
            }
        }

        private async void EliminarSAFE(Data.ORM.lc_pro_saferegistro o_Entidad)
        {
            this.Content.IsEnabled = false;
            pg_Loading loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);
            Data.DataLite.lc_pro_saferegistro_Data o_Permiso = new Data.DataLite.lc_pro_saferegistro_Data();
            o_Permiso.EliminarUno(o_Entidad);
            // Only codes exactly 12 characters long are written to the deletion table with the
            // session data; shorter codes are only removed locally.
            if (o_Entidad.cod_saferegistro.Length == 12)
            {
                Data.DataLite.lc_pro_elimina_Data o_Elimina = new Data.DataLite.lc_pro_elimina_Data();
                o_Elimina.Insertar(new Data.ORM.lc_pro_elimina
                {
                    cod_empresa = VarGlobal.cod_empresa,
                    cod_unidad = VarGlobal.cod_unidad,
                    cod_modulo = VarGlobal.cod_modulo,
                    cod_referencia = o_Entidad.cod_saferegistro,
                    ip = VarGlobal.ip
                });
            }
            // The list is rebuilt so the deleted record disappears and the empty message updates.
            ListarSafes();
            await Navigation.RemovePopupPageAsync(loadingPage);
            this.Content.IsEnabled = true;
        }

        //evento de refrescar list view
        private void lvLista_Refreshing(object sender, EventArgs e)
        {
            ListarSafes();
            // The spinner is stopped by hand because the list is reloaded synchronously.
            lvLista.IsRefreshing = false;
        }

        //evento de imagen
        private void TapGestureRecognizer_Tapped_sincro(object sender, EventArgs e)
        {
            // The record comes from the CommandParameter of the label's first gesture recognizer.
            VarGlobal.pro_saferegistro = ((sender as Label).GestureRecognizers[0] as TapGestureRecognizer).CommandParameter as Data.ORM.lc_pro_saferegistro;
            VarGlobal._mensaje = new Pages.Popup.pg_mensaje(
                                 new Pages.Popup.ent_mensaje
                                 {
                                     ico_mensaje = "fas-cloud-upload-alt",
                                     tit_mensaje = "Sincronizado",
                                     tex_mensaje = VarGlobal.pro_saferegistro.sincronizado ? "Registro Sincronizado" : "Registro NO Sincronizado",
                                     col_mensaje = VarGlobal.pro_saferegistro.sincronizado ? "#04B404" : "#DF0101"
                                 });
            // The popup shows the record's sync status with the same green and red colors as the
            // list.
            this.Navigation.PushPopupAsync(VarGlobal._mensaje);
        }
        #endregion

        private async void btnMenu_Clicked(object sender, EventArgs e)
        {
            pg_Loading loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);
            // The main menu opens modally with "pg_factores" as its argument.
            await Navigation.PushModalAsync(new MasterDetailPage1("pg_factores"));
            await Navigation.RemovePopupPageAsync(loadingPage);
        }

        private async void Sincronizar()
        {
            // Without a connection no sync happens and the list only shows local data.
            if (CrossConnectivity.Current.IsConnected)
            {
                pg_Loading loadingPage = new pg_Loading();
                Navigation.PushPopupAsync(loadingPage);
                Data.DataLite.lc_pro_saferegistro_Data o_Ligal = new Data.DataLite.lc_pro_saferegistro_Data();
                // Records with a trimmed code under 12 characters, and unsynced records not marked
                // as processing, are picked for a state reset.
                List<Data.ORM.lc_pro_saferegistro> lsSincro = o_Ligal.Listar().Where(x => (x.cod_saferegistro.Trim().Length < 12) || ((!x.sincronizado) && (!x.procesando))).ToList();
                for (int i = 0; i < lsSincro.Count; i++)
                {
                    // Each picked record's processing flag is cleared and saved before the online
                    // sync starts.
                    lsSincro[i].procesando = false;
                    o_Ligal.ModificarEstado(lsSincro[i]);
                }
                // The sync runs on a worker thread so the UI stays responsive while it runs.
                await Task.Run(() => { Recursos.Syncr.onLineProSafeRegistro(); });
                await Navigation.RemovePopupPageAsync(loadingPage);
                // The list is rebuilt after the sync so the status colors show the new sync state.
                ListarSafes();
            }
        }

    }
}
