/*
 * Shows the stored OPT evaluations of the current company and unit as a list, and lets the user
 * start a new one, modify or delete one, or view its sync state. The constructor calls Sincronizar
 * without awaiting it and then ListarOPTs, so the list is filled at once and again when the sync
 * step finishes. New and modify pass the chosen record to the next page through VarGlobal.pro_opt.
 * Deleting a record whose code has 12 characters also writes a lc_pro_elimina entry.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Xamarin.Forms;

using Rg.Plugins.Popup.Extensions;

using Plugin.Connectivity;

using valrarex.Data.ORM;
using valrarex.Data.DataLite;
using valrarex.Recursos;
using valrarex.Pages.Busquedas;
using valrarex.Pages.MasterMenu;
using valrarex.Pages.Popup;

namespace valrarex.Pages.Procesos
{
	public partial class pg_pro_opt_qry : ContentPage
	{
		public pg_pro_opt_qry()
		{
			InitializeComponent();
			this.BindingContext = this;
			Sincronizar();
			ListarOPTs();
		}
		/// <summary>
		/// Builds each row's display values and binds the list, or shows the empty message when no
		/// record matches the current company and unit.
		/// </summary>
		private void ListarOPTs()
		{
			List<lc_pro_opt> o_lst_opt = new lc_pro_opt_Data().Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad).ToList();

			lbiMensaje.Text = "No tiene Evaluaciones OPT";
			slMensaje.IsVisible = o_lst_opt.Count <= 0;

			for (int i = 0; i < o_lst_opt.Count; i++)
			{
				// por_opt is a fraction: with 0.35 and a screen width of 380, i_avance is 35 and
				// i_total is 360, so i_avance_ini is 126 and i_avance_fin is 234.
				o_lst_opt[i].i_avance = Convert.ToInt32(o_lst_opt[i].por_opt * 100);
				int i_avance = o_lst_opt[i].i_avance;
				int i_total = Convert.ToInt32(App.ScreenSize.Width) - 20;
				o_lst_opt[i].i_avance_ini = Convert.ToInt32(i_total * i_avance / 100d);
				o_lst_opt[i].i_avance_fin = Convert.ToInt32(i_total * (100 - i_avance) / 100d);

				if (o_lst_opt[i].sincronizado)
				{
					o_lst_opt[i].sincr_color = "#04B404";
				}
				else
				{
					o_lst_opt[i].sincr_color = "#DF0101";
				}

				// Any other location type leaves nom_ubicacion as stored.
				switch (o_lst_opt[i].cod_tipoubicacion)
				{
					case "E":
						o_lst_opt[i].nom_ubicacion = o_lst_opt[i].nom_equipo;
						break;
					case "I":
						o_lst_opt[i].nom_ubicacion = o_lst_opt[i].nom_labor;
						break;
					case "S":
						o_lst_opt[i].nom_ubicacion = o_lst_opt[i].nom_lugar;
						break;
				}

				o_lst_opt[i].int_etiqueta = VarGlobal.i_etiqueta;
				o_lst_opt[i].int_contenido = VarGlobal.i_contenido;
			}
			// The sort is by string, so PT codes ending in -9 come before those ending in -10.
			lvLista.ItemsSource = o_lst_opt.OrderByDescending(x => x.cod_opt).ToList();
		}
		void lvLista_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
		}
		private async void btnNue_Clicked(object sender, EventArgs e)
		{
			this.Content.IsEnabled = false;
			pg_Loading loadingPage = new pg_Loading();
			await Navigation.PushPopupAsync(loadingPage);
			VarGlobal.pro_opt = new lc_pro_opt();
			VarGlobal.pro_opt.titulo = "Nuevo OPT";
			VarGlobal.pro_opt.retorno = "pg_pro_opt_qry";
			List<lc_pro_opt> o_lst_opt = new lc_pro_opt_Data().Listar();
			// The counter starts from the count of all stored records, not only this company's,
			// and is raised until the code is unused. With 4 records the first candidate ends in
			// -5.
			int i_corr = o_lst_opt.Count + 1;
			string s_fecha_actual = System.DateTime.Now.ToString("dd/MM/yyyy");
			// With the dd/MM/yyyy format, index 8 gives the last two year digits and index 3 gives
			// the month.
			string s_anio = s_fecha_actual.Substring(8, 2);
			string s_mes = s_fecha_actual.Substring(3, 2);
			while (o_lst_opt.Any(x => x.cod_opt == "PT" + s_anio + s_mes + "-" + i_corr.ToString()))
				i_corr++;
			string s_opt = "PT" + s_anio + s_mes + "-" + i_corr.ToString();
			VarGlobal.pro_opt.cod_opt = s_opt;
			VarGlobal.pro_opt.nom_ubicacion = "";
			VarGlobal.pro_opt.nom_labor = "";
			VarGlobal.pro_opt.nom_lugar = "";
			VarGlobal.pro_opt.nom_equipo = "";

			// pg_pets receives the prepared VarGlobal.pro_opt; the loading popup is removed only
			// after this push completes.
			await Navigation.PushAsync(new pg_pets("qry") { Title = "Seleccionar" });
			await Navigation.RemovePopupPageAsync(loadingPage);
			this.Content.IsEnabled = true;
		}
		async void btnModi_Clicked(object sender, EventArgs e)
		{
			this.Content.IsEnabled = false;
			pg_Loading loadingPage = new pg_Loading();
			await Navigation.PushPopupAsync(loadingPage);
			// The button's CommandParameter carries the row's record.
			VarGlobal.pro_opt = (sender as Button).CommandParameter as lc_pro_opt;
			// Only a cer_opt of S blocks editing.
			if (VarGlobal.pro_opt.cer_opt == "S")
			{
				await DisplayAlert("Validación", "El OPT no se puede modificar...", "Aceptar");
			}
			else
			{
				VarGlobal.pro_opt.titulo = "Modificar OPT";
				VarGlobal.pro_opt.retorno = "pg_pro_opt_qry";
				await Navigation.PushAsync(new pg_pro_opt_mnt("M") { Title = VarGlobal.pro_opt.titulo });
			}
			await Navigation.RemovePopupPageAsync(loadingPage);
			this.Content.IsEnabled = true;
		}
		private async void btnElim_Clicked(object sender, EventArgs e)
		{
			lc_pro_opt o_Entidad = (sender as Button).CommandParameter as lc_pro_opt;
			// The dialog title is the record's nom_pets.
			if (await DisplayAlert(o_Entidad.nom_pets, "¿Desea Eliminar OPT?", "Si", "No"))
			{
				Eliminar(o_Entidad);
			}
		}
		private async void Eliminar(lc_pro_opt o_Entidad)
		{
			this.Content.IsEnabled = false;
			pg_Loading loadingPage = new pg_Loading();
			await Navigation.PushPopupAsync(loadingPage);
			// Only N allows deletion; any other value, S included, shows the closed-state message.
			if (o_Entidad.cer_opt == "N")
			{
				lc_pro_opt_Data o_OPT = new lc_pro_opt_Data();
				o_OPT.EliminarUno(o_Entidad);
				// Only codes of exactly 12 characters are written to lc_pro_elimina after the
				// local delete.
				if (o_Entidad.cod_opt.Length == 12)
				{
					lc_pro_elimina_Data o_Eliminado = new lc_pro_elimina_Data();
					o_Eliminado.Insertar(new lc_pro_elimina()
					{
						cod_empresa = VarGlobal.cod_empresa,
						cod_unidad = VarGlobal.cod_unidad,
						cod_modulo = VarGlobal.cod_modulo,
						cod_referencia = o_Entidad.cod_opt,
						ip = VarGlobal.ip
					});
				}
				// Reloads so the removed row disappears.
				ListarOPTs();
			}
			else
			{
				VarGlobal._mensaje = new pg_mensaje(new ent_mensaje() { tip_mensaje = "ERR", tit_mensaje = "Error de validación", tex_mensaje = "OPT se encuentra en estado cerrado..." });
				await Navigation.PushPopupAsync(VarGlobal._mensaje);
			}
			await Navigation.RemovePopupPageAsync(loadingPage);
			this.Content.IsEnabled = true;
		}
		private void lvLista_Refreshing(object sender, EventArgs e)
		{
			// IsRefreshing is reset here so the pull-to-refresh spinner stops.
			ListarOPTs();
			(sender as ListView).IsRefreshing = false;
		}
		void TapGestureRecognizer_Tapped_sincro(object sender, System.EventArgs e)
		{
			// The record is read from the label's first gesture recognizer.
			VarGlobal.pro_opt = ((sender as Label).GestureRecognizers[0] as TapGestureRecognizer).CommandParameter as lc_pro_opt;
			VarGlobal._mensaje = new pg_mensaje(new ent_mensaje() { ico_mensaje = "fas-cloud-upload-alt", tit_mensaje = "Sincronizado", tex_mensaje = VarGlobal.pro_opt.sincronizado ? "Registro Sincronizado" : "Registro NO Sincronizado", col_mensaje = VarGlobal.pro_opt.sincronizado ? "#04B404" : "#DF0101" });
			Navigation.PushPopupAsync(VarGlobal._mensaje);
		}
		private async void btnMenu_Clicked(object sender, EventArgs e)
		{
			pg_Loading loadingPage = new pg_Loading();
			await Navigation.PushPopupAsync(loadingPage);
			// The menu opens modally on pg_factores.
			await Navigation.PushModalAsync(new MasterDetailPage1("pg_factores", null));
			await Navigation.RemovePopupPageAsync(loadingPage);
		}
		private async void Sincronizar()
		{
			if (CrossConnectivity.Current.IsConnected)
			{
				pg_Loading loadingPage = new pg_Loading();
				// This push is not awaited.
				Navigation.PushPopupAsync(loadingPage);
				List<lc_pro_opt> o_lst_opt = new lc_pro_opt_Data().Listar().Where(x => x.sincronizado == false && x.procesando == false).ToList();
				// The task starts in every case, but it is awaited only when some record is
				// neither synced nor processing. Otherwise the popup closes and the list reloads
				// while the task may still be running.
				Task tarea = System.Threading.Tasks.Task.Run(() => Syncr.onLineProOPT());
				if (o_lst_opt.Count > 0)
				{
					await tarea;
				}
				await Navigation.RemovePopupPageAsync(loadingPage);
				ListarOPTs();
			}
		}
	}
}
