/*
 * Edits one task of the current act in a form. The constructor sets font sizes and, when editing,
 * fills the labels from the shared Recursos.VarGlobal.pro_tarea. It also shows or hides the flow
 * row by a company parameter, shows the act's observation and resets the flow to its first step.
 * The risk-level and flow pickers load lookup rows from local data, show them in pg_lista and
 * write the chosen code and name back into pro_tarea. Saving validates the visible fields, then
 * stamps a generated code, start and end dates and fixed defaults onto pro_tarea, appends it to
 * the act's task list and opens the act page again. The data being edited lives in VarGlobal, not
 * in this page.
 */
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Pages.Popup;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Procesos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_ias_tarea : ContentPage
    {
        /// <summary>
        /// Holds the command of the most recently built instance; being static it is shared by
        /// every instance of the page.
        /// </summary>
        public static string s_comando;
        /// <summary>
        /// Created once in the constructor so btnGrabar_Clicked can push and later remove the same
        /// popup instance.
        /// </summary>
        public pg_Loading loadingPage;

        /// <summary>
        /// comando selects the mode: "N" stamps company and unit onto pro_tarea, "B" or "M" copy
        /// its stored names into the labels, and any other value does neither. IniciarFlujo runs
        /// last, so it overwrites the flow code and name that LoadComando copied with the first
        /// flow step.
        /// </summary>
        public pg_pro_ias_tarea(string comando)
        {
            loadingPage = new pg_Loading();
            InitializeComponent();
            base.OnBackButtonPressed();            
            // Hiding the navigation bar back button, together with OnBackButtonPressed returning
            // true, leaves btnSalir and btnGrabar as the ways off this page.
            NavigationPage.SetHasBackButton(this, false);

            s_comando = comando;
            CargarFontSize();            
            LoadComando(comando);
            VerParametro();
            CargarCabecera();            
            IniciarFlujo();            
        }

        private void VerParametro()
        {
            // The flow row is shown only when the company parameter for approval levels returns
            // true; IniciarFlujo still sets the flow value when the row is hidden.
            slFlujo.IsVisible = ZALREVIA.Infraestructura.Parametros.Param_pro_tarea.bVerNivelAprobacion(Recursos.VarGlobal.cod_empresa);
        }

        private void LoadComando(string comando)
        {
            // New tasks get their company and unit from the session; the labels stay empty, so
            // ValidarTarea forces the user to make selections.
            if (comando == "N")
            {
                Recursos.VarGlobal.pro_tarea.cod_empresa = Recursos.VarGlobal.cod_empresa;
                Recursos.VarGlobal.pro_tarea.cod_unidad = Recursos.VarGlobal.cod_unidad;
            }
            else if (comando == "B" || comando == "M")
            {
                //▀▄▀▄▀▄ AGREGAMOS RIESGO ▄▀▄▀▄▀
                lbNomRiesgo.Text = Recursos.VarGlobal.pro_tarea.nom_riesgo;
                //▀▄▀▄▀▄ AGREGAMOS NIVEL RIESGO ▄▀▄▀▄▀
                pkNivelRiesgo.Text = Recursos.VarGlobal.pro_tarea.nom_tblnivelriesgo;
                //▀▄▀▄▀▄ AGREGAMOS RESPONSABLE ▄▀▄▀▄▀
                lbNomResponsable.Text = Recursos.VarGlobal.pro_tarea.nom_eje_personal;
                //▀▄▀▄▀▄ AGREGAMOS DETALLE TAREA ▄▀▄▀▄▀
                lbDesQuehacer.Text = Recursos.VarGlobal.pro_tarea.des_tarea;
                //▀▄▀▄▀▄ AGREGAMOS FLUJO DE TAREA ▄▀▄▀▄▀
                pkFlujoLabel.Text = Recursos.VarGlobal.pro_tarea.nom_tareaflujo;
            }
        }

        private void CargarFontSize()
        {
            // Captions use the shared i_etiqueta size and values use the i_contenido size.
            lbTitActo.FontSize = Recursos.VarGlobal.i_etiqueta;
            lbNomActo.FontSize = Recursos.VarGlobal.i_contenido;
            lbTitRiesgo.FontSize = Recursos.VarGlobal.i_etiqueta;
            lbNomRiesgo.FontSize = Recursos.VarGlobal.i_contenido;
            lbTitNivelRiesgo.FontSize = Recursos.VarGlobal.i_etiqueta;
            pkNivelRiesgo.FontSize = Recursos.VarGlobal.i_contenido;
            lbTitResponsable.FontSize = Recursos.VarGlobal.i_etiqueta;
            lbNomResponsable.FontSize = Recursos.VarGlobal.i_contenido;
            lbTitQuehacer.FontSize = Recursos.VarGlobal.i_etiqueta;
            lbDesQuehacer.FontSize = Recursos.VarGlobal.i_contenido;
            lbTitFlujoLabel.FontSize = Recursos.VarGlobal.i_etiqueta;
            pkFlujoLabel.FontSize = Recursos.VarGlobal.i_contenido;
        }

        private void CargarCabecera()
        {
            // The header shows the act's observation text.
            lbNomActo.Text = Recursos.VarGlobal.pro_ias_acto.obs_ias;
        }

        private void btnSelRiesgo_Clicked(object sender, EventArgs e)
        {
            // Opens the risk search with fixed arguments; in this page's code, lbNomRiesgo is set
            // only by LoadComando.
            Navigation.PushAsync(new valrarex.Pages.Busquedas.pg_riesgo("AS", "01") { Title = "Seleccionar" });
        }
        private async void pkNivelRiesgo_Tapped(object sender, EventArgs e)
        {
            lc_aux_tbldetalle_Data _tbldetalle = new lc_aux_tbldetalle_Data();
            // Risk levels are the rows of table group "003" for the current company; each row's
            // cod_tbldetalle becomes the item code and nom_tbldetalle its text.
            List<lc_aux_tbldetalle> lst_tbldetalle = _tbldetalle.Listar().Where(x => x.cod_empresa == Recursos.VarGlobal.cod_empresa && x.cod_tblgrupo == "003").ToList();

            List<ent_mensaje> lst_mensaje = new List<ent_mensaje>();
            Recursos.VarGlobal.tit_mensaje = "NIVEL";
            for (int i = 0; i < lst_tbldetalle.Count; i++)
            {
                lst_mensaje.Add(new ent_mensaje() { cod_mensaje = lst_tbldetalle[i].cod_tbldetalle, ico_mensaje = "fas-check", tex_mensaje = lst_tbldetalle[i].nom_tbldetalle });
            }

            pg_lista _pgLista = new pg_lista(lst_mensaje);
            // Show is awaited and yields the chosen item code; a null result leaves the stored
            // level and the label unchanged.
            var result = await _pgLista.Show();
            if (result != null)
            {
                Recursos.VarGlobal.pro_tarea.cod_tblnivelriesgo = result;

                // The name is looked up in the same list by the returned code, so the code and
                // name in pro_tarea stay paired.
                Recursos.VarGlobal.pro_tarea.nom_tblnivelriesgo = lst_tbldetalle.Where(x => x.cod_tbldetalle == result).FirstOrDefault().nom_tbldetalle.ToString();

                pkNivelRiesgo.Text = Recursos.VarGlobal.pro_tarea.nom_tblnivelriesgo;
            }
        }
        private async void pkFlujoLabel_Tapped(object sender, EventArgs e)
        {
            lc_glb_tareaflujo_Data _tareaflujo = new lc_glb_tareaflujo_Data();
            // All flow steps are offered, ordered by code, with no company filter.
            List<lc_glb_tareaflujo> lst_tareaflujo = _tareaflujo.Listar().OrderBy(x => x.cod_tareaflujo).ToList();            

            List<ent_mensaje> lst_mensaje = new List<ent_mensaje>();
            Recursos.VarGlobal.tit_mensaje = "TIPO VERIFICACIÓN";
            for (int i = 0; i < lst_tareaflujo.Count; i++)
            {
                lst_mensaje.Add(new ent_mensaje() { cod_mensaje = lst_tareaflujo[i].cod_tareaflujo, ico_mensaje = "fas-check", tex_mensaje = lst_tareaflujo[i].nom_tareaflujo });
            }

            pg_lista _pgLista = new pg_lista(lst_mensaje);
            var result = await _pgLista.Show();
            if (result != null)
            {
                Recursos.VarGlobal.pro_tarea.cod_tareaflujo = result;

                Recursos.VarGlobal.pro_tarea.nom_tareaflujo = lst_tareaflujo.Where(x => x.cod_tareaflujo == result).FirstOrDefault().nom_tareaflujo.ToString();
                pkFlujoLabel.Text = Recursos.VarGlobal.pro_tarea.nom_tareaflujo;                
            }
        }

        private void btnSelPersona_Clicked(object sender, EventArgs e)
        {
            // Only a button whose CommandParameter is "Ejec" opens the personnel search; any other
            // or missing parameter does nothing.
            var cmd = (sender as Button)?.CommandParameter as string;

            if (cmd == "Ejec")
            {
                Navigation.PushAsync(new valrarex.Pages.Busquedas.pg_personal("AS-TR", "Resp", "") { Title = "Seleccionar" });
            }            
        }

        private void lbDesQuehacer_TextChanged(object sender, TextChangedEventArgs e)
        {
            string varDesc = ((Editor)sender).Text;
            // Every edit is copied straight into pro_tarea, so the description needs no separate
            // save step before btnGrabar.
            Recursos.VarGlobal.pro_tarea.des_tarea = varDesc;
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the hardware back button, so the page is left only through
            // Retornar.
            return true;
        }

        private async void btnGrabar_Clicked(object sender, EventArgs e)
        {
            //Valida campos vacios
            if (!ValidarTarea())
            {
                // ValidarTarea returns true on error, so this block runs only when every required
                // field is filled. The loading popup covers the page while the task is built.
                await Navigation.PushPopupAsync(loadingPage);

                Recursos.VarGlobal.pro_tarea.sincronizado = false;   

                //CALCULAR FECHA INICIO Y FIN
                DateTime dtinicio = DateTime.Now;
                // Default lead time in days, used when no row matches the chosen risk level.
                int leadtimeday = 4;
                //consulto dias de nivel de riesgo
                lc_aux_tbldetalle_Data _tbldetalle = new lc_aux_tbldetalle_Data();
                lc_aux_tbldetalle lst_tbldetalle = _tbldetalle.Listar().Where(x => x.cod_empresa == Recursos.VarGlobal.cod_empresa && x.cod_tbldetalle == Recursos.VarGlobal.pro_tarea.cod_tblnivelriesgo).FirstOrDefault();
                if (lst_tbldetalle != null)
                {
                    // The risk-level row's val_tbldetalle gives the number of days; for example, a
                    // value of "7" makes fin_tarea seven days after ini_tarea.
                    leadtimeday = Convert.ToInt32(lst_tbldetalle.val_tbldetalle);
                }
                // i_ias counts the acts of the current IAS, and i_acto is the next task number in
                // the current act, counting the task being added.
                int i_ias = Recursos.VarGlobal.pro_ias.lst_lc_pro_ias_acto.Count();
                int i_acto = Recursos.VarGlobal.pro_ias_acto.lst_lc_pro_tarea.Count + 1;
                string _str = DateTime.Now.ToString("dd/MM/yyyy");

                // In "dd/MM/yyyy", characters 8–9 are the last two digits of the year and
                // characters 3–4 are the month.
                string anio = _str.Substring(8, 2);
                string mes = _str.Substring(3, 2);

                // With 2 acts and 3 existing tasks, i_ias is 2 and i_acto is 4, giving "TR" + yy +
                // MM + "-24"; the two counts are joined with no separator.
                string cod_tarea = "TR" + anio + mes + "-" + i_ias.ToString() + i_acto.ToString();

                string fecha_ini = dtinicio.ToString("dd/MM/yyyy");
                // Both dates are stored as "dd/MM/yyyy" strings, with the end date lead-time days
                // after today.
                string fecha_fin = dtinicio.AddDays(leadtimeday).ToString("dd/MM/yyyy");

                Recursos.VarGlobal.pro_tarea.cod_tarea = cod_tarea;
                Recursos.VarGlobal.pro_tarea.ini_tarea = fecha_ini;
                Recursos.VarGlobal.pro_tarea.fin_tarea = fecha_fin;

                //SETEAR DATOS FALTANTES
                Recursos.VarGlobal.pro_tarea.sol_personal = Recursos.VarGlobal.pro_ias.aud_personal;

                // The location, labor, place, equipment and task-type fields are blanked for tasks
                // created from this page.
                Recursos.VarGlobal.pro_tarea.cod_tipoubicacion = "";
                Recursos.VarGlobal.pro_tarea.nom_tipoubicacion = "";

                Recursos.VarGlobal.pro_tarea.cod_labor = "";
                Recursos.VarGlobal.pro_tarea.nom_labor = "";
                Recursos.VarGlobal.pro_tarea.cod_lugar = "";
                Recursos.VarGlobal.pro_tarea.nom_lugar = "";
                Recursos.VarGlobal.pro_tarea.cod_equipo = "";
                Recursos.VarGlobal.pro_tarea.nom_equipo = "";
                Recursos.VarGlobal.pro_tarea.cod_tareatipo = "";

                Recursos.VarGlobal.pro_tarea.usuario = Recursos.VarGlobal.cod_usuario;
                Recursos.VarGlobal.pro_tarea.usu_crea = Recursos.VarGlobal.cod_usuario;

                Recursos.VarGlobal.pro_tarea.ip = Recursos.VarGlobal.ip;
                Recursos.VarGlobal.pro_tarea.estado = "A";
                // The task is marked active and for insertion; sincronizado was already set to
                // false above.
                Recursos.VarGlobal.pro_tarea.comando = "INS";

                // Adding to the act's task list is what makes the task part of the act; Retornar
                // then reopens the act page.
                Recursos.VarGlobal.pro_ias_acto.lst_lc_pro_tarea.Add(Recursos.VarGlobal.pro_tarea);

                Retornar();

                // The loading popup is removed only after Retornar has started the navigation.
                await Navigation.RemovePopupPageAsync(loadingPage);

            }            
        }

        private bool ValidarTarea()
        {
            bool b_error = false;
            string s_mensaje = "";
            // Each check also tests !b_error, so only the first missing field sets the message, in
            // the order risk, level, description, responsible.
            if (string.IsNullOrEmpty(lbNomRiesgo.Text) && !b_error)
            {
                b_error = true;
                s_mensaje = "Seleccionar Riesgo";
            }

            if (string.IsNullOrEmpty(pkNivelRiesgo.Text) && !b_error)
            {
                b_error = true;
                s_mensaje = "Seleccionar Nivel de Riesgo...";
            }

            if (string.IsNullOrEmpty(lbDesQuehacer.Text) && !b_error)
            {
                b_error = true;
                s_mensaje = "Ingresar Que Hacer...";
            }      

            if (string.IsNullOrEmpty(lbNomResponsable.Text) && !b_error)
            {
                b_error = true;
                s_mensaje = "Seleccionar Responsable...";
            }
            
            if (b_error)
            {
                Recursos.VarGlobal._mensaje = new pg_mensaje(new ent_mensaje() { tip_mensaje = "ERR", tit_mensaje = "Error de validación", tex_mensaje = s_mensaje });
                // The message popup is pushed without awaiting, so the method returns at once.
                Navigation.PushPopupAsync(Recursos.VarGlobal._mensaje);
            }

            // True means a field is missing, which is why btnGrabar_Clicked negates the result.
            return b_error;
        }

        private void btnSalir_Clicked(object sender, EventArgs e)
        {
            Retornar();
        }

        private void Retornar()
        {
            //▀▄▀▄▀▄ RETORNO A LA PAGINA ANTERIOR ▄▀▄▀▄▀
            Navigation.PushAsync(new pg_pro_ias_acto("B") { Title = Recursos.VarGlobal.pro_ias_acto.titulo });
        }

        private void IniciarFlujo()
        {
            lc_glb_tareaflujo_Data _lc_glb_tareaflujo_data = new lc_glb_tareaflujo_Data();
            List<lc_glb_tareaflujo> lst_tareaflujo = _lc_glb_tareaflujo_data.Listar();
            int s_ord = 1;
            // The starting flow is the step whose ord_tareaflujo is 1; its code is then used to
            // look up the name in the same list.
            string s_cod = lst_tareaflujo.Where(x => x.ord_tareaflujo == s_ord).FirstOrDefault().cod_tareaflujo.ToString();

            Recursos.VarGlobal.pro_tarea.cod_tareaflujo = s_cod;
            Recursos.VarGlobal.pro_tarea.nom_tareaflujo = lst_tareaflujo.Where(x => x.cod_tareaflujo == s_cod).FirstOrDefault().nom_tareaflujo.ToString();
            pkFlujoLabel.Text = Recursos.VarGlobal.pro_tarea.nom_tareaflujo;
        }
    }
}
