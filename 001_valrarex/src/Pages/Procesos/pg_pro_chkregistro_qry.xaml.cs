/*
 * Lists the stored checklist evaluations for the current company and unit and lets the user
 * create, edit or delete them. Before display, each record gets progress-bar widths, a sync color,
 * a symptom icon and color, and a location name. The constructor starts Sincronizar without
 * waiting for it, then calls ListarChks. When unsynced records exist, Sincronizar waits for the
 * background upload and lists again. The record to work on is handed to other pages through
 * VarGlobal.pro_chkregistro, and most handlers disable Content and show a pg_Loading popup while
 * they run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using System.Threading;
using System.Threading.Tasks;
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Recursos;
using valrarex.Pages.Busquedas;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;

namespace valrarex.Pages.Procesos
{
	public partial class pg_pro_chkregistro_qry : ContentPage
	{
		public pg_pro_chkregistro_qry ()
		{
			InitializeComponent ();
			BindingContext = this;
			// Sincronizar is async void, so it runs only up to its first await before ListarChks
			// runs here; if sync had pending records, the list is rebuilt again once the upload
			// finishes.
			Sincronizar();
			ListarChks();
		}
		private void ListarChks()
		{
            lc_pro_chkregistro_Data o_data = new lc_pro_chkregistro_Data();
            // Only rows matching both VarGlobal.cod_empresa and VarGlobal.cod_unidad are kept.
            List<lc_pro_chkregistro> Lista = o_data.Listar().Where(x=>x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad).ToList();
            lbiMensaje.Text = "No tiene Evaluaciones";
            // The "No tiene Evaluaciones" panel shows only when the filtered list is empty.
            slMensaje.IsVisible = Lista.Count <= 0;
            for (int i = 0; i < Lista.Count; i++)
            {
                // When ver_cumplimiento is "S", the percentage is por_chkregistro times 100, so
                // 0.75 gives 75; any other value shows a full bar of 100.
                Lista[i].i_avance = Lista[i].ver_cumplimiento == "S" ? Convert.ToInt32(Lista[i].por_chkregistro * 100) : 100;
                Int32 i_avance = Lista[i].i_avance;
                // The bar spans the screen width minus 20 and is split into a filled and a
                // remaining part; for a width of 360 the total is 340, and at 75 percent
                // i_avance_ini is 255 and i_avance_fin is 85.
                Int32 i_total = Convert.ToInt32(App.ScreenSize.Width) - 20;
                Lista[i].i_avance_ini = Convert.ToInt32((i_total * i_avance) / 100.0);
                Lista[i].i_avance_fin = Convert.ToInt32((i_total * (100 - i_avance)) / 100.0);
                if (Lista[i].sincronizado)
                    Lista[i].sincr_color = "#04B404";
                else
                    Lista[i].sincr_color = "#DF0101";
                // Any positive cum_chkregistro shows a red frown and zero or less a green smile,
                // the same test the symptom popup uses.
                if (Lista[i].cum_chkregistro > 0)
                {
                    Lista[i].s_color_00 = "far-frown";
                    Lista[i].s_color_01 = "#DF0101";
                }
                else
                {
                    Lista[i].s_color_00 = "far-smile";
                    Lista[i].s_color_01 = "#04B404";
                }
                // For cod_tipoubicacion values other than "E", "I" and "S", nom_ubicacion keeps
                // whatever was loaded.
                switch (Lista[i].cod_tipoubicacion)
                {
                    case "E"://Equipo
                        Lista[i].nom_ubicacion = Lista[i].ver_ubicacion == "S" ? Lista[i].nom_equipo : "*Sin Ubicación.";
                        break;
                    case "I":// Labor
                        Lista[i].nom_ubicacion = Lista[i].ver_ubicacion == "S" ? Lista[i].nom_labor : "*Sin Ubicación.";
                        break;
                    case "S":// Lugar
                        Lista[i].nom_ubicacion = Lista[i].ver_ubicacion == "S" ? Lista[i].nom_lugar : "*Sin Ubicación.";
                        break;
                }
                Lista[i].int_etiqueta = VarGlobal.i_etiqueta;
                Lista[i].int_contenido = VarGlobal.i_contenido;
            }
            // cod_chkregistro is compared as a string, so the descending order is by text, not by
            // number.
            lvLista.ItemsSource = Lista.OrderByDescending(x => x.cod_chkregistro).ToList();
        }

        private void lvLista_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{

		}
        private async void btnNue_Clicked(object sender, EventArgs e)
        {
            Content.IsEnabled = false;
            pg_Loading loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);
            // A fresh record with empty strings is stored globally; retorno names this page so the
            // following pages know where to come back to.
            VarGlobal.pro_chkregistro = new lc_pro_chkregistro();
            VarGlobal.pro_chkregistro.titulo = "Nuevo";
            VarGlobal.pro_chkregistro.retorno = "pg_pro_chkregistro_qry";
            VarGlobal.pro_chkregistro.cod_chkregistro = "";
            VarGlobal.pro_chkregistro.nom_ubicacion = "";
            VarGlobal.pro_chkregistro.nom_labor = "";
            VarGlobal.pro_chkregistro.nom_lugar = "";
            VarGlobal.pro_chkregistro.nom_equipo = "";
            await Navigation.PushAsync(new pg_plantillachk("qry") { Title = "Seleccionar" });
            await Navigation.RemovePopupPageAsync(loadingPage);
            Content.IsEnabled = true;
        }
        private async void btnModi_Clicked(object sender, EventArgs e)
        {
            Content.IsEnabled = false;
            pg_Loading loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);
            // The button's CommandParameter carries the row's record, which pg_pro_chkregistro_mnt
            // reads from VarGlobal in mode "M".
            VarGlobal.pro_chkregistro = ((Button)sender).CommandParameter as lc_pro_chkregistro;
            // Closed records ("S") only get an alert and are not opened.
            if (VarGlobal.pro_chkregistro.cer_chkregistro == "S")
            {
                await DisplayAlert("Validación", "Evaluación no se puede modificar...", "Aceptar");
            }
            else
            {
                VarGlobal.pro_chkregistro.titulo = "Modificar";
                VarGlobal.pro_chkregistro.retorno = "pg_pro_chkregistro_qry";
                await Navigation.PushAsync(new pg_pro_chkregistro_mnt("M") { Title = VarGlobal.pro_chkregistro .titulo});
            }
            await Navigation.RemovePopupPageAsync(loadingPage);
            Content.IsEnabled = true;
        }
        private async void btnElim_Clicked(object sender, EventArgs e)
        {
            lc_pro_chkregistro o_Entidad = ((Button)sender).CommandParameter as lc_pro_chkregistro;
            // EliminarCHK is async void and is not awaited, so this handler returns while the
            // deletion is still running.
            if (await DisplayAlert(o_Entidad.nom_chkplantilla, "¿Desea Eliminar Evaluación?", "Si", "No"))
            {
                EliminarCHK(o_Entidad);
            }
        }
        async void EliminarCHK(lc_pro_chkregistro o_Entidad)
        {
            Content.IsEnabled = false;
            pg_Loading loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);
            // Only records marked "N" are deleted; any other value goes to the error popup.
            if (o_Entidad.cer_chkregistro == "N")
            {
                lc_pro_chkregistro_Data o_Data = new lc_pro_chkregistro_Data();
                o_Data.EliminarUno(o_Entidad);
                // A code of 12 characters also gets a lc_pro_elimina row with company, unit,
                // module and ip; shorter codes are only removed from the local table.
                if (o_Entidad.cod_chkregistro.Length == 12)
                {
                    lc_pro_elimina_Data o_data1 = new lc_pro_elimina_Data();
                    o_data1.Insertar(new lc_pro_elimina { cod_empresa = VarGlobal.cod_empresa, cod_unidad = VarGlobal.cod_unidad, cod_modulo = VarGlobal.cod_modulo, cod_referencia = o_Entidad.cod_chkregistro, ip = VarGlobal.ip });
                }
                // The list is rebuilt so the deleted row disappears.
                ListarChks();
            }
            else
            {
                VarGlobal._mensaje = new Popup.pg_mensaje(new Popup.ent_mensaje { tip_mensaje = "ERR", tit_mensaje = "Error de validación", tex_mensaje = "Evaluación se encuentra en estado cerrado..." });
                await Navigation.PushPopupAsync(VarGlobal._mensaje);
            }
            await Navigation.RemovePopupPageAsync(loadingPage);
            Content.IsEnabled = true;
        }
        #region lvLista
        private void lvLista_Refreshing(object sender, EventArgs e)
        {
            ListarChks();
            // ListarChks runs synchronously, so the spinner is cleared only after the list is
            // rebuilt.
            lvLista.IsRefreshing = false;
        }
        private void TapGestureRecognizer_Tapped_sincro(object sender, EventArgs e)
        {
            // The record comes from the CommandParameter of the first gesture recognizer on the
            // tapped label.
            var tgs = (sender as Label).GestureRecognizers[0] as TapGestureRecognizer;
            VarGlobal.pro_chkregistro = tgs.CommandParameter as lc_pro_chkregistro;
            VarGlobal._mensaje = new Popup.pg_mensaje(new Popup.ent_mensaje { ico_mensaje = "fas-cloud-upload-alt", tit_mensaje = "Sincronizado", tex_mensaje = VarGlobal.pro_chkregistro.sincronizado ? "Registro Sincronizado" : "Registro NO Sincronizado", col_mensaje = VarGlobal.pro_chkregistro.sincronizado ? "#04B404" : "#DF0101" });
            // The popup push is not awaited; the handler returns at once.
            Navigation.PushPopupAsync(VarGlobal._mensaje);
        }
        private void TapGestureRecognizer_Tapped_cumple(object sender, EventArgs e)
        {
            var tgs = (sender as Label).GestureRecognizers[0] as TapGestureRecognizer;
            VarGlobal.pro_chkregistro = tgs.CommandParameter as lc_pro_chkregistro;
            // The same test as the row icon picks the text and color: a positive cum_chkregistro
            // gives red "Presenta Sintomas", otherwise green.
            VarGlobal._mensaje = new Popup.pg_mensaje(new Popup.ent_mensaje { ico_mensaje = "fas-cloud-upload-alt", tit_mensaje = "Síntomas", tex_mensaje = VarGlobal.pro_chkregistro.cum_chkregistro > 0 ? "Presenta Sintomas" : "No Presenta Sintomas", col_mensaje = VarGlobal.pro_chkregistro.cum_chkregistro > 0  ? "#DF0101" : "#04B404"  });
            Navigation.PushPopupAsync(VarGlobal._mensaje);
        }
        #endregion
        private async void btnMenu_Clicked(object sender, EventArgs e)
        {
            pg_Loading loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);
            // Opens the menu page modally with "pg_factores" as its starting argument.
            await Navigation.PushModalAsync(new valrarex.Pages.MasterMenu.MasterDetailPage1("pg_factores", null));
            await Navigation.RemovePopupPageAsync(loadingPage);
        }
        private async void Sincronizar()
        {
            // Without a connection nothing is synced and no loading popup appears.
            if (CrossConnectivity.Current.IsConnected)
            {
                pg_Loading loadingPage = new pg_Loading();
                await Navigation.PushPopupAsync(loadingPage);
                lc_pro_chkregistro_Data o_Data = new lc_pro_chkregistro_Data();
                // The pending records are counted before the upload starts, and that count decides
                // whether to wait for the upload.
                List<lc_pro_chkregistro> Lista = o_Data.Listar().Where(x => x.sincronizado == false && x.procesando == false).ToList();
                // The upload always starts on the thread pool, but it is awaited only when pending
                // records exist; otherwise the loading popup is removed while the upload may still
                // be running.
                Task tarea = Task.Run(() => {
                    Syncr.onLineProChkRegistro();
                });
                if (Lista.Count > 0)
                {
                    await tarea;
                    ListarChks();
                }
                await Navigation.RemovePopupPageAsync(loadingPage);
            }
        }
    }
}
