/*
 * Exercises the OPT module from one login: the list with its edit and delete rules, building a new
 * OPT from a PETS, header validation, the step-by-step compliance walk, observed workers and
 * corrective tasks. Nuevo opens a session on a blank OPT built from the first PETS, Cabecera fills
 * every header field in the order save validates them, and Trabajador adds one observed worker
 * through its dialog. Checks read VarGlobal.pro_opt for unsaved state, lc_pro_opt_Data and
 * lc_pro_tarea_Data for local rows, and EnServidor for what was uploaded.
 */
using System;
using System.Linq;
using Xunit;
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Recursos;
using valrarex.Tests.Programa;

namespace valrarex.Tests.Modulos
{
    // OPT (observación planeada de tarea): J13–J18 en las páginas reales, desde la sesión iniciada de Andina del Sur (E00007)
    [Collection("BaseLocal")]
    public class OptTests
    {
        // el formulario de un OPT nuevo sobre el PETS "Izaje con grúa" (tres pasos calificables)
        static Sesion Nuevo()
        {
            // The session is returned open; the caller owns it and disposes it with using.
            var s = new Sesion("mrojas@andinadelsur.pe", "andina2024");
            s.Send("tap menu");
            s.Send("tap OPT");
            s.Send("tap btnNue");
            s.Send("row PetsListView 1");
            return s;
        }

        // la cabecera completa, con un trabajador observado
        static string Cabecera(Sesion s)
        {
            // Fills the header in the same order save checks it in J15 and ends by adding the
            // observed worker, so the returned screen is the one after that worker is saved.
            s.Send("tap lbDesTurno");
            s.Send("tap DIA");
            s.Send("type lbDesTarObservada Izaje de vigas");
            s.Send("tap lbDesTipoTarea");
            s.Send("tap Rutinaria");
            s.Send("tap lbDesAntecedente");
            s.Send("tap Sin antecedentes");
            s.Send("tap lbDesNivelRiesgo");
            s.Send("tap Alto");
            s.Send("tap pkTipoUbicacion");
            s.Send("tap Lugar");
            s.Send("row LugarListView 1");
            return Trabajador(s, 1);
        }

        /// <summary>
        /// i_fila is the PersonalListView row picked as the worker; the answers given here are
        /// stored as cap_tarea S, acc_tarea N and cod_tblexptarea 02, as J17 checks.
        /// </summary>
        static string Trabajador(Sesion s, int i_fila)
        {
            s.Send("tap fas-user-plus");
            s.Send("tap btnResponsable");
            s.Send("row PersonalListView " + i_fila);
            s.Send("tap pkCapacitado");
            s.Send("tap SI");
            s.Send("tap pkAccidentado");
            s.Send("tap NO");
            s.Send("tap pkExperiencia");
            s.Send("tap De 1 a 5 años");
            // A missing or repeated worker makes this save return an alert instead of the updated
            // form.
            return s.Send("tap btnGrabar");
        }

        /// <summary>
        /// Seeds two synced local OPTs, one open at 0.75 and one closed at 1; the list puts the
        /// closed one in row 1 and shows por_opt 0.75 as 75 %.
        /// </summary>
        [Fact]
        public void J13_lista_los_OPT_y_borra_solo_el_abierto()
        {
            using (var s = new Sesion("mrojas@andinadelsur.pe", "andina2024"))
            {
                var o_opt = new lc_pro_opt_Data();
                o_opt.Insertar(new lc_pro_opt { cod_empresa = "E00007", cod_unidad = "001", cod_opt = "PT2612-1", fec_opt = "10/12/2026 08:00:00", nom_pets = "PETS Abierto", cer_opt = "N", sincronizado = true, por_opt = 0.75m });
                o_opt.Insertar(new lc_pro_opt { cod_empresa = "E00007", cod_unidad = "001", cod_opt = "PT2612-2", fec_opt = "10/12/2026 09:00:00", nom_pets = "PETS Cerrado", cer_opt = "S", sincronizado = true, por_opt = 1m });
                s.Send("tap menu");
                string pantalla = s.Send("tap OPT");
                Assert.Contains("row 1: PETS Cerrado", pantalla);
                Assert.Contains("75 %", pantalla);

                // Editing row 1 is refused because it is closed, and deleting it is refused only
                // after the Si answer, so the closed check runs after the confirmation.
                Assert.Contains("El OPT no se puede modificar...", s.Send("tap fas-pen-square#1"));
                s.Send("answer Aceptar");
                Assert.Contains("¿Desea Eliminar OPT?", s.Send("tap far-trash-alt#1"));
                Assert.Contains("OPT se encuentra en estado cerrado...", s.Send("answer Si"));
                s.Send("tap ACEPTAR");
                // Deleting row 2, the open record, goes through, leaving only PT2612-2 in local
                // storage.
                s.Send("tap far-trash-alt#2");
                s.Send("answer Si");
                Assert.Equal("PT2612-2", new lc_pro_opt_Data().Listar().Single().cod_opt);
            }
        }

