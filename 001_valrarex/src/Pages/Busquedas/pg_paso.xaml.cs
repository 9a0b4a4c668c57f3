/*
 * Runs a step-by-step checklist over the step list in VarGlobal.pro_opt, with one page instance
 * per step number. Each instance shows the record header and the step whose num_paso equals its
 * order. It marks that step as met, not met or not applicable, stores its observation in the
 * shared list and recomputes the record totals. Moving forward or back pushes a new pg_paso. An
 * order past the last step shows a summary whose save button assigns a code if needed and stores
 * the record through lc_pro_opt_Data. The static s_comando, i_orden and i_tot_orden are shared by
 * every instance.
 */
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Pages.Popup;
using valrarex.Recursos;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using valrarex.Pages.Procesos;
using valrarex.Pages.MasterMenu;

namespace valrarex.Pages.Busquedas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_paso : ContentPage
    {
        /// <summary>
        /// Static, so the command and current step number pass to every later pg_paso instance
        /// without being kept per page.
        /// </summary>
        public static string s_comando;
        public static int i_orden;
        public static int i_tot_orden;
        /// <summary>
        /// This instance's own step number, kept because a newer instance overwrites the static
        /// i_orden.
        /// </summary>
        private int i_orden_pagina;
        /// <summary>
        /// Loading popup shown during a save and removed when the save handler ends, whatever the
        /// user answered.
        /// </summary>
        public pg_Loading loadingPage = new pg_Loading();
        public pg_paso(string comando, int orden)
        {
            InitializeComponent();
            NavigationPage.SetHasBackButton(this, false);

            s_comando = comando;
            i_orden = orden;
            i_orden_pagina = orden;

            // Carga_Campos must run before the check below because it sets i_tot_orden from the
            // step count.
            Carga_Campos();
            CalcularCumplimiento();

            // An order one past the count is the summary page: with 5 steps, order 6 hides the
            // step controls and shows the totals with the save button.
            if (i_orden > i_tot_orden)
            {
                btnNext.IsVisible = false;
                btnGrabar.IsVisible = true;
                slCumplimiento.IsVisible = false;
                slPaso.IsVisible = false;
                slGrabar.IsVisible = true;
                lbl_paso.Text = "Fin";
                lbl_cum_paso.Text = Convert.ToString(VarGlobal.pro_opt.cum_opt);
                lbl_noc_paso.Text = Convert.ToString(VarGlobal.pro_opt.noc_opt);
                lbl_noa_paso.Text = Convert.ToString(VarGlobal.pro_opt.noa_opt);
                // por_opt is a fraction, so 0.75 becomes 75 and is shown as "75 %".
                int xporcomp = Convert.ToInt32(VarGlobal.pro_opt.por_opt * 100);
                lbl_por_paso.Text = Convert.ToString(xporcomp) + " %";
            }
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Another pg_paso may have changed the static i_orden since this page was shown, so
            // returning here restores it and the handlers act on this page's step again.
            i_orden = i_orden_pagina;
        }
        private void Carga_Campos()
        {
            i_tot_orden = VarGlobal.pro_opt.lst_lc_pro_opt_paso.Count;

            //CABECERA
            lbl_fecha.Text = VarGlobal.pro_opt.fec_opt;
            lbl_nompets.Text = VarGlobal.pro_opt.nom_pets;
            lbl_Lugar.Text = VarGlobal.pro_opt.nom_tipoubicacion;
            // Picks the location name that matches the location type; any other code leaves
            // lbl_Ubicacion as it was.
            switch (VarGlobal.pro_opt.cod_tipoubicacion)
            {
                case "E":
                    lbl_Ubicacion.Text = VarGlobal.pro_opt.nom_equipo; break;
                case "I":
                    lbl_Ubicacion.Text = VarGlobal.pro_opt.nom_labor; break;
                case "S":
                    lbl_Ubicacion.Text = VarGlobal.pro_opt.nom_lugar; break;
            }

            //CENTRO
            var _busquedacondicional = VarGlobal.pro_opt.lst_lc_pro_opt_paso.Where(x => x.num_paso == i_orden).ToList();
            // If no step has this number (the summary page), nothing below runs; if several share
            // it, the last one is what stays on screen.
            for (int i = 0; i < _busquedacondicional.Count; i++)
            {
                lbl_paso.Text = Convert.ToString(_busquedacondicional[i].num_paso) + "/" + Convert.ToString(i_tot_orden);
                lbl_nom_paso.Text = _busquedacondicional[i].nom_paso;
                edComentario.Text = _busquedacondicional[i].obs_paso;
                // Each flag is 1 or 0; a checked or empty square icon shows its state.
                if (_busquedacondicional[i].cum_paso == 1)
                {
                    btnCumple.Text = "far-check-square";
                }
                else
                {
                    btnCumple.Text = "far-square";
                }
                // The observation editor is shown only for a step marked not met.
                if (_busquedacondicional[i].noc_paso == 1)
                {
                    btnNoCumple.Text = "far-check-square";
                    lblComentario.IsVisible = true;
                    edComentario.IsVisible = true;
                }
                else
                {
                    btnNoCumple.Text = "far-square";
                    lblComentario.IsVisible = false;
                    edComentario.IsVisible = false;
                }
                if (_busquedacondicional[i].noa_paso == 1)
                {
                    btnNoAplica.Text = "far-check-square";
                }
                else
                {
                    btnNoAplica.Text = "far-square";
                }
                edComentario.Text = _busquedacondicional[i].obs_paso;
            }
        }

        private void btnNext_Clicked(object sender, EventArgs e)
        {
            var _busquedacondicional = VarGlobal.pro_opt.lst_lc_pro_opt_paso.Where(x => x.num_paso == i_orden).FirstOrDefault();
            // A step marked not met may only be left once ValidarPaso accepts its comment.
            if (_busquedacondicional.noc_paso == 1)
            {
                bool retorno = ValidarPaso();
                // ValidarPaso returns true when it found an error, so false here means the step
                // passed.
                if (retorno == false)
                {
                    // Past the last step, go back to the record page in mode "M"; otherwise push
                    // the next step, so pages pile up on the navigation stack.
                    if (i_orden > i_tot_orden)
                    {
                        Navigation.PushAsync(new pg_pro_opt_mnt("M") { Title = VarGlobal.pro_opt.titulo });
                    }
                    else
                    {
                        int Sgte = i_orden + 1;
                        Navigation.PushAsync(new pg_paso(s_comando, Sgte) { Title = "Pasos" });
                    }
                }
            }
            else
            {
                if (i_orden > i_tot_orden)
                {
                    Navigation.PushAsync(new pg_pro_opt_mnt("M") { Title = VarGlobal.pro_opt.titulo });
                }
                else
                {
                    int Sgte = i_orden + 1;
                    Navigation.PushAsync(new pg_paso(s_comando, Sgte) { Title = "Pasos" });
                }
            }
        }

        private async void btnSalir_Clicked(object sender, EventArgs e)
        {
            // From step 1 the previous page is the record header page: mode "N" when cod_opt is
            // exactly empty, "M" otherwise.
            int Anterior = i_orden - 1;
            if (Anterior == 0)
            {
                if (VarGlobal.pro_opt.cod_opt == "")
                {
                    await Navigation.PushAsync(new pg_pro_opt_mnt("N") { Title = VarGlobal.pro_opt.titulo });
                }
                else
                {
                    await Navigation.PushAsync(new pg_pro_opt_mnt("M") { Title = VarGlobal.pro_opt.titulo });
                }
            }
            else
            {
                await Navigation.PushAsync(new pg_paso(s_comando, Anterior) { Title = "Lineas de Control" });
            }
        }

        private async void btn_grabar_Clicked(object sender, EventArgs e)
        {
            bool pregunta = await new pg_confirmacion(
                        new ent_mensaje
                        {
                            tip_mensaje = "INF",
                            tit_mensaje = "OPT",
                            tex_mensaje = "¿Desea Grabar Registro?"
                        }).Show();

            // The loading popup is pushed even when the user declines; it is removed at the end in
            // both cases.
            await Navigation.PushPopupAsync(loadingPage);

            if (pregunta == true)
            {
                var _nuevoopt = new lc_pro_opt_Data();

                // GENERADOR CODIGO PRE OPERACIONAL
                if (string.IsNullOrEmpty(VarGlobal.pro_opt.cod_opt))
                {
                    var lista = _nuevoopt.Listar();
                    // The number starts at the stored record count plus one: with 12 records it
                    // tries 13, then 14 and so on until no stored record has that code.
                    int inum = lista.Count + 1;
                    string ianio = VarGlobal.pro_opt.fec_opt.Substring(8, 2);
                    string imes = VarGlobal.pro_opt.fec_opt.Substring(3, 2);
                    string icod = VarGlobal.cod_modulo + ianio + imes + "-" + inum.ToString();
                    while (lista.Any(x => x.cod_opt == icod))
                    {
                        inum++;
                        icod = VarGlobal.cod_modulo + ianio + imes + "-" + inum.ToString();
                    }
                    VarGlobal.pro_opt.cod_opt = icod;
                }

                // Flagged as not synchronized before it is written.
                VarGlobal.pro_opt.sincronizado = false;
                // Deletes, then inserts the current in-memory record with its code and totals, in
                // that order.
                _nuevoopt.EliminarUno(VarGlobal.pro_opt);
                _nuevoopt.Insertar(VarGlobal.pro_opt);

                string comkill = VarGlobal.pro_opt.retorno;

                // The record's retorno value is passed to the menu page, which is pushed modally.
                await Navigation.PushModalAsync(new MasterDetailPage1(comkill));
            }

            await Navigation.RemovePopupPageAsync(loadingPage);
        }

        /// <summary>
        /// Marks this step as met, clears the other two flags and the observation, then redraws the
        /// step and recomputes the totals.
        /// </summary>
        private void btnCumple_Clicked(object sender, EventArgs e)
        {
            var _busquedacondicional = VarGlobal.pro_opt.lst_lc_pro_opt_paso;
            for (int i = 0; i < _busquedacondicional.Count; i++)
            {
                if (i_orden == _busquedacondicional[i].num_paso)
                {
                    _busquedacondicional[i].cum_paso = 1;
                    _busquedacondicional[i].noc_paso = 0;
                    _busquedacondicional[i].noa_paso = 0;
                    _busquedacondicional[i].obs_paso = "";
                }
            }
            Carga_Campos();
            CalcularCumplimiento();
        }

        /// <summary>
        /// Marks the step not met and keeps obs_paso; the redraw then shows the comment editor.
        /// </summary>
        private void btnNoCumple_Clicked(object sender, EventArgs e)
        {
            var _busquedacondicional = VarGlobal.pro_opt.lst_lc_pro_opt_paso;
            for (int i = 0; i < _busquedacondicional.Count; i++)
            {
                if (i_orden == _busquedacondicional[i].num_paso)
                {
                    _busquedacondicional[i].cum_paso = 0;
                    _busquedacondicional[i].noc_paso = 1;
                    _busquedacondicional[i].noa_paso = 0;
                }
            }
            Carga_Campos();
            CalcularCumplimiento();
        }

        /// <summary>
        /// Marks the step not applicable, clears the observation and moves on at once to the next
        /// step.
        /// </summary>
        private void btnNoAplica_Clicked(object sender, EventArgs e)
        {
            var _busquedacondicional = VarGlobal.pro_opt.lst_lc_pro_opt_paso;
            for (int i = 0; i < _busquedacondicional.Count; i++)
            {
                if (i_orden == _busquedacondicional[i].num_paso)
                {
                    _busquedacondicional[i].cum_paso = 0;
                    _busquedacondicional[i].noc_paso = 0;
                    _busquedacondicional[i].noa_paso = 1;
                    _busquedacondicional[i].obs_paso = "";
                }
            }
            Carga_Campos();
            CalcularCumplimiento();
            int Sgte = i_orden + 1;
            Navigation.PushAsync(new pg_paso(s_comando, Sgte) { Title = "Pasos" });
        }

        /// <summary>
        /// Writes the editor text into every step with the current number on each change.
        /// Carga_Campos setting edComentario.Text also raises this event with the step's own value.
        /// </summary>
        private void edComentario_TextChanged(object sender, TextChangedEventArgs e)
        {
            string icomentario = ((Editor)sender).Text;
            var _busquedacondicional = VarGlobal.pro_opt.lst_lc_pro_opt_paso;
            for (int i = 0; i < _busquedacondicional.Count; i++)
            {
                if (i_orden == _busquedacondicional[i].num_paso)
                {
                    _busquedacondicional[i].obs_paso = icomentario;
                }
            }
        }
        /// <summary>
        /// Counts met, not met and not applicable steps into the record. The percentage counts only
        /// met and not met steps: 3 met, 1 not met and 2 not applicable give 3/4 = 0.75.
        /// </summary>
        private void CalcularCumplimiento()
        {
            var _busquedacondicional = VarGlobal.pro_opt.lst_lc_pro_opt_paso;
            int ipcu = 0, ipno = 0, ipna = 0, itot = 0;
            decimal por = Convert.ToDecimal(1.00);
            for (int i = 0; i < _busquedacondicional.Count; i++)
            {
                if (_busquedacondicional[i].cum_paso == 1)
                {
                    ipcu += 1;
                }
                if (_busquedacondicional[i].noc_paso == 1)
                {
                    ipno += 1;
                }
                if (_busquedacondicional[i].noa_paso == 1)
                {
                    ipna += 1;
                }
            }
            VarGlobal.pro_opt.cum_opt = ipcu;
            VarGlobal.pro_opt.noc_opt = ipno;
            VarGlobal.pro_opt.noa_opt = ipna;
            // When nothing is met or not met, the divisor is 1, so the result is 0 instead of a
            // division by zero.
            if ((ipcu + ipno).ToString() == "0")
            {
                itot = 1;
            }
            else
            {
                itot = ipcu + ipno;
            }
            VarGlobal.pro_opt.por_opt = ((decimal)ipcu * por) / ((decimal)itot);
        }

        /// <summary>
        /// Returns true when the step is invalid, meaning the comment is empty, and shows an error
        /// popup with the reason.
        /// </summary>
        private bool ValidarPaso()
        {
            bool valida = false;
            string mensaje = "";
            if (string.IsNullOrEmpty(edComentario.Text) && !valida)
            {
                valida = true;
                mensaje = "Ingresar Comentario...";
            }

            if (valida)
            {
                VarGlobal._mensaje = new pg_mensaje(
                    new ent_mensaje
                    {
                        tip_mensaje = "ERR",
                        tit_mensaje = "Error de validación",
                        tex_mensaje = mensaje
                    });
                Navigation.PushPopupAsync(VarGlobal._mensaje,true);
            }
            return valida;
        }
    }
}
