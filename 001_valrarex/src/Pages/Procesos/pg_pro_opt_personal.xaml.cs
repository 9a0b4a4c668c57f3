/*
 * Edits one personnel row of a process, using the shared entry VarGlobal.pro_opt_personal as
 * working state and VarGlobal.pro_opt.lst_lc_pro_opt_personal as the destination list. The
 * constructor fills the controls from that entry. Each tap handler opens a pg_lista popup of
 * options and writes the chosen code back into both the entry and the control text. Saving checks
 * that all four fields show a value and that the person is not already listed, appends a new row
 * built from the entry, and then navigates to pg_pro_opt_mnt. Back navigation is blocked, so the
 * page is left through Grabar or Salir.
 */
using valrarex.Pages.Popup;
using valrarex.Recursos;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Procesos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_opt_personal : ContentPage
    {
        /// <summary>
        /// Created once in the constructor and reused: btnGrabar_Clicked shows it as a popup while
        /// saving and removes it afterwards.
        /// </summary>
        public pg_Loading loadingPage;


        public pg_pro_opt_personal()
        {
            loadingPage = new pg_Loading();

            InitializeComponent();
            OnBackButtonPressed();
            // Hides the toolbar back arrow. Together with the OnBackButtonPressed override, this
            // leaves only the page's own buttons as exits.
            NavigationPage.SetHasBackButton(this, false);

            CargarFontSize();
            // Reads VarGlobal.pro_opt_personal directly, so that entry must be set before this
            // page is constructed.
            CargarCabecera();
        }
        private void CargarFontSize()
        {
            lbTitResponsable.FontSize = VarGlobal.i_etiqueta;
            pkResponsable.FontSize = VarGlobal.i_contenido;

            lbTitCapacitado.FontSize = VarGlobal.i_etiqueta;
            pkCapacitado.FontSize = VarGlobal.i_contenido;

            lbTitAccidentado.FontSize = VarGlobal.i_etiqueta;
            pkAccidentado.FontSize = VarGlobal.i_contenido;

            lbTitExperiencia.FontSize = VarGlobal.i_etiqueta;
            pkExperiencia.FontSize = VarGlobal.i_contenido;
        }
        private void CargarCabecera()
        {
            #region Capacitado

            // The flag is stored as a code. "S" shows "SI" and any other non-empty value, for
            // example "N", shows "NO". An empty flag leaves the text empty, which Validar later
            // reports.
            if (!string.IsNullOrEmpty(VarGlobal.pro_opt_personal.cap_tarea))
            {
                pkCapacitado.Text = VarGlobal.pro_opt_personal.cap_tarea == "S" ? "SI" : "NO";
            }

            #endregion

            #region Accidentado

            if (!string.IsNullOrEmpty(VarGlobal.pro_opt_personal.acc_tarea))
            {
                pkAccidentado.Text = VarGlobal.pro_opt_personal.acc_tarea == "S" ? "SI" : "NO";
            }

            #endregion

            // Name and experience are copied without checks, so a null in the entry shows as an
            // empty control.
            pkResponsable.Text = VarGlobal.pro_opt_personal.nom_personal;
            pkExperiencia.Text = VarGlobal.pro_opt_personal.nom_tblexptarea;

        }

        private async void pkCapacitado_Tapped(object sender, EventArgs e)
        {
            List<ent_mensaje> lst_accid = new List<ent_mensaje>();
            // The shared message title is set from the label before the list popup is built.
            VarGlobal.tit_mensaje = lbTitCapacitado.Text;
            lst_accid.Add(new ent_mensaje() { cod_mensaje = "S", ico_mensaje = "fas-check", tex_mensaje = "SI" });
            lst_accid.Add(new ent_mensaje() { cod_mensaje = "N", ico_mensaje = "fas-check", tex_mensaje = "NO" });
            pg_lista itemSel = new pg_lista(lst_accid);
            string result = await itemSel.Show();
            // A null result means no option was chosen, and the stored flag and text stay
            // unchanged. Choosing NO returns "N", which is stored in cap_tarea and shown as "NO".
            if (result != null)
            {
                VarGlobal.pro_opt_personal.cap_tarea = result;
                pkCapacitado.Text = result == "S" ? "SI" : "NO";
            }
        }

        private async void pkAccidentado_Tapped(object sender, EventArgs e)
        {
            List<ent_mensaje> lst_accid = new List<ent_mensaje>();
            VarGlobal.tit_mensaje = lbTitAccidentado.Text;
            lst_accid.Add(new ent_mensaje() { cod_mensaje = "S", ico_mensaje = "fas-check", tex_mensaje = "SI" });
            lst_accid.Add(new ent_mensaje() { cod_mensaje = "N", ico_mensaje = "fas-check", tex_mensaje = "NO" });
            pg_lista itemSel = new pg_lista(lst_accid);
            // Same flow as the trained flag, but writing acc_tarea.
            string result = await itemSel.Show();
            if (result != null)
            {
                VarGlobal.pro_opt_personal.acc_tarea = result;
                pkAccidentado.Text = result == "S" ? "SI" : "NO";
            }
        }

        private async void pkExperiencia_Tapped(object sender, EventArgs e)
        {
            #region Cargar TBLDETALLE

            Data.DataLite.lc_aux_tbldetalle_Data EntCI = new Data.DataLite.lc_aux_tbldetalle_Data();
            // Loads every detail row and then filters in memory to the current company and the
            // "PT8" group. Each row becomes one option, with its code as the value and its name as
            // the text.
            List<Data.ORM.lc_aux_tbldetalle> lst_tbldetalle = EntCI.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa &&
                                                                                        x.cod_tblgrupo == "PT8").ToList();


            List<ent_mensaje> lst_tblgrupo = new List<ent_mensaje>();
            VarGlobal.tit_mensaje = lbTitExperiencia.Text;
            for (int i = 0; i < lst_tbldetalle.Count; i++)
            {
                lst_tblgrupo.Add(new ent_mensaje()
                {
                    cod_mensaje = lst_tbldetalle[i].cod_tbldetalle,
                    ico_mensaje = "fas-check",
                    tex_mensaje = lst_tbldetalle[i].nom_tbldetalle
                });
            }
            pg_lista itemSel = new pg_lista(lst_tblgrupo);
            string result = await itemSel.Show();
            if (result != null)
            {
                // The returned code comes from this same list, so its name is looked up there.
                // Both code and name are stored, so CargarCabecera can redisplay the name later.
                string nom_tbldetalle = lst_tbldetalle.Where(x => x.cod_tbldetalle == result).FirstOrDefault().nom_tbldetalle.ToString();
                VarGlobal.pro_opt_personal.cod_tblexptarea = result;
                VarGlobal.pro_opt_personal.nom_tblexptarea = nom_tbldetalle;
                pkExperiencia.Text = nom_tbldetalle;
            }

            #endregion
        }

        private void btnSelPersona_Clicked(object sender, EventArgs e)
        {
            // The button's CommandParameter picks the action. Only "Ejec" is handled, and a null
            // or any other key does nothing.
            var key = ((Button)sender).CommandParameter as string;
            if (key != null)
            {
                switch (key)
                {
                    case "Ejec":
                        Navigation.PushAsync(
                            new Pages.Busquedas.pg_personal("OPT-PE", "EvaluadoOPT", "")
                            {
                                Title = "Seleccionar"
                            }
                        );
                        break;
                }
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the back press, so the hardware back button does not leave
            // the page.
            return true;
        }
        private async void btnGrabar_Clicked(object sender, EventArgs e)
        {
            // Validar returns true on error and has already shown its message popup.
            if (Validar()) { return; }

            // Duplicates are detected by cod_personal. If the list already holds that code, an
            // error names the person and nothing is added.
            bool _existePK = VarGlobal.pro_opt.lst_lc_pro_opt_personal.Where(x => x.cod_personal == VarGlobal.pro_opt_personal.cod_personal).Count() > 0;
            if (_existePK)
            {
                VarGlobal._mensaje = new pg_mensaje(new ent_mensaje { tip_mensaje = "ERR", tit_mensaje = "Error de validación", tex_mensaje = "Solicitante: " + VarGlobal.pro_opt_personal.nom_personal + " ya fue seleccionado..." });
                await Navigation.PushPopupAsync(VarGlobal._mensaje);
                return;
            }

            await Navigation.PushPopupAsync(loadingPage);

            #region Grabar

            // A new ORM object is added rather than the shared entry itself, so later changes to
            // VarGlobal.pro_opt_personal do not alter the stored row.
            VarGlobal.pro_opt.lst_lc_pro_opt_personal.Add(new Data.ORM.lc_pro_opt_personal()
            {
                cod_empresa = VarGlobal.pro_opt.cod_empresa,
                cod_opt = VarGlobal.pro_opt.cod_opt,
                cod_personal = VarGlobal.pro_opt_personal.cod_personal,
                nom_personal = VarGlobal.pro_opt_personal.nom_personal,
                cap_tarea = VarGlobal.pro_opt_personal.cap_tarea,
                acc_tarea = VarGlobal.pro_opt_personal.acc_tarea,
                cod_tblexptarea = VarGlobal.pro_opt_personal.cod_tblexptarea,
                nom_tblexptarea = VarGlobal.pro_opt_personal.nom_tblexptarea
            });

            // The maintenance page is pushed before the loading popup is removed.
            Retornar();
            await Navigation.RemovePopupPageAsync(loadingPage);

            #endregion

        }
        private bool Validar()
        {
            // The checks run in screen order, and the !_error guard keeps the first failure's
            // message. If both the responsible person and the experience are empty, the message
            // asks for the worker.
            bool _error = false; string _mensaje = "";
            #region Identificador

            if (string.IsNullOrEmpty(pkResponsable.Text) && !_error)
            {
                _error = true;
                _mensaje = "Seleccionar Trabajador evaluado ...";
            }
            if (string.IsNullOrEmpty(pkCapacitado.Text) && !_error)
            {
                _error = true;
                _mensaje = "Indicar si fue Capacitado...";
            }
            if (string.IsNullOrEmpty(pkAccidentado.Text) && !_error)
            {
                _error = true;
                _mensaje = "Indicar si se accidentó...";
            }
            if (string.IsNullOrEmpty(pkExperiencia.Text) && !_error)
            {
                _error = true;
                _mensaje = "Seleccionar Experiencia...";
            }

            if (_error)
            {
                VarGlobal._mensaje = new pg_mensaje(new ent_mensaje { tip_mensaje = "ERR", tit_mensaje = "Error de validación", tex_mensaje = _mensaje });
                // Not awaited because Validar is synchronous. The caller returns right after,
                // while the popup appears.
                Navigation.PushPopupAsync(VarGlobal._mensaje);
            }
            #endregion
            return _error;
        }

        private void btnSalir_Clicked(object sender, EventArgs e)
        {
            Retornar();
        }

        private void Retornar()
        {
            // Leaves by pushing a new pg_pro_opt_mnt in mode "B", titled with the current process
            // title. Both Salir and a successful save use this path.
            Navigation.PushAsync(
                new pg_pro_opt_mnt("B")
                {
                    Title = VarGlobal.pro_opt.titulo
                }
            );
        }
    }
}
