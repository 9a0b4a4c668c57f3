/*
 * Shows the training records ("capacitaciones") stored on the device for the current company and
 * unit, and lets the user create, modify or delete them or view each one's sync state. The
 * constructor starts Sincronizar and then calls Listar. Sincronizar is not awaited, so Listar runs
 * once Sincronizar reaches its first await, and Sincronizar calls Listar again when it finishes.
 * The record being edited or inspected is handed to the maintenance page and to the popup through
 * VarGlobal.pro_capacitacion, with mode "N" for new or "M" for modify.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using valrarex.Pages.Popup;
using Plugin.Connectivity;
using valrarex.Pages.MasterMenu;

using SQLite;
using valrarex.Recursos;
using valrarex.Data.ORM;
using valrarex.Data.DataLite;
namespace valrarex.Pages.Procesos
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class pg_pro_capacitacion_qry : ContentPage
	{
		public pg_pro_capacitacion_qry ()
		{
			InitializeComponent ();
            BindingContext = this;
            Sincronizar();
            Listar();
		}
        private void Listar()
        {

         
            VarGlobal.cod_modulo_ret = "CA";
            lc_pro_capacitacion_Data objPart = new lc_pro_capacitacion_Data();
            // Only records of the current company and unit are shown, although other screens read
            // the whole table.
            List<lc_pro_capacitacion> ltsentidad = objPart.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad).ToList();
         
            lbiMensaje.Text = "No tiene Capacitaciones";
            // The "No tiene Capacitaciones" panel appears only when the filtered list is empty.
            slMensaje.IsVisible = ltsentidad.Count > 0 ? false : true;

            for (int i = 0; i < ltsentidad.Count; i++)
            {
                // Green marks a synced record and red an unsynced one, the same colours the sync
                // popup uses.
                if (ltsentidad[i].sincronizado)                {                    ltsentidad[i].sincr_color = "#04B404";                }
                else                {                    ltsentidad[i].sincr_color = "#DF0101";                }
                // The quantity is put in front of the unit text, so can_tiempo 3 with nom_tiempo
                // "horas" displays as "3 horas".
                ltsentidad[i].nom_tiempo = ltsentidad[i].can_tiempo.ToString().Trim() + " " + ltsentidad[i].nom_tiempo;
                // When tip_instructor is "I", nom_instructor is kept; any other value shows
                // ext_instructor instead.
                ltsentidad[i].nom_instructor = ltsentidad[i].tip_instructor == "I" ? ltsentidad[i].nom_instructor : ltsentidad[i].ext_instructor;
                ltsentidad[i].int_etiqueta = Recursos.VarGlobal.i_etiqueta;
                ltsentidad[i].int_contenido = Recursos.VarGlobal.i_contenido;
            }
            // The sort compares codes as strings, so "CA2403-9" comes before "CA2403-10" because
            // '9' is greater than '1'.
            lvLista.ItemsSource = ltsentidad.OrderByDescending(x => x.cod_capacitacion).ToList();
        }

        private void lvLista_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {

        }

        private async void btnNue_Clicked(object sender, EventArgs e)
        {
            // Content stays disabled until the editor is pushed, which blocks double taps; it is
            // re-enabled at the end.
            this.Content.IsEnabled = false;

            pg_Loading loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);
 
            VarGlobal.pro_capacitacion = new lc_pro_capacitacion();
            VarGlobal.pro_capacitacion.titulo = "Nueva Capacitación";
            VarGlobal.pro_capacitacion.retorno = "pg_pro_capacitacion_qry";
   
            lc_pro_capacitacion_Data objAud = new lc_pro_capacitacion_Data();
            List<lc_pro_capacitacion> lst_capacitacion = objAud.Listar();
            // numreg counts records of every company and unit, so numbering is shared across the
            // whole table.
            int numreg  = lst_capacitacion.Count + 1;
            string fecha = DateTime.Now.ToString("dd/MM/yyyy");
            // With the "dd/MM/yyyy" format, offset 8 holds the last two digits of the year and
            // offset 3 the month. For 15/03/2024 and 7 existing records, the code is "CA2403-8".
            string cf = fecha.Substring(8,2);
            string cm = fecha.Substring(3,2);
            string codigo = "CA" + cf + cm + "-" + numreg.ToString();
            while (lst_capacitacion.Any(x => x.cod_capacitacion == codigo)) codigo = "CA" + cf + cm + "-" + (++numreg).ToString();

            VarGlobal.pro_capacitacion.cod_empresa = VarGlobal.cod_empresa;
            VarGlobal.pro_capacitacion.cod_unidad = VarGlobal.cod_unidad;
            VarGlobal.pro_capacitacion.cod_capacitacion = codigo;

            pg_pro_capacitacion_mnt pg = new pg_pro_capacitacion_mnt("N");
            pg.Title = VarGlobal.pro_capacitacion.titulo;
            await Navigation.PushAsync(pg);

            await Navigation.RemovePopupPageAsync(loadingPage);
            this.Content.IsEnabled = true;

        }

        private async void btnModi_Clicked(object sender, EventArgs e)
        {
            this.Content.IsEnabled = false;

            pg_Loading loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);

            var capacitacion = (sender as Button).CommandParameter as lc_pro_capacitacion;
            // The record is reloaded from storage by its full key instead of using the bound list
            // item, whose nom_tiempo and nom_instructor were rewritten for display. First throws
            // if the record is missing.
            VarGlobal.pro_capacitacion = new lc_pro_capacitacion_Data().Listar().First(x => x.cod_empresa == capacitacion.cod_empresa && x.cod_unidad == capacitacion.cod_unidad && x.cod_capacitacion == capacitacion.cod_capacitacion);
            VarGlobal.pro_capacitacion.titulo = "Modificar Capacitacion";
            VarGlobal.pro_capacitacion.retorno = "pg_pro_capacitacion_qry";
            
            var pg = new pg_pro_capacitacion_mnt("M");
            pg.Title = VarGlobal.pro_capacitacion.titulo;
            await Navigation.PushAsync(pg);

            await Navigation.RemovePopupPageAsync(loadingPage);
            this.Content.IsEnabled = true;

        }

        private async void btnElim_Clicked(object sender, EventArgs e)    {

            var o_Entidad = (sender as Button).CommandParameter as lc_pro_capacitacion;
            bool answer = await this.DisplayAlert(o_Entidad.cod_capacitacion, "¿Desea Eliminar Registro?", "Si", "No");
            // EliminarCapacitacion is not awaited, so this handler returns as soon as deletion
            // starts.
            if (answer)            {                EliminarCapacitacion(o_Entidad);             }

                        }        private async void EliminarCapacitacion(lc_pro_capacitacion o_Entidad)        {
            this.Content.IsEnabled = false;

            pg_Loading loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);
            

            lc_pro_capacitacion_Data objeta = new lc_pro_capacitacion_Data();
            objeta.EliminarUno(o_Entidad);          
            // A code of exactly 12 characters also gets an entry in the deletion table, holding
            // the company, unit, module and IP. Shorter codes are only removed locally.
            if(o_Entidad.cod_capacitacion.Length == 12)
            {
                lc_pro_elimina_Data objElimina = new lc_pro_elimina_Data();
                objElimina.Insertar(new lc_pro_elimina
                {
                    cod_empresa = Recursos.VarGlobal.cod_empresa,
                    cod_unidad = Recursos.VarGlobal.cod_unidad,
                    cod_modulo = Recursos.VarGlobal.cod_modulo,
                    cod_referencia = o_Entidad.cod_capacitacion,
                    ip = Recursos.VarGlobal.ip,
                });
            }
            Listar();

            await Navigation.RemovePopupPageAsync(loadingPage);
            this.Content.IsEnabled = true;
        }

        private void lvLista_Refreshing(object sender, EventArgs e)
        {
            Listar();
            // Clearing IsRefreshing stops the pull-to-refresh spinner once the list has been
            // rebuilt.
            lvLista.IsRefreshing = false;
        }

        private void TapGestureRecognizer_Tapped_sincro(object sender, EventArgs e)
        {
            // The record is taken from the first gesture recognizer's CommandParameter on the
            // tapped label and kept in the shared global.
            VarGlobal.pro_capacitacion = ((TapGestureRecognizer)((Label)sender).GestureRecognizers[0]).CommandParameter as lc_pro_capacitacion;
            ent_mensaje entMsj = new ent_mensaje();
            entMsj.ico_mensaje = "fas-cloud-upload-alt";
            entMsj.tit_mensaje = "Sincronizado";
            entMsj.tex_mensaje = VarGlobal.pro_capacitacion.sincronizado ? "Registro Sincronizado" : "Registro NO Sincronizado";
            entMsj.col_mensaje = VarGlobal.pro_capacitacion.sincronizado ? "#04B404" : "#DF0101";
            VarGlobal._mensaje = new pg_mensaje(entMsj);
            Navigation.PushPopupAsync(VarGlobal._mensaje);
        }
 
        private async void btnMenu_Clicked(object sender, EventArgs e)
        {
            pg_Loading loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);
            await Navigation.PushModalAsync(new MasterDetailPage1("pg_factores"));
            await Navigation.RemovePopupPageAsync(loadingPage);

        }


        private async void Sincronizar()
        {
            // Without a connection nothing is synced, and only the constructor's Listar fills the
            // page.
            if (CrossConnectivity.Current.IsConnected)
            {

                pg_Loading loadingPage = new pg_Loading();
                Navigation.PushPopupAsync(loadingPage);

                lc_pro_capacitacion_Data objAud = new lc_pro_capacitacion_Data();
                // This selects records whose trimmed code is shorter than 12 characters, or that
                // are neither synced nor processing. Each has procesando reset to false and saved
                // before the upload runs.
                List<lc_pro_capacitacion> ltsAud = objAud.Listar().Where(x => x.cod_capacitacion.Trim().Length < 12 || (!x.sincronizado && !x.procesando)).ToList();
                for (int i = 0; i < ltsAud.Count; i++)
                {
                    ltsAud[i].procesando = false;
                    objAud.ModificarEstado(ltsAud[i]);
                }

                // The upload always starts on a background thread. It is awaited only when some
                // record was selected; otherwise the loading popup closes at once while the upload
                // continues.
                Task tarea = Task.Run(() =>
                {
                    Syncr.onLineProCapacitacion();
                });
                if (ltsAud.Count > 0)
                {
                    await tarea;
                }
                await Navigation.RemovePopupPageAsync(loadingPage);
                // Reloading after the upload refreshes the sync colours.
                Listar();
            }
        }





    }
}
