/*
 * Downloads server data one table at a time and writes it into the local database. Each Bajar_
 * method posts the current user code and a table key to the "pro_sincronizar" Web API, blocks
 * until the JSON body is read, deserializes it into the matching entity list, and then does every
 * local write inside Device.BeginInvokeOnMainThread. A few lookup tables are emptied and refilled,
 * pro_temperatura is appended to, and most record tables insert only entries whose company, unit
 * and record code are not yet stored, adding child rows before the parent. Completion is reported
 * to Contador with the table key, a display label and an elapsed time, or to ContadorSubir when
 * the shared field b_subir_cont is set.
 */
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Data.StandarDB;
using valrarex.Recursos;
using Newtonsoft.Json;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages
{
	public partial class pg_sincronizar : ContentPage
	{
        /// <summary>
        /// Refills the aux_incidenteclase table from the server. The data class's Eliminar is
        /// called first, then every returned row is added and saved in the same main-thread
        /// callback, so an empty response adds nothing. Contador gets the elapsed time only after
        /// SaveChanges has run.
        /// </summary>
        private void Bajar_IncidenteClase()
        {
            // The start time is taken before the request, so the reported time covers the network
            // call, deserialization, the wait for the main thread and the database write.
            DateTime dt_ini = DateTime.Now;
            // Request body: the logged-in user's code from VarGlobal plus the table key the server
            // uses to pick what to return. Every Bajar_ method sends this same shape with a
            // different tip_tabla.
            lc_acc_usuario lc_st = new lc_acc_usuario()
            {
                cod_usuario = VarGlobal.cod_usuario,
                tip_tabla = "aux_incidenteclase"
            };
            // Synchronous call; its status code decides between the import branch and the failure
            // report below.
            HttpResponseMessage o_tarea = VarGlobal.LoadWebApiPost("pro_sincronizar", lc_st);
            if (o_tarea.IsSuccessStatusCode)
            {
                // .Result blocks the calling thread until the body is read. BajarProcesos calls
                // the Bajar_ methods inside Task.Run, so in that path the wait stays off the UI
                // thread.
                List<lc_aux_incidenteclase> lista = JsonConvert.DeserializeObject<List<lc_aux_incidenteclase>>(o_tarea.Content.ReadAsStringAsync().Result);
                // All database work is queued to the main thread, so downloads started in parallel
                // by BajarProcesos do not touch DB from different threads at once. The callback
                // runs after this method has returned.
                Device.BeginInvokeOnMainThread(() =>
                {
                    o_aux_incidenteclase_Data.Eliminar();
                    for (int c = 0; c < lista.Count; c++)
                    {
                        DB.lc_aux_incidenteclase.Add(lista[c]);
                    }
                    // One SaveChanges commits all the rows added in the loop at once.
                    DB.SaveChanges();
                    // TimeSpan.Milliseconds is only the 0–999 millisecond component, not the
                    // total: 2.350 s elapsed yields "350", and 1.000 s yields "0". The trimmed
                    // string goes to Contador with the table key and label.
                    Contador("aux_incidenteclase", "Incidente Clase", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                // On a non-success status nothing is written locally and Contador receives an
                // empty string instead of a duration.
                Contador("aux_incidenteclase", "Incidente Clase", "");
            }
        }

        /// <summary>
        /// Same clear-and-refill flow as Bajar_IncidenteClase for glb_tareaflujo, shown under "Tipo
        /// de Verificación"; only a successful response reaches Contador here. Bajar_GrupoAuxiliar
        /// also clears and refills glb_tareaflujo, from the generic syn_auxiliar feed.
        /// </summary>
        private void Bajar_TareaFlujo()
        {
            DateTime dt_ini = DateTime.Now;
            lc_acc_usuario lc_st = new lc_acc_usuario()
            {
                cod_usuario = VarGlobal.cod_usuario,
                tip_tabla = "glb_tareaflujo"
            };
            HttpResponseMessage o_tarea = VarGlobal.LoadWebApiPost("pro_sincronizar", lc_st);
            if (o_tarea.IsSuccessStatusCode)
            {
                List<lc_glb_tareaflujo> lista = JsonConvert.DeserializeObject<List<lc_glb_tareaflujo>>(o_tarea.Content.ReadAsStringAsync().Result);
                Device.BeginInvokeOnMainThread(() =>
                {
                    o_glb_tareaflujo_Data.Eliminar();
                    for (int c = 0; c < lista.Count; c++)
                    {
                        DB.lc_glb_tareaflujo.Add(lista[c]);
                    }
                    DB.SaveChanges();
                    Contador("glb_tareaflujo", "Tipo de Verificación", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
        }

        /// <summary>
        /// Clear-and-refill of glb_hallazgoclase in the same shape as Bajar_IncidenteClase,
        /// reported under "Clases de Hallazgos" on success and failure.
        /// </summary>
        private void Bajar_HallazgoClase()
        {
            DateTime dt_ini = DateTime.Now;
            lc_acc_usuario lc_st = new lc_acc_usuario()
            {
                cod_usuario = VarGlobal.cod_usuario,
                tip_tabla = "glb_hallazgoclase"
            };
            HttpResponseMessage o_tarea = VarGlobal.LoadWebApiPost("pro_sincronizar", lc_st);
            if (o_tarea.IsSuccessStatusCode)
            {
                List<lc_glb_hallazgoclase> lista = JsonConvert.DeserializeObject<List<lc_glb_hallazgoclase>>(o_tarea.Content.ReadAsStringAsync().Result);
                Device.BeginInvokeOnMainThread(() =>
                {
                    o_glb_hallazgoclase_Data.Eliminar();
                    for (int c = 0; c < lista.Count; c++)
                    {
                        DB.lc_glb_hallazgoclase.Add(lista[c]);
                    }
                    DB.SaveChanges();
                    Contador("glb_hallazgoclase", "Clases de Hallazgos", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                Contador("glb_hallazgoclase", "Clases de Hallazgos", "");
            }
        }

        /// <summary>
        /// Leaves the inserting of the downloaded list to Syncr.InsertarProHallazgo; this method
        /// itself calls no SaveChanges. When b_subir_cont is set by BajarProcesos, completion goes
        /// to ContadorSubir on both success and failure; otherwise Contador gets the key, label and
        /// time.
        /// </summary>
        private void Bajar_ProHallazgo()
        {
            DateTime dt_ini = DateTime.Now;
            lc_acc_usuario lc_st = new lc_acc_usuario()
            {
                cod_usuario = VarGlobal.cod_usuario,
                tip_tabla = "pro_hallazgo"
            };
            HttpResponseMessage o_tarea = VarGlobal.LoadWebApiPost("pro_sincronizar", lc_st);
            if (o_tarea.IsSuccessStatusCode)
            {
                List<lc_pro_hallazgo> lista = JsonConvert.DeserializeObject<List<lc_pro_hallazgo>>(o_tarea.Content.ReadAsStringAsync().Result);
                Device.BeginInvokeOnMainThread(() =>
                {
                    Syncr.InsertarProHallazgo(lista);
                    // b_subir_cont is read when the callback runs on the main thread, not when the
                    // request was sent.
                    if (b_subir_cont)
                    {
                        ContadorSubir();
                    }
                    else
                    {
                        Contador("pro_hallazgo", "Hallazgos", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                    }
                });
            }
            else
            {
                // The failure branch makes the same counter choice as the success branch, so
                // during an upload run a failed table still calls ContadorSubir, with nothing
                // written locally.
                if (b_subir_cont)
                {
                    ContadorSubir();
                }
                else
                {
                    Contador("pro_hallazgo", "Hallazgos", "");
                }
            }
        }

        /// <summary>
        /// Inserts only VEO records not already stored, matched on cod_empresa, cod_unidad and
        /// cod_veoregistro; existing local records are not touched. For each new record its
        /// participants, coordinates and control lines are added before the record itself, and one
        /// SaveChanges after the loop commits everything.
        /// </summary>
        private void Bajar_ProVeoRegistro()
        {
            DateTime dt_ini = DateTime.Now;
            lc_acc_usuario lc_st = new lc_acc_usuario()
            {
                cod_usuario = VarGlobal.cod_usuario,
                tip_tabla = "pro_veoregistro"
            };
            HttpResponseMessage o_tarea = VarGlobal.LoadWebApiPost("pro_sincronizar", lc_st);
            if (o_tarea.IsSuccessStatusCode)
            {
                List<lc_pro_veoregistro> lista = JsonConvert.DeserializeObject<List<lc_pro_veoregistro>>(o_tarea.Content.ReadAsStringAsync().Result);
                Device.BeginInvokeOnMainThread(() =>
                {
                    for (int i = 0; i < lista.Count; i++)
                    {
                        // Listar() is called again for each downloaded record; Count() == 0 means
                        // no stored record shares all three keys. Example: a stored E1/U1/V5 makes
                        // an incoming E1/U1/V5 skipped, while E1/U2/V5 is inserted.
                        if (o_pro_veoregistro_Data.Listar().Where(x => x.cod_empresa == lista[i].cod_empresa && x.cod_unidad == lista[i].cod_unidad && x.cod_veoregistro == lista[i].cod_veoregistro).Count() == 0)
                        {
                            // The child lists must be present in the JSON, even if empty: a null
                            // list would make .Count throw inside the main-thread callback and
                            // stop the rest of the import.
                            List<lc_pro_participante> participantes = lista[i].lst_lc_pro_participante;
                            for (int h = 0; h < participantes.Count; h++)
                            {
                                DB.lc_pro_participante.Add(participantes[h]);
                            }
                            List<lc_pro_coordenada> coordenadas = lista[i].lst_lc_pro_coordenada;
                            for (int h = 0; h < coordenadas.Count; h++)
                            {
                                DB.lc_pro_coordenada.Add(coordenadas[h]);
                            }
                            List<lc_pro_veoregistro_lncontrol> vlnControles = lista[i].lst_lc_pro_veoregistro_lncontrol;
                            for (int h = 0; h < vlnControles.Count; h++)
                            {
                                DB.lc_pro_veoregistro_lncontrol.Add(vlnControles[h]);
                            }
                            // The parent is added after its children; all are committed together
                            // by the SaveChanges after the loop.
                            DB.lc_pro_veoregistro.Add(lista[i]);
                        }
                    }
                    // Runs even when no record was new, in which case there is nothing to commit.
                    DB.SaveChanges();
                    if (b_subir_cont)
                    {
                        ContadorSubir();
                    }
                    else
                    {
                        Contador("pro_veoregistro", "VEO's", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                    }
                });
            }
            else
            {
                if (b_subir_cont)
                {
                    ContadorSubir();
                }
                else
                {
                    Contador("pro_veoregistro", "VEO's", "");
                }
            }
        }

        /// <summary>
        /// Insert-if-absent flow keyed on cod_empresa, cod_unidad and cod_saferegistro; the detail
        /// lines in lst_lc_pro_saferegistro_lndetalle are the only children and are added before
        /// the parent.
        /// </summary>
        private void Bajar_ProSafeRegistro()
        {
            DateTime dt_ini = DateTime.Now;
            lc_acc_usuario lc_st = new lc_acc_usuario()
            {
                cod_usuario = VarGlobal.cod_usuario,
                tip_tabla = "pro_saferegistro"
            };
            HttpResponseMessage o_tarea = VarGlobal.LoadWebApiPost("pro_sincronizar", lc_st);
            if (o_tarea.IsSuccessStatusCode)
            {
                List<lc_pro_saferegistro> lista = JsonConvert.DeserializeObject<List<lc_pro_saferegistro>>(o_tarea.Content.ReadAsStringAsync().Result);
                Device.BeginInvokeOnMainThread(() =>
                {
                    for (int i = 0; i < lista.Count; i++)
                    {
                        // Same three-key existence check as in Bajar_ProVeoRegistro; matching
                        // records are skipped along with their detail lines.
                        if (o_pro_saferegistro_Data.Listar().Where(x => x.cod_empresa == lista[i].cod_empresa && x.cod_unidad == lista[i].cod_unidad && x.cod_saferegistro == lista[i].cod_saferegistro).Count() == 0)
                        {
                            List<lc_pro_saferegistro_lndetalle> lndetalles = lista[i].lst_lc_pro_saferegistro_lndetalle;
                            for (int h = 0; h < lndetalles.Count; h++)
                            {
                                DB.lc_pro_saferegistro_lndetalle.Add(lndetalles[h]);
                            }
                            DB.lc_pro_saferegistro.Add(lista[i]);
                        }
                    }
                    DB.SaveChanges();
                    if (b_subir_cont)
                    {
                        ContadorSubir();
                    }
                    else
                    {
                        Contador("pro_saferegistro", "SAFE START", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                    }
                });
            }
            else
            {
                if (b_subir_cont)
                {
                    ContadorSubir();
                }
                else
                {
                    Contador("pro_saferegistro", "SAFE START", "");
                }
            }
        }

        /// <summary>
        /// Insert-if-absent flow keyed on cod_chkregistro, adding coordinates and chkcontrol rows
        /// for each new record before the record itself, all committed by one SaveChanges.
        /// </summary>
        private void Bajar_ProChkRegistro()
        {
            DateTime dt_ini = DateTime.Now;
            lc_acc_usuario lc_st = new lc_acc_usuario()
            {
                cod_usuario = VarGlobal.cod_usuario,
                tip_tabla = "pro_chkregistro"
            };
            HttpResponseMessage o_tarea = VarGlobal.LoadWebApiPost("pro_sincronizar", lc_st);
            if (o_tarea.IsSuccessStatusCode)
            {
                List<lc_pro_chkregistro> lista = JsonConvert.DeserializeObject<List<lc_pro_chkregistro>>(o_tarea.Content.ReadAsStringAsync().Result);
                Device.BeginInvokeOnMainThread(() =>
                {
                    for (int i = 0; i < lista.Count; i++)
                    {
                        if (o_pro_chkregistro_Data.Listar().Where(x => x.cod_empresa == lista[i].cod_empresa && x.cod_unidad == lista[i].cod_unidad && x.cod_chkregistro == lista[i].cod_chkregistro).Count() == 0)
                        {
                            List<lc_pro_coordenada> coordenadas = lista[i].lst_lc_pro_coordenada;
                            for (int h = 0; h < coordenadas.Count; h++)
                            {
                                DB.lc_pro_coordenada.Add(coordenadas[h]);
                            }
                            List<lc_pro_chkregistro_chkcontrol> chkControles = lista[i].lst_lc_pro_chkregistro_chkcontrol;
                            for (int h = 0; h < chkControles.Count; h++)
                            {
                                DB.lc_pro_chkregistro_chkcontrol.Add(chkControles[h]);
                            }
                            DB.lc_pro_chkregistro.Add(lista[i]);
                        }
                    }
                    DB.SaveChanges();
                    if (b_subir_cont)
                    {
                        ContadorSubir();
                    }
                    else
                    {
                        Contador("pro_chkregistro", "Evaluaciones de vigilancia médica", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                    }
                });
            }
            else
            {
                if (b_subir_cont)
                {
                    ContadorSubir();
                }
                else
                {
                    Contador("pro_chkregistro", "Evaluaciones de vigilancia médica", "");
                }
            }
        }

        /// <summary>
        /// Appends every returned row: unlike the other methods it neither calls Eliminar nor
        /// checks for stored rows, and it reports to Contador without consulting b_subir_cont.
        /// </summary>
        private void Bajar_ProTemperatura()
        {
            DateTime dt_ini = DateTime.Now;
            lc_acc_usuario lc_st = new lc_acc_usuario()
            {
                cod_usuario = VarGlobal.cod_usuario,
                tip_tabla = "pro_temperatura"
            };
            HttpResponseMessage o_tarea = VarGlobal.LoadWebApiPost("pro_sincronizar", lc_st);
            if (o_tarea.IsSuccessStatusCode)
            {
                List<lc_pro_temperatura> lista = JsonConvert.DeserializeObject<List<lc_pro_temperatura>>(o_tarea.Content.ReadAsStringAsync().Result);
                Device.BeginInvokeOnMainThread(() =>
                {
                    for (int c = 0; c < lista.Count; c++)
                    {
                        DB.lc_pro_temperatura.Add(lista[c]);
                    }
                    DB.SaveChanges();
                    Contador("pro_temperatura", "Registros de Temperaturas", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                Contador("pro_temperatura", "Registros de Temperaturas", "");
            }
        }

        /// <summary>
        /// For each inspection not yet stored (three-key check on cod_inspeccion), its hallazgo
        /// list goes to Syncr.InsertarProHallazgo, then participants and the inspection are added
        /// to DB and committed by the SaveChanges after the loop.
        /// </summary>
        private void Bajar_ProInspeccion()
        {
            DateTime dt_ini = DateTime.Now;
            lc_acc_usuario lc_st = new lc_acc_usuario()
            {
                cod_usuario = VarGlobal.cod_usuario,
                tip_tabla = "pro_inspeccion"
            };
            HttpResponseMessage o_tarea = VarGlobal.LoadWebApiPost("pro_sincronizar", lc_st);
            if (o_tarea.IsSuccessStatusCode)
            {
                List<lc_pro_inspeccion> lista = JsonConvert.DeserializeObject<List<lc_pro_inspeccion>>(o_tarea.Content.ReadAsStringAsync().Result);
                Device.BeginInvokeOnMainThread(() =>
                {
                    for (int i = 0; i < lista.Count; i++)
                    {
                        if (o_pro_inspeccion_Data.Listar().Where(x => x.cod_empresa == lista[i].cod_empresa && x.cod_unidad == lista[i].cod_unidad && x.cod_inspeccion == lista[i].cod_inspeccion).Count() == 0)
                        {
                            // How the hallazgos are stored is up to Syncr; only the participant
                            // and inspection adds in this block wait for the SaveChanges below.
                            Syncr.InsertarProHallazgo(lista[i].lst_lc_pro_hallazgo);
                            List<lc_pro_participante> participantes = lista[i].lst_lc_pro_participante;
                            for (int h = 0; h < participantes.Count; h++)
                            {
                                DB.lc_pro_participante.Add(participantes[h]);
                            }
                            DB.lc_pro_inspeccion.Add(lista[i]);
                        }
                    }
                    DB.SaveChanges();
                    if (b_subir_cont)
                    {
                        ContadorSubir();
                    }
                    else
                    {
                        Contador("pro_inspeccion", "Inspecciones", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                    }
                });
            }
            else
            {
                if (b_subir_cont)
                {
                    ContadorSubir();
                }
                else
                {
                    Contador("pro_inspeccion", "Inspecciones", "");
                }
            }
        }

        /// <summary>
        /// Same flow as Bajar_ProInspeccion for pro_hallazgogrupo, keyed on cod_hgrupo: hallazgos
        /// through Syncr, participants and the group through DB, one SaveChanges.
        /// </summary>
        private void Bajar_ProHallazgoGrupo()
        {
            DateTime dt_ini = DateTime.Now;
            lc_acc_usuario lc_st = new lc_acc_usuario()
            {
                cod_usuario = VarGlobal.cod_usuario,
                tip_tabla = "pro_hallazgogrupo"
            };
            HttpResponseMessage o_tarea = VarGlobal.LoadWebApiPost("pro_sincronizar", lc_st);
            if (o_tarea.IsSuccessStatusCode)
            {
                List<lc_pro_hallazgogrupo> lista = JsonConvert.DeserializeObject<List<lc_pro_hallazgogrupo>>(o_tarea.Content.ReadAsStringAsync().Result);
                Device.BeginInvokeOnMainThread(() =>
                {
                    for (int i = 0; i < lista.Count; i++)
                    {
                        if (o_pro_hallazgogrupo_Data.Listar().Where(x => x.cod_empresa == lista[i].cod_empresa && x.cod_unidad == lista[i].cod_unidad && x.cod_hgrupo == lista[i].cod_hgrupo).Count() == 0)
                        {
                            Syncr.InsertarProHallazgo(lista[i].lst_lc_pro_hallazgo);
                            List<lc_pro_participante> participantes = lista[i].lst_lc_pro_participante;
                            for (int h = 0; h < participantes.Count; h++)
                            {
                                DB.lc_pro_participante.Add(participantes[h]);
                            }
                            DB.lc_pro_hallazgogrupo.Add(lista[i]);
                        }
                    }
                    DB.SaveChanges();
                    if (b_subir_cont)
                    {
                        ContadorSubir();
                    }
                    else
                    {
                        Contador("pro_hallazgogrupo", "Inspecciones", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                    }
                });
            }
            else
            {
                if (b_subir_cont)
                {
                    ContadorSubir();
                }
                else
                {
                    Contador("pro_hallazgogrupo", "Inspecciones", "");
                }
            }
        }

        /// <summary>
        /// Like Bajar_ProHallazgo, hands the whole list to Syncr.InsertarProTarea and only chooses
        /// between ContadorSubir and Contador.
        /// </summary>
        private void Bajar_ProTarea()
        {
            DateTime dt_ini = DateTime.Now;
            lc_acc_usuario lc_st = new lc_acc_usuario()
            {
                cod_usuario = VarGlobal.cod_usuario,
                tip_tabla = "pro_tarea"
            };
            HttpResponseMessage o_tarea = VarGlobal.LoadWebApiPost("pro_sincronizar", lc_st);
            if (o_tarea.IsSuccessStatusCode)
            {
                List<lc_pro_tarea> lista = JsonConvert.DeserializeObject<List<lc_pro_tarea>>(o_tarea.Content.ReadAsStringAsync().Result);
                Device.BeginInvokeOnMainThread(() =>
                {
                    Syncr.InsertarProTarea(lista);
                    if (b_subir_cont)
                    {
                        ContadorSubir();
                    }
                    else
                    {
                        Contador("pro_tarea", "Tareas", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                    }
                });
            }
            else
            {
                if (b_subir_cont)
                {
                    ContadorSubir();
                }
                else
                {
                    Contador("pro_tarea", "Tareas", "");
                }
            }
        }

        /// <summary>
        /// Writes through data-class Insertar and InsertarSinc and Syncr.InsertarProTarea rather
        /// than DB.Add, and calls no SaveChanges itself. For each incident not yet stored, evidence
        /// and personnel rows are inserted, then its tasks, then the incident.
        /// </summary>
        private void Bajar_ProIncidente()
        {
            DateTime dt_ini = DateTime.Now;
            lc_acc_usuario lc_st = new lc_acc_usuario()
            {
                cod_usuario = VarGlobal.cod_usuario,
                tip_tabla = "pro_incidente"
            };
            HttpResponseMessage o_tarea = VarGlobal.LoadWebApiPost("pro_sincronizar", lc_st);
            if (o_tarea.IsSuccessStatusCode)
            {
                List<lc_pro_incidente> lista = JsonConvert.DeserializeObject<List<lc_pro_incidente>>(o_tarea.Content.ReadAsStringAsync().Result);
                Device.BeginInvokeOnMainThread(() =>
                {
                    for (int i = 0; i < lista.Count; i++)
                    {
                        if (o_pro_incidente_Data.Listar().Where(x => x.cod_empresa == lista[i].cod_empresa && x.cod_unidad == lista[i].cod_unidad && x.cod_incidente == lista[i].cod_incidente).Count() == 0)
                        {
                            List<lc_pro_evidencia> lst_lc_pro_evidencia = lista[i].lst_lc_pro_evidencia;
                            for (int j = 0; j < lst_lc_pro_evidencia.Count; j++)
                            {
                                o_pro_evidencia_Data.Insertar(lst_lc_pro_evidencia[j]);
                            }
                            List<lc_pro_incidente_personal> lst_lc_pro_incidente_personal = lista[i].lst_lc_pro_incidente_personal;
                            for (int j = 0; j < lst_lc_pro_incidente_personal.Count; j++)
                            {
                                o_pro_incidente_personal_Data.Insertar(lst_lc_pro_incidente_personal[j]);
                            }
                            // The incident's own task list reuses the same Syncr path that
                            // Bajar_ProTarea uses for the stand-alone task download.
                            Syncr.InsertarProTarea(lista[i].lst_lc_pro_tarea);
                            o_pro_incidente_Data.InsertarSinc(lista[i]);
                        }
                    }
                    if (b_subir_cont)
                    {
                        ContadorSubir();
                    }
                    else
                    {
                        Contador("pro_incidente", "Accidentes", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                    }
                });
            }
            else
            {
                if (b_subir_cont)
                {
                    ContadorSubir();
                }
                else
                {
                    Contador("pro_incidente", "Accidentes", "");
                }
            }
        }

        /// <summary>
        /// Child rows (activities, personnel, locations) are inserted only for orders not yet
        /// stored, but InsertarSinc is called for every downloaded order. What happens to an order
        /// that already exists locally is decided inside InsertarSinc.
        /// </summary>
        private void Bajar_ProOrden()
        {
            DateTime dt_ini = DateTime.Now;
            lc_acc_usuario lc_st = new lc_acc_usuario()
            {
                cod_usuario = VarGlobal.cod_usuario,
                tip_tabla = "pro_orden"
            };
            HttpResponseMessage o_tarea = VarGlobal.LoadWebApiPost("pro_sincronizar", lc_st);
            if (o_tarea.IsSuccessStatusCode)
            {
                List<lc_pro_orden> lista = JsonConvert.DeserializeObject<List<lc_pro_orden>>(o_tarea.Content.ReadAsStringAsync().Result);
                Device.BeginInvokeOnMainThread(() =>
                {
                    for (int i = 0; i < lista.Count; i++)
                    {
                        if (o_pro_orden_Data.Listar().Where(x => x.cod_empresa == lista[i].cod_empresa && x.cod_unidad == lista[i].cod_unidad && x.cod_orden == lista[i].cod_orden).Count() == 0)
                        {
                            List<lc_pro_orden_actividad> lst_ola = lista[i].lst_lc_pro_orden_actividad;
                            for (int j = 0; j < lst_ola.Count; j++)
                            {
                                o_pro_orden_actividad_Data.Insertar(lst_ola[j]);
                            }
                            List<lc_pro_orden_personal> lst_olp = lista[i].lst_lc_pro_orden_personal;
                            for (int j = 0; j < lst_olp.Count; j++)
                            {
                                o_pro_orden_personal_Data.Insertar(lst_olp[j]);
                            }
                            List<lc_pro_orden_ubicacion> lst_olu = lista[i].lst_lc_pro_orden_ubicacion;
                            for (int j = 0; j < lst_olu.Count; j++)
                            {
                                o_pro_orden_ubicacion_Data.Insertar(lst_olu[j]);
                            }
                        }
                        // Outside the if, so this runs for each order in the response, new or
                        // already stored.
                        o_pro_orden_Data.InsertarSinc(lista[i]);
                    }
                    if (b_subir_cont)
                    {
                        ContadorSubir();
                    }
                    else
                    {
                        Contador("pro_orden", "Ordenes de Trabajo", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                    }
                });
            }
            else
            {
                if (b_subir_cont)
                {
                    ContadorSubir();
                }
                else
                {
                    Contador("pro_orden", "Ordenes de Trabajo", "");
                }
            }
        }

        /// <summary>
        /// Same pattern as Bajar_ProOrden: evalua, personal and listaiper children only for new
        /// records keyed on cod_iperccon, with InsertarSinc called for every downloaded record.
        /// </summary>
        private void Bajar_ProIpercCon()
        {
            DateTime dt_ini = DateTime.Now;
            lc_acc_usuario lc_st = new lc_acc_usuario()
            {
                cod_usuario = VarGlobal.cod_usuario,
                tip_tabla = "pro_iperccon"
            };
            HttpResponseMessage o_tarea = VarGlobal.LoadWebApiPost("pro_sincronizar", lc_st);
            if (o_tarea.IsSuccessStatusCode)
            {
                List<lc_pro_iperccon> lista = JsonConvert.DeserializeObject<List<lc_pro_iperccon>>(o_tarea.Content.ReadAsStringAsync().Result);
                Device.BeginInvokeOnMainThread(() =>
                {
                    for (int i = 0; i < lista.Count; i++)
                    {
                        if (o_pro_iperccon_Data.Listar().Where(x => x.cod_empresa == lista[i].cod_empresa && x.cod_unidad == lista[i].cod_unidad && x.cod_iperccon == lista[i].cod_iperccon).Count() == 0)
                        {
                            List<lc_pro_iperccon_evalua> lst_ie = lista[i].lst_lc_pro_iperccon_evalua;
                            for (int j = 0; j < lst_ie.Count; j++)
                            {
                                o_pro_iperccon_evalua_Data.Insertar(lst_ie[j]);
                            }
                            List<lc_pro_iperccon_personal> lst_ip = lista[i].lst_lc_pro_iperccon_personal;
                            for (int j = 0; j < lst_ip.Count; j++)
                            {
                                o_pro_iperccon_personal_Data.Insertar(lst_ip[j]);
                            }
                            List<lc_pro_iperccon_listaiper> lst_il = lista[i].lst_lc_pro_iperccon_listaiper;
                            for (int j = 0; j < lst_il.Count; j++)
                            {
                                o_pro_iperccon_listaiper_Data.Insertar(lst_il[j]);
                            }
                        }
                        // Outside the existence check: every downloaded record reaches
                        // InsertarSinc.
                        o_pro_iperccon_Data.InsertarSinc(lista[i]);
                    }
                    if (b_subir_cont)
                    {
                        ContadorSubir();
                    }
                    else
                    {
                        Contador("pro_iperccon", "IPERC Continuos", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                    }
                });
            }
            else
            {
                if (b_subir_cont)
                {
                    ContadorSubir();
                }
                else
                {
                    Contador("pro_iperccon", "IPERC Continuos", "");
                }
            }
        }
    }
}
