/*
 * Lists the current user's inspections in the company and unit, each titled with how many IP
 * findings reference it, and leads to their findings, a new inspection, deletion, refresh, menu
 * and sync. btnHall sets VarGlobal.pro_hallazgo to a blank IP record pointing at the inspection,
 * plus the header text that pg_pro_hallazgo_qry shows, before opening the menu page on that list.
 * Deletion relies on the computed title, so ListarInspecciones must have run for the row that was
 * tapped.
 */
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Pages.MasterMenu;
using valrarex.Pages.Popup;
using valrarex.Recursos;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Procesos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_inspeccion_qry : ContentPage
    {
        /// <summary>
        /// One loading popup is shared by every handler on this page.
        /// </summary>
        public pg_Loading loadingPage = new pg_Loading();

        public pg_pro_inspeccion_qry()
        {
            InitializeComponent();
            ListarInspecciones();
        }

        private void ListarInspecciones()
        {
            // One data object serves the finding counts of all rows.
            lc_pro_hallazgo_Data data = new lc_pro_hallazgo_Data();
            // Unlike incidents, the list is also filtered by cod_personal, so only the current
            // user's inspections appear.
            List<lc_pro_inspeccion> lista = new lc_pro_inspeccion_Data().Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad && x.cod_personal == VarGlobal.cod_personal).ToList();
            slMensaje.IsVisible = lista.Count <= 0;
            for (int i = 0; i < lista.Count; i++)
            {
                lista[i].int_etiqueta = VarGlobal.i_etiqueta;
                lista[i].int_contenido = VarGlobal.i_contenido;
                // Findings are counted by company, unit, module "IP" and a cod_referencia equal to
                // the inspection code.
                int num_hallazgo = data.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad && x.cod_modulo == "IP" && x.cod_referencia == lista[i].cod_inspeccion).Count();
                // The count becomes the row title: 1 gives "1 Hallazgo", 3 gives "3 Hallazgos" and
                // 0 gives "Sin Hallazgos".
                lista[i].titulo = num_hallazgo > 0 ? num_hallazgo.ToString().Trim() + " Hallazgo" + (num_hallazgo == 1 ? "" : "s") : "Sin Hallazgos";
            }
            InspeccionlistView.ItemsSource = lista.OrderByDescending(x => x.cod_inspeccion).ToList();
        }

        private async void btnHall_Clicked(object sender, EventArgs e)
        {
            VarGlobal.pro_inspeccion = (sender as Button).CommandParameter as lc_pro_inspeccion;
            // With no cod_hallazgo, pg_pro_hallazgo_qry takes this record as its parent scope, so
            // its list shows IP findings of this inspection only.
            VarGlobal.pro_hallazgo = new lc_pro_hallazgo();
            VarGlobal.pro_hallazgo.cod_modulo = "IP";
            VarGlobal.pro_hallazgo.cod_referencia = VarGlobal.pro_inspeccion.cod_inspeccion;
            VarGlobal.pro_hallazgo.cod_sisgestion = VarGlobal.pro_inspeccion.cod_sisgestion;
            // The management system name is looked up by code, and it stays null if no unit system
            // matches.
            VarGlobal.pro_hallazgo.nom_sisgestion = new lc_acc_unidad_sisgestion_Data().Listar().FirstOrDefault(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad && x.cod_sisgestion == VarGlobal.pro_inspeccion.cod_sisgestion)?.nom_sisgestion;
            // These two values make the header line of pg_pro_hallazgo_qry, shown as "Inspección:
            // " followed by the inspection title.
            VarGlobal.tit_inspeccion_hall = VarGlobal.pro_inspeccion.tit_inspeccion;
            VarGlobal.tip_inspeccion_hall = "Inspección";
            VarGlobal.ret_hallazgo_padre = "pg_pro_inspeccion_qry";
            await Navigation.PushModalAsync(new MasterDetailPage1("pg_pro_hallazgo_qry"));
        }

        private async void btnNuevo_Clicked(object sender, EventArgs e)
        {
            // The page is disabled until the form is pushed, so a second tap cannot open another
            // one.
            this.Content.IsEnabled = false;
            await Navigation.PushPopupAsync(loadingPage, true);
            VarGlobal.pro_inspeccion = new lc_pro_inspeccion();
            VarGlobal.pro_inspeccion.titulo = "Nueva Inspección";
            VarGlobal.pro_inspeccion.cod_inspeccion = "";
            VarGlobal.retorno = "pg_pro_inspeccion_qry";
            // Mode "N" opens the form for a new record that has an empty code.
            await Navigation.PushAsync(new pg_pro_inspeccion_mnt("N") { Title = VarGlobal.pro_inspeccion.titulo });
            await Navigation.RemovePopupPageAsync(loadingPage, true);
            this.Content.IsEnabled = true;
        }

        private async void btnEli_Clicked(object sender, EventArgs e)
        {
            var inspeccion = (sender as Button).CommandParameter as lc_pro_inspeccion;
            // An inspection can be deleted only while unsynced and titled "Sin Hallazgos", which
            // means the last count in ListarInspecciones found no findings for it.
            if (!inspeccion.sincronizado && inspeccion.titulo == "Sin Hallazgos")
            {
                bool result = await new pg_confirmacion(new ent_mensaje() { tip_mensaje = "WAR", tit_mensaje = "Inspección", tex_mensaje = "¿Desea Eliminar Registro?" }).Show();
                if (result)
                {
                    new lc_pro_inspeccion_Data().EliminarUno(inspeccion);
                    // Reloading also recomputes the finding counts of the remaining rows.
                    ListarInspecciones();
                }
            }
            else
            {
                VarGlobal._mensaje = new pg_mensaje(new ent_mensaje() { tip_mensaje = "ERR", tit_mensaje = "Error de validación", tex_mensaje = "No se puede eliminar Inspección" });
                await Navigation.PushPopupAsync(VarGlobal._mensaje, true);
            }
        }

        private void InspeccionlistView_Refreshing(object sender, EventArgs e)
        {
            ListarInspecciones();
            // The reload is synchronous, so the refresh indicator can be cleared right after it.
            InspeccionlistView.IsRefreshing = false;
        }

        private async void btnMenu_Clicked(object sender, EventArgs e)
        {
            // The loading popup covers the building of the menu page.
            await Navigation.PushPopupAsync(loadingPage, true);
            await Navigation.PushModalAsync(new MasterDetailPage1("pg_factores"));
            await Navigation.RemovePopupPageAsync(loadingPage, true);
        }

        private async void btnSincro_Clicked(object sender, EventArgs e)
        {
            // Without a connection the tap does nothing.
            if (CrossConnectivity.Current.IsConnected)
            {
                await Navigation.PushPopupAsync(loadingPage, true);
                // Inspections are synced first and findings second, both on a worker thread, and
                // the titles are recounted in the reload afterwards.
                await System.Threading.Tasks.Task.Run(() =>
                {
                    Syncr.onLineProInspeccion();
                    Syncr.onLineProHallazgo("");
                });
                ListarInspecciones();
                await Navigation.RemovePopupPageAsync(loadingPage, true);
            }
        }
    }
}
