/*
 * Downloads catalog and process tables from a web API into the local database one table at a time,
 * while updating a label, a progress bar and a list of finished tables. Each Bajar_ method posts
 * the user code and a table name to the "pro_sincronizar" endpoint and deserializes the JSON list.
 * It then clears the matching local table through its Eliminar, inserts the rows and calls
 * Contador. Contador counts down the shared d_conta, marks that table done in p_sync_tabla and
 * starts the Bajar_ method of the first entry still pending, so the chain runs until nothing is
 * left. When the countdown reaches zero, the user's syn_auxiliar flag is saved as true, the main
 * menu opens and the loading popup closes, with ContadorSubir doing the same countdown and finish
 * for uploads.
 */
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Recursos;
using Newtonsoft.Json;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace valrarex.Pages
{
    public partial class pg_sincronizar : ContentPage
    {
        /// <summary>
        /// Called once for each finished table, whether its request succeeded or not. s_tabla must
        /// equal the tabla value of that table's p_sync_tabla entry for it to be marked done,
        /// s_titulo is the text shown to the user, and s_tiempo is the elapsed-time text, or empty
        /// when the request failed.
        /// </summary>
        async void Contador(string s_tabla, string s_titulo, string s_tiempo)
        {
            // Each call consumes one pending unit. d_resta keeps this call's own post-decrement
            // value, because the Contador call made by the next download can decrement d_conta
            // again before the final check below runs.
            d_conta -= 1;
            double d_resta = d_conta;
            // After "Cursos o Temas" finishes with three tables still to go, the label reads
            // "[Cursos o Temas] - Faltan 3".
            lblNum.Text = "[" + s_titulo + "] - Faltan " + d_conta.ToString().Trim();
            // Adds the finished table to the on-screen list; failed tables pass an empty time and
            // are left out of it.
            CargarTablasSincronizadas(s_titulo, s_tiempo);

            // The bar shows the fraction already done. Rounding to one decimal makes it move in
            // tenths, so a raw value of 0.37 is shown as 0.4.
            double n_progreso = 1 - Convert.ToDouble(d_conta / d_tabla);
            pgBarra.Progress = Math.Round(n_progreso, 1);

            // The Select lambda has a side effect that only runs because ToList forces the query.
            // It sets sincronizado to 1 on the entries whose tabla equals s_tabla, which is what
            // drops that table from the pending list built next.
            p_sync_tabla.Where(c => c.tabla == s_tabla).Select(c => { c.sincronizado = 1; return c; }).ToList();
            // Pending tables are the entries still at 0, and their order in p_sync_tabla decides
            // which download runs next.
            var lst_lista = p_sync_tabla.Where(c => c.sincronizado == 0).ToList();

            // With nothing pending, no new download starts, and only the d_resta check below can
            // finish the run.
            if (lst_lista.Count() > 0)
            {
                // Dispatches on the first pending table name. Each case runs its download on a
                // thread-pool thread, so the blocking HTTP call inside Bajar_ stays off the UI
                // thread, and that method calls Contador again when it is done.
                switch (lst_lista[0].tabla.Trim())
                {
                    // Neither acc_empresa nor acc_parametro appears among these cases, so
                    // Bajar_Empresa and Bajar_Parametro are not started from this switch.
                    case "acc_menu":
                        await Task.Run(() => { Bajar_Menu(); });
                        break;
                    case "acc_unidad_severidadreal":
                        await Task.Run(() => { Bajar_SevReal(); });
                        break;
                    case "acc_unidad_severidadpot":
                        await Task.Run(() => { Bajar_SevPote(); });
                        break;
                    case "aux_tbldetalle":
                        await Task.Run(() => { Bajar_TblDetalle(); });
                        break;
                    case "aux_incidenteclase":
                        await Task.Run(() => { Bajar_IncidenteClase(); });
                        break;
                    case "aux_incidentetipo":
                        await Task.Run(() => { Bajar_IncidenteTipo(); });
                        break;
                    case "glb_hallazgoclase":
                        await Task.Run(() => { Bajar_HallazgoClase(); });
                        break;
                    case "glb_inspecciontipo":
                        await Task.Run(() => { Bajar_InspeccionTipo(); });
                        break;
                    case "cat_equipo":
                        await Task.Run(() => { Bajar_Equipo(); });
                        break;
                    case "cat_lugar":
                        await Task.Run(() => { Bajar_Lugar(); });
                        break;
                    case "cat_labor":
                        await Task.Run(() => { Bajar_Labor(); });
                        break;
                    case "cat_actividad":
                        await Task.Run(() => { Bajar_Actividad(); });
                        break;
                    case "cat_peligro":
                        await Task.Run(() => { Bajar_Peligro(); });
                        break;
                    case "cat_riesgo":
                        await Task.Run(() => { Bajar_Riesgo(); });
                        break;
                    case "cat_residuo":
                        await Task.Run(() => { Bajar_Residuo(); });
                        break;
                    case "cat_ocurrencia":
                        await Task.Run(() => { Bajar_Ocurrencia(); });
                        break;
                    case "cat_ocurrencia_sisgestion":
                        await Task.Run(() => { Bajar_OcurrenciaSisGestion(); });
                        break;
                    case "cat_ocurrencia_lugartipo":
                        await Task.Run(() => { Bajar_OcurrenciaLugarTipo(); });
                        break;
                    case "cat_ocurrencia_labortipo":
                        await Task.Run(() => { Bajar_OcurrenciaLaborTipo(); });
                        break;
                    case "cat_ocurrencia_equipotipo":
                        await Task.Run(() => { Bajar_OcurrenciaEquipoTipo(); });
                        break;
                    case "cat_personal":
                        await Task.Run(() => { Bajar_Personal(); });
                        break;
                    case "cat_misdatos":
                        await Task.Run(() => { Bajar_MisDatos(); });
                        break;
                    case "cat_veoplantilla":
                        await Task.Run(() => { Bajar_Veoplantilla(); });
                        break;
                    case "cat_safeplantilla":
                        await Task.Run(() => { Bajar_Safeplantilla(); });
                        break;
                    case "cat_chkplantilla":
                        await Task.Run(() => { Bajar_ChkPlantilla(); });
                        break;
                    case "cat_chkplantilla_chkcontrol":
                        await Task.Run(() => { Bajar_ChkPlantillaControl(); });
                        break;
                    case "cat_pets":
                        await Task.Run(() => { Bajar_Pets(); });
                        break;
                    case "cat_curso":
                        await Task.Run(() => { Bajar_Curso(); });
                        break;
                    case "cat_cuestionario":
                        await Task.Run(() => { Bajar_Cuestionario(); });
                        break;
                    case "cat_cuestionario_item":
                        await Task.Run(() => { Bajar_CuestionarioItem(); });
                        break;
                    case "cat_ruta":
                        await Task.Run(() => { Bajar_Ruta(); });
                        break;
                    case "cat_compania":
                        await Task.Run(() => { Bajar_Compania(); });
                        break;
                    case "cat_comportamiento":
                        await Task.Run(() => { Bajar_Comportamiento(); });
                        break;
                    case "cat_indacto":
                        await Task.Run(() => { Bajar_IndActo(); });
                        break;
                    case "cat_listaiper":
                        await Task.Run(() => { Bajar_Listaiper(); });
                        break;
                    case "cat_inspeccionpre":
                        await Task.Run(() => { Bajar_InspeccionPre(); });
                        break;
                    case "pro_hallazgogrupo":
                        await Task.Run(() => { Bajar_ProHallazgoGrupo(); });
                        break;
                    case "pro_hallazgo":
                        await Task.Run(() => { Bajar_ProHallazgo(); });
                        break;
                    case "pro_veoregistro":
                        await Task.Run(() => { Bajar_ProVeoRegistro(); });
                        break;
                    case "pro_saferegistro":
                        await Task.Run(() => { Bajar_ProSafeRegistro(); });
                        break;
                    case "pro_inspeccion":
                        await Task.Run(() => { Bajar_ProInspeccion(); });
                        break;
                    case "pro_tarea":
                        await Task.Run(() => { Bajar_ProTarea(); });
                        break;
                    case "pro_incidente":
                        await Task.Run(() => { Bajar_ProIncidente(); });
                        break;
                    case "pro_chkregistro":
                        await Task.Run(() => { Bajar_ProChkRegistro(); });
                        break;
                    case "pro_temperatura":
                        await Task.Run(() => { Bajar_ProTemperatura(); });
                        break;
                    case "pro_orden":
                        await Task.Run(() => { Bajar_ProOrden(); });
                        break;
                    case "pro_iperccon":
                        await Task.Run(() => { Bajar_ProIpercCon(); });
                        break;
                    case "pro_recoleccion":
                        await Task.Run(() => { Bajar_ProRecoleccion(); });
                        break;
                    case "pro_opt":
                        await Task.Run(() => { Bajar_ProOpt(); });
                        break;
                    case "pro_ias":
                        await Task.Run(() => { Bajar_ProIas(); });
                        break;
                    case "pro_roc":
                        await Task.Run(() => { Bajar_ProRoc(); });
                        break;
                    case "pro_capacitacion":
                        await Task.Run(() => { Bajar_ProCapacitacion(); });
                        break;
                    case "syn_auxiliar":
                        await Task.Run(() => { Bajar_GrupoAuxiliar(); });
                        break;
                    // A pending name with no case starts nothing, so no further Contador call
                    // follows it. The chain then stops with d_conta above zero, and the finish
                    // step below runs only if this call already brought the count to zero.
                    default:
                        break;
                }
            }

            // Only the call whose own decrement reached zero finishes the run, so the user update
            // and navigation happen once even while other Contador calls are still awaiting.
            if (d_resta == 0)
            {
                //Actualiza al terminar a true
                lc_acc_usuario_Data o_usuario_Data = new lc_acc_usuario_Data();
                // Reads the single local user row, sets syn_auxiliar to true and saves it back
                // with Actualizar.
                var oLista = o_usuario_Data.ListarUno();
                oLista.syn_auxiliar = true;
                o_usuario_Data.Actualizar(oLista);

                // The menu is pushed with "pg_empresa" before the loading popup is removed, so the
                // popup stays up until the new page is in place.
                await Navigation.PushModalAsync(new MasterMenu.MasterDetailPage1("pg_empresa"));
                await Navigation.RemovePopupPageAsync(loadingPage);
            }
        }

        /// <summary>
        /// Appends a finished table to p_sync_ok and rebinds the list. Here sincronizado holds an
        /// arrival index, not the 0/1 flag it holds in p_sync_tabla.
        /// </summary>
        void CargarTablasSincronizadas(string s_titulo, string s_tiempo)
        {
            // The index is the count before adding, so the first table listed gets 0, the second
            // 1, and so on.
            int total = p_sync_ok.Count;

            // An empty s_tiempo marks a failed download, which still counts toward the total but
            // gets no row here.
            if(s_tiempo.Length > 0)
            {
                // The row text is the title plus the time, for example "Rutas IAS  (245 ms.)",
                // with two spaces before the parenthesis.
                p_sync_ok.Add(new syn_tablas { tabla = s_titulo + "  (" + s_tiempo +" ms.)", sincronizado = total });
                // Sorting by the arrival index in descending order puts the latest table at the
                // top. A new list is assigned each time, so the ListView gets a fresh ItemsSource.
                TablaListView.ItemsSource = p_sync_ok.OrderByDescending(x => x.sincronizado).ToList();
            }
        }

        /// <summary>
        /// Upload counterpart of Contador. It only counts down and finishes and never starts
        /// another transfer, so each upload must call it once and d_conta_subir must start at the
        /// number of uploads.
        /// </summary>
        async void ContadorSubir()
        {
            // The half-second pause comes before the decrement, so the label and bar change 500 ms
            // after each upload reports.
            await Task.Delay(500);
            d_conta_subir -= 1;
            // With four uploads left, the label reads "Restan 4 Tablas.".
            lblNum.Text = "Restan " + d_conta_subir.ToString().Trim() + " Tablas.";

            // Same calculation as in Contador, using the upload counters: the done fraction is
            // rounded to tenths for the bar.
            double n_progreso = 1 - Convert.ToDouble(d_conta_subir / d_tabla_subir);
            pgBarra.Progress = Math.Round(n_progreso, 1);

            // No await separates the decrement from this test, so only the call that brings
            // d_conta_subir to exactly zero runs the finish block.
            if (d_conta_subir == 0)
            {
                //Actualiza al terminar a true
                lc_acc_usuario_Data o_usuario_Data = new lc_acc_usuario_Data();
                // The finish matches the download path: save syn_auxiliar as true, open the menu,
                // then close the popup.
                var oLista = o_usuario_Data.ListarUno();
                oLista.syn_auxiliar = true;
                o_usuario_Data.Actualizar(oLista);

                await Navigation.PushModalAsync(new MasterMenu.MasterDetailPage1("pg_empresa"));
                await Navigation.RemovePopupPageAsync(loadingPage);
            }
        }

        /// <summary>
        /// Downloads companies and writes them through the DB context on the calling thread,
        /// without the BeginInvokeOnMainThread step the later downloads use.
        /// </summary>
        void Bajar_Empresa()
        {
            // Start time for the elapsed-time text passed to Contador.
            DateTime dt_ini = DateTime.Now;
            // Every download posts an lc_acc_usuario with the current user code to the same
            // pro_sincronizar endpoint. Only tip_tabla changes from one download to the next.
            HttpResponseMessage oMessage = VarGlobal.LoadWebApiPost("pro_sincronizar",
                new lc_acc_usuario() { cod_usuario = VarGlobal.cod_usuario, tip_tabla = "acc_empresa" });

            // On a non-success status this method calls nothing more, so Contador is not reached
            // and the countdown does not advance for this table.
            if (oMessage.IsSuccessStatusCode)
            {
                // Result blocks the calling thread until the body has been read; Contador runs
                // these methods through Task.Run.
                var oLista = JsonConvert.DeserializeObject<List<lc_acc_empresa>>(oMessage.Content.ReadAsStringAsync().Result);

                // Eliminar runs before the inserts, so the new rows replace what it clears instead
                // of being merged with them.
                o_acc_empresa_Data.Eliminar();

                for (int i = 0; i < oLista.Count; i++)
                {
                    // Only the four fields below are copied into a new entity, so any other
                    // property of the deserialized object is not stored.
                    lc_acc_empresa oRow = new lc_acc_empresa();

                    oRow.cod_empresa = oLista[i].cod_empresa;
                    oRow.nom_empresa = oLista[i].nom_empresa;
                    oRow.cod_personal = oLista[i].cod_personal;
                    oRow.nom_personal = oLista[i].nom_personal;

                    DB.lc_acc_empresa.Add(oRow);
                }

                // A single SaveChanges after the loop writes all the added rows together.
                DB.SaveChanges();

                // Milliseconds is only the millisecond part of the TimeSpan, from 0 to 999, not
                // its total, so a download that takes 1.25 s is shown as 250.
                Contador("acc_empresa", "Empresas", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
            }
        }

        /// <summary>
        /// Same flow as Bajar_Empresa, except the deserialized parameter objects are added as they
        /// are instead of having their fields copied.
        /// </summary>
        void Bajar_Parametro()
        {
            DateTime dt_ini = DateTime.Now;
            HttpResponseMessage oMessage = VarGlobal.LoadWebApiPost("pro_sincronizar",
                new lc_acc_usuario() { cod_usuario = VarGlobal.cod_usuario, tip_tabla = "acc_parametro" });

            if (oMessage.IsSuccessStatusCode)
            {
                var oLista = JsonConvert.DeserializeObject<List<lc_acc_parametro>>(oMessage.Content.ReadAsStringAsync().Result);

                o_acc_parametro_Data.Eliminar();

                for (int i = 0; i < oLista.Count; i++)
                {
                    DB.lc_acc_parametro.Add(oLista[i]);
                }

                DB.SaveChanges();

                Contador("acc_parametro", "Parámetros", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
            }
        }

        /// <summary>
        /// Uses the pattern shared by the remaining downloads. The request and JSON parsing run on
        /// the background thread, while the delete, the inserts and the Contador call are posted to
        /// the main thread.
        /// </summary>
        void Bajar_InspeccionPre()
        {
            DateTime dt_ini = DateTime.Now;
            HttpResponseMessage oMessage = VarGlobal.LoadWebApiPost("pro_sincronizar",
                new lc_acc_usuario() { cod_usuario = VarGlobal.cod_usuario, tip_tabla = "cat_inspeccionpre" });

            if (oMessage.IsSuccessStatusCode)
            {
                var oLista = JsonConvert.DeserializeObject<List<lc_cat_inspeccionpre>>(oMessage.Content.ReadAsStringAsync().Result);

                // BeginInvokeOnMainThread queues the work and returns at once. This method, and
                // the Task.Run awaited in Contador, therefore complete before these rows are
                // written.
                Device.BeginInvokeOnMainThread(() =>
                {
                    o_cat_inspeccionpre_Data.Eliminar();

                    for (int i = 0; i < oLista.Count; i++)
                    {
                        // Rows go one at a time through the data object's Insertar instead of the
                        // DB context, so no SaveChanges follows.
                        o_cat_inspeccionpre_Data.Insertar(oLista[i]);
                    }

                    // Contador runs on the main thread here, so the next table's download is
                    // queued from there.
                    Contador("cat_inspeccionpre", "Inspe. Predefinidas", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                // A failed request still calls Contador, with an empty time. The table is marked
                // done and counted and the chain moves on, but no row is listed for it.
                Contador("cat_inspeccionpre", "Inspe. Predefinidas", "");
            }
        }

        /// <summary>
        /// Stores each PETS template together with the steps carried in its lst_paso list.
        /// </summary>
        void Bajar_Pets()
        {
            DateTime dt_ini = DateTime.Now;
            HttpResponseMessage oMessage = VarGlobal.LoadWebApiPost("pro_sincronizar",
                new lc_acc_usuario() { cod_usuario = VarGlobal.cod_usuario, tip_tabla = "cat_pets" });

            if (oMessage.IsSuccessStatusCode)
            {
                var oLista = JsonConvert.DeserializeObject<List<lc_cat_pets>>(oMessage.Content.ReadAsStringAsync().Result);

                Device.BeginInvokeOnMainThread(() =>
                {
                    // The template and step tables are both cleared first, because steps only
                    // arrive nested inside their templates.
                    o_cat_pets_Data.Eliminar();
                    o_cat_pets_paso_Data.Eliminar();

                    for (int i = 0; i < oLista.Count; i++)
                    {
                        DB.lc_cat_pets.Add(oLista[i]);

                        var oplista = new List<lc_cat_pets_paso>();
                        oplista = oLista[i].lst_paso;

                        // Steps are added in the same pass as their template, so the one
                        // SaveChanges below writes templates and steps together.
                        for (int j = 0; j < oplista.Count; j++)
                        {
                            DB.lc_cat_pets_paso.Add(oplista[j]);
                        }
                    }

                    DB.SaveChanges();

                    Contador("cat_pets", "Plantilla PETS", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                Contador("cat_pets", "Plantilla PETS", "");
            }
        }

        /// <summary>
        /// Single-table download in the main-thread pattern, using the DB context and one
        /// SaveChanges after the loop.
        /// </summary>
        void Bajar_Curso()
        {
            DateTime dt_ini = DateTime.Now;
            HttpResponseMessage oMessage = VarGlobal.LoadWebApiPost("pro_sincronizar",
                new lc_acc_usuario() { cod_usuario = VarGlobal.cod_usuario, tip_tabla = "cat_curso" });

            if (oMessage.IsSuccessStatusCode)
            {
                var oLista = JsonConvert.DeserializeObject<List<lc_cat_curso>>(oMessage.Content.ReadAsStringAsync().Result);

                Device.BeginInvokeOnMainThread(() =>
                {
                    o_cat_curso_Data.Eliminar();

                    for (int i = 0; i < oLista.Count; i++)
                    {
                        DB.lc_cat_curso.Add(oLista[i]);
                    }

                    DB.SaveChanges();

                    // "Cursos o Temas" is the title that appears in the label and in the finished
                    // list.
                    Contador("cat_curso", "Cursos o Temas", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                Contador("cat_curso", "Cursos o Temas", "");
            }
        }

        /// <summary>
        /// Report templates only. Their items come from a separate request that runs only when
        /// cat_cuestionario_item is reached as its own pending entry.
        /// </summary>
        void Bajar_Cuestionario()
        {
            DateTime dt_ini = DateTime.Now;
            HttpResponseMessage oMessage = VarGlobal.LoadWebApiPost("pro_sincronizar",
                new lc_acc_usuario() { cod_usuario = VarGlobal.cod_usuario, tip_tabla = "cat_cuestionario" });

            if (oMessage.IsSuccessStatusCode)
            {
                var oLista = JsonConvert.DeserializeObject<List<lc_cat_cuestionario>>(oMessage.Content.ReadAsStringAsync().Result);

                Device.BeginInvokeOnMainThread(() =>
                {
                    o_cat_cuestionario_Data.Eliminar();

                    for (int i = 0; i < oLista.Count; i++)
                    {
                        DB.lc_cat_cuestionario.Add(oLista[i]);
                    }

                    DB.SaveChanges();

                    Contador("cat_cuestionario", "Plantillas Reporte", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                Contador("cat_cuestionario", "Plantillas Reporte", "");
            }
        }

        /// <summary>
        /// Fills the report-item table from its own request, independent of the template download.
        /// </summary>
        void Bajar_CuestionarioItem()
        {
            DateTime dt_ini = DateTime.Now;
            HttpResponseMessage oMessage = VarGlobal.LoadWebApiPost("pro_sincronizar",
                new lc_acc_usuario() { cod_usuario = VarGlobal.cod_usuario, tip_tabla = "cat_cuestionario_item" });

            if (oMessage.IsSuccessStatusCode)
            {
                var oLista = JsonConvert.DeserializeObject<List<lc_cat_cuestionario_item>>(oMessage.Content.ReadAsStringAsync().Result);

                Device.BeginInvokeOnMainThread(() =>
                {
                    o_cat_cuestionario_item_Data.Eliminar();

                    for (int i = 0; i < oLista.Count; i++)
                    {
                        DB.lc_cat_cuestionario_item.Add(oLista[i]);
                    }

                    DB.SaveChanges();

                    Contador("cat_cuestionario_item", "Items Reporte", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                Contador("cat_cuestionario_item", "Items Reporte", "");
            }
        }

        /// <summary>
        /// Single-table download of routes, with the same clear, add and save steps and the same
        /// empty-time call on failure.
        /// </summary>
        void Bajar_Ruta()
        {
            DateTime dt_ini = DateTime.Now;
            HttpResponseMessage oMessage = VarGlobal.LoadWebApiPost("pro_sincronizar",
                new lc_acc_usuario() { cod_usuario = VarGlobal.cod_usuario, tip_tabla = "cat_ruta" });

            if (oMessage.IsSuccessStatusCode)
            {
                var oLista = JsonConvert.DeserializeObject<List<lc_cat_ruta>>(oMessage.Content.ReadAsStringAsync().Result);

                Device.BeginInvokeOnMainThread(() =>
                {
                    o_cat_ruta_Data.Eliminar();

                    for (int i = 0; i < oLista.Count; i++)
                    {
                        DB.lc_cat_ruta.Add(oLista[i]);
                    }

                    DB.SaveChanges();

                    Contador("cat_ruta", "Rutas IAS", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                Contador("cat_ruta", "Rutas IAS", "");
            }
        }

        /// <summary>
        /// Same single-table flow for the categories shown as "Categorías IAS".
        /// </summary>
        void Bajar_IndActo()
        {
            DateTime dt_ini = DateTime.Now;
            HttpResponseMessage oMessage = VarGlobal.LoadWebApiPost("pro_sincronizar",
                new lc_acc_usuario() { cod_usuario = VarGlobal.cod_usuario, tip_tabla = "cat_indacto" });

            if (oMessage.IsSuccessStatusCode)
            {
                var oLista = JsonConvert.DeserializeObject<List<lc_cat_indacto>>(oMessage.Content.ReadAsStringAsync().Result);

                Device.BeginInvokeOnMainThread(() =>
                {
                    o_cat_indacto_Data.Eliminar();

                    for (int i = 0; i < oLista.Count; i++)
                    {
                        DB.lc_cat_indacto.Add(oLista[i]);
                    }

                    DB.SaveChanges();

                    Contador("cat_indacto", "Categorías IAS", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                Contador("cat_indacto", "Categorías IAS", "");
            }
        }

        /// <summary>
        /// Same single-table flow for the IPERC check-list rows.
        /// </summary>
        void Bajar_Listaiper()
        {
            DateTime dt_ini = DateTime.Now;
            HttpResponseMessage oMessage = VarGlobal.LoadWebApiPost("pro_sincronizar",
                new lc_acc_usuario() { cod_usuario = VarGlobal.cod_usuario, tip_tabla = "cat_listaiper" });

            if (oMessage.IsSuccessStatusCode)
            {
                var oLista = JsonConvert.DeserializeObject<List<lc_cat_listaiper>>(oMessage.Content.ReadAsStringAsync().Result);

                Device.BeginInvokeOnMainThread(() =>
                {
                    o_cat_listaiper_Data.Eliminar();

                    for (int i = 0; i < oLista.Count; i++)
                    {
                        DB.lc_cat_listaiper.Add(oLista[i]);
                    }

                    DB.SaveChanges();

                    Contador("cat_listaiper", "Check List IPERC", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                Contador("cat_listaiper", "Check List IPERC", "");
            }
        }

        /// <summary>
        /// Stores VEO templates with two nested child lists, control lines from lst_lncontrol and
        /// units from lst_unidad, each in its own table.
        /// </summary>
        void Bajar_Veoplantilla()
        {
            DateTime dt_ini = DateTime.Now;
            HttpResponseMessage oMessage = VarGlobal.LoadWebApiPost("pro_sincronizar",
                new lc_acc_usuario() { cod_usuario = VarGlobal.cod_usuario, tip_tabla = "cat_veoplantilla" });

            if (oMessage.IsSuccessStatusCode)
            {
                var oLista = JsonConvert.DeserializeObject<List<lc_cat_veoplantilla>>(oMessage.Content.ReadAsStringAsync().Result);

                Device.BeginInvokeOnMainThread(() =>
                {
                    // All three tables are cleared before any insert, so the parent and both child
                    // tables are refilled from the same response.
                    o_cat_veoplantilla_Data.Eliminar();
                    o_cat_veoplantilla_lncontrol_Data.Eliminar();
                    o_cat_veoplantilla_unidad_Data.Eliminar();

                    for (int i = 0; i < oLista.Count; i++)
                    {
                        DB.lc_cat_veoplantilla.Add(oLista[i]);

                        var lst_detalle = new List<lc_cat_veoplantilla_lncontrol>();
                        lst_detalle = oLista[i].lst_lncontrol;

                        // Each template's control lines and units are added right after the
                        // template itself.
                        for (int j = 0; j < lst_detalle.Count; j++)
                        {
                            DB.lc_cat_veoplantilla_lncontrol.Add(lst_detalle[j]);
                        }

                        var lst_unidad = new List<lc_cat_veoplantilla_unidad>();
                        lst_unidad = oLista[i].lst_unidad;

                        for (int j = 0; j < lst_unidad.Count; j++)
                        {
                            DB.lc_cat_veoplantilla_unidad.Add(lst_unidad[j]);
                        }
                    }

                    // One SaveChanges writes the templates and both child lists together.
                    DB.SaveChanges();

                    Contador("cat_veoplantilla", "Plantilla VEO", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                Contador("cat_veoplantilla", "Plantilla VEO", "");
            }
        }

        /// <summary>
        /// Two-level version of the VEO download: the templates plus the detail lines from each
        /// template's lst_lndetalle.
        /// </summary>
        void Bajar_Safeplantilla()
        {
            DateTime dt_ini = DateTime.Now;
            HttpResponseMessage oMessage = VarGlobal.LoadWebApiPost("pro_sincronizar",
                new lc_acc_usuario() { cod_usuario = VarGlobal.cod_usuario, tip_tabla = "cat_safeplantilla" });

            if (oMessage.IsSuccessStatusCode)
            {
                var oLista = JsonConvert.DeserializeObject<List<lc_cat_safeplantilla>>(oMessage.Content.ReadAsStringAsync().Result);

                Device.BeginInvokeOnMainThread(() =>
                {
                    o_cat_safeplantilla_Data.Eliminar();
                    // The detail table is cleared along with the templates, because details only
                    // arrive nested in them.
                    o_cat_safeplantilla_lndetalle_Data.Eliminar();

                    for (int i = 0; i < oLista.Count; i++)
                    {
                        DB.lc_cat_safeplantilla.Add(oLista[i]);

                        var lst_detalle = new List<lc_cat_safeplantilla_lndetalle>();
                        lst_detalle = oLista[i].lst_lndetalle;

                        for (int j = 0; j < lst_detalle.Count; j++)
                        {
                            DB.lc_cat_safeplantilla_lndetalle.Add(lst_detalle[j]);
                        }
                    }

                    // Templates and details are saved in a single SaveChanges.
                    DB.SaveChanges();

                    Contador("cat_safeplantilla", "Plantilla SAFESTART", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                Contador("cat_safeplantilla", "Plantilla SAFESTART", "");
            }
        }

        /// <summary>
        /// Only the template rows are stored here; their controls arrive through the separate
        /// cat_chkplantilla_chkcontrol download.
        /// </summary>
        void Bajar_ChkPlantilla()
        {
            DateTime dt_ini = DateTime.Now;
            HttpResponseMessage oMessage = VarGlobal.LoadWebApiPost("pro_sincronizar",
                new lc_acc_usuario() { cod_usuario = VarGlobal.cod_usuario, tip_tabla = "cat_chkplantilla" });

            if (oMessage.IsSuccessStatusCode)
            {
                var oLista = JsonConvert.DeserializeObject<List<lc_cat_chkplantilla>>(oMessage.Content.ReadAsStringAsync().Result);

                Device.BeginInvokeOnMainThread(() =>
                {
                    o_cat_chkplantilla_Data.Eliminar();

                    for (int i = 0; i < oLista.Count; i++)
                    {
                        DB.lc_cat_chkplantilla.Add(oLista[i]);
                    }

                    DB.SaveChanges();

                    Contador("cat_chkplantilla", "Plantilla Vigilancia médica", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                Contador("cat_chkplantilla", "Plantilla Vigilancia médica", "");
            }
        }

        /// <summary>
        /// Fills the control table for the medical-surveillance templates from its own request.
        /// </summary>
        void Bajar_ChkPlantillaControl()
        {
            DateTime dt_ini = DateTime.Now;
            HttpResponseMessage oMessage = VarGlobal.LoadWebApiPost("pro_sincronizar",
                new lc_acc_usuario() { cod_usuario = VarGlobal.cod_usuario, tip_tabla = "cat_chkplantilla_chkcontrol" });

            if (oMessage.IsSuccessStatusCode)
            {
                var oLista = JsonConvert.DeserializeObject<List<lc_cat_chkplantilla_chkcontrol>>(oMessage.Content.ReadAsStringAsync().Result);

                Device.BeginInvokeOnMainThread(() =>
                {
                    o_cat_chkplantilla_chkcontrol_Data.Eliminar();

                    for (int i = 0; i < oLista.Count; i++)
                    {
                        DB.lc_cat_chkplantilla_chkcontrol.Add(oLista[i]);
                    }

                    DB.SaveChanges();

                    Contador("cat_chkplantilla_chkcontrol", "Controles de vigilancia médica", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                // A failed request still moves the countdown forward, as in the other main-thread
                // downloads.
                Contador("cat_chkplantilla_chkcontrol", "Controles de vigilancia médica", "");
            }
        }
    }
}
