/*
 * Drives the medical check, SAFE START and temperature pages through a Sesion by sending text
 * commands ("tap", "row", "type", "answer", "date") and asserting on the screen text each command
 * returns. Two helpers record a check and a SAFE START from their list pages and hand back the
 * list screen, so tests can chain assertions onto them. Tests compare what the local store returns
 * through the _Data classes' Listar with what EnServidor fetches from the server: codes, dates,
 * compliance counts and deletion tombstones in lc_pro_elimina. Being in the "BaseLocal" xUnit
 * collection, these tests run one at a time alongside the other tests of that collection.
 */
using System;
using System.Linq;
using Xunit;
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Tests.Programa;

namespace valrarex.Tests.Modulos
{
    // vigilancia médica (CHK, VM), SAFE START (SF) y temperatura (TT): las páginas del programa contra la Web API (stand-in)
    [Collection("BaseLocal")]
    public class ChkSafeTemperaturaTests
    {
        // desde la lista: un chequeo de la plantilla CK01 en el Almacén Central, con el 2.º control "No" y su comentario
        static string RegistrarChk(Sesion s)
        {
            // The helper assumes the list page is already open, since it starts from that page's
            // btnNue.
            s.Send("tap btnNue");
            s.Send("row ChkPlantillaListView 1");
            // "#2" picks the second control with that name. In J27 the first chevron opens the
            // personnel list, so this second one opens the location list.
            s.Send("tap fas-chevron-down#2");
            s.Send("row LugarListView 1");
            // The helper's own comment says this marks the second control as "No". J27 shows that
            // saving with it marked and no comment is refused, so the typing on the next line is
            // required.
            s.Send("tap far-square#3");
            s.Send("type 2 Tos leve");
            s.Send("tap far-save");
            // Confirming the save returns the list screen, which is what the callers inspect.
            return s.Send("tap SI");
        }

        // desde la lista: un SAFE START de ayer, de turno DIA, con una nota en cada línea
        static string RegistrarSafe(Sesion s)
        {
            s.Send("tap btnNue");
            s.Send("row SafePlantillaListView 1");
            // The turn must be chosen before anything else, because J28 shows that both saving and
            // ticking a line are refused while it is empty.
            s.Send("tap pk_TurnoLabel");
            s.Send("row lv_lista 1");
            // Four ticks, one per line. J28 reads each line back and expects one marked column per
            // line at positions 2, 7, 3 and 5.
            foreach (int i in new[] { 3, 18, 24, 36 })
                s.Send("tap far-square#" + i);
            // Yesterday's date is what J28 later expects as the prefix of the server's
            // fec_saferegistro.
            s.Fecha(DateTime.Today.AddDays(-1));
            s.Send("tap far-save");
            return s.Send("tap SI");
        }

        [Fact]
        public void J25_lista_los_chequeos_y_reabre_uno_con_sus_controles()
        {
            using (var s = new Sesion("jperez@santarosa.pe", "rosa2024"))
            {
                s.Send("tap menu");
                // The empty-list message confirms that nothing is stored before the helper runs.
                Assert.Contains("No tiene Evaluaciones", s.Send("tap \"Vigilancia Médica\""));
                string lista = RegistrarChk(s);
                Assert.Contains("Control de salud al ingreso", lista);
                // far-frown marks the check that has a control not met. Tapping it pops up the
                // symptoms notice, which ACEPTAR closes.
                Assert.Contains("far-frown", lista);
                Assert.Contains("Presenta Sintomas", s.Send("tap far-frown"));
                s.Send("tap ACEPTAR");

                // Reopening in edit mode must bring back the comment and the location exactly as
                // they were saved.
                string form = s.Send("tap fas-pen-square");
                Assert.StartsWith("== pg_pro_chkregistro_mnt: Modificar", form);
                Assert.Contains("entry: Tos leve", form);
                Assert.Contains("label*: Almacén Central", form);

                // el chequeo subido sigue abierto y se elimina, dejando su lápida
                s.Send("tap fas-reply");
                s.Send("tap SI");
                s.Send("tap far-trash-alt");
                Assert.Contains("No tiene Evaluaciones", s.Send("answer Si"));
                // The tombstone's reference has 12 characters, the same length J27 asserts for the
                // code stored on the server. This shows that the saved check had already received
                // its server code.
                Assert.Equal(12, new lc_pro_elimina_Data().Listar().Single().cod_referencia.Length);
            }
        }

