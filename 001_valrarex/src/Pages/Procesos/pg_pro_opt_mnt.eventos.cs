/*
 * Builds and handles the screen where an OPT record is filled in, keeping every edit in the shared
 * VarGlobal.pro_opt object rather than in page fields. The list of observed workers, the location,
 * the date and time, and the observed-task text are shown from that object and written back to it.
 * Search buttons prepare VarGlobal context and then push selection pages. Saving and opening the
 * steps page both run ValidarOPT first. Saving computes totals from the steps and replaces the
 * stored record, while leaving discards the steps and deletes the record's unsynchronized tasks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Rg.Plugins.Popup.Extensions;

using valrarex.Pages.MasterMenu;
using valrarex.Pages.Busquedas;
using valrarex.Data.ORM;
using valrarex.Data.DataLite;
using valrarex.Pages.Popup;
using valrarex.Recursos;

namespace valrarex.Pages.Procesos
{
    public partial class pg_pro_opt_mnt : ContentPage
    {
        #region "Evaluados"
        /// <summary>
        /// Adds one row per observed worker to stInf, each with an icon, the name and a delete
        /// button. The button's CommandParameter carries that row's cod_personal, which
        /// btnEliEvaluadoClicked uses to find the entries to remove. A null list adds no rows.
        /// </summary>
        private void MostrarEvaluados()
        {
            List<lc_pro_opt_personal> lc = VarGlobal.pro_opt.lst_lc_pro_opt_personal;
            if (lc != null)
            {
                for (int i = 0; i < lc.Count; i++)
                {
                    Plugin.Iconize.IconButton btnElePersonal = new Plugin.Iconize.IconButton
                    {
                        WidthRequest = 40,
                        Text = "far-trash-alt",
                        BackgroundColor = Color.Transparent,
                        HorizontalOptions = LayoutOptions.Center,
                        FontSize = 20,
                        TextColor = Color.FromHex("#B40404"),
                        CommandParameter = lc[i].cod_personal,
                    };
                    btnElePersonal.Clicked += btnEliEvaluadoClicked;

                    StackLayout st = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.Fill,
                        Margin = new Thickness(0, 0, 0, 1),
                        Padding = new Thickness(10, 0, 10, 0),
                        BackgroundColor = Color.White,
                        Children =
                        {
                            new Plugin.Iconize.IconImage
                            {
                                Icon = "fas-user-circle",
                                IconColor = Color.Black,
                                VerticalOptions = LayoutOptions.Center,
                                IconSize = 20, WidthRequest = 30, HeightRequest = 30
                            },
                            new Label
                            {
                                Text = lc[i].nom_personal, TextColor = Color.Black,
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.Center,
                                FontSize = 12
                            },
                            btnElePersonal
                        }
                    };
                    stInf.Children.Add(st);
                }
            }
        }

        private void btnEliEvaluadoClicked(object sender, EventArgs e)
        {
            // IconButton is cast to Button here, so CommandParameter holds the cod_personal set in
            // MostrarEvaluados.
            var btnEditar = (Button)sender;
            var cod_eliminar = btnEditar.CommandParameter;

            List<lc_pro_opt_personal> objPersonal = VarGlobal.pro_opt.lst_lc_pro_opt_personal;

            // Every entry whose cod_personal matches is removed, not just the first. The i-- makes
            // the loop re-check index i, where the next element has just shifted.
            for (int i = 0; i < objPersonal.Count; i++)
            {
                if (objPersonal[i].cod_personal == cod_eliminar.ToString())
                {
                    objPersonal.RemoveAt(i);
                    i--;
                }
            }

            VarGlobal.pro_opt.lst_lc_pro_opt_personal = objPersonal;
            stInf.Children.Remove(stInf);
            // A fresh pg_pro_opt_mnt is pushed so the worker list is rebuilt from the updated
            // VarGlobal.pro_opt.
            Navigation.PushAsync(new pg_pro_opt_mnt("B") { Title = VarGlobal.pro_opt.titulo });
        }
        #endregion

        #region "Ubicacion"
        /// <summary>
        /// Saves the location type in the ubicacion field, which btnSelUbicacion_Clicked later uses
        /// to choose a search page. The chosen kind's name is shown, and the codes and names of the
        /// other two kinds are blanked, so only one location is kept on the record. Any other type
        /// leaves the label and fields unchanged.
        /// </summary>
        private void MostrarUbicacion()
        {
            ubicacion = VarGlobal.pro_opt.cod_tipoubicacion;
            switch (VarGlobal.pro_opt.cod_tipoubicacion) //E:Equipo, I:Infraestructura, S:Sublugar
            {
                case "E":
                    lbNomUbicacion.Text = VarGlobal.pro_opt.nom_equipo;
                    VarGlobal.pro_opt.cod_labor = "";
                    VarGlobal.pro_opt.nom_labor = "";
                    VarGlobal.pro_opt.cod_lugar = "";
                    VarGlobal.pro_opt.nom_lugar = "";
                    break;
                case "I":
                    lbNomUbicacion.Text = VarGlobal.pro_opt.nom_labor;
                    VarGlobal.pro_opt.cod_lugar = "";
                    VarGlobal.pro_opt.nom_lugar = "";
                    VarGlobal.pro_opt.cod_equipo = "";
                    VarGlobal.pro_opt.nom_equipo = "";
                    break;
                case "S":
                    lbNomUbicacion.Text = VarGlobal.pro_opt.nom_lugar;
                    VarGlobal.pro_opt.cod_labor = "";
                    VarGlobal.pro_opt.nom_labor = "";
                    VarGlobal.pro_opt.cod_equipo = "";
                    VarGlobal.pro_opt.nom_equipo = "";
                    break;
            }
        }
        #endregion

        #region "Date & Time & Duration"
        /// <summary>
        /// fec_opt is treated as "dd/MM/yyyy" followed by a time part. The first 10 characters are
        /// replaced by the picked date and everything from index 10 onward is kept. fec_opt must
        /// already hold at least 10 characters.
        /// </summary>
        void dpFecha_DateSelected(object sender, DateChangedEventArgs e)
        {
            String mFecha = ((DatePicker)sender).Date.ToString("dd/MM/yyyy");
            dpFechaLabel.Text = mFecha;
            VarGlobal.pro_opt.fec_opt = mFecha + VarGlobal.pro_opt.fec_opt.Substring(10);
        }

        void dpFechaLabel_Tapped(object sender, System.EventArgs e)
        {
            // Tapping the visible label focuses the date picker, which opens its chooser.
            dpFecha.Focus();
        }

        /// <summary>
        /// hora is rebuilt from both labels, so a changed hour keeps the current minute. In
        /// fec_opt, characters 11 to 15 ("HH:mm") are replaced by hora. For example, hour "08" with
        /// minute label "30" gives "08:30" after the date and its separator. fec_opt must be at
        /// least 16 characters long.
        /// </summary>
        void pkHora_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            var picker = (Picker)sender;
            var mHora = picker.SelectedItem;

            pkHoraLabel.Text = mHora.ToString();
            VarGlobal.pro_opt.hora = pkHoraLabel.Text + ":" + pkMinutoLabel.Text;
            VarGlobal.pro_opt.fec_opt = VarGlobal.pro_opt.fec_opt.Substring(0, 11) + VarGlobal.pro_opt.hora + VarGlobal.pro_opt.fec_opt.Substring(16);
        }

        /// <summary>
        /// Same splice as the hour handler, with the new minute and the existing hour label, e.g.
        /// "08" and "45" give "08:45".
        /// </summary>
        void pkMinuto_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            var picker = (Picker)sender;
            var mMinuto = picker.SelectedItem;

            pkMinutoLabel.Text = mMinuto.ToString();
            VarGlobal.pro_opt.hora = pkHoraLabel.Text+":"+pkMinutoLabel.Text;
            VarGlobal.pro_opt.fec_opt = VarGlobal.pro_opt.fec_opt.Substring(0, 11) + VarGlobal.pro_opt.hora + VarGlobal.pro_opt.fec_opt.Substring(16);
        }

        void pkHoraLabel_Tapped(object sender, System.EventArgs e)
        {
            pkHora.Focus();
        }
        void pkMinutoLabel_Tapped(object sender, System.EventArgs e)
        {
            pkMinuto.Focus();
        }
        #endregion

        #region "Buscadores"
        #region "Personal"
        /// <summary>
        /// A new lc_pro_opt_personal is set up as shared context for the selection page. It carries
        /// the title, this page's name as retorno, and the current cod_opt.
        /// </summary>
        void btEvaluado_Clicked(object sender, System.EventArgs e)
        {
            VarGlobal.pro_opt_personal = new lc_pro_opt_personal();
            VarGlobal.pro_opt_personal.titulo = "Trabajador Evaluado";
            VarGlobal.pro_opt_personal.retorno = "pg_pro_opt_mnt";
            VarGlobal.pro_opt_personal.cod_opt = VarGlobal.pro_opt.cod_opt;
            Navigation.PushAsync(new pg_pro_opt_personal() { Title = "Seleccionar Evaluado" });
        }
        #endregion

        #region "Ubicacion"
        /// <summary>
        /// VarGlobal.cod_modulo_ret is set to "OPT" before pushing the search page. The page is
        /// chosen by the ubicacion value stored in MostrarUbicacion. An unmatched value pushes
        /// nothing.
        /// </summary>
        private void btnSelUbicacion_Clicked(object sender, EventArgs e)
        {
            VarGlobal.cod_modulo_ret = "OPT";
            switch (ubicacion) //E:Equipo, I:Infraestructura, S:Sublugar
            {
                case "E":
                    Navigation.PushAsync(new pg_equipo());
                    break;
                case "I":
                    Navigation.PushAsync(new pg_labor());
                    break;
                case "S":
                    Navigation.PushAsync(new pg_lugar());
                    break;
            }
        }
        #endregion
        #endregion

        #region "Tareas Observadas"
        /// <summary>
        /// Every text change is copied straight into VarGlobal.pro_opt.tar_observada, so the record
        /// always holds the current text.
        /// </summary>
        void lbDesTarObservada_TextChanged(object sender, TextChangedEventArgs e)
        {
            String mDescripcion = ((Editor)sender).Text;
            VarGlobal.pro_opt.tar_observada = mDescripcion;
        }
        #endregion

        #region "Grabar OPT"
        /// <summary>
        /// ValidarOPT returns true when something is missing, so the body runs only when the form
        /// is complete.
        /// </summary>
        async void btn_Grabar_Clicked(object sender, System.EventArgs e)
        {
            if (!ValidarOPT())
            {
                List<lc_pro_opt_paso> objPasos = VarGlobal.pro_opt.lst_lc_pro_opt_paso;
                // Any step with noc_paso equal to 1 must have a comment. The first such step
                // without one shows an error naming that step and stops the save.
                for (int i = 0; i < objPasos.Count; i++)
                {
                    if (objPasos[i].noc_paso == 1 && objPasos[i].obs_paso.Length == 0)
                    {
                        VarGlobal._mensaje = new pg_mensaje(new ent_mensaje()
                        {
                            tip_mensaje = "ERR",
                            tit_mensaje = "Error de validación",
                            tex_mensaje = "Ingresar COMENTARIO en PASO: " + objPasos[i].nom_paso.Trim()
                        });
                        await Navigation.PushPopupAsync(VarGlobal._mensaje, true);
                        return;
                    }
                }

                pg_confirmacion msj = new pg_confirmacion(
                    new ent_mensaje
                    {
                        tip_mensaje = "INF",
                        tit_mensaje = "OPT",
                        tex_mensaje = "¿Desea Grabar Registro?"
                    });
                var result = await msj.Show();

                // The loading popup is shown whether or not the user confirmed, and it is removed
                // at the end in both cases.
                await Navigation.PushPopupAsync(loadingPage, true);
                if (result)
                {
                    lc_pro_opt_Data obj_Data = new lc_pro_opt_Data();
                    VarGlobal.pro_opt.sincronizado = false;

                    // Totals come from summing the step fields. por_opt is cum / (cum + noc), e.g.
                    // 3 and 1 give 0.75, and it is 0 when both sums are 0.
                    int cum_opt = VarGlobal.pro_opt.lst_lc_pro_opt_paso.Sum(x => x.cum_paso);
                    int noc_opt = VarGlobal.pro_opt.lst_lc_pro_opt_paso.Sum(x => x.noc_paso);
                    int noa_opt = VarGlobal.pro_opt.lst_lc_pro_opt_paso.Sum(x => x.noa_paso);
                    VarGlobal.pro_opt.cum_opt = cum_opt;
                    VarGlobal.pro_opt.noc_opt = noc_opt;
                    VarGlobal.pro_opt.noa_opt = noa_opt;
                    VarGlobal.pro_opt.por_opt = (cum_opt + noc_opt) == 0 ? 0 : Convert.ToDecimal((cum_opt * 1.0) / (cum_opt + noc_opt));

                    // Deleting before inserting replaces any earlier stored copy of this record,
                    // so saving again does not add a second row.
                    obj_Data.EliminarUno(VarGlobal.pro_opt);
                    obj_Data.Insertar(VarGlobal.pro_opt);
                    Retornar();
                }
                await Navigation.RemovePopupPageAsync(loadingPage, true);
            }
        }

        /// <summary>
        /// Checks the fields in a fixed order. The !error guards mean only the first missing item
        /// sets the message, e.g. a missing shift hides a missing template. The location is checked
        /// only while stUbi is visible. When a check fails, an error popup is pushed and true is
        /// returned, so true means invalid.
        /// </summary>
        private bool ValidarOPT()
        {
            bool error = false;
            string mensaje = "";

            if (string.IsNullOrEmpty(lbDesTurno.Text))
            {
                error = true;
                mensaje = "Seleccionar Turno...";
            }

            if (string.IsNullOrEmpty(lbDesPets.Text) && !error)
            {
                error = true;
                mensaje = "Ingresar Plantilla...";
            }

            if (string.IsNullOrEmpty(lbDesTarObservada.Text) && !error)
            {
                error = true;
                mensaje = "Ingresar Tarea Observada...";
            }

            if (string.IsNullOrEmpty(lbDesTipoTarea.Text) && !error)
            {
                error = true;
                mensaje = "Ingresar Tipo de Tarea...";
            }

            if (string.IsNullOrEmpty(lbDesAntecedente.Text) && !error)
            {
                error = true;
                mensaje = "Ingresar Antecedente...";
            }

            if (string.IsNullOrEmpty(lbDesNivelRiesgo.Text) && !error)
            {
                error = true;
                mensaje = "Ingresar Nivel de Riesgo...";
            }

            if (string.IsNullOrEmpty(lbNomEvaluador.Text) && !error)
            {
                error = true;
                mensaje = "Ingresar Evaluador...";
            }

            if (stUbi.IsVisible && !error && string.IsNullOrEmpty(lbNomUbicacion.Text))
            {
                error = true;
                mensaje = "Seleccionar Ubicación...";
            }

                        if (VarGlobal.pro_opt.lst_lc_pro_opt_personal.Count == 0 && !error)
                        {
                            error = true;
                            mensaje = "Ingresar Trabajadores Observados...";
                        }

            if (VarGlobal.pro_opt.lst_lc_pro_opt_paso.Count == 0 && !error)
            {
                error = true;
                mensaje = "Ingresar Pasos...";
            }

            if (error)
            {
                VarGlobal._mensaje = new pg_mensaje(new ent_mensaje() { tip_mensaje = "ERR", tit_mensaje = "Error de validación", tex_mensaje = mensaje });
                Navigation.PushPopupAsync(VarGlobal._mensaje, true);
            }

            return error;
        }
        #endregion

        #region "Salir"
        /// <summary>
        /// Once the exit is confirmed, the in-memory step list is cleared and the record's
        /// unsynchronized tasks are deleted. Control then returns through MasterDetailPage1 using
        /// the record's retorno code.
        /// </summary>
        async void btn_salir_Clicked(object sender, System.EventArgs e)
        {
            pg_confirmacion msj = new pg_confirmacion(
                new ent_mensaje { 
                    tip_mensaje = "WAR", 
                    tit_mensaje = "OPT",
                    tex_mensaje = "¿Seguro que deseas salir?"
                });
            var result = await msj.Show();

            await Navigation.PushPopupAsync(loadingPage, true);
            if (result)
            {
                VarGlobal.pro_opt.lst_lc_pro_opt_paso = new List<lc_pro_opt_paso>();
                EliminarTareas();

                String cod = VarGlobal.pro_opt.retorno;

                await Navigation.PushModalAsync(new MasterDetailPage1(cod));
            }
            await Navigation.RemovePopupPageAsync(loadingPage, true);
        }

        /// <summary>
        /// Deletes only stored tasks that are unsynchronized, whose trimmed cod_referencia equals
        /// the current cod_opt, and whose cod_tarea is not 12 characters long.
        /// </summary>
        private void EliminarTareas()
        {
            lc_pro_tarea_Data obj_Data = new lc_pro_tarea_Data();
            List<lc_pro_tarea> lc = obj_Data.Listar().Where(x => x.sincronizado == false && x.cod_referencia.Trim() == VarGlobal.pro_opt.cod_opt && x.cod_tarea.Length != 12).ToList();
            for (int i = 0; i < lc.Count; i++)
            {
                obj_Data.EliminarUno(lc[i], true);
            }
        }

        /// <summary>
        /// Opens MasterDetailPage1 modally with the retorno code saved on the record.
        /// </summary>
        private async void Retornar()
        {
            String cod = VarGlobal.pro_opt.retorno;
            await Navigation.PushModalAsync(new MasterDetailPage1(cod));
        }
        #endregion

        #region "Pasos"
        /// <summary>
        /// The form must pass ValidarOPT before the steps page opens. The page content is disabled
        /// while the loading popup and navigation run, and it is re-enabled afterwards. This local
        /// loadingPage is separate from the page-level one used by save and exit.
        /// </summary>
        async void paso_Clicked(object sender, System.EventArgs e)
        {
            if (!ValidarOPT())
            {
                Content.IsEnabled = false;
                pg_Loading loadingPage = new pg_Loading();
                await Navigation.PushPopupAsync(loadingPage, true);
                await Navigation.PushAsync(new pg_paso(s_comando, 1) { Title = "Pasos" });
                
                await Navigation.RemovePopupPageAsync(loadingPage, true);
                Content.IsEnabled = true;
            }
        }
        #endregion
    }
}
