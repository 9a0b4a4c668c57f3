/*
 * Shows the catalog risks for the current company and the given management system, sorted by name,
 * and lets the user filter them by name. Picking a risk stores its code and name in the global
 * finding ("OB") or task ("AS") record, then pushes that module's edit page. Selection and exit
 * both branch on the module passed to the constructor, and any other module does nothing.
 */
using valrarex.Data;
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Recursos;
using Plugin.Iconize;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Busquedas
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class pg_riesgo : ContentPage
	{
		/// <summary>
		/// Static, so each new page overwrites the module and system seen by every instance.
		/// </summary>
		public static string modulo;
		public static string sistema;
		public List<lc_cat_riesgo> lista_cat_riesgo;
		public pg_riesgo(string cod_modulo, string cod_sisgestion)
		{
            InitializeComponent();
			Xamarin.Forms.NavigationPage.SetHasBackButton(this, false);
            string moduloRetorno = VarGlobal.cod_modulo_ret;

			// The title depends on the global return module, not on the constructor argument.
			if (moduloRetorno == "OB" || moduloRetorno == "AS")
			{
				lbTitulo.Text = "Riesgo";
			}
			
			modulo = cod_modulo;
			sistema = cod_sisgestion;
			CargarRiesgo();
		}
		private void CargarRiesgo()
		{
			lc_cat_riesgo_Data lc_cat_riesgo_Data = new lc_cat_riesgo_Data();
			lista_cat_riesgo = lc_cat_riesgo_Data.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_sisgestion == sistema).OrderBy(x => x.nom_riesgo).ToList();
			for (int i = 0; i < lista_cat_riesgo.Count; i++)
			{
				// Each loaded risk gets the global content value.
				lista_cat_riesgo[i].int_contenido = VarGlobal.i_contenido;
			}
			RiesgoListView.ItemsSource = lista_cat_riesgo;
		}
		private void btnRiesgo_Clicked(object sender, EventArgs e)
		{
			List<lc_cat_riesgo> FiltroArticulos;
			// Filters the full loaded list, not the current view, ignoring case; blank or null
			// text matches every name, so the whole list comes back.
			FiltroArticulos = lista_cat_riesgo.Where(x => x.nom_riesgo.ToUpper().Contains((edRiesgo.Text ?? "").Trim().ToUpper())).ToList();
			RiesgoListView.ItemsSource = (FiltroArticulos);
		}
		private void RiesgoListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			if (sender is ListView lv && e.SelectedItem is lc_cat_riesgo seleccion)
			{
				switch (modulo)
				{
					case "OB":
						VarGlobal.pro_hallazgo.cod_riesgo = seleccion.cod_riesgo;
						VarGlobal.pro_hallazgo.nom_riesgo = seleccion.nom_riesgo;
						
						// An empty finding code opens the edit page in "N" mode, otherwise "B".
						if (VarGlobal.pro_hallazgo.cod_hallazgo == "")
							Navigation.PushAsync(new Pages.Procesos.pg_pro_hallazgo_mnt("N") { Title = VarGlobal.pro_hallazgo.titulo });
						else
							Navigation.PushAsync(new Pages.Procesos.pg_pro_hallazgo_mnt("B") { Title = VarGlobal.pro_hallazgo.titulo });
						break;
					case "AS":
						VarGlobal.pro_tarea.cod_riesgo = seleccion.cod_riesgo;
						VarGlobal.pro_tarea.nom_riesgo = seleccion.nom_riesgo;
						
						Navigation.PushAsync(new Pages.Procesos.pg_pro_ias_tarea("B") { Title = VarGlobal.pro_tarea.titulo });
						break;
				}
			}
		}
		/// <summary>
		/// Goes back without changing the global record.
		/// </summary>
		private void btnSalir_Clicked(object sender, EventArgs e)
		{
			switch (modulo)
			{
				case "OB":
					if (VarGlobal.pro_hallazgo.cod_hallazgo == "")
						Navigation.PushAsync(new Pages.Procesos.pg_pro_hallazgo_mnt("N") { Title = VarGlobal.pro_hallazgo.titulo });
					else
						Navigation.PushAsync(new Pages.Procesos.pg_pro_hallazgo_mnt("B") { Title = VarGlobal.pro_hallazgo.titulo });
					break;
				case "AS":
					Navigation.PushAsync(new Pages.Procesos.pg_pro_ias_tarea("B") { Title = VarGlobal.pro_tarea.titulo });
					break;
			}
		}
		void RiesgoListView_Refreshing(System.Object sender, System.EventArgs e)
		{
			CargarRiesgo();
			// Reset so the list's refresh spinner stops once reloading finishes.
			RiesgoListView.IsRefreshing = false;
		}
	}
}
