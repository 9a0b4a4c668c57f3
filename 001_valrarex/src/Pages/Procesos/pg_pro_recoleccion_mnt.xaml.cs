/*
 * Edits one collection record kept in the shared VarGlobal.pro_recoleccion object. The constructor
 * copies the company and unit codes, fills the header from the command letter and then draws one
 * card per residue and per evidence. "N" starts an empty record, "B" shows what is already in
 * memory, and "M" also reloads residues and evidences from local data. Residue entries write edits
 * straight back into the shared list. The origin button loads orders from the web API. Saving
 * assigns a code when the record has none, then writes through the local data class and navigates
 * away.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using valrarex.Pages.Popup;
using valrarex.Pages.Busquedas;
using valrarex.Recursos;

using Plugin.Iconize;
using Rg.Plugins.Popup.Extensions;

using System.Net.Http;
using Newtonsoft.Json;
using valrarex.Data.DataLite;
using valrarex.Data.ORM;

using valrarex.Pages.MasterMenu;

namespace valrarex.Pages.Procesos
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class pg_pro_recoleccion_mnt : ContentPage
	{
		public static string ubicacion;
		/// <summary>
		/// Last command letter applied by LoadComando. Only "N" and "M" set it, so a "B" load
		/// leaves whatever value was there before.
		/// </summary>
		public static string s_comando;

		/// <summary>
		/// One popup instance shared by every handler that shows a loading overlay around a
		/// confirmation.
		/// </summary>
		public pg_Loading loadingPage;
		/// <summary>
		/// Order matters here. CargarVariables runs before LoadComando because the "M" loads filter
		/// on the company and unit codes it copies. LoadComando runs before the Mostrar calls
		/// because it is what replaces or reloads the lists they draw.
		/// </summary>
		public pg_pro_recoleccion_mnt(string comando)
		{
			loadingPage = new pg_Loading();
			InitializeComponent();
			OnBackButtonPressed();
			NavigationPage.SetHasBackButton(this, false);
			CargarFontSize();
			CargarVariables();
			LoadComando(comando);
			MostrarResiduo();
			MostrarEvidencias();
		}
		/// <summary>
		/// Captions use VarGlobal.i_etiqueta and values use i_contenido, except that the minute
		/// caption also uses i_contenido.
		/// </summary>
		private void CargarFontSize()
		{
			lbFechaLabel.FontSize = VarGlobal.i_etiqueta;
			dpFechaLabel.FontSize = VarGlobal.i_contenido;
			eti_origen.FontSize = VarGlobal.i_etiqueta;
			lbl_origen.FontSize = VarGlobal.i_contenido;
			eti_reportado.FontSize = VarGlobal.i_etiqueta;
			lbl_reportado.FontSize = VarGlobal.i_contenido;
			lbUbicacionLabel.FontSize = VarGlobal.i_etiqueta;
			pkUbicacionLabel.FontSize = VarGlobal.i_contenido;
			lbHoraLabel.FontSize = VarGlobal.i_etiqueta;
			pkHoraLabel.FontSize = VarGlobal.i_contenido;
			lbMinutoLabel.FontSize = VarGlobal.i_contenido;
			pkMinutoLabel.FontSize = VarGlobal.i_contenido;
			lbl_residuo.FontSize = VarGlobal.i_contenido;
			lbl_evidencia.FontSize = VarGlobal.i_contenido;
		}

		private void LoadComando(string comando)
		{
			DateTime d_fec = dpFecha.Date;
			// TimeOfDay.ToString gives "hh:mm:ss" followed by fractional seconds, so characters
			// 0-1 are the hour and characters 3-4 are the minute.
			string t_hor = (DateTime.Now).TimeOfDay.ToString();
			switch (comando)
			{
				case "N":
					VarGlobal.pro_recoleccion.cod_recoleccion = "";
					VarGlobal.pro_recoleccion.fec_recoleccion = d_fec.ToString("dd/MM/yyyy") + " " + t_hor;
					// Keeps 19 characters: the 10-character dd/MM/yyyy date, a space and hh:mm:ss,
					// dropping the fractional seconds. Later code reads the hour at index 11, the
					// minute at 14 and the year digits at 8 on this layout.
					VarGlobal.pro_recoleccion.fec_recoleccion = VarGlobal.pro_recoleccion.fec_recoleccion.Substring(0, 19);
					VarGlobal.pro_recoleccion.lst_lc_pro_recoleccion_residuo = new List<lc_pro_recoleccion_residuo>();

					dpFechaLabel.Text = d_fec.ToString("dd/MM/yyyy");
					pkHoraLabel.Text = t_hor.Substring(0, 2);
					pkMinutoLabel.Text = t_hor.Substring(3, 2);
					lbl_reportado.Text = VarGlobal.nom_personal;
					lbl_cod_personal.Text = VarGlobal.cod_personal;
					VarGlobal.pro_recoleccion.cod_personal = VarGlobal.cod_personal;
					VarGlobal.pro_recoleccion.nom_personal = VarGlobal.nom_personal;
					s_comando = "N";

					break;
				// Dates the label from the picker, not from the stored string, and reads hour and
				// minute from the stored fec_recoleccion. If the record has no responsible name,
				// it falls back to the logged-in user.
				case "B":
					dpFechaLabel.Text = d_fec.ToString("dd/MM/yyyy");
					pkHoraLabel.Text = VarGlobal.pro_recoleccion.fec_recoleccion.Substring(11, 2); ;
					pkMinutoLabel.Text = VarGlobal.pro_recoleccion.fec_recoleccion.Substring(14, 2);
					lbl_origen.Text = VarGlobal.pro_recoleccion.nom_modulo + " N° " + VarGlobal.pro_recoleccion.cod_referencia;
					pkUbicacionLabel.Text = VarGlobal.pro_recoleccion.nom_ubicacion;
					if (string.IsNullOrEmpty(VarGlobal.pro_recoleccion.nom_personal))
					{
						lbl_reportado.Text = VarGlobal.nom_personal;
						lbl_cod_personal.Text = VarGlobal.cod_personal;
					}
					else
					{
						lbl_reportado.Text = VarGlobal.pro_recoleccion.nom_personal;
						lbl_cod_personal.Text = VarGlobal.pro_recoleccion.cod_personal;
					}
					break;
				// Restores every header field from the stored record and replaces both lists with
				// rows read from local storage before they are drawn.
				case "M":
					dpFechaLabel.Text = VarGlobal.pro_recoleccion.fec_recoleccion.Substring(0, 10); ;
					pkHoraLabel.Text = VarGlobal.pro_recoleccion.fec_recoleccion.Substring(11, 2);
					pkMinutoLabel.Text = VarGlobal.pro_recoleccion.fec_recoleccion.Substring(14, 2);
					lbl_origen.Text = VarGlobal.pro_recoleccion.nom_modulo + " N° " + VarGlobal.pro_recoleccion.cod_referencia;
					pkUbicacionLabel.Text = VarGlobal.pro_recoleccion.nom_ubicacion;
					lbl_cod_personal.Text = VarGlobal.pro_recoleccion.cod_personal;
					lbl_reportado.Text = VarGlobal.pro_recoleccion.nom_personal;
					CargarResiduo();
					CargarEvidencias();
					s_comando = "M";
					break;
				default:
					break;
			}
		}

		private void CargarVariables()
		{
			VarGlobal.pro_recoleccion.cod_empresa = VarGlobal.cod_empresa;
			VarGlobal.pro_recoleccion.cod_unidad = VarGlobal.cod_unidad;
		}
		/// <summary>
		/// Takes every stored residue row whose company and collection code match the current
		/// record and makes that list the record's residue list.
		/// </summary>
		private void CargarResiduo()
		{
			lc_pro_recoleccion_residuo_Data dataResi = new lc_pro_recoleccion_residuo_Data();
			List<lc_pro_recoleccion_residuo> lst_residuo = dataResi.Listar().Where(x => x.cod_empresa == VarGlobal.pro_recoleccion.cod_empresa && 
				x.cod_recoleccion == VarGlobal.pro_recoleccion.cod_recoleccion).ToList();
			VarGlobal.pro_recoleccion.lst_lc_pro_recoleccion_residuo = lst_residuo;
		}
		/// <summary>
		/// Builds one card per residue: a trash icon with the residue name, a quantity entry and a
		/// comment entry. With a null list, nothing is drawn and the counter caption is left as it
		/// is.
		/// </summary>
		private void MostrarResiduo()
		{
			var lst_residuo = VarGlobal.pro_recoleccion.lst_lc_pro_recoleccion_residuo;
			if (lst_residuo != null)
			{
				lbl_residuo.Text = "Residuos (" + lst_residuo.Count.ToString().Trim() + ")";
				for (int i = 0; i < lst_residuo.Count; i++)
				{

					// Only its Text is used, as the residue code copied into the entries'
					// placeholders. The label is never added to a layout.
					var lbl_cod = new Label
					{
						Text = Convert.ToString(lst_residuo[i].cod_residuo),
						TextColor = Color.Black,
						IsVisible = false
					};

					StackLayout stRes = new StackLayout
					{
						Orientation = StackOrientation.Horizontal,
						HorizontalOptions = LayoutOptions.Fill,
						Margin = new Thickness(0, 0, 0, 1),
						Padding = new Thickness(20, 0, 10, 0),
						BackgroundColor = Color.White,
						Children =
						{
							new Label
							{
								Text = "Cantidad",
								TextColor = Color.FromHex("#5F6A6A"),
								VerticalOptions = LayoutOptions.Center,
								FontSize = 12
							},
						}
					};


					// The residue code travels in Placeholder, with a transparent colour so it
					// stays invisible. EdCantidad_TextChanged reads it back to find the matching
					// row.
					var lbl_can = new Entry
					{
						Text = Convert.ToString(lst_residuo[i].can_residuo),
						TextColor = Color.Black,
						Placeholder = lbl_cod.Text,
						PlaceholderColor = Color.Transparent,
						FontSize = VarGlobal.i_contenido,
						WidthRequest = 100,
						Keyboard = Keyboard.Numeric,
						HorizontalTextAlignment=TextAlignment.Center
					};
					lbl_can.TextChanged += EdCantidad_TextChanged;
					stRes.Children.Add(lbl_can);


					StackLayout stResC = new StackLayout
					{
						Orientation = StackOrientation.Horizontal,
						HorizontalOptions = LayoutOptions.Fill,
						Margin = new Thickness(0, 0, 0, 1),
						Padding = new Thickness(20, 0, 10, 0),
						BackgroundColor = Color.White,
						Children =
						{
							new Label
							{
								Text = "Comentarios",
								TextColor = Color.FromHex("#5F6A6A"),
								VerticalOptions = LayoutOptions.Center,
								FontSize = 12
							},
						}
					};
					var lblcom = new Entry
					{
						Text = Convert.ToString(lst_residuo[i].com_residuo),
						TextColor = Color.Black,
						Placeholder = lbl_cod.Text,
						PlaceholderColor = Color.Transparent,
						FontSize = VarGlobal.i_contenido,
						Keyboard = Keyboard.Text,
						HorizontalOptions = LayoutOptions.FillAndExpand,
					};
					lblcom.TextChanged += EdComentario_TextChanged;
					stResC.Children.Add(lblcom);

					StackLayout stRes2 = new StackLayout
					{
						Orientation = StackOrientation.Horizontal,
						HorizontalOptions = LayoutOptions.Fill,
						Margin = new Thickness(0, 0, 0, 1),
						Padding = new Thickness(0, 0, 10, 0),
						BackgroundColor = Color.White,
						Children =
						{
							new IconImage
							{
								Icon="fas-trash",
								IconColor=Color.Black,
								VerticalOptions=LayoutOptions.Center,
								IconSize=16,
								WidthRequest=30,
								HeightRequest=30
							},
							new Label
							{
								Text = lst_residuo[i].nom_residuo,
								TextColor = Color.Black,
								FontSize=12,
								HorizontalOptions = LayoutOptions.FillAndExpand,
								VerticalOptions = LayoutOptions.Center
							}
						}
					};
					StackLayout stRes3 = new StackLayout
					{
						Orientation = StackOrientation.Vertical,
						HorizontalOptions = LayoutOptions.FillAndExpand,
						Padding=new Thickness(0,5,0,2),
						BackgroundColor = Color.White,
						WidthRequest= App.ScreenSize.Width*0.8,
						Children =
						{
							stRes2,
							stRes,
							stResC
						}


					};
					stDetRes.Children.Add(stRes3);
				}

			}
		}
		/// <summary>
		/// Runs on every keystroke. It parses the text and stores the value on every residue whose
		/// code equals the entry's placeholder, so duplicate codes all receive the same quantity.
		/// </summary>
		private void EdCantidad_TextChanged(object sender, EventArgs e)
		{
			string cod = ((Entry)sender).Placeholder;
			decimal cantidad;
			try
			{
				// Text that Convert.ToDecimal cannot parse, such as an empty string, throws and is
				// stored as 0. Parsing follows the current culture's decimal separator.
				cantidad = Convert.ToDecimal(((Entry)sender).Text);
			}
			catch (Exception)			{
				cantidad = Convert.ToDecimal("0");
			}
			var lst_residuo = VarGlobal.pro_recoleccion.lst_lc_pro_recoleccion_residuo;
			for (int i = 0; i < lst_residuo.Count; i++)
			{
				if (cod == lst_residuo[i].cod_residuo)
				{
					lst_residuo[i].can_residuo = cantidad;
				}
			}
			VarGlobal.pro_recoleccion.lst_lc_pro_recoleccion_residuo = new List<lc_pro_recoleccion_residuo>();
			VarGlobal.pro_recoleccion.lst_lc_pro_recoleccion_residuo = lst_residuo;
		}
		/// <summary>
		/// Same lookup by placeholder code as the quantity handler, but the raw text is stored with
		/// no conversion.
		/// </summary>
		private void EdComentario_TextChanged(object sender, EventArgs e)
		{
			string cod = ((Entry)sender).Placeholder;
			string com = ((Entry)sender).Text;
			var lst_residuo = VarGlobal.pro_recoleccion.lst_lc_pro_recoleccion_residuo;
			for (int i = 0; i < lst_residuo.Count; i++)
			{
				if (cod == lst_residuo[i].cod_residuo)
				{
					lst_residuo[i].com_residuo = com;
				}
			}
			VarGlobal.pro_recoleccion.lst_lc_pro_recoleccion_residuo = new List<lc_pro_recoleccion_residuo>();
			VarGlobal.pro_recoleccion.lst_lc_pro_recoleccion_residuo = lst_residuo;
		}


		/// <summary>
		/// The loading popup is shown and removed whether or not the user confirmed. Navigation
		/// back happens only on a yes.
		/// </summary>
		private async void btn_salir_Clicked(object sender, EventArgs e)
		{
			pg_confirmacion _confirmacion = new pg_confirmacion(new ent_mensaje { tip_mensaje = "WAR", tit_mensaje = "Recolección", tex_mensaje = "¿Seguro que deseas salir?" });
			bool result = await _confirmacion.Show();

			//show loading
			await Navigation.PushPopupAsync(loadingPage);

			if (result)
			{
				Retornar();
			}

			//hide loading
			await Navigation.RemovePopupPageAsync(loadingPage);


		}

		/// <summary>
		/// Pushes a new master-detail page modally. The grid menu is chosen only when
		/// VarGlobal.retorno is exactly "pg_gridmenu"; any other value goes to the query page.
		/// </summary>
		private async void Retornar()
		{
			string pag_retorno = "";
			if (VarGlobal.retorno == "pg_gridmenu")
			{
				pag_retorno = "pg_gridmenu";
			}
			else
			{
				pag_retorno = "pg_pro_recoleccion_qry";
			}
			await Navigation.PushModalAsync(new MasterDetailPage1(pag_retorno, null));

		}
		private async void btn_grabar_Clicked(object sender, EventArgs e)
		{
			// ValidarRecoleccion returns true when a check failed, so the save prompt appears only
			// when every check passes.
			if (!ValidarRecoleccion())
			{
				pg_confirmacion _confirmacion = new pg_confirmacion(new ent_mensaje { tip_mensaje = "INF", tit_mensaje = "Recoleccion", tex_mensaje = "¿Desea Grabar Registro?" });
				bool result = await _confirmacion.Show();

				//show loading
				await Navigation.PushPopupAsync(loadingPage);

				if (result)
				{
					lc_pro_recoleccion_Data dataReco = new lc_pro_recoleccion_Data();
					if (string.IsNullOrEmpty(VarGlobal.pro_recoleccion.cod_recoleccion))
					{
						var lstReco = dataReco.Listar();
						// The new code is cod_modulo + yy + MM + "-" + n, with yy at index 8 and
						// MM at index 3 of the dd/MM/yyyy date. n starts at the stored count plus
						// one. With 4 stored records it tries 5, and moves on to 6, 7 and so on
						// while that code already exists.
						int nCorrelativo = lstReco.Count + 1;
						string strAnio = VarGlobal.pro_recoleccion.fec_recoleccion.Substring(8, 2);
						string strMes = VarGlobal.pro_recoleccion.fec_recoleccion.Substring(3, 2);
						while (lstReco.Any(x => x.cod_recoleccion == VarGlobal.cod_modulo + strAnio + strMes + "-" + nCorrelativo.ToString())) nCorrelativo++;
						string strNumero = VarGlobal.cod_modulo + strAnio + strMes + "-" + nCorrelativo.ToString();
						VarGlobal.pro_recoleccion.cod_recoleccion = strNumero;

						// The responsible person is copied from the labels only when a code is
						// being assigned here.
						VarGlobal.pro_recoleccion.cod_personal = lbl_cod_personal.Text;
						VarGlobal.pro_recoleccion.nom_personal = lbl_reportado.Text;

					}
					// Every save, new or existing, clears the synchronised flag and goes through
					// Modificar.
					VarGlobal.pro_recoleccion.sincronizado = false;
					dataReco.Modificar(VarGlobal.pro_recoleccion);
					Retornar();
				}

				//hide loading
				await Navigation.RemovePopupPageAsync(loadingPage);
			}
		}

		/// <summary>
		/// Posts a filter of company, unit and the fixed status values to "rep_orden" and offers
		/// the returned orders in a list popup. A non-success status or an empty list shows a
		/// message popup instead.
		/// </summary>
		private async void btn_origen_Clicked(object sender, EventArgs e)
		{
			bool b_error = false;
			lc_pro_orden_Data dataOrden = new lc_pro_orden_Data();
			lc_pro_orden_ubicacion_Data dataUbiOrden = new lc_pro_orden_ubicacion_Data();
			var lst_orden = new List<lc_pro_orden>();
			HttpResponseMessage _HttpResponse = VarGlobal.LoadWebApiPost("rep_orden", new lc_pro_orden
			{
				cod_empresa = VarGlobal.cod_empresa,
				cod_unidad = VarGlobal.cod_unidad,
				cod_estado="02",
				estado="A"
			});
			if (_HttpResponse.IsSuccessStatusCode)
			{
				// The body is read by blocking on .Result, so the UI thread waits until the
				// content arrives.
				lst_orden = JsonConvert.DeserializeObject<List<lc_pro_orden>>(_HttpResponse.Content.ReadAsStringAsync().Result);
				if (lst_orden.Count > 0)
				{
					var items = new List<ent_mensaje>();
					VarGlobal.tit_mensaje = "OT FIRMADAS";

					for (int i = 0; i < lst_orden.Count; i++)
					{
						items.Add(new ent_mensaje { cod_mensaje = lst_orden[i].cod_orden, ico_mensaje = "fas-check", tex_mensaje = lst_orden[i].cod_orden + " - (" + lst_orden[i].fec_orden + ")" });
					}

					pg_lista _lista = new pg_lista(items);
					string cod_ot = await _lista.Show();
					// A null result means no order was picked, and the record is left unchanged.
					if (cod_ot != null)
					{
						VarGlobal.pro_recoleccion.cod_modulo = "OT";
						VarGlobal.pro_recoleccion.cod_referencia = cod_ot;
						VarGlobal.pro_recoleccion.com_recoleccion = "Recolección generada desde la OT N."+ cod_ot;
						// The origin is recorded as module "OT" with the chosen order code. The
						// ubicaciones page receives the full order list, and the labels are then
						// refreshed from the shared record's location fields.
						await Navigation.PushAsync(new pg_ordenubi(lst_orden) { Title = "Ubicaciones OT N°: " + VarGlobal.pro_recoleccion.cod_referencia });
						lbl_origen.Text = VarGlobal.pro_recoleccion.cod_referencia;
						pkUbicacionLabel.Text = VarGlobal.pro_recoleccion.nom_tipoubicacion + " : " + VarGlobal.pro_recoleccion.nom_ubicacion;
					}
				}
				else
				{
					b_error = true;
					VarGlobal._mensaje = new pg_mensaje(new ent_mensaje { tip_mensaje = "WAR", tit_mensaje = "Advertencia", tex_mensaje = "No existen OT Firmadas" });
				}
			}
			else
			{
				b_error = true;
				VarGlobal._mensaje = new pg_mensaje(new ent_mensaje { tip_mensaje = "ERR", tit_mensaje = "Error", tex_mensaje = "Problemas con la señal de internet" });
			}

			if (b_error)
			{
				await Navigation.PushPopupAsync(VarGlobal._mensaje, true);

			}

		}

		/// <summary>
		/// Sets VarGlobal.retorno to this page's name. Because that is not "pg_gridmenu", a later
		/// Retornar from here goes to the query page. The personnel page opens only for the "Rep"
		/// command parameter.
		/// </summary>
		private void btn_reportado_Clicked(object sender, EventArgs e)
		{
			VarGlobal.retorno = "";
			VarGlobal.retorno = "pg_pro_recoleccion_mnt";
			var button = sender as Button;
			var parameter = button.CommandParameter as string;
			if (parameter != null)
			{
				if (parameter == "Rep")
				{
					Navigation.PushAsync(new pg_personal("GR", "Rep", "") { Title = "Seleccionar" });
				}
			}

		}

		/// <summary>
		/// The checks run in the order responsible, origin, location, and the !bErr guards keep
		/// only the first failing message. The error popup is pushed without being awaited before
		/// the result returns.
		/// </summary>
		private bool ValidarRecoleccion()
		{
			bool bErr = false;
			string strMensaje = "";

			if (string.IsNullOrEmpty(lbl_reportado.Text) && !bErr)
			{
				bErr = true;
				strMensaje = "Seleccionar Responsable...";
			}
			if (string.IsNullOrEmpty(lbl_origen.Text) && !bErr)
			{
				bErr = true;
				strMensaje = "Seleccionar Orden de Trabajo...";
			}
			if (string.IsNullOrEmpty(pkUbicacionLabel.Text) && !bErr)
			{
				bErr = true;
				strMensaje = "Seleccionar Ubicación...";
			}
			if (bErr)
			{
				VarGlobal._mensaje = new pg_mensaje(new ent_mensaje { tip_mensaje = "ERR", tit_mensaje = "Error de validación", tex_mensaje = strMensaje });
				Navigation.PushPopupAsync(VarGlobal._mensaje, true);
			}


			return bErr;
		}
		//Fecha
		private void dpFecha_DateSelected(object sender, DateChangedEventArgs e)
		{
			DateTime selectedDate = ((DatePicker)sender).Date;
			dpFechaLabel.Text = selectedDate.ToString("dd/MM/yyyy");
			VarGlobal.pro_recoleccion.fec_recoleccion = selectedDate.ToString("dd/MM/yyyy") + VarGlobal.pro_recoleccion.fec_recoleccion.Substring(10);
		}

		private void dpFechaLabel_Tapped(object sender, EventArgs e)
		{
			dpFecha.Focus();
		}

		/// <summary>
		/// Rebuilds hor_recoleccion as "HH:mm" from both labels. fec_recoleccion keeps the time it
		/// was given when loaded.
		/// </summary>
		private void pkHora_SelectedIndexChanged(object sender, EventArgs e)
		{
			object selectedItem = ((Picker)sender).SelectedItem;
			pkHoraLabel.Text = selectedItem.ToString();
			VarGlobal.pro_recoleccion.hor_recoleccion = pkHoraLabel.Text + ":" + pkMinutoLabel.Text;
		}

		private void pkMinuto_SelectedIndexChanged(object sender, EventArgs e)
		{
			object selectedItem = ((Picker)sender).SelectedItem;
			pkMinutoLabel.Text = selectedItem.ToString();
			VarGlobal.pro_recoleccion.hor_recoleccion = pkHoraLabel.Text + ":" + pkMinutoLabel.Text;
		}
		private void pkHoraLabel_Tapped(object sender, EventArgs e)
		{
			pkHora.Focus();
		}

		private void pkMinutoLabel_Tapped(object sender, EventArgs e)
		{
			pkMinuto.Focus();
		}

		/// <summary>
		/// Sets the return module to "GR", the same module code CargarEvidencias filters on.
		/// </summary>
		private void IconButton_Clicked(object sender, EventArgs e)
		{
			VarGlobal.cod_modulo_ret = "GR";
			Navigation.PushAsync(new pg_evidencia() { Title = "Agregar Evidencia" });

		}

		/// <summary>
		/// Matches evidence rows on company, unit, module "GR" and the collection code, and makes
		/// them the record's evidence list.
		/// </summary>
		private void CargarEvidencias()
		{
			lc_pro_evidencia_Data dataEv = new lc_pro_evidencia_Data();
			List<lc_pro_evidencia> lst_ev = dataEv.Listar().Where(x => x.cod_empresa == VarGlobal.pro_recoleccion.cod_empresa && x.cod_unidad == VarGlobal.pro_recoleccion.cod_unidad
			&& x.cod_modulo == "GR" && x.cod_referencia == VarGlobal.pro_recoleccion.cod_recoleccion).ToList();
			VarGlobal.pro_recoleccion.lst_lc_pro_evidencia = lst_ev;
		}
		/// <summary>
		/// Builds one card per evidence: the image, a delete button whose CommandParameter holds
		/// num_evidencia, and the comment. With a null list, nothing is drawn.
		/// </summary>
		private void MostrarEvidencias()
		{
			var lst_ev = VarGlobal.pro_recoleccion.lst_lc_pro_evidencia;
			if (lst_ev != null)
			{
				lbl_evidencia.Text = "Evidencias (" + lst_ev.Count.ToString().Trim() + ")";
				for (int i = 0; i < lst_ev.Count; i++)
				{
					IconButton del = new IconButton
					{
						WidthRequest = 40,
						Text = "fas-times",
						BackgroundColor = Color.Transparent,
						HorizontalOptions = LayoutOptions.EndAndExpand,
						FontSize = 20,
						TextColor = Color.FromHex("#B40404"),
						CommandParameter = lst_ev[i].num_evidencia
					};
					del.Clicked += btnEliImagenClicked;
					// Each image gets its own MemoryStream over the stored bytes. The source
					// factory returns that same stream instance every time it is called.
					Stream stream = new MemoryStream(lst_ev[i].dat_evidencia);
					Image img1 = new Image
					{
						Source = ImageSource.FromStream(() => { return stream; }),
						WidthRequest = 150,
						HeightRequest = 150
					};
					Label lbl = new Label
					{
						Text = lst_ev[i].com_evidencia,
						TextColor = Color.Black,
						HorizontalOptions = LayoutOptions.FillAndExpand,
						FontSize = VarGlobal.i_etiqueta,
						FontFamily = "Asap-Regular.ttf#Asap-Regular"
					};
					StackLayout stRes = new StackLayout
					{
						Orientation = StackOrientation.Horizontal,
						HorizontalOptions = LayoutOptions.Fill,
						Margin = new Thickness(0, 0, 0, 1),
						Padding = new Thickness(10, 10, 10, 10),
						BackgroundColor = Color.White,
						Children =
						{
							img1,
							new StackLayout
							{
								Orientation = StackOrientation.Vertical,
								HorizontalOptions = LayoutOptions.FillAndExpand,
								Margin = new Thickness(0, 0, 0, 1),
								BackgroundColor = Color.White,
								Spacing = 0,
								Children =
								{
									del,
									lbl
								}
							}
						}
					};
					stDetEvi.Children.Add(stRes);
				}
			}
		}
		/// <summary>
		/// After confirmation, removes from the in-memory list every evidence whose number equals
		/// the button's parameter. Then it pushes a fresh page with "B", which redraws from that
		/// list without reading storage.
		/// </summary>
		private async void btnEliImagenClicked(object sender, EventArgs e)
		{
			pg_confirmacion _confirmacion = new pg_confirmacion(new ent_mensaje { tip_mensaje = "INF", tit_mensaje = "Evidencias", tex_mensaje = "¿Desea Eliminar Evidencia?" });
			bool result = await _confirmacion.Show();

			//show loading
			await Navigation.PushPopupAsync(loadingPage);

			if (result)
			{
				var parameter = ((Button)sender).CommandParameter;
				var lst_ev = VarGlobal.pro_recoleccion.lst_lc_pro_evidencia;
				for (int i = 0; i < lst_ev.Count; i++)
				{
					if (lst_ev[i].num_evidencia == Convert.ToInt32(parameter))
					{
						lst_ev.RemoveAt(i);
						// Stepping back one index after RemoveAt makes the loop check the element
						// that shifted into the removed slot.
						i--;
					}
				}
				VarGlobal.pro_recoleccion.lst_lc_pro_evidencia = lst_ev;
				stDetEvi.Children.Remove(stDetEvi);
				await Navigation.PushAsync(new pg_pro_recoleccion_mnt("B") { Title = VarGlobal.pro_recoleccion.titulo });
			}

			//hide loading
			await Navigation.RemovePopupPageAsync(loadingPage);
		}
	}
}