        [Fact]
        public void J14_elige_el_PETS_y_arma_el_OPT_con_sus_pasos_y_preguntas()
        {
            using (var s = Nuevo())
            {
                // Telefono.Screen reads the current screen without sending a command; Nuevo
                // already ended on the new form.
                string pantalla = s.Telefono.Screen;
                Assert.StartsWith("== pg_pro_opt_mnt: Nuevo OPT ==", pantalla);
                Assert.Contains("label lbDesPets: PETS Izaje con grúa", pantalla);
                Assert.Contains("label* lbNomEvaluador: María Rojas Huamán", pantalla);
                Assert.Contains("label: Guiar la carga con vientos", pantalla);
                Assert.Contains("label: ¿Usa el EPP adecuado para la tarea?", pantalla);
                // el código local: PT + año y mes + correlativo
                Assert.Equal("PT" + DateTime.Now.ToString("yyMM") + "-1", VarGlobal.pro_opt.cod_opt);
                // All three steps of the PETS start marked as complied, with cum_paso 1.
                Assert.Equal(3, VarGlobal.pro_opt.lst_lc_pro_opt_paso.Count(x => x.cum_paso == 1));
            }
        }

        [Fact]
        public void J14_otro_PETS_tras_volver_reemplaza_los_pasos_y_preguntas()
        {
            using (var s = new Sesion("mrojas@andinadelsur.pe", "andina2024"))
            {
                s.Send("tap menu");
                s.Send("tap OPT");
                s.Send("tap btnNue");
                s.Send("row PetsListView 2");
                // back returns to the PETS list; after choosing another PETS the counts must match
                // PETS 1 alone, so the earlier steps and questions are replaced rather than added
                // to.
                s.Send("back");
                s.Send("row PetsListView 1");
                Assert.Equal(3, VarGlobal.pro_opt.lst_lc_pro_opt_paso.Count);
                Assert.Equal(3, VarGlobal.pro_opt.lst_lc_pro_opt_tblpregunta.Count);
            }
        }

