/*
 * Lists the stored questionnaire reports for the current company and unit, and lets the user
 * create, modify or delete them, check whether each is synchronized, or open the menu. The
 * constructor builds the list and then starts a background upload when a connection exists. Before
 * opening the next page, the create and modify actions fill the shared VarGlobal.pro_cuestionario
 * and set its retorno to this page's name. While a page is being pushed, these actions disable the
 * content and show a loading popup.
 */
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Pages.Busquedas;
using valrarex.Pages.MasterMenu;
using valrarex.Pages.Popup;
using valrarex.Recursos;
using Rg.Plugins.Popup.Extensions;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Procesos
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class pg_pro_cuestionario_qry : ContentPage
	{
		/// <summary>
		/// Only Nuevo_Clicked reuses this instance; the other handlers each create their own local
		/// loading popup.
		/// </summary>
		public pg_Loading loadingPage = new pg_Loading();
		public pg_pro_cuestionario_qry()
		{
			InitializeComponent();
			// Binding to the page itself lets the XAML bindings resolve against this page's
			// members.
			BindingContext = this;
			ListarCuestionario();
			// The list is not rebuilt when the upload ends; only pull-to-refresh or a deletion
			// reads it again.
			Sincronizar();
			// Sizes follow the shared font size, e.g. i_font_boton 20 gives a 28 by 28 button with
			// corner radius 36.
			btnNuevo.HeightRequest = VarGlobal.i_font_boton + 8;
			btnNuevo.WidthRequest = VarGlobal.i_font_boton + 8;
			btnNuevo.CornerRadius = VarGlobal.i_font_boton + 16;
			il_nuevo.FontSize = VarGlobal.i_font_boton + 12;
			btnInicio.HeightRequest = VarGlobal.i_font_boton + 8;
			btnInicio.WidthRequest = VarGlobal.i_font_boton + 8;
			btnInicio.CornerRadius = VarGlobal.i_font_boton + 16;
			il_inicio.FontSize = VarGlobal.i_font_boton + 12;
		}

		private void ListarCuestionario()
		{
			lc_pro_cuestionario_Data db_lc_pro_cuestionario_Data = new lc_pro_cuestionario_Data();
			// Listar loads every row, and the filtering on company and unit happens in memory.
			List<lc_pro_cuestionario> lst_cuestionario = db_lc_pro_cuestionario_Data.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad).ToList();
			/// Agregar colores Sincronizados
			for (int i = 0; i < lst_cuestionario.Count; i++)
			{
				// The green and red codes match those used by the sync popup in
				// TapGestureRecognizer_Tapped_sincro.
				if (lst_cuestionario[i].sincronizado)
                {
					lst_cuestionario[i].sincr_color = "#04B404";
				}
				else
                {
					lst_cuestionario[i].sincr_color = "#DF0101";
				}
				/// Asignacion de Ubicacion
				switch (lst_cuestionario[i].cod_tipoubicacion)
                {
					case "E":
						lst_cuestionario[i].nom_ubicacion = lst_cuestionario[i].nom_equipo;
						break;
					case "I":
						lst_cuestionario[i].nom_ubicacion = lst_cuestionario[i].nom_labor;
						break;
					case "S":
						lst_cuestionario[i].nom_ubicacion = lst_cuestionario[i].nom_lugar;
						break;
				}
				/// Tamaño Letras
				lst_cuestionario[i].int_etiqueta = VarGlobal.i_etiqueta;
				lst_cuestionario[i].int_contenido = VarGlobal.i_contenido;
			}
			// cod_cuestionario is a string, so ordering is textual: "9" sorts above "10".
			lvLista.ItemsSource = lst_cuestionario.OrderByDescending(x => x.cod_cuestionario).ToList();
		}


		private void lvLista_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
		}

		private async void Nuevo_Clicked(object sender, EventArgs e)
		{
			this.Content.IsEnabled = false;
			await Navigation.PushPopupAsync(loadingPage, true);
			// A blank record with empty code and names is built before pg_cuestionario is opened
			// in "qry" mode.
			VarGlobal.pro_cuestionario = new lc_pro_cuestionario();
			VarGlobal.pro_cuestionario.titulo = "Nuevo Reporte";
			VarGlobal.pro_cuestionario.retorno = "pg_pro_cuestionario_qry";
			VarGlobal.pro_cuestionario.cod_cuestionario = "";
			VarGlobal.pro_cuestionario.nom_ubicacion = "";
			VarGlobal.pro_cuestionario.nom_labor = "";
			VarGlobal.pro_cuestionario.nom_lugar = "";
			VarGlobal.pro_cuestionario.nom_equipo = "";
			await Navigation.PushAsync(new pg_cuestionario("qry") { Title = "Seleccionar" });
			await Navigation.RemovePopupPageAsync(loadingPage, true);
			this.Content.IsEnabled = true;
		}

		private async void btnModi_Clicked(object sender, EventArgs e)
		{
			this.Content.IsEnabled = false;
			pg_Loading loadingPage = new pg_Loading();
			await Navigation.PushPopupAsync(loadingPage, true);
			// The button's CommandParameter is assigned by reference, so titulo and retorno are
			// set on that same object.
			VarGlobal.pro_cuestionario = (sender as Button).CommandParameter as lc_pro_cuestionario;
			VarGlobal.pro_cuestionario.titulo = "Modificar Reporte";
			VarGlobal.pro_cuestionario.retorno = "pg_pro_cuestionario_qry";
			await Navigation.PushAsync(new pg_pro_cuestionario_mnt("M") { Title = VarGlobal.pro_cuestionario.titulo });
			await Navigation.RemovePopupPageAsync(loadingPage, true);
			this.Content.IsEnabled = true;
		}			

		private async void btnElim_Clicked(object sender, EventArgs e)
		{
			lc_pro_cuestionario o_Entidad = (sender as Button).CommandParameter as lc_pro_cuestionario;			
			bool isAnswer = await DisplayAlert(o_Entidad.nom_cuestionario, "¿Desea Eliminar VEO?", "Si", "No");
			if (isAnswer)
			{
				// EliminarVEO is async void and not awaited, so this handler returns before the
				// deletion ends.
				EliminarVEO(o_Entidad);
			}
		}


		private async void EliminarVEO(lc_pro_cuestionario o_Entidad)
		{
			this.Content.IsEnabled = false;
			pg_Loading loadingPage = new pg_Loading();
			await Navigation.PushPopupAsync(loadingPage, true);
			lc_pro_cuestionario_Data db_lc_pro_cuestionario_Data = new lc_pro_cuestionario_Data();			
			db_lc_pro_cuestionario_Data.EliminarUno(o_Entidad);
			// Only codes exactly 12 characters long also get an lc_pro_elimina entry; any other
			// length, such as an empty code, is just removed locally.
			if (o_Entidad.cod_cuestionario.Length == 12)
            {
				lc_pro_elimina_Data db_lc_pro_elimina_Data = new lc_pro_elimina_Data();
				db_lc_pro_elimina_Data.Insertar(new lc_pro_elimina
				{
					cod_empresa = VarGlobal.cod_empresa,
					cod_unidad	= VarGlobal.cod_unidad,
					cod_modulo	= VarGlobal.cod_modulo,
					cod_referencia = o_Entidad.cod_cuestionario,
					ip = VarGlobal.ip
				});
			}
			// Rebuilding the list removes the deleted row from view.
			ListarCuestionario();
			await Navigation.RemovePopupPageAsync(loadingPage, true);
			this.Content.IsEnabled = true;
		}

		private void lvLista_Refreshing(object sender, EventArgs e)
		{
			ListarCuestionario();
			// Listing runs synchronously, so the refresh indicator can be cleared right away.
			lvLista.IsRefreshing = false;
		}

		private void Sincronizar()
		{
			if (CrossConnectivity.Current.IsConnected)
			{
				// The upload runs off the UI thread and is not awaited, so the constructor
				// finishes without waiting for it.
				Task.Run(() =>
				{
					Syncr.SubirProCuestionario();
				});
			}
		}

        private void btnDet_Clicked(object sender, EventArgs e)
        {
			
        }

        private void TapGestureRecognizer_Tapped_sincro(object sender, EventArgs e)
        {
			// The record is read from the label's first gesture recognizer, so that recognizer
			// must be the tap one carrying the item.
			VarGlobal.pro_cuestionario = (((Label)sender).GestureRecognizers[0] as TapGestureRecognizer).CommandParameter as lc_pro_cuestionario;
			VarGlobal._mensaje = new pg_mensaje(new ent_mensaje {
				ico_mensaje = "fas-cloud-upload-alt" ,
				tit_mensaje = "Sincronizado",
				tex_mensaje	= VarGlobal.pro_cuestionario.sincronizado ? "Registro Sincronizado" : "Registro NO Sincronizado",
				col_mensaje = VarGlobal.pro_cuestionario.sincronizado ? "#04B404" : "#DF0101",
			});
			// The popup push is not awaited, and the content stays enabled.
			Navigation.PushPopupAsync(VarGlobal._mensaje, true);
		}

		private async void btnMenu_Clicked(object sender, EventArgs e)
		{
			var loadingPage = new pg_Loading();
			await Navigation.PushPopupAsync(loadingPage, true);
			await Navigation.PushModalAsync(new MasterDetailPage1("pg_gridmenu"));
			await Navigation.RemovePopupPageAsync(loadingPage, true);
		}
	}
}
