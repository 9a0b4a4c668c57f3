/*
 * Builds a three-tab task summary page for the current user. On construction it posts the company
 * and staff codes from VarGlobal to the rep_tarea endpoint on a background thread, then writes
 * each stage's total, overdue, today and upcoming counts into the tab titles and labels. Each
 * count frame's click handler sets a caption and then, on a background thread, posts a command
 * code to pro_tarea_online and deserializes the returned task list. The list is handed to the main
 * thread, where ListarAtender, ListarVerificar or ListarSolicitadas adds display fields and binds
 * it to that tab's list. Every request runs only when VerificarConexion returns true.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using valrarex.Recursos;

using System.Threading.Tasks;

using Newtonsoft.Json;

using valrarex.Data.ORM;
using Xamarin.Essentials;
using Rg.Plugins.Popup.Extensions;

namespace valrarex.Pages.Procesos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_tarea_tab : TabbedPage
    {
        /// <summary>
        /// Screen width minus 230, computed once in the constructor and exposed publicly; nothing
        /// in this page reads it.
        /// </summary>
        public int pi_ancho;
        /// <summary>
        /// Page-level loading popup instance; each import method below creates and pushes its own
        /// local pg_Loading instead of this one.
        /// </summary>
        public pg_Loading loadingPage = new pg_Loading();


        public pg_pro_tarea_tab()
        {
            InitializeComponent();
            // Binding the page to itself lets the XAML bind directly to public members such as
            // pi_ancho and IsBusy.
            BindingContext = this;
            IsBusy = false;

            // Hides the navigation bar's back arrow, so this page is left only by whatever
            // navigation the rest of the app provides.
            NavigationPage.SetHasBackButton(this, false);
            pi_ancho = Convert.ToInt32(App.ScreenSize.Width) - 230;

            CargarFontSize();
            // The summary load is started without being awaited, so the constructor returns before
            // any counts arrive and the tabs show their XAML defaults until the web call
            // completes.
            ListarResumen();
        }

        private void CargarFontSize()
        {

        }

        /// <summary>
        /// An async void wrapper that moves the blocking web call in ImportarResumen off the UI
        /// thread; exceptions thrown inside cannot be observed by a caller.
        /// </summary>
        async void ListarResumen()
        {
            await Task.Run(() =>
            {
                ImportarResumen(); 
            });
        }

        /// <summary>
        /// Runs on a worker thread: it posts the user's codes to rep_tarea, waits synchronously for
        /// the body via .Result, and only then marshals UI updates to the main thread.
        /// </summary>
        void ImportarResumen()
        {
            List<lc_rep_tarea> lista;

            if (VerificarConexion())
            {
                // The request body carries only cod_empresa and cod_personal; the server returns
                // one summary row per stage.
                var respuesta = VarGlobal.LoadWebApiPost("rep_tarea", new lc_rep_tarea
                {
                    cod_empresa = VarGlobal.cod_empresa,
                    cod_personal = VarGlobal.cod_personal
                });

                // On a non-success status nothing is updated and no message is shown, so the tabs
                // keep their previous titles and counts.
                if (respuesta.IsSuccessStatusCode)
                {
                    lista = JsonConvert.DeserializeObject<List<lc_rep_tarea>>(respuesta.Content.ReadAsStringAsync().Result);

                    // Tab titles and labels are UI elements, so they are only written inside this
                    // main-thread callback and not on the worker thread.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        if (lista.Count > 0)
                        {
                            for (int i = 0; i < lista.Count; i++)
                            {
                                // Rows are matched by the exact stage code ATE, VER or SOL; rows
                                // with any other code are ignored, and if a code repeats, the last
                                // matching row wins.
                                if (lista[i].nom_etapa == "ATE")
                                {
                                    // The tab title puts the total on a second line, for example
                                    // "Por Atender", a line break, and then " ( 7 ) " when
                                    // num_total is 7.
                                    cp_atender.Title = "Por Atender " + System.Environment.NewLine + " ( " + lista[i].num_total.ToString().Trim() + " ) ";
                                    lbAteValVenci.Text = lista[i].num_vencido.ToString().Trim();
                                    lbAteValHoy.Text = lista[i].num_hoy.ToString().Trim();
                                    lbAteValProxi.Text = lista[i].num_proximo.ToString().Trim();
                                }

                                if (lista[i].nom_etapa == "VER")
                                {
                                    cp_verificar.Title = "Por Verificar " + System.Environment.NewLine + " ( " + lista[i].num_total.ToString().Trim() + " ) ";
                                    lbVerValVenci.Text = lista[i].num_vencido.ToString().Trim();
                                    lbVerValHoy.Text = lista[i].num_hoy.ToString().Trim();
                                    lbVerValProxi.Text = lista[i].num_proximo.ToString().Trim();
                                }

                                if (lista[i].nom_etapa == "SOL")
                                {
                                    cp_solicitada.Title = "Solicitadas " + System.Environment.NewLine + " ( " + lista[i].num_total.ToString().Trim() + " ) ";
                                    lbSolValVenci.Text = lista[i].num_vencido.ToString().Trim();
                                    lbSolValHoy.Text = lista[i].num_hoy.ToString().Trim();
                                    lbSolValProxi.Text = lista[i].num_proximo.ToString().Trim();
                                }
                            }
                        }
                    });
                }
            }
        }

        async void fmAteValVenci_Clicked(object sender, EventArgs e)
        {
            // The caption is set before Task.Run, while still on the UI thread that raised the
            // click, so it changes immediately even if the web call is slow or fails.
            lbSelAte.Text = "Lista de " + ZALREVIA.Infraestructura.Parametros.Param_pro_tarea.sTitPlural(VarGlobal.cod_empresa) + " Vencidas";
            await Task.Run(() =>
            {
                ImportarTareasAteValVenci();
            });
        }

        /// <summary>
        /// Fetches the overdue tasks the user must attend, filtering by eje_personal (the
        /// executor). The ATE_HOY and ATE_PRX methods below are identical except for the command
        /// code.
        /// </summary>
        void ImportarTareasAteValVenci()
        {
            List<lc_pro_tarea> lista;

            if (VerificarConexion())
            {
                // This local popup shadows the field of the same name, so the push and the removal
                // below refer to the same instance.
                pg_Loading loadingPage = new pg_Loading();
                // The popup push is not awaited, so the web request starts at once while the popup
                // animates in.
                Navigation.PushPopupAsync(loadingPage);

                // s_comando selects the query on the server: ATE_VEN returns overdue tasks for the
                // executor, ATE_HOY today's tasks and ATE_PRX upcoming tasks.
                var respuesta = VarGlobal.LoadWebApiPost("pro_tarea_online", new lc_pro_tarea
                {
                    cod_empresa = VarGlobal.cod_empresa,
                    eje_personal = VarGlobal.cod_personal,
                    s_comando = "ATE_VEN"
                });

                if (respuesta.IsSuccessStatusCode)
                {
                    lista = JsonConvert.DeserializeObject<List<lc_pro_tarea>>(respuesta.Content.ReadAsStringAsync().Result);

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ListarAtender(lista);
                    });
                }
                // The removal is reached whether the status was a success or not, so the popup is
                // dismissed in both cases.
                Navigation.RemovePopupPageAsync(loadingPage);
            }
        }

        async void fmAteValHoy_Clicked(object sender, EventArgs e)
        {
            lbSelAte.Text = "Lista de " + ZALREVIA.Infraestructura.Parametros.Param_pro_tarea.sTitPlural(VarGlobal.cod_empresa) + " para Hoy";
            await Task.Run(() =>
            {
                ImportarTareasAteValHoy();
            });
        }

        /// <summary>
        /// Same flow as ImportarTareasAteValVenci, sending ATE_HOY to fetch today's tasks for the
        /// executor.
        /// </summary>
        void ImportarTareasAteValHoy()
        {
            List<lc_pro_tarea> lista;

            if (VerificarConexion())
            {
                pg_Loading loadingPage = new pg_Loading();
                Navigation.PushPopupAsync(loadingPage);

                var respuesta = VarGlobal.LoadWebApiPost("pro_tarea_online", new lc_pro_tarea
                {
                    cod_empresa = VarGlobal.cod_empresa,
                    eje_personal = VarGlobal.cod_personal,
                    s_comando = "ATE_HOY"
                });

                if (respuesta.IsSuccessStatusCode)
                {
                    lista = JsonConvert.DeserializeObject<List<lc_pro_tarea>>(respuesta.Content.ReadAsStringAsync().Result);

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ListarAtender(lista);
                    });
                }
                Navigation.RemovePopupPageAsync(loadingPage);
            }
        }

        async void fmAteValProxi_Clicked(object sender, EventArgs e)
        {
            lbSelAte.Text = "Lista de " + ZALREVIA.Infraestructura.Parametros.Param_pro_tarea.sTitPlural(VarGlobal.cod_empresa) + " para los próximos días.";
            await Task.Run(() =>
            {
                ImportarTareasAteValProxi();
            });
        }

        /// <summary>
        /// Same flow as ImportarTareasAteValVenci, sending ATE_PRX to fetch upcoming tasks for the
        /// executor.
        /// </summary>
        void ImportarTareasAteValProxi()
        {
            List<lc_pro_tarea> lista;

            if (VerificarConexion())
            {
                pg_Loading loadingPage = new pg_Loading();
                Navigation.PushPopupAsync(loadingPage);

                var respuesta = VarGlobal.LoadWebApiPost("pro_tarea_online", new lc_pro_tarea
                {
                    cod_empresa = VarGlobal.cod_empresa,
                    eje_personal = VarGlobal.cod_personal,
                    s_comando = "ATE_PRX"
                });

                if (respuesta.IsSuccessStatusCode)
                {
                    lista = JsonConvert.DeserializeObject<List<lc_pro_tarea>>(respuesta.Content.ReadAsStringAsync().Result);

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ListarAtender(lista);
                    });
                }
                Navigation.RemovePopupPageAsync(loadingPage);
            }
        }

        /// <summary>
        /// Adds display-only fields to each task in place and binds the list to lst_atender.
        /// ListarVerificar is identical apart from its target list, and ListarSolicitadas also
        /// differs in one assignment.
        /// </summary>
        void ListarAtender(List<lc_pro_tarea> lista)
        {
            // An empty list skips the decoration loop but still reaches the ItemsSource
            // assignment, which clears the rows shown before.
            if (lista.Count > 0)
            {
                // The row's usable width is the screen width minus 40. The two progress segments
                // computed below split it so that they add up to about this value.
                var ancho = Convert.ToInt32(App.ScreenSize.Width) - 40;

                for (int i = 0; i < lista.Count; i++)
                {
                    // Joins the start and end values with " - " to form the single date-range text
                    // shown on the row.
                    lista[i].fecha = lista[i].ini_tarea + " - " + lista[i].fin_tarea;
                    lista[i].i_avance = Convert.ToInt32(lista[i].por_avance);
                    int iAvance = lista[i].i_avance;

                    // Dividing by 100.0 forces floating-point math, and Convert.ToInt32 then
                    // rounds to the nearest value, with halves going to even. For ancho 355 and
                    // 33% progress, ini is 117.15, giving 117, and fin is 237.85, giving 238,
                    // which together fill all 355 units.
                    lista[i].i_avance_ini = Convert.ToInt32((ancho * iAvance) / 100.0);
                    lista[i].i_avance_fin = Convert.ToInt32((ancho * (100 - iAvance)) / 100.0);

                    // The comment button is enabled only when the trimmed task code is exactly 12
                    // characters long; any other length leaves it false.
                    lista[i].coment_boton = lista[i].cod_tarea.Trim().Length == 12;

                    // The same option letter, rocket icon and enabled state are applied to every
                    // row regardless of the task's data.
                    lista[i].ver_opcion = "A";
                    lista[i].btn_opcion = "fas-rocket";
                    lista[i].ena_boton = true;

                    // ListarVerificar also sets this flag, but ListarSolicitadas does not, so in
                    // that tab the flag keeps whatever value came from the JSON or the type's
                    // default.
                    lista[i].ver_btnAtender = true;

                    // Copies the app-wide VarGlobal.i_etiqueta and i_contenido values onto every
                    // row so that each item template can bind to them per row.
                    lista[i].int_etiqueta = VarGlobal.i_etiqueta;
                    lista[i].int_contenido = VarGlobal.i_contenido;

                    // The "NR: " and "Estado: " prefixes are added once per fetch. Each click
                    // deserializes a new list, so a row never receives the prefix twice.
                    lista[i].nom_tblnivelriesgo = "NR: " + lista[i].nom_tblnivelriesgo;
                    // Only three risk codes get a color: red (#FF0000), orange (#FF8000) and amber
                    // (#FFBF00). Any other code leaves niv_color as it was deserialized.
                    switch (lista[i].cod_tblnivelriesgo)
                    {
                        case "00000004":
                            lista[i].niv_color = "#FF0000";
                            break;
                        case "00000005":
                            lista[i].niv_color = "#FF8000";
                            break;
                        case "00000006":
                            lista[i].niv_color = "#FFBF00";
                            break;
                    }


                    lista[i].nom_estado = "Estado: " + lista[i].nom_estado;
                }
            }
            // Assigning a new list, not editing the bound one, is what makes the ListView refresh,
            // since List<T> sends no change notifications.
            lst_atender.ItemsSource = lista;
        }

        /// <summary>
        /// Sets the Verificar tab's caption and then loads its overdue list; the Hoy and Proxi
        /// handlers below differ only in caption and command.
        /// </summary>
        async void fmVerValVenci_Clicked(object sender, EventArgs e)
        {
            lbSelVer.Text = "Lista de " + ZALREVIA.Infraestructura.Parametros.Param_pro_tarea.sTitPlural(VarGlobal.cod_empresa) + " Vencidas";
            await Task.Run(() =>
            {
                ImportarTareasVerValVenci();
            });
        }

        /// <summary>
        /// Fetches overdue tasks awaiting the user's verification. Unlike the Atender queries, it
        /// filters by sol_personal (the requester) instead of eje_personal.
        /// </summary>
        void ImportarTareasVerValVenci()
        {
            List<lc_pro_tarea> lista;

            if (VerificarConexion())
            {
                pg_Loading loadingPage = new pg_Loading();
                Navigation.PushPopupAsync(loadingPage);

                // VER_VEN, VER_HOY and VER_PRX select the overdue, today and upcoming tasks
                // awaiting verification, all scoped by sol_personal.
                var respuesta = VarGlobal.LoadWebApiPost("pro_tarea_online", new lc_pro_tarea
                {
                    cod_empresa = VarGlobal.cod_empresa,
                    sol_personal = VarGlobal.cod_personal,
                    s_comando = "VER_VEN"
                });

                if (respuesta.IsSuccessStatusCode)
                {
                    lista = JsonConvert.DeserializeObject<List<lc_pro_tarea>>(respuesta.Content.ReadAsStringAsync().Result);

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ListarVerificar(lista);
                    });
                }
                Navigation.RemovePopupPageAsync(loadingPage);
            }
        }

        async void fmVerValHoy_Clicked(object sender, EventArgs e)
        {
            lbSelVer.Text = "Lista de " + ZALREVIA.Infraestructura.Parametros.Param_pro_tarea.sTitPlural(VarGlobal.cod_empresa) + " para Hoy";
            await Task.Run(() =>
            {
                ImportarTareasVerValHoy();
            });
        }

        /// <summary>
        /// Same flow as ImportarTareasVerValVenci, sending VER_HOY.
        /// </summary>
        void ImportarTareasVerValHoy()
        {
            List<lc_pro_tarea> lista;

            if (VerificarConexion())
            {
                pg_Loading loadingPage = new pg_Loading();
                Navigation.PushPopupAsync(loadingPage);

                var respuesta = VarGlobal.LoadWebApiPost("pro_tarea_online", new lc_pro_tarea
                {
                    cod_empresa = VarGlobal.cod_empresa,
                    sol_personal = VarGlobal.cod_personal,
                    s_comando = "VER_HOY"
                });

                if (respuesta.IsSuccessStatusCode)
                {
                    lista = JsonConvert.DeserializeObject<List<lc_pro_tarea>>(respuesta.Content.ReadAsStringAsync().Result);

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ListarVerificar(lista);
                    });
                }
                Navigation.RemovePopupPageAsync(loadingPage);
            }
        }

        async void fmVerValProxi_Clicked(object sender, EventArgs e)
        {
            lbSelVer.Text = "Lista de " + ZALREVIA.Infraestructura.Parametros.Param_pro_tarea.sTitPlural(VarGlobal.cod_empresa) + " para los próximos días.";
            await Task.Run(() =>
            {
                ImportarTareasVerValProxi();
            });
        }

        /// <summary>
        /// Same flow as ImportarTareasVerValVenci, sending VER_PRX.
        /// </summary>
        void ImportarTareasVerValProxi()
        {
            List<lc_pro_tarea> lista;

            if (VerificarConexion())
            {
                pg_Loading loadingPage = new pg_Loading();
                Navigation.PushPopupAsync(loadingPage);

                var respuesta = VarGlobal.LoadWebApiPost("pro_tarea_online", new lc_pro_tarea
                {
                    cod_empresa = VarGlobal.cod_empresa,
                    sol_personal = VarGlobal.cod_personal,
                    s_comando = "VER_PRX"
                });

                if (respuesta.IsSuccessStatusCode)
                {
                    lista = JsonConvert.DeserializeObject<List<lc_pro_tarea>>(respuesta.Content.ReadAsStringAsync().Result);

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ListarVerificar(lista);
                    });
                }
                Navigation.RemovePopupPageAsync(loadingPage);
            }
        }

        /// <summary>
        /// Produces the same per-row fields as ListarAtender, including ver_btnAtender, but binds
        /// the result to lst_verificar.
        /// </summary>
        void ListarVerificar(List<lc_pro_tarea> lista)
        {
            if (lista.Count > 0)
            {
                var ancho = Convert.ToInt32(App.ScreenSize.Width) - 40;

                for (int i = 0; i < lista.Count; i++)
                {
                    // All of the values derived below come from fields of the row itself and from
                    // VarGlobal, so rows do not depend on one another.
                    lista[i].fecha = lista[i].ini_tarea + " - " + lista[i].fin_tarea;
                    lista[i].i_avance = Convert.ToInt32(lista[i].por_avance);
                    int iAvance = lista[i].i_avance;

                    lista[i].i_avance_ini = Convert.ToInt32((ancho * iAvance) / 100.0);
                    lista[i].i_avance_fin = Convert.ToInt32((ancho * (100 - iAvance)) / 100.0);

                    lista[i].coment_boton = lista[i].cod_tarea.Trim().Length == 12;

                    lista[i].ver_opcion = "A";
                    lista[i].btn_opcion = "fas-rocket";
                    lista[i].ena_boton = true;

                    // Set here as in ListarAtender; only ListarSolicitadas leaves it unset.
                    lista[i].ver_btnAtender = true;

                    lista[i].int_etiqueta = VarGlobal.i_etiqueta;
                    lista[i].int_contenido = VarGlobal.i_contenido;

                    lista[i].nom_tblnivelriesgo = "NR: " + lista[i].nom_tblnivelriesgo;
                    switch (lista[i].cod_tblnivelriesgo)
                    {
                        case "00000004":
                            lista[i].niv_color = "#FF0000";
                            break;
                        case "00000005":
                            lista[i].niv_color = "#FF8000";
                            break;
                        case "00000006":
                            lista[i].niv_color = "#FFBF00";
                            break;
                    }


                    lista[i].nom_estado = "Estado: " + lista[i].nom_estado;
                }
            }
            // Replaces the Verificar tab's rows. On a failed request this line is never reached,
            // so the earlier rows stay visible under the new caption.
            lst_verificar.ItemsSource = lista;
        }

        /// <summary>
        /// Sets the Solicitadas tab's caption and then loads its overdue list; the Hoy and Proxi
        /// handlers below differ only in caption and command.
        /// </summary>
        async void fmSolValVenci_Clicked(object sender, EventArgs e)
        {
            lbSelSol.Text = "Lista de " + ZALREVIA.Infraestructura.Parametros.Param_pro_tarea.sTitPlural(VarGlobal.cod_empresa) + " Vencidas";
            await Task.Run(() =>
            {
                ImportarTareasSolValVenci();
            });
        }

        /// <summary>
        /// Fetches overdue tasks the user requested, again filtered by sol_personal, with the
        /// command SOL_VEN.
        /// </summary>
        void ImportarTareasSolValVenci()
        {
            List<lc_pro_tarea> lista;

            if (VerificarConexion())
            {
                pg_Loading loadingPage = new pg_Loading();
                Navigation.PushPopupAsync(loadingPage);

                // SOL_VEN, SOL_HOY and SOL_PRX share the request shape of the VER commands; only
                // the command code tells the server which stage to return.
                var respuesta = VarGlobal.LoadWebApiPost("pro_tarea_online", new lc_pro_tarea
                {
                    cod_empresa = VarGlobal.cod_empresa,
                    sol_personal = VarGlobal.cod_personal,
                    s_comando = "SOL_VEN"
                });

                if (respuesta.IsSuccessStatusCode)
                {
                    lista = JsonConvert.DeserializeObject<List<lc_pro_tarea>>(respuesta.Content.ReadAsStringAsync().Result);

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ListarSolicitadas(lista);
                    });
                }
                Navigation.RemovePopupPageAsync(loadingPage);
            }
        }

        async void fmSolValHoy_Clicked(object sender, EventArgs e)
        {
            lbSelSol.Text = "Lista de " + ZALREVIA.Infraestructura.Parametros.Param_pro_tarea.sTitPlural(VarGlobal.cod_empresa) + " para Hoy";
            await Task.Run(() =>
            {
                ImportarTareasSolValHoy();
            });
        }

        /// <summary>
        /// Same flow as ImportarTareasSolValVenci, sending SOL_HOY.
        /// </summary>
        void ImportarTareasSolValHoy()
        {
            List<lc_pro_tarea> lista;

            if (VerificarConexion())
            {
                pg_Loading loadingPage = new pg_Loading();
                Navigation.PushPopupAsync(loadingPage);

                var respuesta = VarGlobal.LoadWebApiPost("pro_tarea_online", new lc_pro_tarea
                {
                    cod_empresa = VarGlobal.cod_empresa,
                    sol_personal = VarGlobal.cod_personal,
                    s_comando = "SOL_HOY"
                });

                if (respuesta.IsSuccessStatusCode)
                {
                    lista = JsonConvert.DeserializeObject<List<lc_pro_tarea>>(respuesta.Content.ReadAsStringAsync().Result);

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ListarSolicitadas(lista);
                    });
                }
                Navigation.RemovePopupPageAsync(loadingPage);
            }
        }

        async void fmSolValProxi_Clicked(object sender, EventArgs e)
        {
            lbSelSol.Text = "Lista de " + ZALREVIA.Infraestructura.Parametros.Param_pro_tarea.sTitPlural(VarGlobal.cod_empresa) + " para los próximos días.";
            await Task.Run(() =>
            {
                ImportarTareasSolValProxi();
            });
        }

        /// <summary>
        /// Same flow as ImportarTareasSolValVenci, sending SOL_PRX.
        /// </summary>
        void ImportarTareasSolValProxi()
        {
            List<lc_pro_tarea> lista;

            if (VerificarConexion())
            {
                pg_Loading loadingPage = new pg_Loading();
                Navigation.PushPopupAsync(loadingPage);

                var respuesta = VarGlobal.LoadWebApiPost("pro_tarea_online", new lc_pro_tarea
                {
                    cod_empresa = VarGlobal.cod_empresa,
                    sol_personal = VarGlobal.cod_personal,
                    s_comando = "SOL_PRX"
                });

                if (respuesta.IsSuccessStatusCode)
                {
                    lista = JsonConvert.DeserializeObject<List<lc_pro_tarea>>(respuesta.Content.ReadAsStringAsync().Result);

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ListarSolicitadas(lista);
                    });
                }
                Navigation.RemovePopupPageAsync(loadingPage);
            }
        }

        /// <summary>
        /// Applies the same decoration as ListarAtender, except for ver_btnAtender, and binds the
        /// result to lst_solicitada.
        /// </summary>
        void ListarSolicitadas(List<lc_pro_tarea> lista)
        {
            if (lista.Count > 0)
            {
                var ancho = Convert.ToInt32(App.ScreenSize.Width) - 40;

                for (int i = 0; i < lista.Count; i++)
                {
                    lista[i].fecha = lista[i].ini_tarea + " - " + lista[i].fin_tarea;
                    lista[i].i_avance = Convert.ToInt32(lista[i].por_avance);
                    int iAvance = lista[i].i_avance;

                    lista[i].i_avance_ini = Convert.ToInt32((ancho * iAvance) / 100.0);
                    lista[i].i_avance_fin = Convert.ToInt32((ancho * (100 - iAvance)) / 100.0);

                    lista[i].coment_boton = lista[i].cod_tarea.Trim().Length == 12;

                    lista[i].ver_opcion = "A";
                    lista[i].btn_opcion = "fas-rocket";
                    lista[i].ena_boton = true;

                    // The label and content values are read from VarGlobal at the moment each list
                    // is built, so later changes to them appear only after the next fetch.
                    lista[i].int_etiqueta = VarGlobal.i_etiqueta;
                    lista[i].int_contenido = VarGlobal.i_contenido;

                    lista[i].nom_tblnivelriesgo = "NR: " + lista[i].nom_tblnivelriesgo;
                    switch (lista[i].cod_tblnivelriesgo)
                    {
                        case "00000004":
                            lista[i].niv_color = "#FF0000";
                            break;
                        case "00000005":
                            lista[i].niv_color = "#FF8000";
                            break;
                        case "00000006":
                            lista[i].niv_color = "#FFBF00";
                            break;
                    }


                    lista[i].nom_estado = "Estado: " + lista[i].nom_estado;
                }
            }
            // Binds the decorated list, or the empty one, to the Solicitadas tab, replacing its
            // previous rows.
            lst_solicitada.ItemsSource = lista;
        }
    }
}