        [Fact]
        public void J15_valida_en_orden_y_graba_el_OPT()
        {
            using (var s = Nuevo())
            {
                // Each save reports only the first missing header field, in the order turno, tarea
                // observada, tipo de tarea, antecedente, nivel de riesgo, ubicación, trabajadores;
                // every alert is closed with ACEPTAR before that field is filled.
                Assert.Contains("Seleccionar Turno...", s.Send("tap btn_Grabar"));
                s.Send("tap ACEPTAR");
                s.Send("tap lbDesTurno");
                s.Send("tap DIA");
                Assert.Contains("Ingresar Tarea Observada...", s.Send("tap btn_Grabar"));
                s.Send("tap ACEPTAR");
                s.Send("type lbDesTarObservada Izaje de vigas");
                Assert.Contains("Ingresar Tipo de Tarea...", s.Send("tap btn_Grabar"));
                s.Send("tap ACEPTAR");
                s.Send("tap lbDesTipoTarea");
                s.Send("tap Rutinaria");
                Assert.Contains("Ingresar Antecedente...", s.Send("tap btn_Grabar"));
                s.Send("tap ACEPTAR");
                s.Send("tap lbDesAntecedente");
                s.Send("tap Sin antecedentes");
                Assert.Contains("Ingresar Nivel de Riesgo...", s.Send("tap btn_Grabar"));
                s.Send("tap ACEPTAR");
                s.Send("tap lbDesNivelRiesgo");
                s.Send("tap Alto");
                Assert.Contains("Seleccionar Ubicación...", s.Send("tap btn_Grabar"));
                s.Send("tap ACEPTAR");
                // los buscadores vuelven al formulario: sin cambios al salir, con lo elegido al elegir
                s.Send("tap lbNomEvaluador");
                Assert.StartsWith("== pg_pro_opt_mnt", s.Send("tap btnSalir"));
                s.Send("tap lbNomEvaluador");
                // Row 3 of the staff list replaces the default evaluator and is stored as
                // cod_evaluador P0702.
                Assert.Contains("label* lbNomEvaluador: Pedro Condori Sulca", s.Send("row PersonalListView 3"));
                s.Send("tap pkTipoUbicacion");
                s.Send("tap Lugar");
                // Row 1 of this login's place list is stored as L02.
                Assert.Contains("label lbNomUbicacion: Almacén Central", s.Send("row LugarListView 1"));
                Assert.Contains("Ingresar Trabajadores Observados...", s.Send("tap btn_Grabar"));
                s.Send("tap ACEPTAR");
                // The worker from row 1 is the one uploaded as P0703.
                Trabajador(s, 1);
                s.Fecha(DateTime.Today.AddDays(-1));

                Assert.Contains("¿Desea Grabar Registro?", s.Send("tap btn_Grabar"));
                Assert.StartsWith("== pg_pro_opt_qry", s.Send("tap SI"));
                var o_opt = s.EnServidor<lc_pro_opt>("pro_opt").Single();
                // la fecha elegida, con la hora en que se abrió el formulario
                Assert.StartsWith(DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy") + " ", o_opt.fec_opt);
                Assert.Equal("P0702", o_opt.cod_evaluador);
                Assert.Equal("L02", o_opt.cod_lugar);
                Assert.Equal(3, o_opt.lst_lc_pro_opt_paso.Count);
                Assert.Equal(3, o_opt.lst_lc_pro_opt_tblpregunta.Count);
                Assert.Equal("P0703", o_opt.lst_lc_pro_opt_personal.Single().cod_personal);
            }
        }

        [Fact]
        public void J16_recorre_los_pasos_calcula_el_cumplimiento_y_sube_el_OPT()
        {
            using (var s = Nuevo())
            {
                // Step 1 is left as complied with Next, step 2 is marked not complied and needs a
                // comment before Next moves on, and step 3 is marked not applicable.
                Cabecera(s);
                s.Send("tap fas-list-ol");
                s.Send("tap btnNext");
                s.Send("tap btnNoCumple");
                Assert.Contains("Ingresar Comentario...", s.Send("tap btnNext"));
                s.Send("tap ACEPTAR");
                s.Send("type edComentario Sin vientos");
                Assert.Contains("label lbl_paso: 3/3", s.Send("tap btnNext"));
                // No aplica pasa solo al final y no cuenta en el porcentaje
                string pantalla = s.Send("tap btnNoAplica");
                Assert.Contains("label lbl_paso: Fin", pantalla);
                // One complied and one not complied step give 1 / (1 + 1) = 50 %, with the
                // not-applicable step left out of both sides.
                Assert.Contains("label lbl_por_paso: 50 %", pantalla);
                s.Send("tap btnGrabar");

                pantalla = s.Send("tap SI");
                Assert.Contains("50 %", pantalla);
                var o_opt = s.EnServidor<lc_pro_opt>("pro_opt").Single();
                // The uploaded code has 12 characters, unlike the local PT code, and the list row
                // shows it between pipes.
                Assert.Equal(12, o_opt.cod_opt.Length);
                Assert.Contains("| " + o_opt.cod_opt + " |", pantalla);
                // Complied, not complied and not applicable counts, one of each.
                Assert.Equal(new[] { 1, 1, 1 }, new[] { o_opt.cum_opt, o_opt.noc_opt, o_opt.noa_opt });
                Assert.Equal(0.5m, o_opt.por_opt);
                Assert.Equal("Sin vientos", o_opt.lst_lc_pro_opt_paso.Single(x => x.num_paso == 2).obs_paso);
                // subido, el OPT local conserva su turno y sigue abierto
                var o_local = new lc_pro_opt_Data().Listar().Single();
                Assert.True(o_local.sincronizado);
                Assert.Equal(new[] { "DIA", "N" }, new[] { o_local.nom_turno, o_local.cer_opt });
            }
        }

        // de vuelta al paso 1 con atrás, No aplica marca el paso 1 (no el 2)
        [Fact]
        public void J16_no_aplica_marca_el_paso_al_que_se_vuelve_con_atras()
        {
            using (var s = Nuevo())
            {
                Cabecera(s);
                s.Send("tap fas-list-ol");
                s.Send("tap btnNext");
                // back from step 2 stays inside the walk and shows step 1 again instead of leaving
                // the page.
                s.Send("back");
                Assert.Contains("label lbl_paso: 1/3", s.Telefono.Screen);
                s.Send("tap btnNoAplica");
                // Only the first step gets noa_paso 1, so the mark follows the step on screen, not
                // the furthest step reached.
                Assert.Equal(new[] { 1, 0, 0 }, VarGlobal.pro_opt.lst_lc_pro_opt_paso.Select(x => x.noa_paso));
            }
        }

        [Fact]
        public void J17_agrega_el_trabajador_observado_una_sola_vez()
        {
            using (var s = Nuevo())
            {
                // Save on the worker dialog checks the worker first and then the training answer;
                // btnSalir leaves the dialog without adding anything.
                s.Send("tap fas-user-plus");
                Assert.Contains("Seleccionar Trabajador evaluado ...", s.Send("tap btnGrabar"));
                s.Send("tap ACEPTAR");
                s.Send("tap btnResponsable");
                s.Send("row PersonalListView 1");
                Assert.Contains("Indicar si fue Capacitado...", s.Send("tap btnGrabar"));
                s.Send("tap ACEPTAR");
                s.Send("tap btnSalir");

                Assert.Contains("label: José Quispe Mayta", Trabajador(s, 1));
                // The same staff row added a second time is refused with an alert, so the list
                // keeps a single worker.
                Assert.Contains("Solicitante: José Quispe Mayta ya fue seleccionado...", Trabajador(s, 1));
                var o_personal = VarGlobal.pro_opt.lst_lc_pro_opt_personal.Single();
                Assert.Equal(new[] { "S", "N", "02" }, new[] { o_personal.cap_tarea, o_personal.acc_tarea, o_personal.cod_tblexptarea });
            }
        }

        [Fact]
        public void J18_un_paso_no_cumplido_crea_la_tarea_correctiva()
        {
            using (var s = Nuevo())
            {
                Cabecera(s);
                // far-square#3 is the box of the third step; it opens the corrective-task page for
                // that step, whose save checks responsible and then what to do.
                string pantalla = s.Send("tap far-square#3");
                Assert.StartsWith("== pg_pro_opt_tarea: Paso No Cumplido ==", pantalla);
                Assert.Contains("label lbNomPaso: Delimitar radio de giro", pantalla);
                Assert.Contains("Seleccionar Responsable...", s.Send("tap btnGrabar"));
                s.Send("tap ACEPTAR");
                s.Send("tap pkNivelRiesgo");
                s.Send("tap Medio");
                s.Send("tap btnResponsable");
                // The chosen responsible is stored as eje_personal P0702.
                Assert.Contains("label* pkResponsable: Pedro Condori Sulca", s.Send("row PersonalListView 3"));
                Assert.Contains("Ingresar Que Hacer...", s.Send("tap btnGrabar"));
                s.Send("tap ACEPTAR");
                s.Send("type lbDesQuehacer Delimitar con conos");
                // Saving the task returns to the OPT form, which now shows the task text in an
                // entry.
                Assert.Contains("entry: Delimitar con conos", s.Send("tap btnGrabar"));

                var o_tarea = new lc_pro_tarea_Data().Listar().Single();
                // The task gets a local code built like the OPT one: TR, the year and month of
                // now, and a correlative starting at 1.
                Assert.Equal("TR" + DateTime.Now.ToString("yyMM") + "-1", o_tarea.cod_tarea);
                Assert.Equal(VarGlobal.pro_opt.cod_opt, o_tarea.cod_referencia);
                Assert.Equal("P0702", o_tarea.eje_personal);
                // vence según el nivel de riesgo: Medio = 2 días
                Assert.Equal(DateTime.Now.AddDays(2).ToString("dd/MM/yyyy"), o_tarea.fin_tarea);

                s.Send("tap btn_Grabar");
                s.Send("tap SI");
                // After the OPT is saved and uploaded, the server task points at the server code
                // of the OPT, not the local code it held before.
                var o_remota = s.EnServidor<lc_pro_tarea>("pro_tarea").Single();
                Assert.Equal(s.EnServidor<lc_pro_opt>("pro_opt").Single().cod_opt, o_remota.cod_referencia);
            }
        }
    }
}