        [Fact]
        public void J26_la_plantilla_llena_el_chequeo_con_sus_controles()
        {
            using (var s = new Sesion("jperez@santarosa.pe", "rosa2024"))
            {
                s.Send("tap menu");
                s.Send("tap \"Vigilancia Médica\"");
                // Pressing "new" first shows the template list. Choosing row 1 opens the form with
                // the evaluator label and the template's controls already filled in.
                Assert.Contains("row 1: Control de salud al ingreso", s.Send("tap btnNue"));
                string form = s.Send("row ChkPlantillaListView 1");
                Assert.StartsWith("== pg_pro_chkregistro_mnt: Nuevo", form);
                Assert.Contains("label: Juan Pérez Quispe", form);
                Assert.Contains("label: Durmió al menos 6 horas", form);
                // The two screens are concatenated, so the assert only needs the query page to
                // show up after either the exit tap or its confirmation.
                Assert.Contains("== pg_pro_chkregistro_qry", s.Send("tap fas-reply") + s.Send("tap SI"));
            }
        }

        [Fact]
        public void J27_registra_un_chequeo_y_lo_sube_con_su_cumplimiento()
        {
            using (var s = new Sesion("jperez@santarosa.pe", "rosa2024"))
            {
                s.Send("tap menu");
                s.Send("tap \"Vigilancia Médica\"");
                s.Send("tap btnNue");
                s.Send("row ChkPlantillaListView 1");
                // orden de validación: primero la ubicación, luego el comentario del control que no cumple
                Assert.Contains("Seleccionar Detalle ubicación...", s.Send("tap far-save"));
                s.Send("tap ACEPTAR");
                s.Send("tap fas-chevron-down");
                Assert.Contains("label: Rosa Flores Mamani", s.Send("row PersonalListView 4"));
                s.Send("tap fas-chevron-down#2");
                s.Send("row LugarListView 1");
                s.Send("tap far-square#3");
                // This second message appears only after a location is set, which shows the
                // validation order.
                Assert.Contains("Ingresar COMENTARIO en Control: Sin tos ni dolor de garganta", s.Send("tap far-save"));
                s.Send("tap ACEPTAR");
                s.Send("type 2 Tos leve");
                // la vista, armada en C#, no nombra la fecha: su etiqueta muestra el día
                s.Send("tap " + DateTime.Today.ToString("dd/MM/yyyy"));
                s.Send("date date " + DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"));
                s.Send("tap far-save");
                s.Send("tap SI");

                // Single also asserts that exactly one check reached the server.
                var chk = s.EnServidor<lc_pro_chkregistro>("pro_chkregistro").Single();
                Assert.Equal(12, chk.cod_chkregistro.Length);
                Assert.StartsWith(DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy") + " ", chk.fec_chkregistro);
                Assert.Equal("Rosa Flores Mamani", chk.nom_evaluador);
                Assert.Equal("Almacén Central", chk.nom_lugar);
                // cumplimiento: C / (C + NC), sin contar los N/A
                Assert.Equal(new[] { 2, 1, 1 }, new[] { chk.cum_chkregistro, chk.noc_chkregistro, chk.noa_chkregistro });
                // The last argument compares the decimals to 4 places.
                Assert.Equal(2m / 3m, chk.por_chkregistro, 4);
                // All four controls are uploaded, including the N/A one: 2 + 1 + 1 = 4.
                Assert.Equal(4, chk.lst_lc_pro_chkregistro_chkcontrol.Count);
                // The local copy is flagged as synchronized once saving has uploaded it.
                Assert.True(new lc_pro_chkregistro_Data().Listar().Single().sincronizado);
            }
        }

        [Fact]
        public void J28_J29_J30_registra_modifica_y_elimina_un_safe_start()
        {
            using (var s = new Sesion("cvargas@costaazul.pe", "costa2024"))
            {
                s.Send("tap menu");
                Assert.Contains("No tiene Evaluaciones SAFE START", s.Send("tap \"Safe Start\""));
                Assert.Contains("row 1: SafeStart - Estados y errores críticos", s.Send("tap btnNue"));
                string form = s.Send("row SafePlantillaListView 1");
                Assert.Contains("label: Complacencia", form);
                // orden de validación: el turno antes que todo, también al marcar una línea
                Assert.Contains("Seleccionar Turno...", s.Send("tap far-save"));
                s.Send("tap ACEPTAR");
                // Ticking a line without a turn shows the same turn message as saving does.
                Assert.Contains("Seleccionar Turno...", s.Send("tap far-square#3"));
                s.Send("tap ACEPTAR");
                // Leaving without saving drops this draft, so that RegistrarSafe starts again from
                // the list.
                s.Send("tap fas-reply");
                s.Send("tap SI");
                string lista = RegistrarSafe(s);
                Assert.Contains("DIA", lista);

                var safe = s.EnServidor<lc_pro_saferegistro>("pro_saferegistro").Single();
                Assert.Equal(12, safe.cod_saferegistro.Length);
                Assert.StartsWith(DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy") + " ", safe.fec_saferegistro);
                // For each line in ord_lndetalle order, IndexOf(1) gives the position of the first
                // column from v00 to v10 that holds 1, or -1 if none does.
                Assert.Equal(new[] { 2, 7, 3, 5 }, safe.lst_lc_pro_saferegistro_lndetalle.OrderBy(x => x.ord_lndetalle)
                    .Select(x => new[] { x.v00_lndetalle, x.v01_lndetalle, x.v02_lndetalle, x.v03_lndetalle, x.v04_lndetalle, x.v05_lndetalle,
                        x.v06_lndetalle, x.v07_lndetalle, x.v08_lndetalle, x.v09_lndetalle, x.v10_lndetalle }.ToList().IndexOf(1)));

                form = s.Send("tap fas-pen-square");
                Assert.StartsWith("== pg_pro_saferegistro_mnt: Modificar SAFESTART", form);
                // Counts the screen lines showing a checked square, one per ticked line, so all
                // four ticks survive the reload.
                Assert.Equal(4, form.Split('\n').Count(x => x.Contains("far-check-square")));
                // The first square of the edit form sets v00 of the first line, as the next
                // asserts check locally and on the server.
                s.Send("tap far-square#1");
                s.Send("tap far-save");
                s.Send("tap SI");
                var lineas = new lc_pro_saferegistro_lndetalle_Data().Listar().OrderBy(x => x.ord_lndetalle).ToList();
                Assert.Equal(1, lineas[0].v00_lndetalle);
                // Editing keeps every line attached to the same parent code.
                Assert.True(lineas.All(x => x.cod_saferegistro == safe.cod_saferegistro));
                // la modificación se vuelve a subir
                Assert.Equal(1, s.EnServidor<lc_pro_saferegistro>("pro_saferegistro").Single().lst_lc_pro_saferegistro_lndetalle.OrderBy(x => x.ord_lndetalle).First().v00_lndetalle);
                // volver a bajar los datos no repite el registro que ya está en el teléfono
                s.Send("tap menu");
                // Bajar Datos needs a company and a unit picked from their lists before it
                // downloads.
                s.Send("tap Sincronizar");
                s.Send("tap Bajar Datos");
                s.Send("row lvEmpresa 1");
                s.Send("row lvUnidad 1");
                s.Send("tap menu");
                s.Send("tap \"Safe Start\"");
                Assert.Single(new lc_pro_saferegistro_Data().Listar());

                // borrar un registro del servidor deja su lápida; uno local, no
                new lc_pro_saferegistro_Data().Insertar(new lc_pro_saferegistro { cod_empresa = "E00006", cod_unidad = safe.cod_unidad, cod_saferegistro = "SF2612-9", nom_safeplantilla = "Local", fec_saferegistro = safe.fec_saferegistro });
                // The first trash icon removes the uploaded record. The list that follows still
                // shows the local one.
                s.Send("tap far-trash-alt");
                lista = s.Send("answer Si");
                Assert.DoesNotContain(safe.cod_saferegistro, lista);
                Assert.Contains("SF2612-9", lista);
                s.Send("tap far-trash-alt");
                Assert.Contains("No tiene Evaluaciones SAFE START", s.Send("answer Si"));
                // Only one tombstone exists after both deletions, and it carries the uploaded
                // record's code.
                Assert.Equal(safe.cod_saferegistro, new lc_pro_elimina_Data().Listar().Single().cod_referencia);
            }
        }

        [Fact]
        public void J31_J32_registra_dos_temperaturas_las_lista_por_dia_y_las_sube()
        {
            using (var s = new Sesion("jperez@santarosa.pe", "rosa2024"))
            {
                s.Send("tap menu");
                Assert.Contains("No tiene Registros", s.Send("tap Temperatura"));
                s.Send("tap btnNue");
                Assert.Contains("lbVal: 37.0", s.Send("tap fas-chevron-right"));
                s.Send("tap fas-chevron-down");
                s.Send("row PersonalListView 1");
                s.Send("tap btn_grabar");
                s.Send("tap SI");
                // la segunda, de ayer: se lista en su día
                s.Send("tap btnNue");
                s.Send("tap fas-chevron-left");
                s.Fecha(DateTime.Today.AddDays(-1));
                s.Send("tap btn_grabar");
                // After saving, the list shows today's day, so only the first record appears on
                // it.
                string lista = s.Send("tap SI");
                Assert.Contains("Carlos Huamán Ríos", lista);
                Assert.DoesNotContain("Juan Pérez Quispe", lista);
                // The left chevron moves the list to the previous day, and each row shows the
                // value and its date.
                Assert.Contains("Juan Pérez Quispe | fas-thermometer | 36.0 °C | far-calendar-alt | " + DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy"), s.Send("tap fas-chevron-left"));
                Assert.Contains("Carlos Huamán Ríos | fas-thermometer | 37.0 °C", s.Send("tap fas-chevron-right"));

                var subidas = s.EnServidor<lc_pro_temperatura>("pro_temperatura");
                // The names are sorted so that the check does not depend on the order the server
                // returns them in.
                Assert.Equal(new[] { "Carlos Huamán Ríos", "Juan Pérez Quispe" }, subidas.Select(x => x.nom_personal).OrderBy(x => x));
                // Every uploaded temperature has a positive num_temperatura, unlike the local
                // record inserted below with -9.
                Assert.All(subidas, x => Assert.True(x.num_temperatura > 0));

                // borrar deja la lápida siempre, aunque el registro sea local (número negativo)
                new lc_pro_temperatura_Data().Insertar(new lc_pro_temperatura { cod_empresa = "E00004", cod_unidad = subidas[0].cod_unidad, num_temperatura = -9, nom_personal = "Local", fec_temperatura = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") });
                // Stepping to the previous day and back refreshes today's list so that it includes
                // the inserted record.
                s.Send("tap fas-chevron-left");
                s.Send("tap fas-chevron-right");
                // The second trash icon on today's list is the inserted local record.
                s.Send("tap far-trash-alt#2");
                Assert.DoesNotContain("Local", s.Send("answer Si"));
                // Unlike SAFE START, deleting the never-uploaded record still writes a tombstone,
                // holding its number as text.
                Assert.Equal("-9", new lc_pro_elimina_Data().Listar().Single().cod_referencia);
            }
        }
    }
}
