/*
 * Runs the upload-then-download synchronization behind the SUBIR button and adds more table
 * downloads in the same style as the other Bajar_ methods. btnSUBIR_Clicked checks connectivity,
 * asks for confirmation, shows loadingPage, calls the Syncr.onLine* methods one after another, and
 * then BajarProcesos sets b_subir_cont and starts twelve Bajar_ downloads on Task.Run without
 * waiting for them before the handler navigates to MasterDetailPage1. Each download posts to
 * "pro_sincronizar", deserializes the list and writes on the main thread. The Verifica* helpers
 * reset procesando on records with short codes and restart their upload in the background.
 */
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Data.StandarDB;
using valrarex.Pages.MasterMenu;
using valrarex.Pages.Popup;
using valrarex.Recursos;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace valrarex.Pages
{
    public partial class pg_sincronizar : ContentPage
    {
        /// <summary>
        /// Same shape as Bajar_ProOrden: residue and evidence rows are inserted only for
        /// recolecciones not yet stored, while InsertarSinc is called for every downloaded record.
        /// All writes go through data classes, so no SaveChanges is called here.
        /// </summary>
        private void Bajar_ProRecoleccion()
        {
            DateTime dt_ini = DateTime.Now;

            HttpResponseMessage sendTask = VarGlobal.LoadWebApiPost("pro_sincronizar", new lc_acc_usuario
            {
                cod_usuario = VarGlobal.cod_usuario,
                tip_tabla = "pro_recoleccion",
            });

            if (sendTask.IsSuccessStatusCode == true)
            {
                List<lc_pro_recoleccion> list = JsonConvert.DeserializeObject<List<lc_pro_recoleccion>>(sendTask.Content.ReadAsStringAsync().Result);
                Device.BeginInvokeOnMainThread(() =>
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (o_pro_recoleccion_Data.Listar().Where(x => x.cod_empresa == list[i].cod_empresa && x.cod_unidad == list[i].cod_unidad && x.cod_recoleccion == list[i].cod_recoleccion).Count() == 0)
                        {
                            List<lc_pro_recoleccion_residuo> lst_lc_pro_recoleccion_residuo = list[i].lst_lc_pro_recoleccion_residuo;
                            for (int j = 0; j < lst_lc_pro_recoleccion_residuo.Count; j++)
                            {
                                o_pro_recoleccion_residuo_Data.Insertar(lst_lc_pro_recoleccion_residuo[j]);
                            }
                            List<lc_pro_evidencia> lst_lc_pro_evidencia = list[i].lst_lc_pro_evidencia;
                            for (int j = 0; j < lst_lc_pro_evidencia.Count; j++)
                            {
                                o_pro_evidencia_Data.Insertar(lst_lc_pro_evidencia[j]);
                            }
                        }
                        // Outside the existence check: runs for new and already stored records
                        // alike.
                        o_pro_recoleccion_Data.InsertarSinc(list[i]);
                    }

                    if (b_subir_cont == true)
                        ContadorSubir();
                    else
                        Contador("pro_recoleccion", "Gestión de Residuos", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                if (b_subir_cont == true)
                    ContadorSubir();
                else
                    Contador("pro_recoleccion", "Gestión de Residuos", "");
            }
        }

        /// <summary>
        /// Refills ten lookup tables from one generic syn_auxiliar feed. Eliminar is called on each
        /// table's data class first, then each row is routed by its trimmed tabla value to the
        /// matching entity, copying the generic fields codigo, nombre, empresa, unidad, orden,
        /// modulo and opcion into that table's own columns. Rows whose tabla matches none of the
        /// ten names are skipped; a failed request writes nothing and reports an empty time.
        /// </summary>
        private void Bajar_GrupoAuxiliar()
        {
            DateTime dt_ini = DateTime.Now;

            HttpResponseMessage sendTask = VarGlobal.LoadWebApiPost("pro_sincronizar", new lc_acc_usuario
            {
                cod_usuario = VarGlobal.cod_usuario,
                tip_tabla = "syn_auxiliar",
            });

            if (sendTask.IsSuccessStatusCode == true)
            {
                List<syn_auxiliar> list = JsonConvert.DeserializeObject<List<syn_auxiliar>>(sendTask.Content.ReadAsStringAsync().Result);
                Device.BeginInvokeOnMainThread(() =>
                {
                    // All ten Eliminar calls run before any row is added, inside the same
                    // main-thread callback.
                    o_glb_tareaflujo_Data.Eliminar();
                    o_glb_tiempo_Data.Eliminar();
                    o_acc_unidad_Data.Eliminar();
                    o_acc_unidad_tipoubicacion_Data.Eliminar();
                    o_acc_unidad_sisgestion_Data.Eliminar();
                    o_aux_estado_Data.Eliminar();
                    o_aux_pertenencia_Data.Eliminar();
                    o_aux_cargo_Data.Eliminar();
                    o_aux_area_Data.Eliminar();
                    o_aux_capacitaciontipo_Data.Eliminar();

                    // Each if is separate rather than else-if, but the ten names differ, so a row
                    // matches at most one. Example: tabla "aux_cargo " with empresa E1, codigo C1,
                    // nombre N becomes lc_aux_cargo { cod_empresa = E1, cod_cargo = C1, nom_cargo
                    // = N }. A null tabla would throw on Trim.
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list[i].tabla.Trim() == "glb_tareaflujo")
                        {
                            // glb_tareaflujo and glb_tiempo take no company code; only tareaflujo
                            // also stores the generic orden.
                            DB.lc_glb_tareaflujo.Add(new lc_glb_tareaflujo
                            {
                                cod_tareaflujo = list[i].codigo,
                                nom_tareaflujo = list[i].nombre,
                                ord_tareaflujo = list[i].orden
                            });
                        }
                        if (list[i].tabla.Trim() == "glb_tiempo")
                        {
                            DB.lc_glb_tiempo.Add(new lc_glb_tiempo
                            {
                                cod_tiempo = list[i].codigo,
                                nom_tiempo = list[i].nombre
                            });
                        }
                        // For acc_unidad the unit code comes from codigo, while the two per-unit
                        // tables below take their unit from unidad and their own code from codigo.
                        if (list[i].tabla.Trim() == "acc_unidad")
                        {
                            DB.lc_acc_unidad.Add(new lc_acc_unidad
                            {
                                cod_empresa = list[i].empresa,
                                cod_unidad = list[i].codigo,
                                nom_unidad = list[i].nombre,
                            });
                        }
                        if (list[i].tabla.Trim() == "acc_unidad_tipoubicacion")
                        {
                            DB.lc_acc_unidad_tipoubicacion.Add(new lc_acc_unidad_tipoubicacion
                            {
                                cod_empresa = list[i].empresa,
                                cod_unidad = list[i].unidad,
                                cod_tipoubicacion = list[i].codigo,
                                nom_tipoubicacion = list[i].nombre,
                            });
                        }
                        if (list[i].tabla.Trim() == "acc_unidad_sisgestion")
                        {
                            DB.lc_acc_unidad_sisgestion.Add(new lc_acc_unidad_sisgestion
                            {
                                cod_empresa = list[i].empresa,
                                cod_unidad = list[i].unidad,
                                cod_sisgestion = list[i].codigo,
                                nom_sisgestion = list[i].nombre,
                            });
                        }
                        if (list[i].tabla.Trim() == "aux_estado")
                        {
                            // aux_estado also maps modulo and opcion, and stores the generic orden
                            // in eta_estado.
                            DB.lc_aux_estado.Add(new lc_aux_estado
                            {
                                cod_empresa = list[i].empresa,
                                cod_estado = list[i].codigo,
                                nom_estado = list[i].nombre,
                                cod_modulo = list[i].modulo,
                                eta_estado = list[i].orden,
                                ver_opcion = list[i].opcion
                            });
                        }
                        if (list[i].tabla.Trim() == "aux_pertenencia")
                        {
                            DB.lc_aux_pertenencia.Add(new lc_aux_pertenencia
                            {
                                cod_empresa = list[i].empresa,
                                cod_pertenencia = list[i].codigo,
                                nom_pertenencia = list[i].nombre
                            });
                        }
                        if (list[i].tabla.Trim() == "aux_cargo")
                        {
                            DB.lc_aux_cargo.Add(new lc_aux_cargo
                            {
                                cod_empresa = list[i].empresa,
                                cod_cargo = list[i].codigo,
                                nom_cargo = list[i].nombre
                            });
                        }
                        if (list[i].tabla.Trim() == "aux_area")
                        {
                            DB.lc_aux_area.Add(new lc_aux_area
                            {
                                cod_empresa = list[i].empresa,
                                cod_area = list[i].codigo,
                                nom_area = list[i].nombre
                            });
                        }
                        if (list[i].tabla.Trim() == "aux_capacitaciontipo")
                        {
                            DB.lc_aux_capacitaciontipo.Add(new lc_aux_capacitaciontipo
                            {
                                cod_empresa = list[i].empresa,
                                cod_capacitaciontipo = list[i].codigo,
                                nom_capacitaciontipo = list[i].nombre
                            });
                        }
                    }
                    // One SaveChanges commits the rows of all ten tables; Contador receives only
                    // the millisecond component of the elapsed time.
                    DB.SaveChanges();
                    Contador("syn_auxiliar", "Grupos Auxiliares", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                Contador("syn_auxiliar", "Grupos Auxiliares", "");
            }
        }

        /// <summary>
        /// Insert-if-absent flow keyed on cod_empresa, cod_unidad and cod_opt; each new record's
        /// steps are added before it, and one SaveChanges commits the batch.
        /// </summary>
        private void Bajar_ProOpt()
        {
            DateTime dt_ini = DateTime.Now;

            HttpResponseMessage sendTask = VarGlobal.LoadWebApiPost("pro_sincronizar", new lc_acc_usuario
            {
                cod_usuario = VarGlobal.cod_usuario,
                tip_tabla = "pro_opt",
            });

            if (sendTask.IsSuccessStatusCode == true)
            {
                List<lc_pro_opt> list = JsonConvert.DeserializeObject<List<lc_pro_opt>>(sendTask.Content.ReadAsStringAsync().Result);
                Device.BeginInvokeOnMainThread(() =>
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (o_pro_opt_Data.Listar().Where(x => x.cod_empresa == list[i].cod_empresa && x.cod_unidad == list[i].cod_unidad && x.cod_opt == list[i].cod_opt).Count() == 0)
                        {
                            List<lc_pro_opt_paso> lst_lc_pro_opt_paso = list[i].lst_lc_pro_opt_paso;
                            for (int j = 0; j < lst_lc_pro_opt_paso.Count; j++)
                            {
                                DB.lc_pro_opt_paso.Add(lst_lc_pro_opt_paso[j]);
                            }
                            DB.lc_pro_opt.Add(list[i]);
                        }
                    }
                    DB.SaveChanges();
                    if (b_subir_cont == true)
                        ContadorSubir();
                    else
                        Contador("pro_opt", "OPT's", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                if (b_subir_cont == true)
                    ContadorSubir();
                else
                    Contador("pro_opt", "OPT's", "");
            }
        }

        /// <summary>
        /// Insert-if-absent flow keyed on cod_ias with two levels of children: each act is added,
        /// then that act's lst_lc_pro_ias_indacto rows, and finally the IAS record. A null inner
        /// list would throw on Count.
        /// </summary>
        private void Bajar_ProIas()
        {
            DateTime dt_ini = DateTime.Now;

            HttpResponseMessage sendTask = VarGlobal.LoadWebApiPost("pro_sincronizar", new lc_acc_usuario
            {
                cod_usuario = VarGlobal.cod_usuario,
                tip_tabla = "pro_ias",
            });
            if (sendTask.IsSuccessStatusCode == true)
            {
                List<lc_pro_ias> list = JsonConvert.DeserializeObject<List<lc_pro_ias>>(sendTask.Content.ReadAsStringAsync().Result);
                Device.BeginInvokeOnMainThread(() =>
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (o_pro_ias_Data.Listar().Where(x => x.cod_empresa == list[i].cod_empresa && x.cod_unidad == list[i].cod_unidad && x.cod_ias == list[i].cod_ias).Count() == 0)
                        {
                            List<lc_pro_ias_acto> lst_lc_pro_ias_acto = list[i].lst_lc_pro_ias_acto;
                            for (int j = 0; j < lst_lc_pro_ias_acto.Count; j++)
                            {
                                DB.lc_pro_ias_acto.Add(lst_lc_pro_ias_acto[j]);

                                List<lc_pro_ias_indacto> lst_lc_pro_ias_indacto = lst_lc_pro_ias_acto[j].lst_lc_pro_ias_indacto;

                                for (int k = 0; k < lst_lc_pro_ias_indacto.Count; k++)
                                {
                                    DB.lc_pro_ias_indacto.Add(lst_lc_pro_ias_indacto[k]);
                                }
                            }
                            DB.lc_pro_ias.Add(list[i]);
                        }
                    }
                    DB.SaveChanges();
                    if (b_subir_cont == true)
                        ContadorSubir();
                    else
                        Contador("pro_ias", "IAS's", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                if (b_subir_cont == true)
                    ContadorSubir();
                else
                    Contador("pro_ias", "IAS's", "");
            }
        }

        /// <summary>
        /// Insert-if-absent flow keyed on cod_roc, adding the comportamiento rows before each new
        /// record and committing with one SaveChanges.
        /// </summary>
        private void Bajar_ProRoc()
        {
            DateTime dt_ini = DateTime.Now;

            HttpResponseMessage sendTask = VarGlobal.LoadWebApiPost("pro_sincronizar", new lc_acc_usuario
            {
                cod_usuario = VarGlobal.cod_usuario,
                tip_tabla = "pro_roc",
            });
            if (sendTask.IsSuccessStatusCode == true)
            {
                List<lc_pro_roc> list = JsonConvert.DeserializeObject<List<lc_pro_roc>>(sendTask.Content.ReadAsStringAsync().Result);
                Device.BeginInvokeOnMainThread(() =>
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (o_pro_roc_Data.Listar().Where(x => x.cod_empresa == list[i].cod_empresa && x.cod_unidad == list[i].cod_unidad && x.cod_roc == list[i].cod_roc).Count() == 0)
                        {
                            List<lc_pro_roc_comportamiento> lst_lc_pro_roc_comportamiento = list[i].lst_lc_pro_roc_comportamiento;
                            for (int j = 0; j < lst_lc_pro_roc_comportamiento.Count; j++)
                            {
                                DB.lc_pro_roc_comportamiento.Add(lst_lc_pro_roc_comportamiento[j]);
                            }
                            DB.lc_pro_roc.Add(list[i]);
                        }
                    }
                    DB.SaveChanges();
                    if (b_subir_cont == true)
                        ContadorSubir();
                    else
                        Contador("pro_roc", "ROCs", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                if (b_subir_cont == true)
                    ContadorSubir();
                else
                    Contador("pro_roc", "ROCs", "");
            }
        }

        /// <summary>
        /// Insert-if-absent flow keyed on cod_capacitacion with personnel children; the counter key
        /// passed to Contador is "procapacitacion".
        /// </summary>
        private void Bajar_ProCapacitacion()
        {
            DateTime dt_ini = DateTime.Now;

            HttpResponseMessage sendTask = VarGlobal.LoadWebApiPost("pro_sincronizar", new lc_acc_usuario
            {
                cod_usuario = VarGlobal.cod_usuario,
                tip_tabla = "pro_capacitacion",
            });
            if (sendTask.IsSuccessStatusCode == true)
            {
                List<lc_pro_capacitacion> list = JsonConvert.DeserializeObject<List<lc_pro_capacitacion>>(sendTask.Content.ReadAsStringAsync().Result);
                Device.BeginInvokeOnMainThread(() =>
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (o_pro_capacitacion_Data.Listar().Where(x => x.cod_empresa == list[i].cod_empresa && x.cod_unidad == list[i].cod_unidad && x.cod_capacitacion == list[i].cod_capacitacion).Count() == 0)
                        {
                            List<lc_pro_capacitacion_personal> lst_lc_pro_capacitacion_personal = list[i].lst_lc_pro_capacitacion_personal;
                            for (int j = 0; j < lst_lc_pro_capacitacion_personal.Count; j++)
                            {
                                DB.lc_pro_capacitacion_personal.Add(lst_lc_pro_capacitacion_personal[j]);
                            }
                            DB.lc_pro_capacitacion.Add(list[i]);
                        }
                    }
                    DB.SaveChanges();
                    if (b_subir_cont == true)
                        ContadorSubir();
                    else
                        Contador("procapacitacion", "Capacitaciones", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                if (b_subir_cont == true)
                    ContadorSubir();
                else
                    Contador("procapacitacion", "Capacitaciones", "");
            }
        }

        /// <summary>
        /// async void click handler. With no connection it only shows the error popup; if the
        /// confirmation is declined, nothing else happens.
        /// </summary>
        private async void btnSUBIR_Clicked(object sender, EventArgs e)
        {
            if (VerificarConexion())
            {
                ent_mensaje mensaje = new ent_mensaje
                {
                    tip_mensaje = "INF",
                    tit_mensaje = "Confirmar Sincronización",
                    tex_mensaje = "¿Desea Sincronizar datos del dispositivo móvil con la nube?"
                };

                if (await new pg_confirmacion(mensaje).Show())
                {
                    // The loading popup is shown before the uploads start and is not popped in
                    // this method.
                    await Navigation.PushPopupAsync(loadingPage, true);
                    // The onLine* calls are made before BajarProcesos starts the downloads;
                    // onLineProHallazgo is passed an empty string.
                    Syncr.onLineProVeoRegistro();

                    Syncr.onLineProHallazgo("");

                    Syncr.onLineProChkRegistro();

                    Syncr.onLineProTemperatura();

                    Syncr.onLineProOrden();

                    // BajarProcesos returns as soon as its tasks are queued, so the navigation
                    // below happens while the downloads are still running.
                    BajarProcesos();
                    await Navigation.PushModalAsync(new MasterDetailPage1("pg_empresa", null));
                }
                else
                {
                }
            }
            else
            {
                MostrarPopup();
            }
        }

        /// <summary>
        /// Syncr.EliminarProcesosSincronizados runs synchronously before any download starts.
        /// b_subir_cont is set before the tasks are queued, so each of the twelve downloads started
        /// here routes completion to ContadorSubir on success or failure. The tasks are not
        /// awaited; they run in parallel, finish in any order, and each queues its database writes
        /// to the main thread.
        /// </summary>
        void BajarProcesos()
        {
            Syncr.EliminarProcesosSincronizados();

            b_subir_cont = true;

            Task.Run(() =>
            {
                Bajar_ProHallazgo();
            });
            Task.Run(() =>
            {
                Bajar_ProVeoRegistro();
            });
            Task.Run(() =>
            {
                Bajar_ProSafeRegistro();
            });

            Task.Run(() =>
            {
                Bajar_ProInspeccion();
            });
            Task.Run(() =>
            {
                Bajar_ProHallazgoGrupo();
            });
            Task.Run(() =>
            {
                Bajar_ProTarea();
            });
            Task.Run(() =>
            {
                Bajar_ProIncidente();
            });

            Task.Run(() =>
            {
                Bajar_ProChkRegistro();
            });
            Task.Run(() =>
            {
                Bajar_ProOpt();
            });

            Task.Run(() =>
            {
                Bajar_ProIas();
            });
            Task.Run(() =>
            {
                Bajar_ProRoc();
            });
            Task.Run(() =>
            {
                Bajar_ProCapacitacion();
            });
        }

        /// <summary>
        /// Stores the popup in VarGlobal._mensaje before pushing it; async void, so callers
        /// continue without waiting for the push.
        /// </summary>
        private async void MostrarPopup()
        {
            VarGlobal._mensaje = new pg_mensaje(new ent_mensaje
            {
                tip_mensaje = "ERR",
                tit_mensaje = "Error de Conexión",
                tex_mensaje = "Verifica tu conexión a internet"
            });
            await Navigation.PushPopupAsync(VarGlobal._mensaje, true);
        }

        /// <summary>
        /// Sets lblNum's text as a side effect, then returns false only when CrossConnectivity
        /// reports no network connection; the server itself is not contacted.
        /// </summary>
        private bool VerificarConexion()
        {
            bool VarRetorno = true;
            lblNum.Text = "Verificando Conexión a Internet ...";
            if (!CrossConnectivity.Current.IsConnected)
            {
                VarRetorno = false;
            }

            return VarRetorno;
        }

        /// <summary>
        /// Selects local VEO records whose trimmed cod_veoregistro is shorter than 12 characters: a
        /// 5-character code qualifies, a 12-character one does not. A null code would throw on
        /// Trim.
        /// </summary>
        private void VerificaVeoRegistro()
        {
            lc_pro_veoregistro_Data obj = new lc_pro_veoregistro_Data();
            List<lc_pro_veoregistro> lista = obj.Listar().Where(x => x.cod_veoregistro.Trim().Length < 12).ToList();

            for (int i = 0; i < lista.Count; i++)
            {
                // procesando is cleared and saved for each selected record before the upload task
                // is started.
                lista[i].procesando = false;
                obj.ModificarEstado(lista[i]);
            }

            // Fire-and-forget: the upload runs on a background thread and the method returns at
            // once.
            Task.Run(() =>
            {
                Syncr.onLineProVeoRegistro();
            });
        }

        /// <summary>
        /// Same reset-and-upload steps as VerificaVeoRegistro for SAFE records, using
        /// cod_saferegistro and Syncr.onLineProSafeRegistro.
        /// </summary>
        private void VerificaSafeRegistro()
        {
            lc_pro_saferegistro_Data obj = new lc_pro_saferegistro_Data();
            List<lc_pro_saferegistro> lista = obj.Listar().Where(x => x.cod_saferegistro.Trim().Length < 12).ToList();

            for (int i = 0; i < lista.Count; i++)
            {
                lista[i].procesando = false;
                obj.ModificarEstado(lista[i]);
            }

            Task.Run(() =>
            {
                Syncr.onLineProSafeRegistro();
            });
        }

        /// <summary>
        /// Same reset-and-upload steps for hallazgos, using cod_hallazgo and
        /// Syncr.onLineProHallazgo with an empty string, as in btnSUBIR_Clicked.
        /// </summary>
        private void VerificaHallazgos()
        {
            lc_pro_hallazgo_Data obj = new lc_pro_hallazgo_Data();
            List<lc_pro_hallazgo> lista = obj.Listar().Where(x => x.cod_hallazgo.Trim().Length < 12).ToList();

            for (int i = 0; i < lista.Count; i++)
            {
                lista[i].procesando = false;
                obj.ModificarEstado(lista[i]);
            }

            Task.Run(() =>
            {
                Syncr.onLineProHallazgo("");
            });
        }
    }
}
