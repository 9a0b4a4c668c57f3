/*
 * Edits the header of an observation record held in the shared VarGlobal.pro_roc. The constructor
 * sizes fonts, labels the place fields and applies the command mode, then copies the record's
 * date, time, supervisor, company, area and place into labels. Pickers and editors write each
 * change straight back into that shared record, so the record rather than the page holds the
 * edited state. Date and time share one fixed-position "dd/MM/yyyy HH:mm:ss" string, fec_roc,
 * which the handlers rebuild by slicing. Saving validates, confirms, sums per-behavior counts into
 * totals, replaces the stored record and returns to the menu page named by retorno.
 */
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Pages.Busquedas;
using valrarex.Pages.MasterMenu;
using valrarex.Pages.Popup;
using valrarex.Recursos;
using ZALREVIA.Infraestructura.Parametros;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Procesos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_roc_mnt : ContentPage
    {
        /// <summary>
        /// Static, so it is shared by every instance; constructing a new page overwrites it. The
        /// "B" mode below rewrites it to "N" or "M", and that resolved value is what
        /// lncontrol_Clicked passes on.
        /// </summary>
        public static string s_comando;
        public static string ubicacion;

        /// <summary>
        /// One loading popup reused by the save and exit handlers; each of them pushes it and
        /// removes it again whatever the user answered.
        /// </summary>
        public pg_Loading loadingPage;

        public pg_pro_roc_mnt(string comando)
        {
            loadingPage = new pg_Loading();

            InitializeComponent();
            base.OnBackButtonPressed();

            NavigationPage.SetHasBackButton(this, false);

            s_comando = comando;
           
            // The order matters: LoadComando fills fec_roc in "N" mode, and CargarCabecera slices
            // that string right after, so swapping them would read a value that was never filled.
            CargarFontSize();
            VerParametro();
            LoadComando();
            CargarCabecera();
            MostrarComportamiento();
        }

        void VerParametro()
        {
            // Title
            lbTitLugar.Text = Param_cat_ubicacion.sTitLugar(VarGlobal.cod_empresa);
            lbTitDesLugar.Text = Param_cat_ubicacion.sTitDesLugar(VarGlobal.cod_empresa);
        }

        /// <summary>
        /// Applies the command mode: "N" starts a new record stamped with the picked date and the
        /// current time, "B" resolves itself to "N" or "M", and "M" reloads the saved behavior
        /// rows.
        /// </summary>
        void LoadComando()
        {
            DateTime fecha = dpFecha.Date;
            TimeSpan hora = DateTime.Now.TimeOfDay;

            if (s_comando == "N")
            {
                //Ingreso de Item de Valoracion
                VarGlobal.pro_roc.fec_roc = (fecha.ToString("dd/MM/yyyy") + " " + hora.ToString()).Substring(0, 19);
                // Unlike the picker handlers, which store "HH:mm", this stores the full
                // time-of-day string.
                VarGlobal.pro_roc.hora = hora.ToString();

                VarGlobal.pro_roc.cod_empresa = VarGlobal.cod_empresa;
                VarGlobal.pro_roc.cod_unidad = VarGlobal.cod_unidad;

                VarGlobal.pro_roc.cod_evaluador = VarGlobal.cod_personal;
                lbNomObservador.Text = VarGlobal.nom_personal;
                lb_cod_observador.Text = VarGlobal.cod_personal;
            }
            else if (s_comando == "B")
            {
                //Prevalente de ROC
                s_comando = VarGlobal.pro_roc.cod_roc.Length != 12 ? "N" : "M";

                lbDesTarea.Text = VarGlobal.pro_roc.des_tarea;

                // With no evaluator on the record yet, the logged-in person is shown as the
                // observer.
                if (string.IsNullOrEmpty(VarGlobal.pro_roc.nom_evaluador))
                {
                    lbNomObservador.Text = VarGlobal.nom_personal;
                    lb_cod_observador.Text = VarGlobal.cod_personal;
                }
                else
                {
                    lbNomObservador.Text = VarGlobal.pro_roc.nom_evaluador;
                    lb_cod_observador.Text = VarGlobal.pro_roc.cod_evaluador;
                }
            }
            else if (s_comando == "M")
            {
                //Valor Item : Grabado
                CargarComportamiento();
            }
        }

        void CargarFontSize()
        {

            lbFechaLabel.FontSize = VarGlobal.i_etiqueta;
            dpFechaLabel.FontSize = VarGlobal.i_contenido;
            lbHoraLabel.FontSize = VarGlobal.i_etiqueta;
            pkHoraLabel.FontSize = VarGlobal.i_contenido;
            lbMinutoLabel.FontSize = VarGlobal.i_contenido;
            pkMinutoLabel.FontSize = VarGlobal.i_contenido;

            lbTitObservador.FontSize = VarGlobal.i_etiqueta;
            lbNomObservador.FontSize = VarGlobal.i_contenido;

            lbTitSupervisor.FontSize = VarGlobal.i_etiqueta;
            lbNomSupervisor.FontSize = VarGlobal.i_contenido;

            lbTitCompania.FontSize = VarGlobal.i_etiqueta;
            lbNomCompania.FontSize = VarGlobal.i_contenido;

            lbTitArea.FontSize = VarGlobal.i_etiqueta;
            lbNomArea.FontSize = VarGlobal.i_contenido;

            lbTitLugar.FontSize = VarGlobal.i_etiqueta;
            lbNomLugar.FontSize = VarGlobal.i_contenido;

            lbTitDesLugar.FontSize = VarGlobal.i_etiqueta;
            lbDesLugar.FontSize = VarGlobal.i_contenido;

            lbTitTarea.FontSize = VarGlobal.i_etiqueta;
            lbDesTarea.FontSize = VarGlobal.i_contenido;
        }

        void CargarComportamiento()
        {
            lc_pro_roc_comportamiento_Data ies = new lc_pro_roc_comportamiento_Data();

            // Reads every stored behavior row and keeps only those whose company, unit and record
            // code all match the current record.
            List<lc_pro_roc_comportamiento> lst_lc_pro_roc_comportamiento1 = ies.Listar().Where(x => x.cod_empresa == VarGlobal.pro_roc.cod_empresa
            && x.cod_unidad == VarGlobal.pro_roc.cod_unidad
            && x.cod_roc == VarGlobal.pro_roc.cod_roc).ToList();

            VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento = lst_lc_pro_roc_comportamiento1;
        }

        void CargarCabecera()
        {
            // Fixed positions in fec_roc: characters 0–9 are the date, 11–12 the hour and 14–15
            // the minutes.
            dpFechaLabel.Text = VarGlobal.pro_roc.fec_roc.Substring(0, 10);
            pkHoraLabel.Text = VarGlobal.pro_roc.fec_roc.Substring(11, 2);
            pkMinutoLabel.Text = VarGlobal.pro_roc.fec_roc.Substring(14, 2);

            lb_cod_supervisor.Text = VarGlobal.pro_roc.cod_supervisor;
            lbNomSupervisor.Text = VarGlobal.pro_roc.nom_supervisor;

            // Null or empty names both become "", which is the empty state ValidarROC tests for.
            lbNomCompania.Text = string.IsNullOrEmpty(VarGlobal.pro_roc.nom_compania) ? "" : VarGlobal.pro_roc.nom_compania;

            lbNomArea.Text = string.IsNullOrEmpty(VarGlobal.pro_roc.nom_area) ? "" : VarGlobal.pro_roc.nom_area;
            lbNomLugar.Text = string.IsNullOrEmpty(VarGlobal.pro_roc.nom_lugar) ? "" : VarGlobal.pro_roc.nom_lugar;
        }

        
        void btObservador_Clicked(object sender, EventArgs e)
        {
            // Opens the personnel search page; the "Obs" and "Sup" arguments are the only
            // difference from the supervisor button below.
            Navigation.PushAsync(new pg_personal("OC", "Obs", "") { Title = "Seleccionar" });
        }

        void btSupervisor_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new pg_personal("OC", "Sup", "") { Title = "Seleccionar" });
        }

        void btCompania_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new pg_compania("L") { Title = "Seleccionar" });
        }

        void btArea_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new pg_area("OC") { Title = "Seleccionar" });
        }

        void lbDesLinea_TextChanged(object sender, TextChangedEventArgs e)
        {
            string des_linea = ((Editor)sender).Text;
            // Each editor handler copies its text straight into the shared record on every
            // keystroke, so no separate save of these fields is needed before Grabar.
            VarGlobal.pro_roc.des_linea = des_linea;
        }

        void btLugar_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new pg_lugar() { Title = "Seleccionar" });
        }

        void lbDesLugar_TextChanged(object sender, TextChangedEventArgs e)
        {
            string des_lugar = ((Editor)sender).Text;
            VarGlobal.pro_roc.des_lugar = des_lugar;
        }

        void lbDesTarea_TextChanged(object sender, TextChangedEventArgs e)
        {
            string des_tarea = ((Editor)sender).Text;
            VarGlobal.pro_roc.des_tarea = des_tarea;
        }

        void btTercero_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new pg_compania("T") { Title = "Seleccionar" });
        }

        void lbDesOtrEmpresa_TextChanged(object sender, TextChangedEventArgs e)
        {
            string des_tercero = ((Editor)sender).Text;
            VarGlobal.pro_roc.des_tercero = des_tercero;
        }

        void btCargo_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new pg_cargo("OC") { Title = "Seleccionar" });
        }

        void lbDesOtrCargo_TextChanged(object sender, TextChangedEventArgs e)
        {
            string des_cargo = ((Editor)sender).Text;
            VarGlobal.pro_roc.des_cargo = des_cargo;
        }

        void dpFecha_DateSelected(object sender, DateChangedEventArgs e)
        {
            DateTime fecha = ((DatePicker)sender).Date;
            dpFechaLabel.Text = fecha.ToString("dd/MM/yyyy");
            // Replaces only the date part: Substring(10) keeps " HH:mm:ss" from the previous
            // value, so the time the user picked is preserved.
            VarGlobal.pro_roc.fec_roc = fecha.ToString("dd/MM/yyyy") + VarGlobal.pro_roc.fec_roc.Substring(10);
        }

        void dpFechaLabel_Tapped(object sender, EventArgs e)
        {
            dpFecha.Focus();
        }

        void pkHora_SelectedIndexChanged(object sender, EventArgs e)
        {
            object hora = ((Picker)sender).SelectedItem;
            pkHoraLabel.Text = hora.ToString();

            VarGlobal.pro_roc.hora = pkHoraLabel.Text + ":" + pkMinutoLabel.Text;
            // Splices the new "HH:mm" between the kept prefix "dd/MM/yyyy " (first 11 characters)
            // and the kept seconds suffix from position 16, for example "DD/MM/YYYY 09:05:33" with
            // hour 14 becomes "DD/MM/YYYY 14:05:33".
            VarGlobal.pro_roc.fec_roc = VarGlobal.pro_roc.fec_roc.Substring(0, 11) + VarGlobal.pro_roc.hora + VarGlobal.pro_roc.fec_roc.Substring(16);
        }

        void pkMinuto_SelectedIndexChanged(object sender, EventArgs e)
        {
            object hora = ((Picker)sender).SelectedItem;
            pkMinutoLabel.Text = hora.ToString();

            VarGlobal.pro_roc.hora = pkHoraLabel.Text + ":" + pkMinutoLabel.Text;
            // Same splice as the hour handler, so whichever picker changes, both current label
            // values are written together.
            VarGlobal.pro_roc.fec_roc = VarGlobal.pro_roc.fec_roc.Substring(0, 11) + VarGlobal.pro_roc.hora + VarGlobal.pro_roc.fec_roc.Substring(16);
        }

        void pkHoraLabel_Tapped(object sender, EventArgs e)
        {
            pkHora.Focus();
        }

        void pkMinutoLabel_Tapped(object sender, EventArgs e)
        {
            pkMinuto.Focus();
        }

        async void btGrabar_Clicked(object sender, EventArgs e)
        {
            // ValidarROC returns true when a check fails, so the save only proceeds when it
            // returns false.
            if (!ValidarROC())
            {
                List<lc_pro_roc_comportamiento> lc_pro_roc_comportamiento = VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento;

                pg_confirmacion _confirmacion = new pg_confirmacion(
                new ent_mensaje
                {
                    tip_mensaje = "INF",
                    tit_mensaje = "Observación Conductual.",
                    tex_mensaje = "¿Desea Grabar Registro?"
                });
                bool result = await _confirmacion.Show();
                await Navigation.PushPopupAsync(loadingPage, true);
                if (result == true)
                {
                    lc_pro_roc_Data ies = new lc_pro_roc_Data();
                    // Cleared on every save, so an edited record reads as not synchronized again.
                    VarGlobal.pro_roc.sincronizado = false;

                    // Each total is the sum of that column over all behavior rows, for example
                    // rows with num_bajo 2 and 3 give tot_bajo 5; ValidarROC has already required
                    // at least one row.
                    VarGlobal.pro_roc.tot_compseguro = VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento.Sum(x => x.num_compseguro);
                    VarGlobal.pro_roc.tot_bajo = VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento.Sum(x => x.num_bajo);
                    VarGlobal.pro_roc.tot_medio = VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento.Sum(x => x.num_medio);
                    VarGlobal.pro_roc.tot_alto = VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento.Sum(x => x.num_alto);
                    VarGlobal.pro_roc.tot_noaplica = VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento.Sum(x => x.num_noaplica);

                    VarGlobal.pro_roc.tot_a1 = VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento.Sum(x => x.num_a1);
                    VarGlobal.pro_roc.tot_a2 = VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento.Sum(x => x.num_a2);
                    VarGlobal.pro_roc.tot_a3 = VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento.Sum(x => x.num_a3);
                    VarGlobal.pro_roc.tot_a4 = VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento.Sum(x => x.num_a4);
                    VarGlobal.pro_roc.tot_a5 = VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento.Sum(x => x.num_a5);
                    VarGlobal.pro_roc.tot_a6 = VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento.Sum(x => x.num_a6);
               
                    // Deleting before inserting makes the save a replace, so saving an existing
                    // record twice does not leave two copies.
                    ies.EliminarUno(VarGlobal.pro_roc);
                    ies.Insertar(VarGlobal.pro_roc);

                    Retornar();
                }
                await Navigation.RemovePopupPageAsync(loadingPage, true);
            }
        }

        /// <summary>
        /// Returns true when the header is invalid. Only the first failing check in the order
        /// supervisor, company, area, place, behaviors sets the message, because each later check
        /// also requires that no earlier one failed.
        /// </summary>
        bool ValidarROC()
        {
            bool result = false;
            string msg = "";

            if (string.IsNullOrEmpty(lbNomSupervisor.Text))
            {
                result = true;
                msg = "Seleccionar Supervisor...";
            }
            if (string.IsNullOrEmpty(lbNomCompania.Text) && !result)
            {
                result = true;
                msg = "Seleccionar Empresa...";
            }
            if (string.IsNullOrEmpty(lbNomArea.Text) && !result)
            {
                result = true;
                msg = "Seleccionar Área...";
            }
            if (string.IsNullOrEmpty(lbNomLugar.Text) && !result)
            {
                result = true;
                msg = "Seleccionar Lugar...";
            }
            if (VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento.Count == 0 && !result)
            {
                result = true;
                msg = "Ingresar Comportamiento...";
            }


            if (result)
            {
                VarGlobal._mensaje = new pg_mensaje(
                new ent_mensaje
                {
                    tip_mensaje = "ERR",       //INF,ERR,WAR
                    tit_mensaje = "Error de validación",
                    tex_mensaje = msg
                });

                // The error popup is shown here as a side effect, so callers only need to stop
                // when the result is true.
                Navigation.PushPopupAsync(VarGlobal._mensaje, true);
            }
            return result;
        }
        
        async void btSalir_Clicked(object sender, EventArgs e)
        {
            pg_confirmacion _confirmacion = new pg_confirmacion(
                  new ent_mensaje
                  {
                      tip_mensaje = "WAR",
                      tit_mensaje = "Observación Conductual",
                      tex_mensaje = "¿Seguro que deseas salir?"
                  });
            bool result = await _confirmacion.Show();
            await Navigation.PushPopupAsync(loadingPage, true);
            if (result == true)
            {
                // Leaving discards the in-memory behavior and detail lists, so a later visit
                // starts from empty lists rather than from this session's rows.
                VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento = new List<lc_pro_roc_comportamiento>();
                VarGlobal.pro_roc.lst_lc_pro_roc_detalle = new List<lc_pro_roc_detalle>();


                string retornaA = VarGlobal.pro_roc.retorno;
                // retorno on the record decides which menu page the master-detail page opens on.
                await Navigation.PushModalAsync(new MasterDetailPage1(retornaA, null));


            }
            await Navigation.RemovePopupPageAsync(loadingPage, true);
        }

        async void Retornar()
        {
            string retornaA = VarGlobal.pro_roc.retorno;
            await Navigation.PushModalAsync(new MasterDetailPage1(retornaA, null));
        }

        async void lncontrol_Clicked(object sender, EventArgs e)
        {
            if (!ValidarROC())
            {
                // The page is disabled while navigation runs so repeated taps cannot push the
                // control-lines page twice. A local loading popup is used here instead of the
                // shared field.
                Content.IsEnabled = false;
                pg_Loading loadingPage;
                loadingPage = new pg_Loading();
                await Navigation.PushPopupAsync(loadingPage, true);
                await Navigation.PushAsync(new pg_lnControl(s_comando, 1) { Title = "Lineas de Control" });
                await Navigation.RemovePopupPageAsync(loadingPage, true);
                Content.IsEnabled = true;
            }
        }

        
    }
}
