/*
 * Shows one task tied to a step of the evaluation held in global state, lets the user edit it, and
 * saves it to the local data store. The constructor fills the controls from VarGlobal.pro_tarea
 * and from the step in VarGlobal.pro_opt.lst_lc_pro_opt_paso whose num_paso matches cod_lncontrol,
 * then applies the default flow. Tap handlers offer lookup rows in a pg_lista popup and write the
 * chosen code and name back into those shared objects. Editor handlers copy typed text into them
 * as it changes. Saving validates the controls, fills derived fields, generates a task code,
 * stores the record and returns through Retornar.
 */
using valrarex.Pages.Popup;
using valrarex.Recursos;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Procesos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_opt_tarea : ContentPage
    {
        /// <summary>
        /// Created once in the constructor and reused as the waiting popup around each save in
        /// btnGrabar_Clicked.
        /// </summary>
        public pg_Loading loadingPage;
        public pg_pro_opt_tarea()
        {
            loadingPage = new pg_Loading();
            InitializeComponent();

            OnBackButtonPressed();
            // With the OnBackButtonPressed override returning true, the page can only be left
            // through the Grabar or Salir buttons.
            NavigationPage.SetHasBackButton(this, false);

            // Order matters: CargarCabecera reads pro_tarea and pro_opt, so both must be set
            // before this page is built. IniciarFlujo runs last and replaces the flow text set by
            // CargarCabecera, so every open resets the flow to the first one.
            CargarFontSize();
            VerParametro();
            CargarCabecera();

            IniciarFlujo();
        }
        #region Metodos

        private void VerParametro()
        {
            // Only hides the flow section. IniciarFlujo still assigns a flow to the task when the
            // section is hidden.
            slFlujo.IsVisible = ZALREVIA.Infraestructura.Parametros.Param_pro_tarea.bVerNivelAprobacion(VarGlobal.cod_empresa);
        }
        private void CargarFontSize()
        {
            // Titles take the label size and values take the content size, both from global
            // settings.
            lbTitPaso.FontSize = VarGlobal.i_etiqueta;
            lbNomPaso.FontSize = VarGlobal.i_contenido;
            lbTitNivelRiesgo.FontSize = VarGlobal.i_etiqueta;
            pkNivelRiesgo.FontSize = VarGlobal.i_contenido;
            lbTitResponsable.FontSize = VarGlobal.i_etiqueta;
            pkResponsable.FontSize = VarGlobal.i_contenido;
            lbTitQuehacer.FontSize = VarGlobal.i_etiqueta;
            lbDesQuehacer.FontSize = VarGlobal.i_contenido;
            lbTitFlujoLabel.FontSize = VarGlobal.i_etiqueta;
            pkFlujoLabel.FontSize = VarGlobal.i_contenido;
            lbTitQueHizo.FontSize = VarGlobal.i_etiqueta;
            lbDesQueHizo.FontSize = VarGlobal.i_contenido;
            lbTitNoCumplio.FontSize = VarGlobal.i_etiqueta;
            lbDesNoCumplio.FontSize = VarGlobal.i_contenido;
            lbTitEstConductual.FontSize = VarGlobal.i_etiqueta;
            pkEstConductual.FontSize = VarGlobal.i_contenido;
            lbTitErrorCri.FontSize = VarGlobal.i_etiqueta;
            pkErrorCri.FontSize = VarGlobal.i_contenido;
        }
        private void CargarCabecera()
        {
            // Header values are display names taken from the task; the matching codes stay in
            // pro_tarea.
            lbNomPaso.Text = VarGlobal.pro_tarea.nom_lncontrol;
            pkNivelRiesgo.Text = VarGlobal.pro_tarea.nom_tblnivelriesgo;
            pkResponsable.Text = VarGlobal.pro_tarea.nom_eje_personal;
            lbDesQuehacer.Text = VarGlobal.pro_tarea.des_tarea;
            pkFlujoLabel.Text = VarGlobal.pro_tarea.nom_tareaflujo;

            // The step is found by turning num_paso into text and comparing it with the trimmed
            // cod_lncontrol, so num_paso 3 matches "3 " but not "03". The result is used directly,
            // so the matching step must exist before the page opens.
            lbDesQueHizo.Text = VarGlobal.pro_opt.lst_lc_pro_opt_paso.Where(w => w.num_paso.ToString().Trim() == VarGlobal.pro_tarea.cod_lncontrol.Trim()).FirstOrDefault().obs_paso;
            lbDesNoCumplio.Text = VarGlobal.pro_opt.lst_lc_pro_opt_paso.Where(w => w.num_paso.ToString().Trim() == VarGlobal.pro_tarea.cod_lncontrol.Trim()).FirstOrDefault().rea_paso;

            // The same step lookup is repeated for the conduct state and the critical error names.
            pkEstConductual.Text= VarGlobal.pro_opt.lst_lc_pro_opt_paso.Where(w => w.num_paso.ToString().Trim() == VarGlobal.pro_tarea.cod_lncontrol.Trim()).FirstOrDefault().nom_tblestado;
            pkErrorCri.Text = VarGlobal.pro_opt.lst_lc_pro_opt_paso.Where(w => w.num_paso.ToString().Trim() == VarGlobal.pro_tarea.cod_lncontrol.Trim()).FirstOrDefault().nom_tblerror;

        }
        /// <summary>
        /// Critical error picker: offers the company's lookup rows in group "PT4". The popup title
        /// is set in the shared title field before pg_lista is created.
        /// </summary>
        private async void pkErrorCri_Tapped(object sender, EventArgs e)
        {
            valrarex.Data.DataLite.lc_aux_tbldetalle_Data data_tbldetalle = new valrarex.Data.DataLite.lc_aux_tbldetalle_Data();
            List<valrarex.Data.ORM.lc_aux_tbldetalle> lst_tbldetalle = data_tbldetalle.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_tblgrupo == "PT4").ToList();

            List<ent_mensaje> mensaje = new List<ent_mensaje>();
            VarGlobal.tit_mensaje = "ERROR CRITICO";
            for (int k = 0; k < lst_tbldetalle.Count; k++)
            {
                mensaje.Add(new ent_mensaje
                {
                    cod_mensaje = lst_tbldetalle[k].cod_tbldetalle,
                    ico_mensaje = "fas-check",
                    tex_mensaje = lst_tbldetalle[k].nom_tbldetalle
                });
            }
            var pageElement = new pg_lista(mensaje);
            var result = await pageElement.Show();

            // A null result means the list was closed without a choice, and nothing changes.
            if (result != null)
            {
                // The name comes from the same list that built the options, so the returned code
                // is found there.
                string s_nombre = lst_tbldetalle.Where(x => x.cod_tbldetalle == result).FirstOrDefault().nom_tbldetalle.ToString();

                // The code and then the name are written into every step that matches, in two
                // passes over the same filter.
                VarGlobal.pro_opt.lst_lc_pro_opt_paso.Where(w => w.num_paso.ToString().Trim() == VarGlobal.pro_tarea.cod_lncontrol.Trim()).ToList().ForEach(s => { s.cod_tblerror = result; });
                VarGlobal.pro_opt.lst_lc_pro_opt_paso.Where(w => w.num_paso.ToString().Trim() == VarGlobal.pro_tarea.cod_lncontrol.Trim()).ToList().ForEach(s => { s.nom_tblerror = s_nombre; });
                pkErrorCri.Text = s_nombre;
            }
        }
        /// <summary>
        /// Same pattern as the critical error picker, using group "PT3" and the cod_tblestado and
        /// nom_tblestado fields of the step.
        /// </summary>
        private async void pkEstConductual_Tapped(object sender, EventArgs e)
        {
            valrarex.Data.DataLite.lc_aux_tbldetalle_Data data_tbldetalle = new valrarex.Data.DataLite.lc_aux_tbldetalle_Data();
            List<valrarex.Data.ORM.lc_aux_tbldetalle> lst_tbldetalle = data_tbldetalle.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_tblgrupo == "PT3").ToList();

            List<ent_mensaje> mensaje = new List<ent_mensaje>();
            VarGlobal.tit_mensaje = "ESTADO CONDUCTUAL";
            for (int k = 0; k < lst_tbldetalle.Count; k++)
            {
                mensaje.Add(new ent_mensaje
                {
                    cod_mensaje = lst_tbldetalle[k].cod_tbldetalle,
                    ico_mensaje = "fas-check",
                    tex_mensaje = lst_tbldetalle[k].nom_tbldetalle
                });
            }
            var pageElement = new pg_lista(mensaje);
            var result = await pageElement.Show();

            if (result != null)
            {
                string s_nombre = lst_tbldetalle.Where(x => x.cod_tbldetalle == result).FirstOrDefault().nom_tbldetalle.ToString();

                VarGlobal.pro_opt.lst_lc_pro_opt_paso.Where(w => w.num_paso.ToString().Trim() == VarGlobal.pro_tarea.cod_lncontrol.Trim()).ToList().ForEach(s => { s.cod_tblestado = result; });
                VarGlobal.pro_opt.lst_lc_pro_opt_paso.Where(w => w.num_paso.ToString().Trim() == VarGlobal.pro_tarea.cod_lncontrol.Trim()).ToList().ForEach(s => { s.nom_tblestado = s_nombre; });
                pkEstConductual.Text = s_nombre;
            }
        }
        /// <summary>
        /// Risk level picker: group "003". It writes to the task, not the step. The chosen
        /// cod_tblnivelriesgo later sets how many days btnGrabar_Clicked adds for the end date.
        /// </summary>
        private async void pkNivelRiesgo_Tapped(object sender, EventArgs e)
        {
            valrarex.Data.DataLite.lc_aux_tbldetalle_Data data_tbldetalle = new valrarex.Data.DataLite.lc_aux_tbldetalle_Data();
            List<valrarex.Data.ORM.lc_aux_tbldetalle> lst_tbldetalle = data_tbldetalle.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_tblgrupo == "003").ToList();

            List<ent_mensaje> mensaje = new List<ent_mensaje>();
            VarGlobal.tit_mensaje = "NIVEL";
            for (int k = 0; k < lst_tbldetalle.Count; k++)
            {
                mensaje.Add(new ent_mensaje
                {
                    cod_mensaje = lst_tbldetalle[k].cod_tbldetalle,
                    ico_mensaje = "fas-check",
                    tex_mensaje = lst_tbldetalle[k].nom_tbldetalle
                });
            }
            var pageElement = new pg_lista(mensaje);
            var result = await pageElement.Show();

            if (result != null)
            {
                VarGlobal.pro_tarea.cod_tblnivelriesgo = result;
                VarGlobal.pro_tarea.nom_tblnivelriesgo = lst_tbldetalle.Where(x => x.cod_tbldetalle == result).FirstOrDefault().nom_tbldetalle.ToString();
                pkNivelRiesgo.Text = VarGlobal.pro_tarea.nom_tblnivelriesgo;
            }
        }
        /// <summary>
        /// Offers every flow row, ordered by code, with no company filter.
        /// </summary>
        private async void pkFlujoLabel_Tapped(object sender, EventArgs e)
        {
            valrarex.Data.DataLite.lc_glb_tareaflujo_Data data_tareaflujo = new valrarex.Data.DataLite.lc_glb_tareaflujo_Data();
            List<valrarex.Data.ORM.lc_glb_tareaflujo> lst_tareaflujo = data_tareaflujo.Listar().OrderBy(x => x.cod_tareaflujo).ToList();


            List<ent_mensaje> mensaje = new List<ent_mensaje>();
            VarGlobal.tit_mensaje = "TIPO VERIFICACIÓN";
            for (int k = 0; k < lst_tareaflujo.Count; k++)
            {
                mensaje.Add(new ent_mensaje
                {
                    cod_mensaje = lst_tareaflujo[k].cod_tareaflujo,
                    ico_mensaje = "fas-check",
                    tex_mensaje = lst_tareaflujo[k].nom_tareaflujo
                });
            }
            var pageElement = new pg_lista(mensaje);
            var result = await pageElement.Show();

            if (result != null)
            {
                // Stores the code and its name on the task, then shows the name.
                VarGlobal.pro_tarea.cod_tareaflujo = result;
                VarGlobal.pro_tarea.nom_tareaflujo = lst_tareaflujo.Where(x => x.cod_tareaflujo == result).FirstOrDefault().nom_tareaflujo.ToString();
                pkFlujoLabel.Text = VarGlobal.pro_tarea.nom_tareaflujo;
            }
        }
        private void btnSelPersona_Clicked(object sender, EventArgs e)
        {
            // A Button sender supplies its CommandParameter, and any other sender counts as
            // "Ejec". A null or unmatched parameter falls through the switch and does nothing.
            string vMetodo = sender is Button ? ((Button)sender).CommandParameter as string : "Ejec";
            switch (vMetodo)
            {
                case "Ejec":
                    // Pushes the staff search page without awaiting it.
                    Navigation.PushAsync(new valrarex.Pages.Busquedas.pg_personal("OPT-TR", "RespTareaOPT", "") { Title = "Seleccionar" });
                    break;
            }
        }

        /// <summary>
        /// Each change goes straight into the shared task, so saving works from global state and
        /// does not read this editor.
        /// </summary>
        private void lbDesQuehacer_TextChanged(object sender, TextChangedEventArgs e)
        {
            string s1_text = ((Editor)sender).Text;
            VarGlobal.pro_tarea.des_tarea = s1_text;
        }

        /// <summary>
        /// Writes obs_paso of the matching step. If the task description is not empty, Retornar
        /// later overwrites obs_paso with it.
        /// </summary>
        private void lbDesQueHizo_TextChanged(object sender, TextChangedEventArgs e)
        {
            string s1_text = ((Editor)sender).Text;
            VarGlobal.pro_opt.lst_lc_pro_opt_paso.Where(w => w.num_paso.ToString().Trim() == VarGlobal.pro_tarea.cod_lncontrol.Trim()).ToList().ForEach(s => { s.obs_paso = s1_text; });
        }

        private void lbDesNoCumplio_TextChanged(object sender, TextChangedEventArgs e)
        {
            string s1_text = ((Editor)sender).Text;
            VarGlobal.pro_opt.lst_lc_pro_opt_paso.Where(w => w.num_paso.ToString().Trim() == VarGlobal.pro_tarea.cod_lncontrol.Trim()).ToList().ForEach(s => { s.rea_paso = s1_text; });
        }
        #endregion



        /// <summary>
        /// Returning true consumes the hardware back button.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }

        #region Botones
        private async void btnGrabar_Clicked(object sender, EventArgs e)
        {
            // ValidarTarea returns true when there is an error, so the save runs only when it
            // returns false.
            if (!ValidarTarea())
            {
                //pantalla de espera
                await Navigation.PushPopupAsync(loadingPage, true);
                valrarex.Data.DataLite.lc_pro_tarea_Data data_tarea = new valrarex.Data.DataLite.lc_pro_tarea_Data();
                VarGlobal.pro_tarea.sincronizado = false;
                DateTime f1_fecha = DateTime.Now;
                // Four days is the default when no lookup row matches the chosen risk level.
                int d1_dias = 4;
                valrarex.Data.DataLite.lc_aux_tbldetalle_Data data = new valrarex.Data.DataLite.lc_aux_tbldetalle_Data();
                // The risk row is matched by company and cod_tbldetalle only, with no group
                // filter.
                valrarex.Data.ORM.lc_aux_tbldetalle o_tbldetalle = data.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_tbldetalle == VarGlobal.pro_tarea.cod_tblnivelriesgo).FirstOrDefault();

                // val_tbldetalle is converted with Convert.ToInt32, which throws on text that is
                // not numeric.
                if (o_tbldetalle != null) { d1_dias = Convert.ToInt32(o_tbldetalle.val_tbldetalle); }


                var lst_tarea = data_tarea.Listar();
                // The code is "TR" + two-digit year + month + "-" + counter. The counter starts at
                // the count of all stored tasks plus one and goes up until no stored code equals
                // it. With 7 stored tasks and "-8" already used this month, the code ends in "-9".
                // In the "dd/MM/yyyy" string, index 8 gives the year's last two digits and index 3
                // gives the month.
                int id1_cont = (lst_tarea.Count) + 1;
                string s1_fec = DateTime.Now.ToString("dd/MM/yyyy");
                string s1_anio = s1_fec.Substring(8, 2);
                string s1_mes = s1_fec.Substring(3, 2);
                while (lst_tarea.Any(x => x.cod_tarea == "TR" + s1_anio + s1_mes + "-" + id1_cont.ToString())) id1_cont++;
                string s_id_tarea = "TR" + s1_anio + s1_mes + "-" + id1_cont.ToString();

                VarGlobal.pro_tarea.cod_empresa = VarGlobal.cod_empresa;
                VarGlobal.pro_tarea.cod_unidad = VarGlobal.cod_unidad;
                VarGlobal.pro_tarea.cod_tarea = s_id_tarea;
                VarGlobal.pro_tarea.ini_tarea = f1_fecha.ToString("dd/MM/yyyy");
                // The end date is the start plus the row's value. A value of 7 gives a date one
                // week after the start.
                VarGlobal.pro_tarea.fin_tarea = f1_fecha.AddDays(d1_dias).ToString("dd/MM/yyyy");
                // Location, labor, place and equipment are copied from the evaluation, so the task
                // carries the same context.
                VarGlobal.pro_tarea.sol_personal = VarGlobal.pro_opt.cod_evaluador;
                VarGlobal.pro_tarea.cod_tipoubicacion = VarGlobal.pro_opt.cod_tipoubicacion;
                VarGlobal.pro_tarea.nom_tipoubicacion = VarGlobal.pro_opt.nom_tipoubicacion;
                VarGlobal.pro_tarea.cod_labor = VarGlobal.pro_opt.cod_labor;
                VarGlobal.pro_tarea.nom_labor = VarGlobal.pro_opt.nom_labor;
                VarGlobal.pro_tarea.cod_lugar = VarGlobal.pro_opt.cod_lugar;
                VarGlobal.pro_tarea.nom_lugar = VarGlobal.pro_opt.nom_lugar;
                VarGlobal.pro_tarea.cod_equipo = VarGlobal.pro_opt.cod_equipo;
                VarGlobal.pro_tarea.nom_equipo = VarGlobal.pro_opt.nom_equipo;
                VarGlobal.pro_tarea.cod_tareatipo = "";
                VarGlobal.pro_tarea.usuario = VarGlobal.cod_usuario;
                VarGlobal.pro_tarea.usu_crea = VarGlobal.cod_usuario;
                VarGlobal.pro_tarea.ip = VarGlobal.ip;
                VarGlobal.pro_tarea.estado = "A";
                VarGlobal.pro_tarea.comando = "INS";

                // Removes the stored row for this task object before inserting it, so a save
                // replaces rather than adds beside it. Retornar then navigates while the waiting
                // popup is still shown, and the popup is removed afterwards.
                data_tarea.EliminarUno(VarGlobal.pro_tarea, true);
                data_tarea.Insertar(VarGlobal.pro_tarea);
                Retornar();

                //liberar objeto de dialogo de pantalla de espera de botón grabar
                await Navigation.RemovePopupPageAsync(loadingPage, true);
            }
        }
        /// <summary>
        /// Checks the visible control texts in a fixed order. The !b_error guard keeps only the
        /// first failure, so an empty risk level and an empty responsable give only "Seleccionar
        /// Nivel de Riesgo...". The message popup is pushed without awaiting, and the method
        /// returns true when a field is missing.
        /// </summary>
        private bool ValidarTarea()
        {
            bool b_error = false;
            string s1_mensaje = "";
            if (string.IsNullOrEmpty(lbNomPaso.Text) && !b_error)
            {
                b_error = true;
                s1_mensaje = "Error de Aplicativo, comuníquese con el Administrador...";
            }
            if (string.IsNullOrEmpty(pkNivelRiesgo.Text) && !b_error)
            {
                b_error = true;
                s1_mensaje = "Seleccionar Nivel de Riesgo...";
            }
            if (string.IsNullOrEmpty(pkResponsable.Text) && !b_error)
            {
                b_error = true;
                s1_mensaje = "Seleccionar Responsable...";
            }
            if (string.IsNullOrEmpty(lbDesQuehacer.Text) && !b_error)
            {
                b_error = true;
                s1_mensaje = "Ingresar Que Hacer...";
            }

            if (b_error)
            {
                VarGlobal._mensaje = new pg_mensaje(new ent_mensaje { tip_mensaje = "ERR", tit_mensaje = "Error de validación", tex_mensaje = s1_mensaje });
                Navigation.PushPopupAsync(VarGlobal._mensaje, true);
            }
            return b_error;
        }
        private void btnSalir_Clicked(object sender, EventArgs e)
        {
            Retornar();
        }
        #endregion
        /// <summary>
        /// When the task description is not empty, it is copied into obs_paso of the step whose
        /// num_paso equals cod_lncontrol converted to a number. This differs from the text
        /// comparison used elsewhere, and Convert.ToInt32 throws if the code is not numeric. The
        /// page navigates only when ret_hijo names the evaluation page, and it then opens that page
        /// in mode "B" with the evaluation's title.
        /// </summary>
        private void Retornar()
        {

            string s_des_tarea = VarGlobal.pro_tarea.des_tarea;

            if (!string.IsNullOrEmpty(s_des_tarea))
            {
                List<valrarex.Data.ORM.lc_pro_opt_paso> lst_lc_paso = VarGlobal.pro_opt.lst_lc_pro_opt_paso;
                for (int k = 0; k < lst_lc_paso.Count; k++)
                {
                    if (lst_lc_paso[k].num_paso == Convert.ToInt32(VarGlobal.pro_tarea.cod_lncontrol))
                    {
                        lst_lc_paso[k].obs_paso = s_des_tarea;
                    }
                }

                VarGlobal.pro_opt.lst_lc_pro_opt_paso = lst_lc_paso;
            }
            
            if (VarGlobal.pro_tarea.ret_hijo == "pg_pro_opt_mnt")
            {
                Navigation.PushAsync(new pg_pro_opt_mnt("B") { Title = VarGlobal.pro_opt.titulo });
            }
        }

        /// <summary>
        /// Picks the flow row with ord_tareaflujo equal to 1, which must exist, and stores its code
        /// and name on the task.
        /// </summary>
        private void IniciarFlujo()
        {
            valrarex.Data.DataLite.lc_glb_tareaflujo_Data data_tareaflujo = new valrarex.Data.DataLite.lc_glb_tareaflujo_Data();
            List<valrarex.Data.ORM.lc_glb_tareaflujo> lst_tareaflujo = data_tareaflujo.Listar();

            int s_ord = 1;
            string s_cod = lst_tareaflujo.Where(x => x.ord_tareaflujo == s_ord).FirstOrDefault().cod_tareaflujo.ToString();
            
            VarGlobal.pro_tarea.cod_tareaflujo = s_cod;
            VarGlobal.pro_tarea.nom_tareaflujo = lst_tareaflujo.Where(x => x.cod_tareaflujo == s_cod).FirstOrDefault().nom_tareaflujo.ToString();
            pkFlujoLabel.Text = VarGlobal.pro_tarea.nom_tareaflujo;
        }
    }
}
