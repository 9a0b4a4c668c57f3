/*
 * Edits a single work-shift record held in the shared VarGlobal.pro_jornada object and saves it to
 * the local store. The constructor's command fills the form: "N" starts a blank record stamped
 * with the current date and time, while "B" and "M" show the record already loaded in VarGlobal.
 * Catalog labels open a pg_lista chooser, and the date and time pickers write straight back into
 * the shared record, so it always mirrors the form. Saving validates the form, creates a code for
 * new records, marks the record unsynchronized, and navigates away through Retornar.
 */
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Pages.Busquedas;
using valrarex.Pages.MasterMenu;
using valrarex.Pages.Popup;
using valrarex.Recursos;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Procesos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_jornada_mnt : ContentPage
    {
        /// <summary>
        /// Records the last "N" or "M" command; the "B" branch of LoadComando leaves whatever value
        /// it held before.
        /// </summary>
        public static string s_comando;
        /// <summary>
        /// One popup instance, created once, is pushed and removed around the exit and save steps.
        /// </summary>
        public pg_Loading loadingPage;


        public pg_pro_jornada_mnt(string comando)
        {
            // Created before InitializeComponent so it already exists for any handler that runs.
            loadingPage = new pg_Loading();
            InitializeComponent();
            
            this.OnBackButtonPressed();
            // Hides the navigation bar's back arrow, so the page is left through btn_salir or a
            // save.
            NavigationPage.SetHasBackButton(this, false);
           
            // Must run after InitializeComponent, because it writes to controls the XAML creates.
            CargarFontSize();
            LoadComando(comando);
            // Runs after LoadComando, so company and unit are stamped onto the record whichever
            // command was given.
            CargarVariables();
        }

        private void CargarFontSize()
        {
            // Captions take VarGlobal.i_etiqueta and values take VarGlobal.i_contenido; both
            // minute captions use the content size.
            lbOrden.FontSize = VarGlobal.i_etiqueta;
            edOrden.FontSize = VarGlobal.i_contenido;

            lbSegmentoLabel.FontSize = VarGlobal.i_etiqueta;
            pkSegmentoLabel.FontSize = VarGlobal.i_contenido;

            lbOperacionLabel.FontSize = VarGlobal.i_etiqueta;
            pkOperacionLabel.FontSize = VarGlobal.i_contenido;

            lbServicioLabel.FontSize = VarGlobal.i_etiqueta;
            pkServicioLabel.FontSize = VarGlobal.i_contenido;

            eti_reportado.FontSize = VarGlobal.i_etiqueta;
            lbl_reportado.FontSize = VarGlobal.i_contenido;

            lbFechaLabel.FontSize = VarGlobal.i_etiqueta;
            dpFechaLabel.FontSize = VarGlobal.i_contenido;

            lbHoraIniLabel.FontSize = VarGlobal.i_etiqueta;
            pkHoraIniLabel.FontSize = VarGlobal.i_contenido;

            lbMinutoIniLabel.FontSize = VarGlobal.i_contenido;
            pkMinutoIniLabel.FontSize = VarGlobal.i_contenido;

            lbHoraFinLabel.FontSize = VarGlobal.i_etiqueta;
            pkHoraFinLabel.FontSize = VarGlobal.i_contenido;

            lbMinutoFinLabel.FontSize = VarGlobal.i_contenido;
            pkMinutoFinLabel.FontSize = VarGlobal.i_contenido;
        }
        private void LoadComando(string comando)
        {
            // Takes the date currently held by the date picker.
            DateTime fecha = dpFecha.Date;
            // TimeSpan's default format is "hh:mm:ss.fffffff". For 09:05:30.1234567, Substring(0,
            // 2) gives "09" and Substring(3, 2) gives "05".
            string hora = DateTime.Now.TimeOfDay.ToString();

            switch (comando)
            {
                case "N":
                    // An empty code is what btn_grabar_Clicked checks to decide that a new code
                    // must be generated.
                    VarGlobal.pro_jornada.cod_jornada = "";

                    VarGlobal.pro_jornada.fec_jornada = fecha.ToString("dd/MM/yyyy");
                    dpFechaLabel.Text = fecha.ToString("dd/MM/yyyy");

                    pkHoraIniLabel.Text = hora.Substring(0, 2);
                    pkMinutoIniLabel.Text = hora.Substring(3, 2);

                    pkHoraFinLabel.Text = hora.Substring(0, 2);
                    pkMinutoFinLabel.Text = hora.Substring(3, 2);

                    lbl_reportado.Text = VarGlobal.nom_personal;
                    lbl_cod_personal.Text = VarGlobal.cod_personal;

                    // Start and end both begin as the same "HH:mm" value, "09:05" in the example
                    // above, until the user changes them.
                    VarGlobal.pro_jornada.ini_jornada = hora.Substring(0, 2) + ":" + hora.Substring(3, 2);
                    VarGlobal.pro_jornada.fin_jornada = hora.Substring(0, 2) + ":" + hora.Substring(3, 2);

                    VarGlobal.pro_jornada.cod_personal = VarGlobal.cod_personal;
                    VarGlobal.pro_jornada.nom_personal = VarGlobal.nom_personal;
                    s_comando = "N";
                    break;
                case "B":
                    // The label shows the picker's date; the record's fec_jornada is not rewritten
                    // in this branch.
                    dpFechaLabel.Text = fecha.ToString("dd/MM/yyyy");

                    // Expects ini_jornada and fin_jornada in "HH:mm" form, at least five
                    // characters long, with the hour first and the minute at index 3.
                    pkHoraIniLabel.Text = VarGlobal.pro_jornada.ini_jornada.Substring(0, 2);
                    pkMinutoIniLabel.Text = VarGlobal.pro_jornada.ini_jornada.Substring(3, 2);

                    pkHoraFinLabel.Text = VarGlobal.pro_jornada.fin_jornada.Substring(0, 2);
                    pkMinutoFinLabel.Text = VarGlobal.pro_jornada.fin_jornada.Substring(3, 2);

                    edOrden.Text = VarGlobal.pro_jornada.num_orden;

                    pkSegmentoLabel.Text = VarGlobal.pro_jornada.nom_tblsegmento;
                    pkOperacionLabel.Text = VarGlobal.pro_jornada.nom_tbloperacion;
                    pkServicioLabel.Text = VarGlobal.pro_jornada.nom_tblservicio;

                    edComentario.Text = VarGlobal.pro_jornada.com_jornada;

                    // Falls back to the logged-in person when the loaded record has no reporter
                    // name.
                    if (string.IsNullOrEmpty(VarGlobal.pro_jornada.nom_personal))
                    {
                        lbl_reportado.Text = VarGlobal.nom_personal;
                        lbl_cod_personal.Text = VarGlobal.cod_personal;
                    }
                    else
                    {
                        lbl_reportado.Text = VarGlobal.pro_jornada.nom_personal;
                        lbl_cod_personal.Text = VarGlobal.pro_jornada.cod_personal;
                    }
                    break;
                case "M":
                    // Keeps only the first ten characters, the "dd/MM/yyyy" part, dropping any
                    // time that follows it.
                    dpFechaLabel.Text = VarGlobal.pro_jornada.fec_jornada.Substring(0, 10);

                    pkHoraIniLabel.Text = VarGlobal.pro_jornada.ini_jornada.Substring(0, 2);
                    pkMinutoIniLabel.Text = VarGlobal.pro_jornada.ini_jornada.Substring(3, 2);

                    pkHoraFinLabel.Text = VarGlobal.pro_jornada.fin_jornada.Substring(0, 2);
                    pkMinutoFinLabel.Text = VarGlobal.pro_jornada.fin_jornada.Substring(3, 2);

                    edOrden.Text = VarGlobal.pro_jornada.num_orden;

                    pkSegmentoLabel.Text = VarGlobal.pro_jornada.nom_tblsegmento;
                    pkOperacionLabel.Text = VarGlobal.pro_jornada.nom_tbloperacion;
                    pkServicioLabel.Text = VarGlobal.pro_jornada.nom_tblservicio;

                    edComentario.Text = VarGlobal.pro_jornada.com_jornada;

                    // Unlike "B", this branch takes the reporter from the record as it is, even
                    // when empty.
                    lbl_cod_personal.Text = VarGlobal.pro_jornada.cod_personal;
                    lbl_reportado.Text = VarGlobal.pro_jornada.nom_personal;
                    s_comando = "M";
                    break;
            }
        }

        private void CargarVariables()
        {
            // Company and unit always come from the session values, overwriting any values the
            // loaded record had.
            VarGlobal.pro_jornada.cod_empresa = VarGlobal.cod_empresa;
            VarGlobal.pro_jornada.cod_unidad = VarGlobal.cod_unidad;
        }

        private async void pkSegmentoLabel_Tapped(object sender, EventArgs e)
        {
            // Reads every detail row and keeps only group "J01". The two handlers below repeat
            // this with "J02" and "J03".
            lc_aux_tbldetalle_Data auxLite = new lc_aux_tbldetalle_Data();
            var lstTblDetalle = auxLite.Listar();

            List<lc_aux_tbldetalle> lst_detalle = lstTblDetalle.Where(x => x.cod_tblgrupo == "J01").ToList();
            List<ent_mensaje> lst_mensaje = new List<ent_mensaje>();

            // The shared title is set before the chooser is built and shown.
            VarGlobal.tit_mensaje = "SEGMENTO";

            for (int i = 0; i < lst_detalle.Count; i++)
            {
                // Each choice carries the row's code as cod_mensaje and its name as tex_mensaje,
                // so the returned code can be matched back to its name.
                lst_mensaje.Add(new ent_mensaje { cod_mensaje = lst_detalle[i].cod_tbldetalle, ico_mensaje = "fas-check", tex_mensaje = lst_detalle[i].nom_tbldetalle });
            }

            pg_lista _lista = new pg_lista(lst_mensaje);
            string result = await _lista.Show();

            // A null result leaves the record and the label unchanged.
            if (result != null)
            {
                VarGlobal.pro_jornada.cod_tblsegmento = result;
                // The display name comes from the choice whose code equals the returned code.
                VarGlobal.pro_jornada.nom_tblsegmento = lst_mensaje.Where(x => x.cod_mensaje == result).FirstOrDefault().tex_mensaje.ToString();
                pkSegmentoLabel.Text = VarGlobal.pro_jornada.nom_tblsegmento;
            }           
        }

        private async void pkOperacionLabel_Tapped(object sender, EventArgs e)
        {
            lc_aux_tbldetalle_Data auxLite = new lc_aux_tbldetalle_Data();
            var lstTblDetalle = auxLite.Listar();

            List<lc_aux_tbldetalle> lst_detalle = lstTblDetalle.Where(x => x.cod_tblgrupo == "J02").ToList();
            List<ent_mensaje> lst_mensaje = new List<ent_mensaje>();

            VarGlobal.tit_mensaje = "OPERACIÓN";

            for (int i = 0; i < lst_detalle.Count; i++)
            {
                lst_mensaje.Add(new ent_mensaje { cod_mensaje = lst_detalle[i].cod_tbldetalle, ico_mensaje = "fas-check", tex_mensaje = lst_detalle[i].nom_tbldetalle });
            }

            pg_lista _lista = new pg_lista(lst_mensaje);

            string _result = await _lista.Show();

            if (_result != null)
            {
                VarGlobal.pro_jornada.cod_tbloperacion = _result;
                VarGlobal.pro_jornada.nom_tbloperacion = lst_mensaje.Where(x => x.cod_mensaje == _result).FirstOrDefault().tex_mensaje.ToString();
                pkOperacionLabel.Text = VarGlobal.pro_jornada.nom_tbloperacion;
            }
        }

        private async void pkServicioLabel_Tapped(object sender, EventArgs e)
        {
            lc_aux_tbldetalle_Data auxLite = new lc_aux_tbldetalle_Data();
            var lstTblDetalle = auxLite.Listar();

            List<lc_aux_tbldetalle> lst_detalle = lstTblDetalle.Where(x => x.cod_tblgrupo == "J03").ToList();
            List<ent_mensaje> lst_mensaje = new List<ent_mensaje>();

            VarGlobal.tit_mensaje = "SERVICIOS";

            for (int i = 0; i < lst_detalle.Count; i++)
            {
                lst_mensaje.Add(new ent_mensaje { cod_mensaje = lst_detalle[i].cod_tbldetalle, ico_mensaje = "fas-check", tex_mensaje = lst_detalle[i].nom_tbldetalle });
            }

            pg_lista _lista = new pg_lista(lst_mensaje);

            string _result = await _lista.Show();

            if (_result != null)
            {
                VarGlobal.pro_jornada.cod_tblservicio = _result;
                VarGlobal.pro_jornada.nom_tblservicio = lst_mensaje.Where(x => x.cod_mensaje == _result).FirstOrDefault().tex_mensaje.ToString();
                pkServicioLabel.Text = VarGlobal.pro_jornada.nom_tblservicio;
            }             
        }

        private async void btn_salir_Clicked(object sender, EventArgs e)
        {
            pg_confirmacion _confirma = new pg_confirmacion(new ent_mensaje { tip_mensaje = "WAR", tit_mensaje = "Jornada", tex_mensaje = "¿Seguro que deseas salir?" });

            bool result = await _confirma.Show();
            // The loading popup is pushed after the answer whatever it was, and removed again at
            // the end.
            await Navigation.PushPopupAsync(loadingPage);
            if (result == true)
            {
                // Retornar is async void and is not awaited, so the popup removal does not wait
                // for the navigation to finish.
                Retornar();
            }
            await Navigation.RemovePopupPageAsync(loadingPage);
        }

        private async void Retornar()
        {
            string _pagina = "";

            // Only the exact value "pg_gridmenu" returns to the grid menu; any other value,
            // including empty, goes to the shift query page.
            if (VarGlobal.retorno == "pg_gridmenu")
            {
                _pagina = "pg_gridmenu";
            }
            else
            {
                _pagina = "pg_pro_jornada_qry";
            }

            // Opens the main page modally and passes it the name of the page to show.
            await Navigation.PushModalAsync(new MasterDetailPage1(_pagina));
        }

        private async void btn_grabar_Clicked(object sender, EventArgs e)
        {
            // ValidarJornada returns true when a check fails, so saving continues only on false.
            var _validar = ValidarJornada();

            if (_validar == false)
            {
                pg_confirmacion _confirma = new pg_confirmacion(new ent_mensaje { tip_mensaje = "INF", tit_mensaje = "Jornada", tex_mensaje = "¿Desea Grabar Registro?" });
                bool result = await _confirma.Show();
                await Navigation.PushPopupAsync(loadingPage);
                if (result == true)
                {
                    
                    lc_pro_jornada_Data _lite = new lc_pro_jornada_Data();
                    // Only new records, which have an empty code, get a code and a reporter copied
                    // from the labels.
                    if (string.IsNullOrEmpty(VarGlobal.pro_jornada.cod_jornada))
                    {
                        var lista = _lite.Listar();
                        int cantidad = lista.Count;
                        // Starts from the stored row count plus one. With 12 rows the first
                        // candidate suffix is 13.
                        cantidad = cantidad + 1;

                        // fec_jornada is in "dd/MM/yyyy" form, so index 8 gives the two-digit year
                        // and index 3 gives the month.
                        string _anio = VarGlobal.pro_jornada.fec_jornada.Substring(8, 2);
                        string _mes = VarGlobal.pro_jornada.fec_jornada.Substring(3, 2);
                        while (lista.Any(x => x.cod_jornada == VarGlobal.cod_modulo + _anio + _mes + "-" + cantidad.ToString())) cantidad++;
                        string _codigo = VarGlobal.cod_modulo + _anio + _mes + "-" + cantidad.ToString();

                        VarGlobal.pro_jornada.cod_jornada = _codigo;

                        VarGlobal.pro_jornada.cod_personal = lbl_cod_personal.Text;
                        VarGlobal.pro_jornada.nom_personal = lbl_reportado.Text;
                    }

                    // Every save, new or edited, is marked unsynchronized.
                    VarGlobal.pro_jornada.sincronizado = false;
                    // New and existing records both go through Modificar.
                    _lite.Modificar(VarGlobal.pro_jornada);

                    Retornar();
                    
                }
                // This removal sits inside the validation branch, and so does the push that it
                // matches.
                await Navigation.RemovePopupPageAsync(loadingPage);
            }         
        }

        private void btn_reportado_Clicked(object sender, EventArgs e)
        {
            VarGlobal.retorno = "";
            // After this runs, Retornar on this page sends the user to the query page unless
            // retorno is set again somewhere else.
            VarGlobal.retorno = "pg_pro_jornada_mnt";

            // The button's CommandParameter chooses the action; only "Rep" does anything.
            string Action = (sender as Button).CommandParameter as string;

            switch (Action)
            {
                case "Rep":
                    pg_personal apg_personal = new pg_personal("JR", "Rep", "");
                    apg_personal.Title = "Seleccionar";

                    // Opens the personnel chooser on the navigation stack without awaiting it.
                    Navigation.PushAsync(apg_personal);

                    break;
            }
        }

        private bool ValidarJornada()
        {
            bool _validar = false;
            string _mensaje = "";

            // Each check also tests !_validar, so only the first failing field sets the message.
            // The order is order, segment, operation, service, reporter.
            if (string.IsNullOrEmpty(edOrden.Text) && !_validar)
            {
                _validar = true;
                _mensaje = "Seleccionar Orden...";
            }

            if (string.IsNullOrEmpty(pkSegmentoLabel.Text) && !_validar)
            {
                _validar = true;
                _mensaje = "Seleccionar Segmento...";
            }
            
            if (string.IsNullOrEmpty(pkOperacionLabel.Text) && !_validar)
            {
                _validar = true;
                _mensaje = "Seleccionar Operación...";
            }

            if (string.IsNullOrEmpty(pkServicioLabel.Text) && !_validar)
            {
                _validar = true;
                _mensaje = "Seleccionar Servicio...";
            }

            if (string.IsNullOrEmpty(lbl_reportado.Text) && !_validar)
            {
                _validar = true;
                _mensaje = "Seleccionar Reportante...";
            }

            if (_validar == true)
            {
                VarGlobal._mensaje = new pg_mensaje(new ent_mensaje { tip_mensaje = "ERR", tit_mensaje = "Error de validación", tex_mensaje = _mensaje });
                // The error popup is shown without awaiting it, and the method returns right away.
                Navigation.PushPopupAsync(VarGlobal._mensaje);
            }
            return _validar;
        }

        private void dpFecha_DateSelected(object sender, DateChangedEventArgs e)
        {
            DateTime date = ((DatePicker)sender).Date;
            // The label and the record both get "dd/MM/yyyy", the layout that btn_grabar's
            // substring positions depend on.
            dpFechaLabel.Text = date.ToString("dd/MM/yyyy");
            VarGlobal.pro_jornada.fec_jornada = date.ToString("dd/MM/yyyy");
        }

        private void dpFechaLabel_Tapped(object sender, EventArgs e)
        {
            // Tapping the visible label gives focus to the picker, which brings up its selector.
            dpFecha.Focus();
        }

        private void pkHoraIni_SelectedIndexChanged(object sender, EventArgs e)
        {
            Picker picker = (Picker)sender;
            object item = picker.SelectedItem;

            pkHoraIniLabel.Text = item.ToString();
            // Rebuilds "HH:mm" from both labels, so changing the hour keeps the minute already
            // shown. The other three time handlers work the same way.
            VarGlobal.pro_jornada.ini_jornada = pkHoraIniLabel.Text + ":" + pkMinutoIniLabel.Text;
        }

        private void pkMinutoIni_SelectedIndexChanged(object sender, EventArgs e)
        {
            Picker picker = (Picker)sender;
            object item = picker.SelectedItem;

            pkMinutoIniLabel.Text = item.ToString();
            VarGlobal.pro_jornada.ini_jornada = pkHoraIniLabel.Text + ":" + pkMinutoIniLabel.Text;
        }

        private void pkHoraIniLabel_Tapped(object sender, EventArgs e)
        {
            pkHoraIni.Focus();           
        }

        private void pkMinutoIniLabel_Tapped(object sender, EventArgs e)
        {
            pkMinutoIni.Focus();
        }

        private void pkHoraFin_SelectedIndexChanged(object sender, EventArgs e)
        {
            Picker picker = (Picker)sender;
            object item = picker.SelectedItem;

            pkHoraFinLabel.Text = item.ToString();
            VarGlobal.pro_jornada.fin_jornada = pkHoraFinLabel.Text + ":" + pkMinutoFinLabel.Text;
        }

        private void pkMinutoFin_SelectedIndexChanged(object sender, EventArgs e)
        {
            Picker picker = (Picker)sender;
            object item = picker.SelectedItem;

            pkMinutoFinLabel.Text = item.ToString();
            VarGlobal.pro_jornada.fin_jornada = pkHoraFinLabel.Text + ":" + pkMinutoFinLabel.Text;
        }

        private void pkHoraFinLabel_Tapped(object sender, EventArgs e)
        {
            pkHoraFin.Focus();
        }

        private void pkMinutoFinLabel_Tapped(object sender, EventArgs e)
        {
            pkMinutoFin.Focus();
        }

        private void edOrden_TextChanged(object sender, TextChangedEventArgs e)
        {
            string _texto = ((Editor)sender).Text;
            // Writing back the same text leaves the value unchanged, so no new TextChanged
            // follows. The record's order number tracks the editor on every keystroke.
            edOrden.Text = _texto;
            VarGlobal.pro_jornada.num_orden = _texto;
        }

        private void edComentario_TextChanged(object sender, TextChangedEventArgs e)
        {
            string _texto = ((Editor)sender).Text;
            edComentario.Text = _texto;
            // The comment is stored on each change, and nothing else checks it before saving.
            VarGlobal.pro_jornada.com_jornada = _texto;
        }
    }
}
