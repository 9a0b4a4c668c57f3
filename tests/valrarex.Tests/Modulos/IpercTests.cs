/*
 * Drives the continuous IPERC screens through a scripted phone session and checks three places:
 * the screen text each Send returns, the record being edited in VarGlobal.pro_iperccon, and rows
 * read back from local storage or from the server through EnServidor. Nuevo opens a blank form,
 * Grabar taps save and closes the alert it raises, and Guardado seeds a record straight into local
 * storage so the list page has something to show. Each test opens its own Sesion inside using, so
 * it is disposed at the end; tests in the BaseLocal xUnit collection do not run in parallel with
 * one another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Recursos;
using valrarex.Tests.Programa;

namespace valrarex.Tests.Modulos
{
    // IPERC continuo (módulo IC): la lista y la firma del trabajador, el documento firmado, el formulario,
    // las evaluaciones y la firma de los participantes, en las páginas del programa contra la Web API (stand-in)
    [Collection("BaseLocal")]
    public class IpercTests
    {
        /// <summary>
        /// Returns the screen of the blank form, so a caller can check what is prefilled, such as
        /// the responsible label in J54.
        /// </summary>
        static string Nuevo(Sesion s)
        {
            s.Send("tap menu");
            s.Send("tap \"IPERC Continuo\"");
            return s.Send("tap fas-plus");
        }

        /// <summary>
        /// Returns the screen from the save tap, not the one after ACEPTAR, because that earlier
        /// screen carries the validation message; ACEPTAR then closes the alert so the next command
        /// reaches the form again.
        /// </summary>
        static string Grabar(Sesion s)
        {
            string pantalla = s.Send("tap btn_grabar");
            s.Send("tap ACEPTAR");
            return pantalla;
        }

        // un registro ya grabado en el teléfono (sin subir), como lo deja el formulario
        static void Guardado(string cod_iperccon, string cod_personal, List<lc_pro_iperccon_personal> participantes)
        {
            // Goes through lc_pro_iperccon_Data.Modificar instead of the form, and takes empresa
            // and unidad from VarGlobal so the seeded row belongs to the company of the session
            // already open when it is called.
            new lc_pro_iperccon_Data().Modificar(new lc_pro_iperccon
            {
                cod_empresa = VarGlobal.cod_empresa,
                cod_unidad = VarGlobal.cod_unidad,
                cod_iperccon = cod_iperccon,
                fec_iperccon = "10/12/2026 08:30:00",
                cod_turno = "D",
                nom_turno = "DIA",
                des_actividad = "Cambio de neumáticos",
                cod_personal = cod_personal,
                cod_estado = "01",
                nom_estado = "PENDIENTE",
                lst_lc_pro_iperccon_personal = participantes,
            });
        }

        /// <summary>
        /// Save validation is checked field by field in a fixed order (turno, ubicación, actividad,
        /// supervisor); each Grabar reveals the next missing field only once the earlier ones are
        /// filled.
        /// </summary>
        [Fact]
        public void J54_registra_un_iperc_con_turno_ubicacion_actividad_supervisor_y_participantes_y_lo_sube()
        {
            using (var s = new Sesion("jperez@santarosa.pe", "rosa2024"))
            {
                Assert.Contains("label lb_Responsable: Juan Pérez Quispe", Nuevo(s));
                Assert.Contains("Seleccionar Turno...", Grabar(s));
                s.Send("tap pk_TurnoLabel");
                s.Send("tap DIA");
                Assert.Contains("Seleccionar Ubicación...", Grabar(s));
                s.Send("tap pkTipoUbicacion");
                s.Send("tap Lugar");
                // The third row of the place list is the one stored later as cod_lugar L01.
                s.Send("row LugarListView 3");
                Assert.Contains("Ingresar Actividad...", Grabar(s));
                s.Send("tap lblActividad");
                s.Send("row 1");
                s.Send("type ed_Actividad Cambio de neumáticos del scoop");
                Assert.Contains("Seleccionar Supervisor...", Grabar(s));
                s.Send("tap btnSupervisor");
                s.Send("row PersonalListView 4");
                // The supervisor and each participant come from the same PersonalListView; the
                // saved participant list is expected to be P0401, P0403, P0404, where P0401 is the
                // only owner whose record J52 lists for this login, and the supervisor P0402 is
                // not among them.
                s.Send("tap btnParticipante");
                s.Send("row PersonalListView 1");
                s.Send("tap btnParticipante");
                string pantalla = s.Send("row PersonalListView 3");
                Assert.Contains("label lbNomUbicacion: Taller de Mantenimiento", pantalla);
                Assert.Contains("label* lblActividad: Mantenimiento de equipos", pantalla);
                Assert.Contains("label: (Trabajador) Lucía Ccori Apaza", pantalla);
                // Moves the record date to yesterday; the check further down matches only the date
                // part and a space, since a time of day still follows it.
                s.Fecha(DateTime.Today.AddDays(-1));

                Assert.Contains("¿Desea Grabar Registro?", s.Send("tap btn_grabar"));
                pantalla = s.Send("tap SI");
                Assert.StartsWith("== pg_pro_iperccon_qry", pantalla);

                var guardado = s.EnServidor<lc_pro_iperccon>("pro_iperccon").Single();
                // The server code has 12 characters, a different form from the short local codes
                // given to Guardado, and it is this code that the list page shows.
                Assert.Equal(12, guardado.cod_iperccon.Length);
                Assert.StartsWith(DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy") + " ", guardado.fec_iperccon);
                Assert.Contains(guardado.cod_iperccon, pantalla);
                Assert.Equal(("D", "S", "L01", "P0402", "01"), (guardado.cod_turno, guardado.cod_tipoubicacion, guardado.cod_lugar, guardado.cod_supervisor, guardado.cod_estado));
                Assert.Equal(new[] { "P0401", "P0403", "P0404" }, guardado.lst_lc_pro_iperccon_personal.Select(x => x.cod_personal));
            }
        }

        /// <summary>
        /// The evaluation editor has six dropdowns, fas-chevron-down#1 to #6: the first two clear
        /// the hazard check, #3 and #4 set base severity and frequency, #5 and #6 the residual
        /// pair; save asks for the hazard first, then a severity.
        /// </summary>
        [Fact]
        public void J55_agrega_y_modifica_una_evaluacion_con_riesgo_base_y_residual()
        {
            using (var s = new Sesion("jperez@santarosa.pe", "rosa2024"))
            {
                Nuevo(s);
                s.Send("tap btnEvaluacion");
                Assert.Contains("Seleccionar Peligro.", s.Send("tap far-save"));
                s.Send("tap ACEPTAR");
                s.Send("tap fas-chevron-down#1");
                s.Send("row 1");
                s.Send("tap fas-chevron-down#2");
                s.Send("row 1");
                Assert.Contains("Seleccionar Severidad.", s.Send("tap far-save"));
                s.Send("tap ACEPTAR");
                s.Send("tap fas-chevron-down#3");
                s.Send("row 3");
                s.Send("tap fas-chevron-down#4");
                // The level shown fits severity row times frequency row: row 3 by row 2 gives 6
                // here, row 3 by row 3 gives 9 after the edit, and row 2 by row 2 gives 4 for the
                // residual.
                Assert.Contains("button: 6", s.Send("row 2"));
                s.Send("type editor Guardas y bloqueo");
                // With the base pair and the control text filled, save still stops on Severidad
                // because the residual dropdowns #5 and #6 are required too.
                Assert.Contains("Seleccionar Severidad.", s.Send("tap far-save"));
                s.Send("tap ACEPTAR");
                s.Send("tap fas-chevron-down#5");
                s.Send("row 2");
                s.Send("tap fas-chevron-down#6");
                Assert.Contains("button: 4", s.Send("row 2"));
                string pantalla = s.Send("tap far-save");
                Assert.Contains("label lbl_report: Evaluaciones (1)", pantalla);
                Assert.Contains("label: 1.- Piso resbaloso", pantalla);

                // The pen icon reopens the single evaluation in edit mode with its base severity
                // already shown, so only the frequency needs changing.
                pantalla = s.Send("tap fas-pen-square");
                Assert.StartsWith("== pg_evaluacion: Modificar Evaluación", pantalla);
                Assert.Contains("label: Grave", pantalla);
                s.Send("tap fas-chevron-down#4");
                Assert.Contains("button: 9", s.Send("row 3"));
                s.Send("tap far-save");

                // Read from VarGlobal because the record has not been saved; the colour strings
                // are compared exactly as stored.
                var evalua = VarGlobal.pro_iperccon.lst_lc_pro_iperccon_evalua.Single();
                Assert.Equal((9m, "A #C82B0A", "3", "3"), (evalua.val_nivelriesgo_base, evalua.col_nivelriesgo_base, evalua.cod_tblseveridad_base, evalua.cod_tblfrecuencia_base));
                Assert.Equal((4m, "M #E8F20C", "Guardas y bloqueo"), (evalua.val_nivelriesgo_fin, evalua.col_nivelriesgo_fin, evalua.des_control));

                // la segunda evaluación del registro nuevo toma el número siguiente al de la primera
                s.Send("tap btnEvaluacion");
                for (int i = 1; i <= 6; i++)
                {
                    s.Send("tap fas-chevron-down#" + i);
                    s.Send("row 1");
                }
                s.Send("type editor Orden y limpieza");
                Assert.Contains("label: 2.- ", s.Send("tap far-save"));
                Assert.Equal(new[] { 1, 2 }, VarGlobal.pro_iperccon.lst_lc_pro_iperccon_evalua.Select(x => x.num_evalua));
            }
        }

        /// <summary>
        /// A wrong key is rejected with an alert that must be closed before retrying, and the pad
        /// must hold a stroke before the signature can be saved.
        /// </summary>
        [Fact]
        public void J56_el_participante_valida_sus_credenciales_y_firma()
        {
            using (var s = new Sesion("jperez@santarosa.pe", "rosa2024"))
            {
                Nuevo(s);
                // fas-signature#1 opens signing for the first participant row, which on a new form
                // holds only the session user.
                Assert.Contains("label lbNombre: Juan Pérez Quispe", s.Send("tap fas-signature#1"));
                s.Send("type edUsuario jperez@santarosa.pe");
                s.Send("type edClave 11111111");
                Assert.Contains("Credenciales incorrectas", s.Send("tap btnValidar"));
                s.Send("tap ACEPTAR");
                s.Send("type edClave 43175519");
                Assert.StartsWith("== pg_firma", s.Send("tap btnValidar"));
                Assert.Contains("Falta Firmar", s.Send("tap btngrabar"));
                s.Send("tap ACEPTAR");
                // A tap on PadView counts as drawing, which clears the Falta Firmar check on the
                // next save.
                s.Send("tap PadView");
                s.Send("type etCom Conforme");
                string pantalla = s.Send("tap btngrabar");

                Assert.StartsWith("== pg_pro_iperccon_mnt", pantalla);
                Assert.DoesNotContain("fas-signature", pantalla);
                var lider = VarGlobal.pro_iperccon.lst_lc_pro_iperccon_personal.Single();
                Assert.True(lider.firmado);
                Assert.NotEmpty(lider.dat_firma);
                Assert.Equal(("image/png", "Conforme"), (lider.tip_firma, lider.obs_personal));
            }
        }

        /// <summary>
        /// Seeds two local records for different staff codes; the list shows only the one with
        /// cod_personal P0401 and no second row.
        /// </summary>
        [Fact]
        public void J52_J69_lista_mis_iperc_y_el_trabajador_firma_como_se_siente_hoy()
        {
            using (var s = new Sesion("jperez@santarosa.pe", "rosa2024"))
            {
                Guardado("IC2612-1", "P0401", new List<lc_pro_iperccon_personal>());
                Guardado("IC2612-2", "P0402", new List<lc_pro_iperccon_personal>());
                s.Send("tap menu");
                string pantalla = s.Send("tap \"IPERC Continuo\"");
                // The row is matched against the code of the server record, not the code given to
                // Guardado.
                string codigo = s.EnServidor<lc_pro_iperccon>("pro_iperccon").Single(x => x.cod_personal == "P0401").cod_iperccon;
                Assert.Contains("row 1: PENDIENTE | - | " + codigo, pantalla);
                Assert.DoesNotContain("row 2", pantalla);

                // On this list the signature icon opens the how-do-you-feel checklist instead of a
                // drawing pad; its third row starts switched off.
                pantalla = s.Send("tap fas-signature");
                Assert.Contains("label lbl_titulo: ¿Como te sientes hoy?", pantalla);
                Assert.Contains("row 3: Con malestar | switch:off", pantalla);
                s.Send("toggle switch#1");
                Assert.Contains("row 1: FIRMADO TRABAJADOR | - | " + codigo, s.Send("tap \"AUTORIZAR FIRMA\""));

                // Each checklist row is joined as code plus mark and sorted by code, so insert
                // order does not matter; three rows are kept although only one switch was changed.
                var marcas = new lc_pro_iperccon_safestart_Data().Listar().Where(x => x.cod_iperccon == codigo).OrderBy(x => x.cod_tblsafestart).Select(x => x.cod_tblsafestart + x.mar_tblsafestart);
                Assert.Equal(new[] { "BX", "C", "M" }, marcas);
                var guardado = s.EnServidor<lc_pro_iperccon>("pro_iperccon").Single(x => x.cod_iperccon == codigo);
                Assert.Equal(("02", "FIRMADO TRABAJADOR"), (guardado.cod_estado, guardado.nom_estado));
                Assert.Equal(3, guardado.lst_lc_pro_iperccon_safestart.Count);
            }
        }

        /// <summary>
        /// Uses another login and seeds a record whose two participants are already signed, then
        /// downloads its document from the list.
        /// </summary>
        [Fact]
        public void J53_genera_el_documento_firmado_y_comparte_su_enlace()
        {
            using (var s = new Sesion("altorres@cementoscentro.pe", "centro2024"))
            {
                Guardado("IC2612-1", "P0301", new List<lc_pro_iperccon_personal>
                {
                    new lc_pro_iperccon_personal { cod_personal = "P0301", nom_personal = "Alberto Torres Lazo", cod_actor = "L", nom_actor = "Líder", firmado = true },
                    new lc_pro_iperccon_personal { cod_personal = "P0302", nom_personal = "Silvia Nuñez Poma", cod_actor = "S", nom_actor = "Supervisor", firmado = true },
                });
                s.Send("tap menu");
                s.Send("tap \"IPERC Continuo\"");
                s.Send("tap fas-download");

                var guardado = s.EnServidor<lc_pro_iperccon>("pro_iperccon").Single();
                // The link ends in a path under /documentos/pro_iperccon/ named after the record's
                // server code with a .pdf extension.
                Assert.EndsWith("/documentos/pro_iperccon/E00003/" + guardado.cod_iperccon + ".pdf", guardado.adj_iperccon);
                // The local copy holds the same link, which is what the share sheet then shows.
                Assert.Equal(guardado.adj_iperccon, new lc_pro_iperccon_Data().Listar().Single().adj_iperccon);
                string pantalla = s.Send("tap fas-share-alt");
                Assert.Contains("== share: Compartir Evaluación IPERC Continuo ==\n" + guardado.adj_iperccon, pantalla);
            }
        }
    }
}
