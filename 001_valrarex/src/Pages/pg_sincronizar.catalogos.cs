/*
 * Pulls catalog and lookup tables from the server one table at a time and rebuilds the matching
 * local tables on the device. Each Bajar_ method sends an lc_acc_usuario to the pro_sincronizar
 * endpoint. That object carries VarGlobal.cod_usuario and a table key in tip_tabla. The method
 * reads the JSON reply synchronously and deserializes it into a list of the local entity type. The
 * local write then runs on the main thread: the table's o_..._Data.Eliminar() is called, each row
 * is added to the DB context, and one SaveChanges commits the batch. Each method reports to
 * Contador with the table key, a display label, and either the elapsed time or an empty string
 * when the server did not return a success status.
 */
using valrarex.Data.ORM;
using valrarex.Recursos;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.NetworkInformation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages
{
    public partial class pg_sincronizar : ContentPage
    {
        /// <summary>
        /// Refreshes the local personnel table from the server's cat_personal rows. Each downloaded
        /// row is copied into a new lc_cat_personal through the seven properties listed below, so
        /// any other property in the JSON is left at its default in the stored entity.
        /// </summary>
        private void Bajar_Personal()
        {
            // The start time is taken before the HTTP call, so the reported duration covers the
            // request, the JSON parse, the wait for the main thread and the database commit.
            DateTime dt_ini = DateTime.Now;
            // The request body names the user and the table; tip_tabla is the only value that
            // differs between the requests of the Bajar_ methods.
            var datos =
                new lc_acc_usuario
                {
                    cod_usuario = VarGlobal.cod_usuario,
                    tip_tabla = "cat_personal",
                };

            // LoadWebApiPost returns the response itself rather than a Task, so execution waits
            // here until the response is available.
            HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_sincronizar", datos);

            // Only the HTTP status is checked. A success status whose body is not a JSON array of
            // these rows throws during deserialization on this thread, before any local table is
            // touched.
            if (response.IsSuccessStatusCode)
            {
                // .Result blocks the calling thread until the whole body has been read; if this
                // runs on the UI thread, the interface is held up for that time.
                string jsonString = response.Content.ReadAsStringAsync().Result;
                // DeserializeObject returns null for a JSON null or an empty body. In that case,
                // the Count access in the loop throws inside the main-thread callback rather than
                // here.
                var ListaObtenida = JsonConvert.DeserializeObject<List<lc_cat_personal>>(jsonString); //COMVERTIMOS EN LISTA
                // The database work is queued to the main thread, so it may not have run yet when
                // Bajar_Personal returns. A caller cannot assume the table is rebuilt at that
                // point.
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Eliminar runs before any Add, so whatever it removes cannot include the rows
                    // downloaded in this pass. If anything later in this callback throws, the
                    // SaveChanges and Contador calls below are never reached.
                    o_cat_personal_Data.Eliminar();

                    // An empty list skips the loop entirely; SaveChanges and Contador still run,
                    // so an empty download is still reported with a time.
                    for (int i = 0; i < ListaObtenida.Count; i++)
                    {
                        // A fresh entity is built instead of adding the deserialized object, and
                        // only the properties assigned here are carried over.
                        var DO = new lc_cat_personal
                        {
                            cod_empresa = ListaObtenida[i].cod_empresa,
                            cod_personal = ListaObtenida[i].cod_personal,
                            nom_personal = ListaObtenida[i].nom_personal,
                            num_personal = ListaObtenida[i].num_personal,
                            eml_personal = ListaObtenida[i].eml_personal,
                            loc_compania = ListaObtenida[i].loc_compania,
                            tex_personal = ListaObtenida[i].tex_personal,
                        };
                        // Add only stages the entity in the context; nothing is written until
                        // SaveChanges runs after the loop.
                        DB.lc_cat_personal.Add(DO);
                    }

                    // One SaveChanges commits every staged row together, rather than one call per
                    // row.
                    DB.SaveChanges();


                    // Milliseconds is the millisecond component of the TimeSpan, from 0 to 999,
                    // not the total elapsed time. For example, 2.340 s elapsed is passed as "340".
                    Contador("cat_personal", @"Personal", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                // On a non-success status, no local table is touched and the time is passed as an
                // empty string. The success path always passes a string of digits, so the two
                // outcomes reach Contador with distinguishable values.
                Contador("cat_personal", @"Personal", "");
            }
        }

        /// <summary>
        /// Refreshes cat_misdatos. Unlike Bajar_Personal, it stages the deserialized
        /// lc_cat_misdatos objects themselves after setting a flag on each one.
        /// </summary>
        private void Bajar_MisDatos()
        {
            DateTime dt_ini = DateTime.Now;
            var datos =
                new lc_acc_usuario
                {
                    cod_usuario = VarGlobal.cod_usuario,
                    tip_tabla = "cat_misdatos",
                };

            HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_sincronizar", datos);

            if (response.IsSuccessStatusCode)
            {
                string jsonString = response.Content.ReadAsStringAsync().Result;
                var ListaObtenida = JsonConvert.DeserializeObject<List<lc_cat_misdatos>>(jsonString); //COMVERTIMOS EN LISTA
                Device.BeginInvokeOnMainThread(() =>
                {
                    o_cat_misdatos_Data.Eliminar();

                    for (int i = 0; i < ListaObtenida.Count; i++)
                    {
                        // Every downloaded row is staged with sincronizado set to true, whatever
                        // value the JSON held for it.
                        ListaObtenida[i].sincronizado = true;
                        // The deserialized object itself becomes the tracked entity, so every
                        // property the JSON filled in is stored, not a chosen subset.
                        DB.lc_cat_misdatos.Add(ListaObtenida[i]);
                    }

                    DB.SaveChanges();
                    // The key cat_misdatos and the label Mis Datos are the same pair passed on the
                    // failure path, so both outcomes reach Contador under the same names.
                    Contador("cat_misdatos", @"Mis Datos", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                Contador("cat_misdatos", @"Mis Datos", "");
            }
        }

        /// <summary>
        /// Rebuilds three related local tables from one download: activities, each activity's
        /// risks, and each activity's equipment types. The server nests the children in lst_riesgo
        /// and lst_equipotipo on each activity. All three Eliminar calls run before the loop, and
        /// the single SaveChanges at the end commits the three tables together.
        /// </summary>
        private void Bajar_Actividad()
        {
            DateTime dt_ini = DateTime.Now;
            var datos =
                new lc_acc_usuario
                {
                    cod_usuario = VarGlobal.cod_usuario,
                    tip_tabla = "cat_actividad",
                };

            HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_sincronizar", datos);

            if (response.IsSuccessStatusCode)
            {
                string jsonString = response.Content.ReadAsStringAsync().Result;
                var ListaObtenida = JsonConvert.DeserializeObject<List<lc_cat_actividad>>(jsonString); //COMVERTIMOS EN LISTA
                Device.BeginInvokeOnMainThread(() =>
                {
                    // The three Eliminar calls come before the loop because the loop stages rows
                    // for all three of these tables.
                    o_cat_actividad_Data.Eliminar();
                    o_cat_actividad_riesgo_Data.Eliminar();
                    o_cat_actividad_equipotipo_Data.Eliminar();

                    for (int i = 0; i < ListaObtenida.Count; i++)
                    {
                        // Only the four activity properties listed here are copied. The nested
                        // lists are read from the deserialized object below and stored as separate
                        // rows, not through this entity.
                        var DO = new lc_cat_actividad
                        {
                            cod_empresa = ListaObtenida[i].cod_empresa,
                            cod_actividad = ListaObtenida[i].cod_actividad,
                            nom_actividad = ListaObtenida[i].nom_actividad,
                            des_actividad = ListaObtenida[i].des_actividad,
                        };
                        DB.lc_cat_actividad.Add(DO);

                        List<lc_cat_actividad_riesgo> lr = new List<lc_cat_actividad_riesgo>();
                        // If lst_riesgo is null for any activity, the Count access below throws
                        // inside the main-thread callback and SaveChanges is never reached.
                        lr = ListaObtenida[i].lst_riesgo;
                        for (int j = 0; j < lr.Count; j++)
                        {
                            // Each risk row keeps the cod_actividad sent inside the nested object,
                            // not the parent's code. Its link to the activity therefore depends on
                            // the server filling that field.
                            var DOR = new lc_cat_actividad_riesgo
                            {
                                cod_empresa = lr[j].cod_empresa,
                                cod_actividad = lr[j].cod_actividad,
                                cod_riesgo = lr[j].cod_riesgo,
                                nom_riesgo = lr[j].nom_riesgo,
                            };
                            DB.lc_cat_actividad_riesgo.Add(DOR);
                        }

                        List<lc_cat_actividad_equipotipo> let = new List<lc_cat_actividad_equipotipo>();
                        // The same rule applies to lst_equipotipo: a null list for any activity
                        // throws on Count and stops the whole batch.
                        let = ListaObtenida[i].lst_equipotipo;
                        for (int x = 0; x < let.Count; x++)
                        {
                            var DOE = new lc_cat_actividad_equipotipo
                            {
                                cod_empresa = let[x].cod_empresa,
                                cod_unidad = let[x].cod_unidad,
                                cod_actividad = let[x].cod_actividad,
                                nom_actividad = ListaObtenida[i].nom_actividad,
                                cod_equipotipo = let[x].cod_equipotipo,
                                nom_equipotipo = let[x].nom_equipotipo,
                                cod_veoplantilla = let[x].cod_veoplantilla,
                                nom_veoplantilla = let[x].nom_veoplantilla,
                            };
                            DB.lc_cat_actividad_equipotipo.Add(DOE);
                        }

                    }

                    // This one SaveChanges commits activities, risks and equipment types together.
                    // A throw anywhere in the loop leaves all three sets of new rows uncommitted
                    // by this method.
                    DB.SaveChanges();
                    Contador("cat_actividad", @"Actividad", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                Contador("cat_actividad", @"Actividad", "");
            }
        }

        /// <summary>
        /// Refreshes cat_compania, copying four properties of each downloaded lc_cat_compania,
        /// including loc_compania, into a new entity before staging it.
        /// </summary>
        private void Bajar_Compania()
        {
            DateTime dt_ini = DateTime.Now;
            var datos =
                new lc_acc_usuario
                {
                    cod_usuario = VarGlobal.cod_usuario,
                    tip_tabla = "cat_compania",
                };

            HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_sincronizar", datos);

            if (response.IsSuccessStatusCode)
            {
                string jsonString = response.Content.ReadAsStringAsync().Result;
                var ListaObtenida = JsonConvert.DeserializeObject<List<lc_cat_compania>>(jsonString); //COMVERTIMOS EN LISTA
                Device.BeginInvokeOnMainThread(() =>
                {
                    o_cat_compania_Data.Eliminar();

                    for (int i = 0; i < ListaObtenida.Count; i++)
                    {
                        var DO = new lc_cat_compania
                        {
                            cod_empresa = ListaObtenida[i].cod_empresa,
                            cod_compania = ListaObtenida[i].cod_compania,
                            nom_compania = ListaObtenida[i].nom_compania,
                            loc_compania = ListaObtenida[i].loc_compania,
                        };
                        DB.lc_cat_compania.Add(DO);
                    }

                    DB.SaveChanges();
                    // dt_ini is captured by the lambda, so the stop time is read when the callback
                    // runs on the main thread, not when the download finished.
                    Contador("cat_compania", @"Compañía", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                Contador("cat_compania", @"Compañía", "");
            }
        }
        /// <summary>
        /// Refreshes cat_comportamiento, copying the behavior code and name together with
        /// cod_tbltipo and nom_tbltipo for each row.
        /// </summary>
        private void Bajar_Comportamiento()
        {
            DateTime dt_ini = DateTime.Now;
            var datos =
                new lc_acc_usuario
                {
                    cod_usuario = VarGlobal.cod_usuario,
                    tip_tabla = "cat_comportamiento",
                };

            HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_sincronizar", datos);

            if (response.IsSuccessStatusCode)
            {
                string jsonString = response.Content.ReadAsStringAsync().Result;
                var ListaObtenida = JsonConvert.DeserializeObject<List<lc_cat_comportamiento>>(jsonString); //COMVERTIMOS EN LISTA
                Device.BeginInvokeOnMainThread(() =>
                {
                    o_cat_comportamiento_Data.Eliminar();

                    for (int i = 0; i < ListaObtenida.Count; i++)
                    {
                        var DO = new lc_cat_comportamiento
                        {
                            cod_empresa = ListaObtenida[i].cod_empresa,
                            cod_comportamiento = ListaObtenida[i].cod_comportamiento,
                            nom_comportamiento = ListaObtenida[i].nom_comportamiento,
                            cod_tbltipo = ListaObtenida[i].cod_tbltipo,
                            nom_tbltipo = ListaObtenida[i].nom_tbltipo,
                        };
                        // Only the five properties assigned above reach the stored entity; any
                        // other property on the downloaded object is left at its default.
                        DB.lc_cat_comportamiento.Add(DO);
                    }

                    DB.SaveChanges();
                    Contador("cat_comportamiento", @"Comportamiento", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                Contador("cat_comportamiento", @"Comportamiento", "");
            }
        }
        /// <summary>
        /// Refreshes cat_peligro by staging the deserialized objects directly, so the properties
        /// are stored as received.
        /// </summary>
        private void Bajar_Peligro()
        {
            DateTime dt_ini = DateTime.Now;
            var datos =
                new lc_acc_usuario
                {
                    cod_usuario = VarGlobal.cod_usuario,
                    tip_tabla = "cat_peligro",
                };

            HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_sincronizar", datos);

            if (response.IsSuccessStatusCode)
            {
                string jsonString = response.Content.ReadAsStringAsync().Result;
                var ListaObtenida = JsonConvert.DeserializeObject<List<lc_cat_peligro>>(jsonString); //COMVERTIMOS EN LISTA
                Device.BeginInvokeOnMainThread(() =>
                {
                    o_cat_peligro_Data.Eliminar();

                    for (int i = 0; i < ListaObtenida.Count; i++)
                    {
                        // No de-duplication is done here; each element of the JSON array becomes
                        // one staged row.
                        DB.lc_cat_peligro.Add(ListaObtenida[i]);
                    }

                    DB.SaveChanges();
                    Contador("cat_peligro", @"Peligros", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                Contador("cat_peligro", @"Peligros", "");
            }
        }
        /// <summary>
        /// Refreshes cat_ocurrencia using the same direct-add steps as Bajar_Peligro.
        /// </summary>
        private void Bajar_Ocurrencia()
        {
            DateTime dt_ini = DateTime.Now;
            var datos =
                new lc_acc_usuario
                {
                    cod_usuario = VarGlobal.cod_usuario,
                    tip_tabla = "cat_ocurrencia",
                };

            HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_sincronizar", datos);

            if (response.IsSuccessStatusCode)
            {
                string jsonString = response.Content.ReadAsStringAsync().Result;
                var ListaObtenida = JsonConvert.DeserializeObject<List<lc_cat_ocurrencia>>(jsonString); //COMVERTIMOS EN LISTA
                Device.BeginInvokeOnMainThread(() =>
                {
                    o_cat_ocurrencia_Data.Eliminar();

                    for (int i = 0; i < ListaObtenida.Count; i++)
                    {
                        DB.lc_cat_ocurrencia.Add(ListaObtenida[i]);
                    }

                    DB.SaveChanges();
                    Contador("cat_ocurrencia", @"Ocurrencias", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                Contador("cat_ocurrencia", @"Ocurrencias", "");
            }
        }
        /// <summary>
        /// Refreshes cat_ocurrencia_sisgestion. Four places must all refer to the same table: the
        /// tip_tabla string, the Eliminar owner, the DbSet and the Contador key. Only these
        /// literals and names tie them together, so a rename must touch all four.
        /// </summary>
        private void Bajar_OcurrenciaSisGestion()
        {
            DateTime dt_ini = DateTime.Now;
            var datos =
                new lc_acc_usuario
                {
                    cod_usuario = VarGlobal.cod_usuario,
                    tip_tabla = "cat_ocurrencia_sisgestion",
                };

            HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_sincronizar", datos);

            if (response.IsSuccessStatusCode)
            {
                string jsonString = response.Content.ReadAsStringAsync().Result;
                var ListaObtenida = JsonConvert.DeserializeObject<List<lc_cat_ocurrencia_sisgestion>>(jsonString); //COMVERTIMOS EN LISTA
                Device.BeginInvokeOnMainThread(() =>
                {
                    o_cat_ocurrencia_sisgestion_Data.Eliminar();

                    for (int i = 0; i < ListaObtenida.Count; i++)
                    {
                        DB.lc_cat_ocurrencia_sisgestion.Add(ListaObtenida[i]);
                    }

                    DB.SaveChanges();
                    // The label contains accented characters, as do several others here; they are
                    // passed to Contador unchanged.
                    Contador("cat_ocurrencia_sisgestion", @"Ocurrencias Sistema de Gestión", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                Contador("cat_ocurrencia_sisgestion", @"Ocurrencias Sistema de Gestión", "");
            }
        }
        /// <summary>
        /// Refreshes cat_ocurrencia_lugartipo, staging the deserialized objects directly.
        /// </summary>
        private void Bajar_OcurrenciaLugarTipo()
        {
            DateTime dt_ini = DateTime.Now;
            var datos =
                new lc_acc_usuario
                {
                    cod_usuario = VarGlobal.cod_usuario,
                    tip_tabla = "cat_ocurrencia_lugartipo",
                };

            HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_sincronizar", datos);

            if (response.IsSuccessStatusCode)
            {
                string jsonString = response.Content.ReadAsStringAsync().Result;
                var ListaObtenida = JsonConvert.DeserializeObject<List<lc_cat_ocurrencia_lugartipo>>(jsonString); //COMVERTIMOS EN LISTA
                Device.BeginInvokeOnMainThread(() =>
                {
                    o_cat_ocurrencia_lugartipo_Data.Eliminar();

                    for (int i = 0; i < ListaObtenida.Count; i++)
                    {
                        DB.lc_cat_ocurrencia_lugartipo.Add(ListaObtenida[i]);
                    }

                    DB.SaveChanges();
                    Contador("cat_ocurrencia_lugartipo", @"Ocurrencias - Tipos de Lugares", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                Contador("cat_ocurrencia_lugartipo", @"Ocurrencias - Tipos de Lugares", "");
            }
        }
        /// <summary>
        /// Refreshes cat_ocurrencia_labortipo, staging the deserialized objects directly.
        /// </summary>
        private void Bajar_OcurrenciaLaborTipo()
        {
            DateTime dt_ini = DateTime.Now;
            var datos =
                new lc_acc_usuario
                {
                    cod_usuario = VarGlobal.cod_usuario,
                    tip_tabla = "cat_ocurrencia_labortipo",
                };

            HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_sincronizar", datos);

            if (response.IsSuccessStatusCode)
            {
                string jsonString = response.Content.ReadAsStringAsync().Result;
                var ListaObtenida = JsonConvert.DeserializeObject<List<lc_cat_ocurrencia_labortipo>>(jsonString); //COMVERTIMOS EN LISTA
                Device.BeginInvokeOnMainThread(() =>
                {
                    o_cat_ocurrencia_labortipo_Data.Eliminar();

                    for (int i = 0; i < ListaObtenida.Count; i++)
                    {
                        DB.lc_cat_ocurrencia_labortipo.Add(ListaObtenida[i]);
                    }

                    DB.SaveChanges();
                    Contador("cat_ocurrencia_labortipo", @"Ocurrencias - Tipos de Labores", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                Contador("cat_ocurrencia_labortipo", @"Ocurrencias - Tipos de Labores", "");
            }
        }
        /// <summary>
        /// Refreshes cat_ocurrencia_equipotipo. This is a different table from
        /// lc_cat_actividad_equipotipo, which only Bajar_Actividad fills.
        /// </summary>
        private void Bajar_OcurrenciaEquipoTipo()
        {
            DateTime dt_ini = DateTime.Now;
            var datos =
                new lc_acc_usuario
                {
                    cod_usuario = VarGlobal.cod_usuario,
                    tip_tabla = "cat_ocurrencia_equipotipo",
                };

            HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_sincronizar", datos);

            if (response.IsSuccessStatusCode)
            {
                string jsonString = response.Content.ReadAsStringAsync().Result;
                var ListaObtenida = JsonConvert.DeserializeObject<List<lc_cat_ocurrencia_equipotipo>>(jsonString); //COMVERTIMOS EN LISTA
                Device.BeginInvokeOnMainThread(() =>
                {
                    o_cat_ocurrencia_equipotipo_Data.Eliminar();

                    for (int i = 0; i < ListaObtenida.Count; i++)
                    {
                        DB.lc_cat_ocurrencia_equipotipo.Add(ListaObtenida[i]);
                    }

                    DB.SaveChanges();
                    Contador("cat_ocurrencia_equipotipo", @"Ocurrencias - Tipos de Equipos", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                Contador("cat_ocurrencia_equipotipo", @"Ocurrencias - Tipos de Equipos", "");
            }
        }
        /// <summary>
        /// Refreshes cat_labor through the same sequence as the other methods, with the start time
        /// held in dt_ini_lb.
        /// </summary>
        private void Bajar_Labor()
        {
            DateTime dt_ini_lb = DateTime.Now;
            var datos =
                new lc_acc_usuario
                {
                    cod_usuario = VarGlobal.cod_usuario,
                    tip_tabla = "cat_labor",
                };

            HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_sincronizar", datos);

            if (response.IsSuccessStatusCode)
            {
                string jsonString = response.Content.ReadAsStringAsync().Result;
                var ListaObtenida = JsonConvert.DeserializeObject<List<lc_cat_labor>>(jsonString); //COMVERTIMOS EN LISTA
                Device.BeginInvokeOnMainThread(() =>
                {
                    o_cat_labor_Data.Eliminar();

                    for (int i = 0; i < ListaObtenida.Count; i++)
                    {
                        DB.lc_cat_labor.Add(ListaObtenida[i]);
                    }

                    DB.SaveChanges();
                    // The elapsed value is measured from dt_ini_lb, the start time captured at the
                    // top of this method.
                    Contador("cat_labor", @"Labores", (DateTime.Now - dt_ini_lb).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                Contador("cat_labor", @"Labores", "");
            }
        }

        /// <summary>
        /// Refreshes cat_lugar. It copies five properties, including cod_unidad and cod_lugartipo,
        /// into new lc_cat_lugar entities rather than staging the downloaded objects.
        /// </summary>
        private void Bajar_Lugar()
        {
            DateTime dt_ini = DateTime.Now;
            var datos =
                new lc_acc_usuario
                {
                    cod_usuario = VarGlobal.cod_usuario,
                    tip_tabla = "cat_lugar",
                };

            HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_sincronizar", datos);

            if (response.IsSuccessStatusCode)
            {
                string jsonString = response.Content.ReadAsStringAsync().Result;
                var ListaObtenida = JsonConvert.DeserializeObject<List<lc_cat_lugar>>(jsonString); //COMVERTIMOS EN LISTA
                Device.BeginInvokeOnMainThread(() =>
                {
                    o_cat_lugar_Data.Eliminar();

                    for (int i = 0; i < ListaObtenida.Count; i++)
                    {
                        var DO = new lc_cat_lugar
                        {
                            cod_empresa = ListaObtenida[i].cod_empresa,
                            cod_unidad = ListaObtenida[i].cod_unidad,
                            cod_lugar = ListaObtenida[i].cod_lugar,
                            nom_lugar = ListaObtenida[i].nom_lugar,
                            cod_lugartipo = ListaObtenida[i].cod_lugartipo
                        };
                        DB.lc_cat_lugar.Add(DO);
                    }

                    DB.SaveChanges();
                    Contador("cat_lugar", @"Lugares", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                Contador("cat_lugar", @"Lugares", "");
            }
        }

        /// <summary>
        /// Refreshes cat_equipo, staging the deserialized objects directly.
        /// </summary>
        private void Bajar_Equipo()
        {
            DateTime dt_ini = DateTime.Now;
            var datos =
                new lc_acc_usuario
                {
                    cod_usuario = VarGlobal.cod_usuario,
                    tip_tabla = "cat_equipo",
                };

            HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_sincronizar", datos);

            if (response.IsSuccessStatusCode)
            {
                string jsonString = response.Content.ReadAsStringAsync().Result;
                var ListaObtenida = JsonConvert.DeserializeObject<List<lc_cat_equipo>>(jsonString); //COMVERTIMOS EN LISTA
                Device.BeginInvokeOnMainThread(() =>
                {
                    o_cat_equipo_Data.Eliminar();

                    for (int i = 0; i < ListaObtenida.Count; i++)
                    {
                        DB.lc_cat_equipo.Add(ListaObtenida[i]);
                    }

                    DB.SaveChanges();
                    Contador("cat_equipo", @"Equipos", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                Contador("cat_equipo", @"Equipos", "");
            }
        }
        /// <summary>
        /// Refreshes acc_menu through the same pro_sincronizar endpoint as the cat_ tables. The
        /// list is named lstMenu, but the steps are the same as in the other direct-add methods.
        /// </summary>
        private void Bajar_Menu()
        {
            DateTime dt_ini = DateTime.Now;
            var datos =
                new lc_acc_usuario
                {
                    cod_usuario = VarGlobal.cod_usuario,
                    tip_tabla = "acc_menu",
                };

            HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_sincronizar", datos);

            if (response.IsSuccessStatusCode)
            {
                string jsonString = response.Content.ReadAsStringAsync().Result;
                var lstMenu = JsonConvert.DeserializeObject<List<lc_acc_menu>>(jsonString); //COMVERTIMOS EN LISTA
                Device.BeginInvokeOnMainThread(() =>
                {
                    o_acc_menu_Data.Eliminar();

                    for (int i = 0; i < lstMenu.Count; i++)
                    {
                        DB.lc_acc_menu.Add(lstMenu[i]);
                    }

                    DB.SaveChanges();
                    Contador("acc_menu", @"Menú", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                Contador("acc_menu", @"Menú", "");
            }
        }
        /// <summary>
        /// Refreshes aux_tbldetalle, staging the deserialized lc_aux_tbldetalle objects directly
        /// and reporting them under the label Auxiliares.
        /// </summary>
        private void Bajar_TblDetalle()
        {
            DateTime dt_ini = DateTime.Now;
            var datos =
                new lc_acc_usuario
                {
                    cod_usuario = VarGlobal.cod_usuario,
                    tip_tabla = "aux_tbldetalle",
                };

            HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_sincronizar", datos);

            if (response.IsSuccessStatusCode)
            {
                string jsonString = response.Content.ReadAsStringAsync().Result;
                var ListaObtenida = JsonConvert.DeserializeObject<List<lc_aux_tbldetalle>>(jsonString); //COMVERTIMOS EN LISTA
                Device.BeginInvokeOnMainThread(() =>
                {
                    o_aux_tbldetalle_Data.Eliminar();

                    for (int i = 0; i < ListaObtenida.Count; i++)
                    {
                        DB.lc_aux_tbldetalle.Add(ListaObtenida[i]);
                    }

                    DB.SaveChanges();
                    Contador("aux_tbldetalle", @"Auxiliares", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                Contador("aux_tbldetalle", @"Auxiliares", "");
            }
        }
        /// <summary>
        /// Refreshes cat_riesgo. This is separate from lc_cat_actividad_riesgo, whose rows come
        /// nested in the activity download of Bajar_Actividad.
        /// </summary>
        private void Bajar_Riesgo()
        {
            DateTime dt_ini = DateTime.Now;
            var datos =
                new lc_acc_usuario
                {
                    cod_usuario = VarGlobal.cod_usuario,
                    tip_tabla = "cat_riesgo",
                };

            HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_sincronizar", datos);

            if (response.IsSuccessStatusCode)
            {
                string jsonString = response.Content.ReadAsStringAsync().Result;
                var ListaObtenida = JsonConvert.DeserializeObject<List<lc_cat_riesgo>>(jsonString); //COMVERTIMOS EN LISTA
                Device.BeginInvokeOnMainThread(() =>
                {
                    o_cat_riesgo_Data.Eliminar();

                    for (int i = 0; i < ListaObtenida.Count; i++)
                    {
                        DB.lc_cat_riesgo.Add(ListaObtenida[i]);
                    }

                    DB.SaveChanges();
                    Contador("cat_riesgo", @"Riesgos", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                Contador("cat_riesgo", @"Riesgos", "");
            }
        }
        /// <summary>
        /// Refreshes cat_residuo, staging the deserialized objects directly.
        /// </summary>
        private void Bajar_Residuo()
        {
            DateTime dt_ini = DateTime.Now;
            var datos =
                new lc_acc_usuario
                {
                    cod_usuario = VarGlobal.cod_usuario,
                    tip_tabla = "cat_residuo",
                };

            HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_sincronizar", datos);

            if (response.IsSuccessStatusCode)
            {
                string jsonString = response.Content.ReadAsStringAsync().Result;
                var ListaObtenida = JsonConvert.DeserializeObject<List<lc_cat_residuo>>(jsonString); //COMVERTIMOS EN LISTA
                Device.BeginInvokeOnMainThread(() =>
                {
                    o_cat_residuo_Data.Eliminar();

                    for (int i = 0; i < ListaObtenida.Count; i++)
                    {
                        DB.lc_cat_residuo.Add(ListaObtenida[i]);
                    }

                    DB.SaveChanges();
                    Contador("cat_residuo", @"Residuo", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                Contador("cat_residuo", @"Residuo", "");
            }
        }
        /// <summary>
        /// Refreshes acc_unidad_severidadpot. The method name is abbreviated, but the table key,
        /// DbSet and Contador key all use the full table name.
        /// </summary>
        private void Bajar_SevPote()
        {
            DateTime dt_ini = DateTime.Now;
            var datos =
                new lc_acc_usuario
                {
                    cod_usuario = VarGlobal.cod_usuario,
                    tip_tabla = "acc_unidad_severidadpot",
                };

            HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_sincronizar", datos);

            if (response.IsSuccessStatusCode)
            {
                string jsonString = response.Content.ReadAsStringAsync().Result;
                var ListaObtenida = JsonConvert.DeserializeObject<List<lc_acc_unidad_severidadpot>>(jsonString); //COMVERTIMOS EN LISTA
                Device.BeginInvokeOnMainThread(() =>
                {

                    // As in every other method, Eliminar runs on the main thread, inside the same
                    // callback as the Add calls and SaveChanges.
                    o_acc_unidad_severidadpot_Data.Eliminar();

                    for (int i = 0; i < ListaObtenida.Count; i++)
                    {
                        DB.lc_acc_unidad_severidadpot.Add(ListaObtenida[i]);
                    }

                    DB.SaveChanges();
                    Contador("acc_unidad_severidadpot", @"Severidad Potencial", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                Contador("acc_unidad_severidadpot", @"Severidad Potencial", "");
            }
        }
        /// <summary>
        /// Refreshes acc_unidad_severidadreal using the same steps as Bajar_SevPote, against its
        /// own table.
        /// </summary>
        private void Bajar_SevReal()
        {
            DateTime dt_ini = DateTime.Now;
            var datos =
                new lc_acc_usuario
                {
                    cod_usuario = VarGlobal.cod_usuario,
                    tip_tabla = "acc_unidad_severidadreal",
                };

            HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_sincronizar", datos);

            if (response.IsSuccessStatusCode)
            {
                string jsonString = response.Content.ReadAsStringAsync().Result;
                var ListaObtenida = JsonConvert.DeserializeObject<List<lc_acc_unidad_severidadreal>>(jsonString); //COMVERTIMOS EN LISTA
                Device.BeginInvokeOnMainThread(() =>
                {
                    o_acc_unidad_severidadreal_Data.Eliminar();

                    for (int i = 0; i < ListaObtenida.Count; i++)
                    {
                        DB.lc_acc_unidad_severidadreal.Add(ListaObtenida[i]);
                    }

                    DB.SaveChanges();
                    Contador("acc_unidad_severidadreal", @"Severidad Real", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                Contador("acc_unidad_severidadreal", @"Severidad Real", "");
            }
        }

        /// <summary>
        /// Refreshes glb_inspecciontipo, staging the deserialized objects directly.
        /// </summary>
        private void Bajar_InspeccionTipo()
        {
            DateTime dt_ini = DateTime.Now;
            var datos =
                new lc_acc_usuario
                {
                    cod_usuario = VarGlobal.cod_usuario,
                    tip_tabla = "glb_inspecciontipo",
                };

            HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_sincronizar", datos);

            if (response.IsSuccessStatusCode)
            {
                string jsonString = response.Content.ReadAsStringAsync().Result;
                var ListaObtenida = JsonConvert.DeserializeObject<List<lc_glb_inspecciontipo>>(jsonString); //COMVERTIMOS EN LISTA
                Device.BeginInvokeOnMainThread(() =>
                {
                    o_glb_inspecciontipo_Data.Eliminar();
                    for (int i = 0; i < ListaObtenida.Count; i++)
                    {
                        DB.lc_glb_inspecciontipo.Add(ListaObtenida[i]);
                    }

                    DB.SaveChanges();
                    Contador("glb_inspecciontipo", @"Tipo Inspección", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                Contador("glb_inspecciontipo", @"Tipo Inspección", "");
            }
        }

        /// <summary>
        /// Refreshes aux_incidentetipo, staging the deserialized objects directly.
        /// </summary>
        private void Bajar_IncidenteTipo()
        {
            DateTime dt_ini = DateTime.Now;
            var datos =
                new lc_acc_usuario
                {
                    cod_usuario = VarGlobal.cod_usuario,
                    tip_tabla = "aux_incidentetipo",
                };

            HttpResponseMessage response = VarGlobal.LoadWebApiPost("pro_sincronizar", datos);

            if (response.IsSuccessStatusCode)
            {
                string jsonString = response.Content.ReadAsStringAsync().Result;
                var ListaObtenida = JsonConvert.DeserializeObject<List<lc_aux_incidentetipo>>(jsonString); //COMVERTIMOS EN LISTA
                Device.BeginInvokeOnMainThread(() =>
                {
                    o_aux_incidentetipo_Data.Eliminar();
                    for (int i = 0; i < ListaObtenida.Count; i++)
                    {
                        DB.lc_aux_incidentetipo.Add(ListaObtenida[i]);
                    }

                    DB.SaveChanges();
                    Contador("aux_incidentetipo", @"Incidente Tipo", (DateTime.Now - dt_ini).Milliseconds.ToString().Trim());
                });
            }
            else
            {
                // As on every failure path here, nothing local changes and Contador receives an
                // empty time string.
                Contador("aux_incidentetipo", @"Incidente Tipo", "");
            }
        }
    }
}
