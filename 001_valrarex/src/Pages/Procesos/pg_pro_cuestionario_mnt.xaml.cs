/*
 * Edits one questionnaire record that lives in the shared object
 * Recursos.VarGlobal.pro_cuestionario, along with its item list and evaluator list. The
 * constructor prepares that object according to a command ("N", "B" or "M"), loads the lists from
 * the local data classes when needed, and then builds the header, evaluator rows, item rows and
 * location label from it. Event handlers on the generated controls find their item by an id stored
 * in a hidden label, in ClassId or in Placeholder, and write the edit back into the shared item
 * list. Because all state sits in the global object, the search pages and the page rebuilt after
 * an evaluator is removed see the same unsaved data. Saving validates, asks for confirmation,
 * generates a code when the record has none, replaces the stored record and opens the menu page.
 */
using valrarex.Data.ORM;
using valrarex.Pages.Popup;
using Newtonsoft.Json;
using Plugin.Iconize;
using Plugin.Media;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Procesos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_cuestionario_mnt : ContentPage
    {
        /// <summary>
        /// Static, so every instance of this page shares one value and each new page overwrites it;
        /// a "B" command is turned into "N" or "M" here.
        /// </summary>
        public static String s_comando;
        /// <summary>
        /// Popup shown while a save or exit is in progress and removed when that handler finishes.
        /// </summary>
        public pg_Loading loadingPage;
        /// <summary>
        /// "N" stamps a new record with the picker's date and the global company and unit; "M"
        /// reloads both lists from the local store; "B" keeps whatever the global lists already
        /// hold, so edits survive a page rebuild. Every path then renders from the global object.
        /// </summary>
        public pg_pro_cuestionario_mnt(String comando)
        {
            loadingPage = new pg_Loading();

            InitializeComponent();

            OnBackButtonPressed();

            NavigationPage.SetHasBackButton(this, false);

            CargarFontSize();

            s_comando = comando;

            // The picker's current value is read before any command runs, so "N" records the date
            // the picker shows at construction.
            var fecha = dpFecha.Date;

            switch (comando)
            {
                case "N":
                    // A "dd/MM/yyyy" string is exactly 10 characters, so the Substring keeps all
                    // of it; CargarCabecera relies on that length.
                    Recursos.VarGlobal.pro_cuestionario.fec_cuestregistro = fecha.ToString("dd/MM/yyyy").Substring(0, 10);
                    Recursos.VarGlobal.pro_cuestionario.cod_empresa = Recursos.VarGlobal.cod_empresa;
                    Recursos.VarGlobal.pro_cuestionario.cod_unidad = Recursos.VarGlobal.cod_unidad;

                    dpFechaLabel.Text = Recursos.VarGlobal.pro_cuestionario.fec_cuestregistro;
                    break;
                case "B":
                    // Only an exact empty code counts as new; a null code takes the "M" branch.
                    if (Recursos.VarGlobal.pro_cuestionario.cod_cuestregistro == "")
                    {
                        s_comando = "N";
                    }
                    else
                    {
                        s_comando = "M";
                    }

                    // No list reload here, so items and evaluators edited in memory are kept when
                    // the page is recreated.
                    CargarFecha();
                    break;
                case "M":
                    CargarFecha();
                    // Both lists must be loaded before MostrarEvaluadores and MostrarItem below,
                    // which read them from the global object.
                    CargarEvaluadores();
                    CargarItem();
                    break;
                default:
                    break;
            }


            // CargarCabecera takes Substring(0, 10) of the record date, so the date must have at
            // least 10 characters or this throws.
            CargarCabecera();
            MostrarEvaluadores();
            MostrarItem();

            // Besides showing the location, this blanks the fields of the other location kinds in
            // the global record.
            MostrarUbicacion();
        }

        /// <summary>
        /// Sizes labels from the global label and content font settings and derives the round
        /// buttons from i_font_boton: with 20 the buttons are 28 by 28, the corner radius 36 and
        /// the icon font 32.
        /// </summary>
        private void CargarFontSize()
        {
            eti_plantilla.FontSize = Recursos.VarGlobal.i_etiqueta;
            lbl_plantilla.FontSize = Recursos.VarGlobal.i_contenido;
            lbFechaLabel.FontSize = Recursos.VarGlobal.i_etiqueta;
            dpFechaLabel.FontSize = Recursos.VarGlobal.i_contenido;
            lbl_ubicacion.FontSize = Recursos.VarGlobal.i_etiqueta;
            UbicacionLabel.FontSize = Recursos.VarGlobal.i_contenido;
            lbl_evaluadores.FontSize = Recursos.VarGlobal.i_etiqueta;
            lb_Item.FontSize = Recursos.VarGlobal.i_etiqueta;

            // The layout is pinned to the full screen height taken from App.ScreenSize.
            absLayout.HeightRequest = App.ScreenSize.Height;

            btnGrabar.HeightRequest = Recursos.VarGlobal.i_font_boton + 8;
            btnGrabar.WidthRequest = Recursos.VarGlobal.i_font_boton + 8;
            btnGrabar.CornerRadius = Recursos.VarGlobal.i_font_boton + 16;
            il_nuevo.FontSize = Recursos.VarGlobal.i_font_boton + 12;

            btnSalir.HeightRequest = Recursos.VarGlobal.i_font_boton + 8;
            btnSalir.WidthRequest = Recursos.VarGlobal.i_font_boton + 8;
            btnSalir.CornerRadius = Recursos.VarGlobal.i_font_boton + 16;
            il_Salir.FontSize = Recursos.VarGlobal.i_font_boton + 12;
        }

        /// <summary>
        /// Reads every stored item row and keeps in memory only those whose company, unit and
        /// record code match the current record, replacing the global item list.
        /// </summary>
        private void CargarItem()
        {
            Data.DataLite.lc_pro_cuestionario_item_Data obj_lc_pro_cuestionario_item_Data = new Data.DataLite.lc_pro_cuestionario_item_Data();

            List<Data.ORM.lc_pro_cuestionario_item> listado_lc_pro_cuestionario_item = obj_lc_pro_cuestionario_item_Data.Listar().Where(x => x.cod_empresa == Recursos.VarGlobal.pro_cuestionario.cod_empresa
                                                                   && x.cod_unidad == Recursos.VarGlobal.pro_cuestionario.cod_unidad
                                                                   && x.cod_cuestregistro == Recursos.VarGlobal.pro_cuestionario.cod_cuestregistro).ToList();

            Recursos.VarGlobal.pro_cuestionario.lst_lc_pro_cuestionario_item = listado_lc_pro_cuestionario_item;
        }

        /// <summary>
        /// Same filter as CargarItem, applied to the stored evaluators; the result replaces the
        /// global evaluator list.
        /// </summary>
        private void CargarEvaluadores()
        {
            Data.DataLite.lc_pro_cuestionario_evaluador_Data obj_lc_pro_cuestionario_evaluador_Data = new Data.DataLite.lc_pro_cuestionario_evaluador_Data();

            List<Data.ORM.lc_pro_cuestionario_evaluador> listado_lc_pro_cuestionario_evaluador = obj_lc_pro_cuestionario_evaluador_Data.Listar().Where(x => x.cod_empresa == Recursos.VarGlobal.pro_cuestionario.cod_empresa
                                                                   && x.cod_unidad == Recursos.VarGlobal.pro_cuestionario.cod_unidad
                                                                   && x.cod_cuestregistro == Recursos.VarGlobal.pro_cuestionario.cod_cuestregistro).ToList();

            Recursos.VarGlobal.pro_cuestionario.lst_lc_pro_cuestionario_evaluador = listado_lc_pro_cuestionario_evaluador;
        }

        /// <summary>
        /// Copies the record's date, template name and location-type name into the header labels.
        /// </summary>
        private void CargarCabecera()
        {
            dpFechaLabel.Text = Recursos.VarGlobal.pro_cuestionario.fec_cuestregistro.Substring(0, 10);
            lbl_plantilla.Text = Recursos.VarGlobal.pro_cuestionario.nom_cuestionario;
            lbl_ubicacion.Text = Recursos.VarGlobal.pro_cuestionario.nom_tipoubicacion;
        }

        /// <summary>
        /// Moves the picker to the record's date when its first 10 characters parse as
        /// "dd/MM/yyyy"; otherwise the picker keeps its value.
        /// </summary>
        private void CargarFecha()
        {
            DateTime fecha;
            if (DateTime.TryParseExact(Recursos.VarGlobal.pro_cuestionario.fec_cuestregistro.Substring(0, 10), "dd/MM/yyyy", CultureInfo.CurrentCulture, DateTimeStyles.None, out fecha))
            {
                dpFecha.Date = fecha;
            }
        }

        /// <summary>
        /// Appends one row per item to stItem without clearing it first, so callers that redraw
        /// must clear stItem before calling. A row holds a type icon, the item name, one editor
        /// chosen by cod_tipodato, and a hidden label carrying the item id.
        /// </summary>
        private void MostrarItem()
        {
            var listado = Recursos.VarGlobal.pro_cuestionario.lst_lc_pro_cuestionario_item;

            if (listado != null)
            {
                for (var j = 0; j < listado.Count; j++)
                {
                    // Hidden label whose text is the item id; the tap handler converts it back to
                    // find the item.
                    Label lb_id = new Label
                    {
                        Text = Convert.ToString(listado[j].id),
                        TextColor = Color.Black,
                        WidthRequest = 20,
                        IsVisible = false
                    };

                    IconLabel btn = new IconLabel
                    {
                        TextColor = Color.Black,
                        VerticalOptions = LayoutOptions.Center,
                        HorizontalOptions = LayoutOptions.End,
                        FontSize = 25,
                        BackgroundColor = Color.White
                    };

                    // The command captures this iteration's own label and icon, so each tap
                    // toggles only its row.
                    btn.GestureRecognizers.Add(new TapGestureRecognizer()
                    {
                        Command = new Command(() => OnLabelClicked(lb_id, btn))
                    });

                    // ClassId carries the item id for DtFecha_DateSelected.
                    DatePicker dtFecha = new DatePicker
                    {
                        TextColor = Color.Black,
                        VerticalOptions = LayoutOptions.Center,
                        WidthRequest = App.ScreenSize.Width / 3,
                        ClassId = lb_id.Text
                    };
                    dtFecha.DateSelected += DtFecha_DateSelected;

                    // Placeholder holds the item id but is drawn transparent, so it stays
                    // invisible; EdTexto_TextChanged parses it back. Both entries share that
                    // handler, and the item's type decides which field is written.
                    Entry edTexto = new Entry
                    {
                        TextColor = Color.Black,
                        VerticalOptions = LayoutOptions.Center,
                        FontSize = Recursos.VarGlobal.i_contenido,
                        WidthRequest = App.ScreenSize.Width / 3,
                        Placeholder = lb_id.Text,
                        PlaceholderColor = Color.Transparent
                    };
                    edTexto.TextChanged += EdTexto_TextChanged;

                    Entry edNumero = new Entry
                    {
                        TextColor = Color.Black,
                        Keyboard = Keyboard.Numeric,
                        HorizontalTextAlignment = TextAlignment.End,
                        VerticalOptions = LayoutOptions.Center,
                        FontSize = Recursos.VarGlobal.i_contenido,
                        WidthRequest = App.ScreenSize.Width / 3,
                        Placeholder = lb_id.Text,
                        PlaceholderColor = Color.Transparent
                    };
                    edNumero.TextChanged += EdTexto_TextChanged;

                    // Picks the row's icon and weight from the item type; "00" rows are bold with
                    // no editor, and unknown types get no icon but stay bold.
                    String icono = "";

                    var fontAtribute = FontAttributes.Bold;

                    switch (listado[j].cod_tipodato)
                    {
                        case "00":
                            icono = "far-folder-open";
                            fontAtribute = FontAttributes.Bold;

                            break;
                        case "01":
                            icono = "far-check-square";
                            fontAtribute = FontAttributes.None;
                            break;

                        case "02":
                            icono = "fas-calculator";
                            fontAtribute = FontAttributes.None;

                            break;

                        case "03":
                            icono = "far-calendar-alt";
                            fontAtribute = FontAttributes.None;

                            break;

                        case "04":
                            icono = "fas-text-height";
                            fontAtribute = FontAttributes.None;

                            break;

                        default:
                            break;

                    }

                    StackLayout stPre = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Margin = new Thickness(0, 0, 0, 1),
                        BackgroundColor = Color.White
                    };

                    StackLayout stPri = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(10, 2, 10, 2),
                        BackgroundColor = Color.White,
                        HeightRequest = 50,
                        Children = {
                                    new IconImage (){ VerticalOptions = LayoutOptions.Center, Icon = icono, IconSize = Recursos.VarGlobal.i_contenido,IconColor = Color.Gray,WidthRequest = 40},
                                    new Label
                                    {
                                        Text = listado [j].nom_item,
                                        TextColor = Color.Black,
                                        HorizontalOptions = LayoutOptions.FillAndExpand,
                                        VerticalOptions = LayoutOptions.Center,
                                        FontSize = Recursos.VarGlobal.i_contenido,
                                        FontAttributes = fontAtribute
                                    }
                            }
                    };

                    // Adds the editor matching the type: checkbox icon, number entry, date picker
                    // or text entry. "00" and unknown types get none.
                    switch (listado[j].cod_tipodato)
                    {
                        case "01":
                            // The icon name is the checkbox state; OnLabelClicked reads this text
                            // to decide which way to toggle.
                            if (listado[j].log_item) { btn.Text = "far-check-square"; } else { btn.Text = "far-square"; }
                            stPri.Children.Add(btn);
                            break;

                        case "02":
                            edNumero.Text = Convert.ToString(listado[j].num_item);
                            stPri.Children.Add(edNumero);
                            break;

                        case "03":
                            DateTime fecItem;
                            // A parsable date is shown in the picker. An empty date is filled with
                            // the picker's current date so the record holds a value. A non-empty
                            // unparsable date leaves both unchanged.
                            if (DateTime.TryParseExact(listado[j].fec_item, "dd/MM/yyyy", CultureInfo.CurrentCulture, DateTimeStyles.None, out fecItem)) { dtFecha.Date = fecItem; }
                            else if (String.IsNullOrEmpty(listado[j].fec_item)) { listado[j].fec_item = dtFecha.Date.ToString("dd/MM/yyyy"); }
                            stPri.Children.Add(dtFecha);
                            break;

                        case "04":
                            edTexto.Text = listado[j].tex_item;
                            stPri.Children.Add(edTexto);
                            break;

                        default:
                            break;
                    }

                    // Indents rows by level: 1 gets 0, 2 gets 10 and 3 gets 20 units of left
                    // margin; other levels keep no margin on this row.
                    switch (listado[j].niv_item)
                    {
                        case 1:
                            stPri.Margin = new Thickness(0, 0, 0, 1);
                            break;

                        case 2:
                            stPri.Margin = new Thickness(10, 0, 0, 1);
                            break;

                        case 3:
                            stPri.Margin = new Thickness(20, 0, 0, 1);
                            break;

                        default:
                            break;
                    }


                    // The hidden id label is added last so it does not shift the visible controls.
                    stPri.Children.Add(lb_id);

                    stPre.Children.Add(stPri);

                    stItem.Children.Add(stPre);
                }
            }
        }

        /// <summary>
        /// Finds the item whose id equals Recursos.VarGlobal.id and, for checkbox items only, flips
        /// log_item based on the sender's icon text: "far-check-square" becomes false, anything
        /// else true.
        /// </summary>
        private void Btn_Clicked(object sender, EventArgs e)
        {
            var iconTmp = (IconButton)sender;
            var icon = iconTmp.Text;

            var listado = Recursos.VarGlobal.pro_cuestionario.lst_lc_pro_cuestionario_item;

            for (int j = 0; j < listado.Count; j++)
            {
                if (Recursos.VarGlobal.id == listado[j].id)
                {
                    switch (listado[j].cod_tipodato)
                    {
                        case "01":
                            if (icon == "far-check-square") { listado[j].log_item = false; }
                            else { listado[j].log_item = true; }
                            break;

                        case "02":

                            break;

                        case "03":

                            break;

                        case "04":

                            break;

                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the picked date as "dd/MM/yyyy" into every item whose id matches the picker's
        /// ClassId, but only for date-type items ("03"); Convert.ToInt32 throws if ClassId is not
        /// numeric.
        /// </summary>
        private void DtFecha_DateSelected(object sender, DateChangedEventArgs e)
        {
            var tmp = (DatePicker)sender;
            var fecha = tmp.Date;

            var listado = Recursos.VarGlobal.pro_cuestionario.lst_lc_pro_cuestionario_item;

            for (int j = 0; j < listado.Count; j++)
            {
                if (Convert.ToInt32(tmp.ClassId) == listado[j].id)
                {
                    switch (listado[j].cod_tipodato)
                    {
                        case "01":

                            break;

                        case "02":

                            break;

                        case "03":
                            listado[j].fec_item = fecha.ToString("dd/MM/yyyy");
                            break;

                        case "04":

                            break;

                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Recovers the item id from the entry's Placeholder and updates the matching item
        /// according to its type.
        /// </summary>
        private void EdTexto_TextChanged(object sender, TextChangedEventArgs e)
        {
            var ed = (Entry)sender;
            int id = Convert.ToInt32(ed.Placeholder);

            var listado = Recursos.VarGlobal.pro_cuestionario.lst_lc_pro_cuestionario_item;

            for (int j = 0; j < listado.Count; j++)
            {
                if (id == listado[j].id)
                {
                    switch (listado[j].cod_tipodato)
                    {
                        case "01":

                            break;

                        case "02":
                            var val1 = ed.Text;
                            // A cleared entry stores 0. Text that decimal.TryParse rejects under
                            // the current culture, such as "1.2.3", leaves the previous num_item
                            // unchanged.
                            if (String.IsNullOrEmpty(val1)) { val1 = "0"; }
                            decimal numItem;
                            if (decimal.TryParse(val1, out numItem)) { listado[j].num_item = numItem; }
                            break;

                        case "03":

                            break;

                        case "04":
                            var val2 = ed.Text;
                            // A null text is stored as an empty string, so tex_item is never set
                            // to null here.
                            if (String.IsNullOrEmpty(val2)) { val2 = ""; }
                            listado[j].tex_item = val2;
                            break;

                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Toggles a checkbox item from its current icon: "far-check-square" sets log_item false
        /// and the icon "far-square"; anything else sets true and "far-check-square". The whole
        /// item list is then redrawn so the new icon shows.
        /// </summary>
        private void OnLabelClicked(Label id, IconLabel btn)
        {
            Int32 var_id = Convert.ToInt32(id.Text);
            String icon = btn.Text;

            var listado = Recursos.VarGlobal.pro_cuestionario.lst_lc_pro_cuestionario_item;

            for (int j = 0; j < listado.Count; j++)
            {
                if (var_id == listado[j].id)
                {
                    if (icon == "far-check-square")
                    {
                        listado[j].log_item = false;
                        listado[j].ico_tipodato = "far-square";
                    }
                    else
                    {
                        listado[j].log_item = true;
                        listado[j].ico_tipodato = "far-check-square";
                    }
                }
            }

            // Required because MostrarItem only appends; without this every row would appear
            // twice.
            stItem.Children.Clear();

            MostrarItem();
        }

        /// <summary>
        /// Builds one row per evaluator with its name and a delete button whose CommandParameter is
        /// the evaluator's cod_personal.
        /// </summary>
        private void MostrarEvaluadores()
        {
            var listado = Recursos.VarGlobal.pro_cuestionario.lst_lc_pro_cuestionario_evaluador;

            if (listado != null)
            {
                for (var j = 0; j < listado.Count; j++)
                {

                    IconButton btnEliminar = new IconButton
                    {
                        WidthRequest = 40,
                        Text = "far-trash-alt",
                        BackgroundColor = Color.Transparent,
                        HorizontalOptions = LayoutOptions.Center,
                        FontSize = 20,
                        TextColor = Color.FromHex("#B40404"),
                        CommandParameter = listado[j].cod_personal
                    };
                    btnEliminar.Clicked += btnEliInfractorClicked;

                    StackLayout stPre = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.Fill,
                        Padding = new Thickness(10, 0, 10, 0),
                        Margin = new Thickness(0, 0, 0, 1),
                        BackgroundColor = Color.White,
                        Children = {
                                    new IconImage (){ VerticalOptions = LayoutOptions.Center, Icon = "fas-user-circle", IconSize = 20 ,IconColor = Color.Black,HeightRequest = 30,WidthRequest = 30},
                                    new Label
                                    {
                                        Text = listado [j].nom_personal,
                                        TextColor = Color.Black,
                                        HorizontalOptions = LayoutOptions.FillAndExpand,
                                        VerticalOptions = LayoutOptions.Center,
                                        FontSize = Recursos.VarGlobal.i_contenido
                                    }
                            }
                    };

                    StackLayout stPri = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Children = {
                                stPre,btnEliminar
                            }
                    };

                    stInf.Children.Add(stPri);
                }
            }
        }

        /// <summary>
        /// Removes every evaluator whose cod_personal equals the button's parameter, then pushes a
        /// new instance of this page with "B" so it is rebuilt from the updated global lists.
        /// </summary>
        private void btnEliInfractorClicked(object sender, EventArgs e)
        {
            var btnEliminar = (Button)sender;
            var receivedParameter = btnEliminar.CommandParameter;

            var listado = Recursos.VarGlobal.pro_cuestionario.lst_lc_pro_cuestionario_evaluador;

            for (int j = 0; j < listado.Count; j++)
            {
                if (listado[j].cod_personal == receivedParameter.ToString())
                {
                    listado.RemoveAt(j);
                    // Stepping back after RemoveAt keeps the element that slid into index j from
                    // being skipped.
                    j--;
                }
            }

            Recursos.VarGlobal.pro_cuestionario.lst_lc_pro_cuestionario_evaluador = listado;

            stInf.Children.Remove(stInf);

            Navigation.PushAsync(new pg_pro_cuestionario_mnt("B") { Title = Recursos.VarGlobal.pro_cuestionario.titulo });
        }

        /// <summary>
        /// Shows the name for the record's location type ("S" lugar, "I" labor, "E" equipo) and
        /// blanks the codes and names of the other two kinds, so only one kind stays filled; other
        /// values change nothing.
        /// </summary>
        private void MostrarUbicacion()
        {
            switch (Recursos.VarGlobal.pro_cuestionario.cod_tipoubicacion)
            {
                case "S":
                    UbicacionLabel.Text = Recursos.VarGlobal.pro_cuestionario.nom_lugar;
                    Recursos.VarGlobal.pro_cuestionario.cod_labor = "";
                    Recursos.VarGlobal.pro_cuestionario.nom_labor = "";
                    Recursos.VarGlobal.pro_cuestionario.cod_equipo = "";
                    Recursos.VarGlobal.pro_cuestionario.nom_equipo = "";
                    break;

                case "I":
                    UbicacionLabel.Text = Recursos.VarGlobal.pro_cuestionario.nom_labor;
                    Recursos.VarGlobal.pro_cuestionario.cod_lugar = "";
                    Recursos.VarGlobal.pro_cuestionario.nom_lugar = "";
                    Recursos.VarGlobal.pro_cuestionario.cod_equipo = "";
                    Recursos.VarGlobal.pro_cuestionario.nom_equipo = "";
                    break;

                case "E":
                    UbicacionLabel.Text = Recursos.VarGlobal.pro_cuestionario.nom_equipo;
                    Recursos.VarGlobal.pro_cuestionario.cod_labor = "";
                    Recursos.VarGlobal.pro_cuestionario.nom_labor = "";
                    Recursos.VarGlobal.pro_cuestionario.cod_lugar = "";
                    Recursos.VarGlobal.pro_cuestionario.nom_lugar = "";
                    break;
                default:

                    break;
            }
        }

        /// <summary>
        /// Keeps the header label and the record's date in step with the picker, both as
        /// "dd/MM/yyyy".
        /// </summary>
        private void dpFecha_DateSelected(object sender, DateChangedEventArgs e)
        {
            var tmp = (DatePicker)sender;
            var Date = tmp.Date;
            dpFechaLabel.Text = Date.ToString("dd/MM/yyyy");
            Recursos.VarGlobal.pro_cuestionario.fec_cuestregistro = dpFechaLabel.Text;
        }

        /// <summary>
        /// Focusing the picker opens its date dialog, so tapping the label acts as the way into
        /// dpFecha.
        /// </summary>
        private void dpFechaLabel_Tapped(object sender, EventArgs e)
        {
            dpFecha.Focus();
        }

        private void btnEvaluador_Clicked(object sender, EventArgs e)
        {
            // Opens the personnel search page with the "CT" module code and the "Evaluador" role.
            Navigation.PushAsync(new Pages.Busquedas.pg_personal("CT", "Evaluador", "") { Title = "Seleccionar" });
        }

        /// <summary>
        /// Sets the return module to "CT" before pushing the search page that matches the location
        /// type; unknown types open nothing.
        /// </summary>
        private void UbicacionLabel_Tapped(object sender, EventArgs e)
        {
            Recursos.VarGlobal.cod_modulo_ret = "CT";

            switch (Recursos.VarGlobal.pro_cuestionario.cod_tipoubicacion)
            {
                case "S":
                    Navigation.PushAsync(new Pages.Busquedas.pg_lugar() { Title = "Seleccionar" });

                    break;

                case "I":
                    Navigation.PushAsync(new Pages.Busquedas.pg_labor() { Title = "Seleccionar" });
                    break;

                case "E":
                    Navigation.PushAsync(new Pages.Busquedas.pg_equipo() { Title = "Seleccionar" });

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// ValidarVEO returns true on failure, so only a valid form reaches the confirmation. The
        /// loading popup is shown whatever the answer and removed at the end.
        /// </summary>
        private async void btn_grabar_Clicked(object sender, EventArgs e)
        {
            if (!ValidarVEO())
            {
                pg_confirmacion callPopup = new pg_confirmacion(new ent_mensaje
                {
                    tip_mensaje = "INF",
                    tit_mensaje = "REPORTE",
                    tex_mensaje = "¿Desea Grabar Registro?"
                });

                var result = await callPopup.Show();

                await Navigation.PushPopupAsync(loadingPage, true);

                if (result)
                {
                    var date = dpFecha.Date;

                    // A string despite its name; in "dd/MM/yyyy" positions 3–4 hold the month and
                    // 8–9 the last two digits of the year.
                    var DateTime = date.ToString("dd/MM/yyyy");
                    var query = new Data.DataLite.lc_pro_cuestionario_Data();
                    var lista = query.Listar();
                    // Starts at stored record count plus one and climbs past any code already
                    // used: with 4 stored records it tries "-5", and if "CT" + year + month + "-5"
                    // exists it moves to "-6".
                    int secuencia = (lista.Count()) + 1;

                    var ano = DateTime.Substring(8, 2);
                    var mes = DateTime.Substring(3, 2);
                    while (lista.Any(x => x.cod_cuestregistro == "CT" + ano + mes + "-" + secuencia.ToString())) secuencia++;
                    var w = "CT" + ano + mes + "-" + secuencia.ToString();

                    // Only a record without a code gets the generated one; an edited record keeps
                    // its code.
                    if (string.IsNullOrEmpty(Recursos.VarGlobal.pro_cuestionario.cod_cuestregistro)) { Recursos.VarGlobal.pro_cuestionario.cod_cuestregistro = w; }
                    Recursos.VarGlobal.pro_cuestionario.fec_cuestregistro = dpFecha.Date.ToString("dd/MM/yyyy");
                    Recursos.VarGlobal.pro_cuestionario.sincronizado = false;

                    // Deleting and then inserting replaces any stored copy of the record, which is
                    // now marked as not synchronized.
                    query.EliminarUno(Recursos.VarGlobal.pro_cuestionario);
                    query.Insertar(Recursos.VarGlobal.pro_cuestionario);

                    // Retornar is async void and is not awaited, so the loading popup is removed
                    // while navigation may still be running.
                    Retornar();
                }

                await Navigation.RemovePopupPageAsync(loadingPage, true);
            }
        }

        /// <summary>
        /// Checks location, template, evaluators and items in that order; the Vel guard keeps the
        /// first failure's message. On failure it shows an error popup and returns true.
        /// </summary>
        private Boolean ValidarVEO()
        {
            var Vel = false;
            var cadena_error = "";

            if (string.IsNullOrEmpty(UbicacionLabel.Text) && (!Vel))
            {
                Vel = true;
                cadena_error = "Seleccionar Detalle ubicación...";
            }

            if (string.IsNullOrEmpty(lbl_plantilla.Text) && (!Vel))
            {
                Vel = true;
                cadena_error = "Ingresar Plantilla...";
            }

            if (Recursos.VarGlobal.pro_cuestionario.lst_lc_pro_cuestionario_evaluador.Count == 0 && (!Vel))
            {
                Vel = true;
                cadena_error = "Ingresar Evaluador...";
            }

            if (Recursos.VarGlobal.pro_cuestionario.lst_lc_pro_cuestionario_item.Count == 0 && (!Vel))
            {
                Vel = true;
                cadena_error = "Ingresar Lineas de Control...";
            }

            if (Vel)
            {
                Recursos.VarGlobal._mensaje = new pg_mensaje(new ent_mensaje
                {
                    tip_mensaje = "ERR",
                    tit_mensaje = "Error de validación",
                    tex_mensaje = cadena_error
                });

                Navigation.PushPopupAsync(Recursos.VarGlobal._mensaje, true);
            }

            return Vel;
        }

        /// <summary>
        /// On confirmation, empties both global lists so the next questionnaire starts fresh, then
        /// opens the menu page modally with the record's return target.
        /// </summary>
        private async void btn_salir_Clicked(object sender, EventArgs e)
        {
            pg_confirmacion callPopup = new pg_confirmacion(new ent_mensaje
            {
                tip_mensaje = "WAR",
                tit_mensaje = "REPORTE",
                tex_mensaje = "¿Seguro que deseas salir?"
            });

            var result = await callPopup.Show();

            await Navigation.PushPopupAsync(loadingPage, true);

            if (result)
            {
                Recursos.VarGlobal.pro_cuestionario.lst_lc_pro_cuestionario_evaluador = new List<Data.ORM.lc_pro_cuestionario_evaluador>();
                Recursos.VarGlobal.pro_cuestionario.lst_lc_pro_cuestionario_item = new List<Data.ORM.lc_pro_cuestionario_item>();

                var retorno = Recursos.VarGlobal.pro_cuestionario.retorno;
                await Navigation.PushModalAsync(new Pages.MasterMenu.MasterDetailPage1(retorno));
            }

            await Navigation.RemovePopupPageAsync(loadingPage, true);
        }

        /// <summary>
        /// Opens the master-detail menu page modally, passing the record's retorno value.
        /// </summary>
        private async void Retornar()
        {
            var retorno = Recursos.VarGlobal.pro_cuestionario.retorno;
            await Navigation.PushModalAsync(new Pages.MasterMenu.MasterDetailPage1(retorno));
        }
    }
}
