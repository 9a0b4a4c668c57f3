/*
 * Handles the order maintenance screen's events by reading and writing the order kept in
 * VarGlobal.pro_orden, which other pages also use. Picker taps build an ent_mensaje list, await
 * pg_lista for a chosen code, and copy that code and its name onto the order. Location pickers
 * then push an equipment, labor or place page. Delete buttons edit the order's lists and then push
 * a fresh page built with "B" from that shared state. Saving runs ValidarOrden and asks for
 * confirmation. It then assigns a code if the order has none, stores the order through
 * lc_pro_orden_Data and returns to the menu or query page.
 */
using Plugin.Iconize;
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Pages.Busquedas;
using valrarex.Pages.MasterMenu;
using valrarex.Pages.Popup;
using valrarex.Recursos;
using ZALREVIA.Infraestructura.Parametros;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Procesos
{    
	public partial class pg_pro_orden_mnt : ContentPage
    {
        #region Métodos
        /// <summary>
        /// Appends one white row per order location to stInfUbi: a marker icon, the place name and
        /// a red delete button whose CommandParameter carries cod_lugar for btnEliUbicacionClicked.
        /// It never clears stInfUbi, so a caller that redraws must clear it first. A null list
        /// leaves both the counter label and the rows untouched.
        /// </summary>
        private void MostrarUbicaciones()
        {
            List<lc_pro_orden_ubicacion> lst_ubicacion;
            lst_ubicacion = VarGlobal.pro_orden.lst_lc_pro_orden_ubicacion;
            if (lst_ubicacion != null)
            {
                // Counter text; for example, three locations give "Ubicaciones (3)".
                lbl_list_ubicacion.Text = "Ubicaciones (" + lst_ubicacion.Count.ToString().Trim() + ")";
                for (int i = 0; i < lst_ubicacion.Count; i++)
                {
                    IconButton btnEliminar = new IconButton
                    {
                        WidthRequest = 40,
                        Text = "fas-times",
                        BackgroundColor = Color.Transparent,
                        HorizontalOptions = LayoutOptions.Center,
                        FontSize = 20,
                        TextColor = Color.FromHex("#B40404"),
                        CommandParameter = lst_ubicacion[i].cod_lugar
                    };
                    btnEliminar.Clicked += btnEliUbicacionClicked;

                    StackLayout stInf = new StackLayout() { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Fill, Margin = new Thickness(0, 0, 0, 1), Padding = new Thickness(10, 0, 10, 0), BackgroundColor = Color.White };
                    stInf.Children.Add(new IconImage() { VerticalOptions = LayoutOptions.Center, Icon = "fas-map-marker-alt", IconColor = Color.Black, IconSize = 20, WidthRequest = 30, HeightRequest = 30 });
                    stInf.Children.Add(new Label() { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Center, Text = lst_ubicacion[i].nom_lugar, TextColor = Color.Black, FontSize = 12 });
                    stInf.Children.Add(btnEliminar);

                    stInfUbi.Children.Add(stInf);
                }
            }
        }

        /// <summary>
        /// Offers the two fixed shift codes D and N. A null result means the list was closed
        /// without a choice, and the order is then left unchanged.
        /// </summary>
        private async void pkTurnoLabel_Tapped(object sender, EventArgs e)
        {
            List<ent_mensaje> lst_tipo = new List<ent_mensaje> { new ent_mensaje
            {
                cod_mensaje = "D",
                tit_mensaje = "DIA"
            }, new ent_mensaje
            {
                cod_mensaje ="N",
                tit_mensaje="NOCHE"
            }
            };
            var turnos = new List<ent_mensaje>();
            // Global title text set before the list page is created; each picker in this class
            // sets its own value here.
            VarGlobal.tit_mensaje = "TURNO";
            for (int i = 0; i < lst_tipo.Count; i++)
            {
                turnos.Add(new ent_mensaje
                {
                    cod_mensaje = lst_tipo[i].cod_mensaje,
                    ico_mensaje = "fas-check",
                    tex_mensaje = lst_tipo[i].tit_mensaje
                });
            }

            var pgLista = new pg_lista(turnos);

            // Show completes when the list closes. The handler is async void, so the tap returns
            // at once and the rest runs after the choice.
            string result = await pgLista.Show();
            if (result != null)
            {
                VarGlobal.pro_orden.cod_turno = result;
                // The result is one of the codes just offered, so the lookup finds its entry. Both
                // code and name are stored so that LoadComando can restore the label later from
                // the order.
                VarGlobal.pro_orden.nom_turno = lst_tipo.Where(x => x.cod_mensaje == result).FirstOrDefault().tit_mensaje.ToString();
                pkTurnoLabel.Text = VarGlobal.pro_orden.nom_turno;
            }
        }

        /// <summary>
        /// Same flow as the shift picker, with a single origin option. The chosen code goes to
        /// cod_modulo, which pkImportarLabel_Tapped requires before it imports.
        /// </summary>
        private async void pkOrigenLabel_Tapped(object sender, EventArgs e)
        {
            List<ent_mensaje> lst_tipo = new List<ent_mensaje> { new ent_mensaje
            {
                cod_mensaje = "GR",
                tit_mensaje = "RECOLECCIÓN DE RESIDUOS"
            }
            };

            var origen = new List<ent_mensaje>();
            VarGlobal.tit_mensaje = "ORIGEN";
            for (int i = 0; i < lst_tipo.Count; i++)
            {
                origen.Add(new ent_mensaje
                {
                    cod_mensaje = lst_tipo[i].cod_mensaje,
                    ico_mensaje = "fas-check",
                    tex_mensaje = lst_tipo[i].tit_mensaje
                });
            }
            pg_lista pgLista = new pg_lista(origen);

            string result = await pgLista.Show();
            if (result != null)
            {
                VarGlobal.pro_orden.cod_modulo = result;
                VarGlobal.pro_orden.nom_modulo = lst_tipo.Where(x => x.cod_mensaje == result).FirstOrDefault().tit_mensaje.ToString();
                pkOrigenLabel.Text = VarGlobal.pro_orden.nom_modulo;
            }
        }

        private async void pkUbicacionLabel_Tapped(object sender, EventArgs e)
        {
            lc_acc_unidad_tipoubicacion_Data lc_acc_unidad_tipoubicacion_data = new lc_acc_unidad_tipoubicacion_Data();
            List<lc_acc_unidad_tipoubicacion> lst_ubicacion = lc_acc_unidad_tipoubicacion_data.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad).ToList();
            List<ent_mensaje> ubicaciones = new List<ent_mensaje>();
            VarGlobal.tit_mensaje = "UBICACIÓN";
            for (int i = 0; i < lst_ubicacion.Count; i++)
            {
                ubicaciones.Add(new ent_mensaje
                {
                    cod_mensaje = lst_ubicacion[i].cod_tipoubicacion,
                    ico_mensaje = "fas-check",
                    tex_mensaje = lst_ubicacion[i].nom_tipoubicacion
                });
            }

            pg_lista pgLista = new pg_lista(ubicaciones);

            string result = await pgLista.Show();
            if (result != null)
            {
                VarGlobal.pro_orden.cod_tipoubicacion = result;
                VarGlobal.pro_orden.nom_tipoubicacion = lst_ubicacion.Where(x => x.cod_tipoubicacion == result).FirstOrDefault().nom_tipoubicacion.ToString();

                VarGlobal.cod_modulo_ret = "OT";

                // The code and name are already stored before the page opens, so the header shows
                // the type even if the user comes back without choosing an item.
                switch (result)
                {
                    case "E":
                        ubicacion = "E";
                        await Navigation.PushAsync(new pg_equipo { Title = "Seleccionar" });
                        break;
                    case "I":
                        ubicacion = "I";
                        await Navigation.PushAsync(new pg_labor { Title = "Seleccionar" });
                        break;
                    case "S":
                        ubicacion = "S";
                        await Navigation.PushAsync(new pg_lugar { Title = "Seleccionar" });
                        break;
                }
                // Runs once PushAsync has finished pushing the selection page, not when that page
                // is closed.
                pkUbicacionLabel.Text = VarGlobal.pro_orden.nom_tipoubicacion;
            }
        }

        /// <summary>
        /// Lists every activity in the local catalog, with no company filter, and stores the chosen
        /// code and name on the order header.
        /// </summary>
        private async void pkActividadLabel_Tapped(object sender, EventArgs e)
        {
            lc_cat_actividad_Data lc_cat_actividad_data = new lc_cat_actividad_Data();
            List<lc_cat_actividad> lst_actividad = lc_cat_actividad_data.Listar();
            List<ent_mensaje> actividades = new List<ent_mensaje>();
            VarGlobal.tit_mensaje = "ACTIVIDAD";
            for (int i = 0; i < lst_actividad.Count; i++)
            {
                actividades.Add(new ent_mensaje
                {
                    cod_mensaje = lst_actividad[i].cod_actividad,
                    ico_mensaje = "fas-check",
                    tex_mensaje = lst_actividad[i].nom_actividad
                });
            }

            pg_lista pgLista = new pg_lista(actividades);

            string result = await pgLista.Show();
            if (result != null)
            {
                VarGlobal.pro_orden.cod_actividad = result;
                VarGlobal.pro_orden.nom_actividad = lst_actividad.Where(x => x.cod_actividad == result).FirstOrDefault().nom_actividad.ToString();
                pkActividadLabel.Text = VarGlobal.pro_orden.nom_actividad;
            }
        }

        /// <summary>
        /// Posts the order's company, unit, origin and date to the pro_programa_ubicacion endpoint.
        /// Each returned row is appended as a new unsynchronized location with estado A and comando
        /// INS. The response and its body are read without await, using .Result, so the UI thread
        /// waits for them. A failed status code adds nothing and shows no message. A repeated
        /// import appends the rows again without checking for existing entries.
        /// </summary>
        private void pkImportarLabel_Tapped(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(VarGlobal.pro_orden.cod_modulo))
            {
                VarGlobal._mensaje = new pg_mensaje(new ent_mensaje()
                {
                    tip_mensaje = "ERR",
                    tit_mensaje = "Importar Ubicación",
                    tex_mensaje = "Debe seleccionar Origen"
                });
                // The popup push is not awaited; the return keeps the import from running without
                // an origin.
                this.Navigation.PushPopupAsync(VarGlobal._mensaje);
                return;
            }

            var clienteHttp = VarGlobal.LoadWebApiPost("pro_programa_ubicacion", new lc_pro_programa_ubicacion()
            {
                cod_empresa = VarGlobal.pro_orden.cod_empresa,
                cod_unidad = VarGlobal.pro_orden.cod_unidad,
                cod_modulo = VarGlobal.pro_orden.cod_modulo,
                fec_programa = VarGlobal.pro_orden.fec_orden
            });

            if (clienteHttp.IsSuccessStatusCode)
            {
                var lista = JsonConvert.DeserializeObject<List<lc_pro_programa_ubicacion>>(clienteHttp.Content.ReadAsStringAsync().Result);

                // The list is changed and redrawn on the main thread. stInfUbi is cleared first
                // because MostrarUbicaciones only appends, so without Clear every earlier row
                // would show twice.
                Device.BeginInvokeOnMainThread(() =>
                {
                    for (int i = 0; i < lista.Count; i++)
                    {
                        VarGlobal.pro_orden.lst_lc_pro_orden_ubicacion.Add(new lc_pro_orden_ubicacion()
                        {
                            cod_empresa = VarGlobal.pro_orden.cod_empresa,
                            cod_unidad = VarGlobal.pro_orden.cod_unidad,
                            cod_orden = VarGlobal.pro_orden.cod_orden,

                            cod_lugar = lista[i].cod_lugar,
                            nom_lugar = lista[i].nom_lugar,

                            cod_labor = lista[i].cod_labor,
                            nom_labor = lista[i].nom_labor,

                            cod_equipo = lista[i].cod_equipo,
                            nom_equipo = lista[i].nom_equipo,

                            cod_tipoubicacion = lista[i].cod_tipoubicacion,
                            nom_tipoubicacion = lista[i].nom_tipoubicacion,

                            sincronizado = false,
                            usuario = VarGlobal.cod_usuario,
                            ip = VarGlobal.ip,
                            estado = "A",
                            comando = "INS"
                        });
                    }
                    stInfUbi.Children.Clear();
                    MostrarUbicaciones();

                });
            }
        }

        /// <summary>
        /// Asks for confirmation, shows loadingPage while Retornar runs on a yes, and removes it
        /// afterwards. The loading popup is pushed even when the answer is no.
        /// </summary>
        private async void btn_salir_Clicked(object sender, EventArgs e)
        {
            pg_confirmacion pgConfirmacion = new pg_confirmacion(new ent_mensaje()
            {
                tip_mensaje = "WAR",
                tit_mensaje = "Ordenes",
                tex_mensaje = "¿Seguro que deseas salir?"
            });

            bool result = await pgConfirmacion.Show();
            await Rg.Plugins.Popup.Extensions.NavigationExtension.PushPopupAsync(Navigation, loadingPage, true);
            if (result)
            {
                Retornar();
            }
            await Rg.Plugins.Popup.Extensions.NavigationExtension.RemovePopupPageAsync(Navigation, loadingPage, true);
        }

        /// <summary>
        /// Opens the master-detail shell modally. It starts on pg_gridmenu when VarGlobal.retorno
        /// says the user came from there, and on the order query page otherwise. It is async void,
        /// so callers go on without waiting for the modal push.
        /// </summary>
        private async void Retornar()
        {
            var PgRetornar = "";
            if (VarGlobal.retorno == "pg_gridmenu")
            {
                PgRetornar = "pg_gridmenu";
            }
            else
            {
                PgRetornar = "pg_pro_orden_qry";
            }
            await Navigation.PushModalAsync(new MasterDetailPage1(PgRetornar, null));
        }

        private async void btn_grabar_Clicked(object sender, EventArgs e)
        {

            // ValidarOrden returns true when a check fails, so true means stop here; it has
            // already shown the error popup.
            if (ValidarOrden())
            {
                return;
            }
            pg_confirmacion pgConfirmacion = new pg_confirmacion(new ent_mensaje()
            {
                tip_mensaje = "INF",
                tit_mensaje = "Orden",
                tex_mensaje = "¿Desea Grabar Registro?"
            });
            bool result = await pgConfirmacion.Show();
            await Rg.Plugins.Popup.Extensions.NavigationExtension.PushPopupAsync(Navigation, loadingPage, true);
            if (result)
            {

                lc_pro_orden_Data lc_pro_orden_data = new lc_pro_orden_Data();

                // Only an order without a code gets a new one. An order loaded with "M" keeps its
                // code and is written back by Modificar.
                if (string.IsNullOrEmpty(VarGlobal.pro_orden.cod_orden))
                {
                    var _lista = lc_pro_orden_data.Listar();
                    int _correlativo = _lista.Count + 1;
                    // fec_orden is kept as dd/MM/yyyy, so Substring(8, 2) takes the last two year
                    // digits and Substring(3, 2) takes the month. The code is built as
                    // VarGlobal.cod_modulo + yy + MM + "-" + sequence.
                    string _anio = VarGlobal.pro_orden.fec_orden.Substring(8, 2);
                    string _mes = VarGlobal.pro_orden.fec_orden.Substring(3, 2);
                    while (_lista.Any(x => x.cod_orden == VarGlobal.cod_modulo + _anio + _mes + "-" + _correlativo.ToString())) _correlativo++;
                    // The sequence starts at the number of stored orders plus one, and the while
                    // loop steps past any code that already exists. For example, with 7 local
                    // orders it tries 8, then moves to 9 if a code ending in -8 is taken. The
                    // count covers all local orders, not only this month's.
                    string _codOrden = VarGlobal.cod_modulo + _anio + _mes + "-" + _correlativo.ToString();
                    VarGlobal.pro_orden.cod_orden = _codOrden;
                    VarGlobal.pro_orden.cod_personal = lbl_cod_personal.Text;
                    VarGlobal.pro_orden.nom_personal = lbl_reportado.Text;
                    // New orders start in state 01, PENDIENTE, with modify, delete and sign
                    // enabled.
                    VarGlobal.pro_orden.cod_estado = "01";
                    VarGlobal.pro_orden.nom_estado = "PENDIENTE";

                    VarGlobal.pro_orden.ver_modificar = true;
                    VarGlobal.pro_orden.ver_eliminar = true;
                    VarGlobal.pro_orden.ver_firmar = true;

                }

                // Cleared on every save, whether the order is new or edited.
                VarGlobal.pro_orden.sincronizado = false;

                lc_pro_orden_data.Modificar(VarGlobal.pro_orden);
                    
                // Retornar is not awaited, so the loading popup is removed below while the modal
                // push may still be running.
                Retornar();
                    
            }
            await Rg.Plugins.Popup.Extensions.NavigationExtension.RemovePopupPageAsync(Navigation, loadingPage, true);
        }

        /// <summary>
        /// CommandParameter "Colab" opens the personal picker for collaborators and "Rep" opens it
        /// for the reporter, both with module OT. Any other value does nothing.
        /// </summary>
        private void btn_reportado_Clicked(object sender, EventArgs e)
        {
            var button = sender as Button;
            var label = button.CommandParameter as string;
            if (label != null)
            {
                switch (label)
                {
                    case "Colab":
                        this.Navigation.PushAsync(new pg_personal("OT", "Colab", "") { Title = "Seleccionar" });
                        break;
                    case "Rep":
                        this.Navigation.PushAsync(new pg_personal("OT", "Rep", "") { Title = "Seleccionar" });
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Activity number 0 opens the detail page for a new activity.
        /// </summary>
        private void btn_actividad_Clicked(object sender, EventArgs e)
        {
            this.Navigation.PushAsync(new pg_actividad_det(0));
        }

        /// <summary>
        /// CommandParameter holds the num_actividad that MostrarActividades put on the edit button.
        /// </summary>
        private void btnModiActividad_Clicked(object sender, EventArgs e)
        {
            var button = sender as Button;
            var id = button.CommandParameter;
            this.Navigation.PushAsync(new pg_actividad_det(Convert.ToInt32(id)));
        }

        /// <summary>
        /// Same as pkUbicacionLabel_Tapped, except cod_modulo_ret is OTD, so the opened selection
        /// page gets a different return code. It also updates the header location label.
        /// </summary>
        private async void btn_ubicacion_lst_Clicked(object sender, EventArgs e)
        {
            lc_acc_unidad_tipoubicacion_Data lc_acc_unidad_tipoubicacion_data = new lc_acc_unidad_tipoubicacion_Data();
            List<lc_acc_unidad_tipoubicacion> lst_ubicacion = lc_acc_unidad_tipoubicacion_data.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad).ToList();
            List<ent_mensaje> ubicaciones = new List<ent_mensaje>();
            VarGlobal.tit_mensaje = "UBICACIÓN";
            for (int i = 0; i < lst_ubicacion.Count; i++)
            {
                ubicaciones.Add(new ent_mensaje
                {
                    cod_mensaje = lst_ubicacion[i].cod_tipoubicacion,
                    ico_mensaje = "fas-check",
                    tex_mensaje = lst_ubicacion[i].nom_tipoubicacion
                });
            }

            pg_lista pgLista = new pg_lista(ubicaciones);

            string result = await pgLista.Show();
            if (result != null)
            {
                VarGlobal.pro_orden.cod_tipoubicacion = result;
                VarGlobal.pro_orden.nom_tipoubicacion = lst_ubicacion.Where(x => x.cod_tipoubicacion == result).FirstOrDefault().nom_tipoubicacion.ToString();

                VarGlobal.cod_modulo_ret = "OTD";

                switch (result)
                {
                    case "E":
                        ubicacion = "E";
                        await Navigation.PushAsync(new pg_equipo { Title = "Seleccionar" });
                        break;
                    case "I":
                        ubicacion = "I";
                        await Navigation.PushAsync(new pg_labor { Title = "Seleccionar" });
                        break;
                    case "S":
                        ubicacion = "S";
                        await Navigation.PushAsync(new pg_lugar { Title = "Seleccionar" });
                        break;
                }

                pkUbicacionLabel.Text = VarGlobal.pro_orden.nom_tipoubicacion;
            }
        }

        /// <summary>
        /// Removes every collaborator whose cod_personal matches the button's CommandParameter; i--
        /// re-checks the same index after RemoveAt shifts later items down. The screen is then
        /// rebuilt by pushing a new page with "B", which redraws from VarGlobal.pro_orden, instead
        /// of removing the row in place.
        /// </summary>
        private void btnEliParticipanteClicked(object sender, System.EventArgs e)
        {
            var boton = sender as Button;
            object valor = boton.CommandParameter;
            List<lc_pro_orden_personal> lst_part = VarGlobal.pro_orden.lst_lc_pro_orden_personal;
            for (int i = 0; i < lst_part.Count; i++)
            {
                if (lst_part[i].cod_personal == valor.ToString())
                {
                    lst_part.RemoveAt(i);
                    i--;
                }
            }
            VarGlobal.pro_orden.lst_lc_pro_orden_personal = lst_part;
            stInf.Children.Remove(stInf);
            this.Navigation.PushAsync(new pg_pro_orden_mnt("B") { Title = VarGlobal.pro_orden.titulo });
        }

        /// <summary>
        /// Same pattern for activities, comparing num_actividad as an integer taken from the
        /// CommandParameter.
        /// </summary>
        private void btnEliActividadClicked(object sender, System.EventArgs e)
        {
            var boton = sender as Button;
            object valor = boton.CommandParameter;
            List<lc_pro_orden_actividad> lst_part = VarGlobal.pro_orden.lst_lc_pro_orden_actividad;
            for (int i = 0; i < lst_part.Count; i++)
            {
                if (lst_part[i].num_actividad == Convert.ToInt32(valor))
                {
                    lst_part.RemoveAt(i);
                    i--;
                }
            }
            VarGlobal.pro_orden.lst_lc_pro_orden_actividad = lst_part;
            stInf.Children.Remove(stInf);
            this.Navigation.PushAsync(new pg_pro_orden_mnt("B") { Title = VarGlobal.pro_orden.titulo });
        }

        /// <summary>
        /// Same pattern for locations, matching cod_lugar against the trimmed CommandParameter.
        /// Every entry that shares that place code is removed at once.
        /// </summary>
        private void btnEliUbicacionClicked(object sender, System.EventArgs e)
        {
            var boton = sender as Button;
            object valor = boton.CommandParameter;
            List<lc_pro_orden_ubicacion> lst_part = VarGlobal.pro_orden.lst_lc_pro_orden_ubicacion;
            for (int i = 0; i < lst_part.Count; i++)
            {
                if (lst_part[i].cod_lugar == valor.ToString().Trim())
                {
                    lst_part.RemoveAt(i);
                    i--;
                }
            }
            VarGlobal.pro_orden.lst_lc_pro_orden_ubicacion = lst_part;
            stInfUbi.Children.Remove(stInf);
            this.Navigation.PushAsync(new pg_pro_orden_mnt("B") { Title = VarGlobal.pro_orden.titulo });
        }

        /// <summary>
        /// Reopens the selection page for the location type last stored in the static ubicacion
        /// field by a picker or MostrarUbicacion. A null or other value does nothing.
        /// </summary>
        private void btn_ubicacion_Clicked(object sender, System.EventArgs e)
        {
            VarGlobal.cod_modulo_ret = "OT";
            switch (ubicacion)
            {
                case "E":
                    this.Navigation.PushAsync(new pg_equipo());
                    break;
                case "I":
                    this.Navigation.PushAsync(new pg_labor());
                    break;
                case "S":
                    this.Navigation.PushAsync(new pg_lugar());
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns true when the order is invalid. Checks run in this order: shift, header location
        /// (only when the company parameter shows it), origin (likewise), then reporter. The
        /// !bValida guard keeps only the first failure's message; for example, a missing shift and
        /// a missing reporter report only the shift. Checks read the labels' text, not the order
        /// fields.
        /// </summary>
        private bool ValidarOrden()
        {
            bool bValida = false;
            string mensaje = "";
            if (string.IsNullOrEmpty(pkTurnoLabel.Text) && !bValida)
            {
                bValida = true;
                mensaje = "Seleccionar Turno...";
            }

            if (Param_pro_orden.bVerCabUbicacion(VarGlobal.cod_empresa) && string.IsNullOrEmpty(pkUbicacionLabel.Text) && !bValida)
            {
                bValida = true;
                mensaje = "Seleccionar Ubicación...";
            }

            if (Param_pro_orden.bVerModulo(VarGlobal.cod_empresa) && string.IsNullOrEmpty(pkOrigenLabel.Text) && !bValida)
            {
                bValida = true;
                mensaje = "Seleccionar Origen...";
            }
            if (string.IsNullOrEmpty(lbl_reportado.Text) && !bValida)
            {
                bValida = true;
                mensaje = "Seleccionar Reportante...";
            }            

            if (bValida)
            {
                VarGlobal._mensaje = new pg_mensaje(new ent_mensaje()
                {
                    tip_mensaje = "ERR",
                    tit_mensaje = "Error de validación",
                    tex_mensaje = mensaje
                });
                this.Navigation.PushPopupAsync(VarGlobal._mensaje);
            }
            return bValida;
        }

        /// <summary>
        /// Stores the picked date as dd/MM/yyyy on both the label and the order; btn_grabar_Clicked
        /// slices this exact format to build the order code.
        /// </summary>
        private void dpFecha_DateSelected(object sender, DateChangedEventArgs e)
        {
            var dpFecha = sender as DatePicker;
            DateTime date = dpFecha.Date;
            this.dpFechaLabel.Text = date.ToString("dd/MM/yyyy");
            VarGlobal.pro_orden.fec_orden = date.ToString("dd/MM/yyyy");
        }

        /// <summary>
        /// The label is the field the user taps; focusing the DatePicker opens its dialog, and the
        /// choice arrives in dpFecha_DateSelected.
        /// </summary>
        private void dpFechaLabel_Tapped(object sender, EventArgs e)
        {
            this.dpFecha.Focus();
        }
        #endregion
    }
}
