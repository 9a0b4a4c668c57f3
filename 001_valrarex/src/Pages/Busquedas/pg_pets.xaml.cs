/*
 * Lists catalogue entries for the current company and unit, newest code first. Picking one fills
 * the shared VarGlobal.pro_opt record with its identity, location, steps, question table and
 * evaluator, then opens pg_pro_opt_mnt in "N" mode. The exit button asks for confirmation and
 * returns to a menu chosen by the code given to the constructor. All state passes through
 * VarGlobal, so its company, unit, user and ip values must already be set before this page loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using valrarex.Recursos;
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using Plugin.Iconize;
using valrarex.Pages.MasterMenu;
using valrarex.Pages.Procesos;
using valrarex.Pages.Popup;
using Rg.Plugins.Popup.Extensions;

namespace valrarex.Pages.Busquedas
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class pg_pets: ContentPage
	{
        
		/// <summary>
		/// Static, so it is shared by every instance and the most recently built page decides where
		/// exiting goes: "qry" and "fac" each have their own destination, and any other value,
		/// including null, goes to the grid menu.
		/// </summary>
		public static String retorno;
		public List<lc_cat_pets> lista_cat_pets;
		public pg_pets (String s_cod)
		{
			InitializeComponent ();
			// Desabilitado el boton de retroceso
			VarGlobal.pro_opt.lst_lc_pro_opt_paso = new List<lc_pro_opt_paso>();
			NavigationPage.SetHasBackButton(this, false);			
			// The title only changes for module "PT"; in any other module the XAML title stays.
			if (VarGlobal.cod_modulo == "PT")
			{
				lb_titulo.Text = "PETS";
			}
			retorno = s_cod;
			CargarPets(s_cod);

		}

		private void CargarPets(String s_cod)
		{
			lc_cat_pets_Data datos = new lc_cat_pets_Data();
			var l_cat_pets = datos.Listar()
				.Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad)
				.ToList();
			PetsListView.ItemsSource = l_cat_pets.OrderByDescending(x => x.cod_pets).ToList();
		}

		async void btnsalir_Clicked(object sender, EventArgs e)
		{
			ent_mensaje objeto = new ent_mensaje{
                tip_mensaje = "WAR",
				tit_mensaje = "PETS",
                tex_mensaje = "¿Seguro que deseas salir?",
            };
			pg_confirmacion confirmacion = new pg_confirmacion(objeto);
			bool accion = await confirmacion.Show();
			// The loading popup is shown whether or not the user confirmed and is removed at the
			// end in both cases, so on cancel it just flashes briefly.
			pg_Loading loadingPage = new pg_Loading();
			await Navigation.PushPopupAsync(loadingPage);
			if (accion)
			{
				switch (retorno)
				{
					case "qry":
						await Navigation.PushModalAsync(new MasterDetailPage1("pg_pro_opt_qry"));
						break;
					case "fac":
						await Navigation.PushModalAsync(new MasterDetailPage1("pg_factores"));
						break;
					default:
						await Navigation.PushModalAsync(new MasterDetailPage1("pg_gridmenu"));
						break;
				}
			}
			await Navigation.RemovePopupPageAsync(loadingPage);

		}

		async void PetsListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			// The page stays disabled until the next screen has been pushed, so repeated taps
			// cannot start a second fill of the shared record.
			Content.IsEnabled = false;
			pg_Loading loadingPage = new pg_Loading();
			await Navigation.PushPopupAsync(loadingPage);
			//selecciono item
			lc_cat_pets item_p = ((ListView)sender).SelectedItem as lc_cat_pets;
			//Asigno al PRO_OPT	
			AsignarPets(item_p);
			//Asigno ubicacion
			UbicacionPets(item_p);
			//Asigno pasos
			CargarPasos(item_p);
			//Asigno tabla pregunta
            CargarTblPreguntas();
			//Asigno evaluador
			VarGlobal.pro_opt.cod_evaluador = VarGlobal.cod_personal;
			VarGlobal.pro_opt.nom_evaluador = VarGlobal.nom_personal;

			// The title comes from whatever titulo the shared record already holds, because none
			// of the steps above sets it.
			await Navigation.PushAsync(new pg_pro_opt_mnt("N"){
				Title = VarGlobal.pro_opt.titulo
            });
			await Navigation.RemovePopupPageAsync(loadingPage);
            Content.IsEnabled = true;

		}

		void CargarPasos(lc_cat_pets entidad)
		{
			lc_cat_pets_paso_Data datos = new lc_cat_pets_paso_Data();
			// Only steps with cal_paso "S" become evaluation steps; if none match, the step list
			// stays empty.
			var lista = datos.Listar()
				.Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_pets == entidad.cod_pets && x.cal_paso =="S")
				.ToList();

			VarGlobal.pro_opt.lst_lc_pro_opt_paso = new List<lc_pro_opt_paso>();
			for (int i = 0; i < lista.Count; i++)
			{
				lc_pro_opt_paso paso = new lc_pro_opt_paso();
				paso.cod_empresa = lista[i].cod_empresa;
				paso.cod_unidad = VarGlobal.cod_unidad;
                paso.num_paso = lista[i].num_paso;
				paso.nom_paso = lista[i].nom_paso;
				// Each step starts at weight 1 and complied 1, with zero counts and empty text and
				// code fields, for the maintenance page to edit.
				paso.pes_paso = 1;
				paso.cum_paso = 1;
				paso.noc_paso = 0;
				paso.noa_paso = 0;
				paso.obs_paso = "";
				paso.rea_paso = "";
				paso.cod_causabas = "";
				paso.cod_tblestado = "";
				paso.cod_tblerror = "";
				paso.usuario = VarGlobal.cod_usuario;
				paso.ip = VarGlobal.ip;
                VarGlobal.pro_opt.lst_lc_pro_opt_paso.Add(paso);
			}

		
		}

		void UbicacionPets(lc_cat_pets entidad)
		{
			String s_tipoubicacion = entidad.cod_tipoubicacion;
			// Each location type clears the two pairs of fields it does not use: "E" keeps equipo,
			// "I" keeps labor and "S" keeps lugar. Any other code leaves every field as it was.
			switch (s_tipoubicacion)
			{
				case "E":
					VarGlobal.pro_opt.nom_tipoubicacion = entidad.nom_tipoubicacion;
					VarGlobal.pro_opt.cod_labor = "";
					VarGlobal.pro_opt.nom_labor = "";
					VarGlobal.pro_opt.cod_lugar = "";
					VarGlobal.pro_opt.nom_lugar = "";
					break;
				case "I":
                	VarGlobal.pro_opt.nom_tipoubicacion = entidad.nom_tipoubicacion;
					VarGlobal.pro_opt.cod_lugar = "";
                	VarGlobal.pro_opt.nom_lugar = "";
					VarGlobal.pro_opt.cod_equipo = "";
					VarGlobal.pro_opt.nom_equipo = "";
					break;
				case "S":
					VarGlobal.pro_opt.nom_tipoubicacion = entidad.nom_tipoubicacion;
					VarGlobal.pro_opt.cod_labor = "";
					VarGlobal.pro_opt.nom_labor = "";
					VarGlobal.pro_opt.cod_equipo = "";
					VarGlobal.pro_opt.nom_equipo = "";
					break;
			}
		}

		void AsignarPets(lc_cat_pets entidad)
		{
			VarGlobal.pro_opt.cod_pets = entidad.cod_pets;
			VarGlobal.pro_opt.nom_pets = entidad.nom_pets;
			VarGlobal.pro_opt.cod_tipoubicacion = entidad.cod_tipoubicacion;
			VarGlobal.pro_opt.nom_tipoubicacion = entidad.nom_tipoubicacion;
			VarGlobal.pro_opt.ip = VarGlobal.ip;
			VarGlobal.pro_opt.usuario = VarGlobal.cod_usuario;
		}

		void CargarTblPreguntas()
		{
            lc_aux_tbldetalle_Data datosAux = new lc_aux_tbldetalle_Data();
			var lista = datosAux.Listar()
				.Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_tblgrupo == "PT5")
			    .ToList();

			VarGlobal.pro_opt.lst_lc_pro_opt_tblpregunta = new List<lc_pro_opt_tblpregunta>();
			for (int i = 0; i < lista.Count; i++)
			{
				lc_pro_opt_tblpregunta pregunta = new lc_pro_opt_tblpregunta();
				pregunta.cod_empresa = lista[i].cod_empresa;
				// The order is parsed from val_tbldetalle, so "3" becomes 3 and a null gives 0,
				// but any non-numeric text makes Convert.ToInt32 throw a FormatException.
				pregunta.ord_tblpregunta = Convert.ToInt32(lista[i].val_tbldetalle);
				pregunta.cod_tblpregunta = lista[i].cod_tbldetalle;
				pregunta.tex_tblpregunta = lista[i].des_tbldetalle;
				pregunta.cum_tblpregunta = 1;
				pregunta.noc_tblpregunta = 0;
				pregunta.obs_tblpregunta = "";
				pregunta.usuario = VarGlobal.cod_usuario;
				pregunta.ip = VarGlobal.ip;
				VarGlobal.pro_opt.lst_lc_pro_opt_tblpregunta.Add(pregunta);
			}


		}
	}
}
