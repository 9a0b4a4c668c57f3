/*
 * These tests cover VEO registers and PETS evaluations through a Sesion. Local state is read from
 * LocalDB.Instance tables, and uploaded records are read as JObject through EnServidor. NuevoVeo
 * and NuevoPets open a new form from the menu with the first template or equipment row. The tests
 * that check corrective tasks depend on the company: the user from Andina gets a task page when a
 * line is marked not met, while the other user has to write a comment on that line.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using valrarex.Data.StandarDB;
using valrarex.Tests.Programa;

namespace valrarex.Tests.Modulos
{
    // VEO y VEO-PETS: plantillas, líneas de control, tareas, actividades (trabajos J19–J21, J23, J24)
    [Collection("BaseLocal")]
    public class VeoTests
    {
        // Andina del Sur (E00007) crea tareas por línea NC; Santa Rosa (E00004) no
        static Sesion Andina() => new Sesion("mrojas@andinadelsur.pe", "andina2024");

        // VEO PETS del menú, Nuevo, la plantilla "VEO Bloqueo y Etiquetado"
        static string NuevoVeo(Sesion s)
        {
            // Opens the VEO PETS menu item, starts a new record, and picks the first template row,
            // returning the new form.
            s.Send("tap menu");
            s.Send("tap VEO PETS");
            s.Send("tap btnNue");
            return s.Send("row PlantillaListView 1");
        }

        // Evaluación PETS del menú, Nuevo, el tipo de equipo y actividad de la primera fila
        static string NuevoPets(Sesion s)
        {
            // Opens the Evaluación PETS menu item, starts a new record, and picks the first
            // equipment-type row, returning the PETS form.
            s.Send("tap menu");
            s.Send("tap Evaluación PETS");
            s.Send("tap btnNue");
            return s.Send("row EquipoTipoListView 1");
        }

        [Fact]
        public void J19_lista_los_PETS_los_modifica_elimina_y_sube()
        {
            using (var s = Andina())
            {
                NuevoPets(s);
                // The third search icon opens the location picker, and a location is the minimum
                // needed to save.
                s.Send("tap iconsearch#3");
                s.Send("row LugarListView 1");
                s.Send("tap btn_Grabar");
                string lista = s.Send("tap SI");
                var subido = s.EnServidor<JObject>("pro_veoregistro").Single();
                // A PETS evaluation is uploaded with cod_veoclase "PT".
                Assert.Equal("PT", (string)subido["cod_veoclase"]);
                Assert.Contains((string)subido["cod_veoregistro"], lista);

                // Editing reopens the record with its stored location.
                Assert.Contains("lbNomUbicacion: Almacén Central", s.Send("tap fas-pen-square"));
                // el registro modificado se vuelve a subir
                s.Send("tap btn_Grabar");
                s.Send("tap SI");
                Assert.True(LocalDB.Instance.lc_pro_veoregistro.ToList().Single().sincronizado);
                // The list is reopened from the menu so the delete icon acts on the listed record.
                s.Send("tap menu");
                s.Send("tap Evaluación PETS");
                Assert.Contains("¿Desea Eliminar VEO?", s.Send("tap far-trash-alt"));
                s.Send("answer Si");
                Assert.Empty(LocalDB.Instance.lc_pro_veoregistro.ToList());
                // The deletion leaves an lc_pro_elimina row that holds the server code.
                Assert.Equal((string)subido["cod_veoregistro"], LocalDB.Instance.lc_pro_elimina.ToList().Single().cod_referencia);
            }
        }

        [Fact]
        public void J20_elige_la_plantilla_por_tipo_de_equipo_y_actividad()
        {
            using (var s = Andina())
            {
                s.Send("tap menu");
                s.Send("tap Evaluación PETS");
                string busqueda = s.Send("tap btnNue");
                Assert.Contains("lb_titulo: Plantilla PETS", busqueda);
                // Searching with an empty filter shows a warning instead of running.
                Assert.Contains("Ingrese lo que desea buscar", s.Send("tap fas-search"));
                s.Send("tap ACEPTAR");
                // The activity filter keeps only matching rows, so only the work-at-height
                // activity remains.
                s.Send("type edFilActividad altura");
                string filtrado = s.Send("tap fas-search#2");
                Assert.Contains("Trabajos en altura", filtrado);
                Assert.DoesNotContain("Mantenimiento de equipos", filtrado);

                // Picking a row opens the PETS form with that activity and its control lines.
                string form = s.Send("row EquipoTipoListView 1");
                Assert.Contains("== pg_pro_veopets_mnt: Nueva Evaluación PETS ==", form);
                Assert.Contains("lblActividad: Trabajos en altura", form);
                Assert.Contains("Usa arnés de cuerpo entero con doble línea de vida", form);
            }
        }

        [Fact]
        public void J21_registra_un_PETS_con_ubicacion_y_evaluados()
        {
            using (var s = Andina())
            {
                NuevoPets(s);
                // The location is checked before anything else is saved.
                Assert.Contains("Seleccionar Ubicación...", s.Send("tap btn_Grabar"));
                s.Send("tap ACEPTAR");
                // The second search icon opens the personnel picker, and row 3 becomes the single
                // participant, uploaded as P0702.
                s.Send("tap iconsearch#2");
                s.Send("row PersonalListView 3");
                s.Send("tap iconsearch#3");
                string form = s.Send("row LugarListView 3");
                Assert.Contains("lbNomUbicacion: Taller de Mantenimiento", form);
                Assert.Contains("Pedro Condori Sulca", form);
                // todas las líneas No Aplica: se graba con 0 %
                s.Send("tap far-square#6");
                s.Send("tap far-square#4");
                s.Send("tap far-square#2");
                s.Fecha(DateTime.Today.AddDays(-1));
                s.Send("tap btn_Grabar");
                s.Send("tap SI");

                var subido = s.EnServidor<JObject>("pro_veoregistro").Single();
                Assert.Equal("Taller de Mantenimiento", (string)subido["nom_lugar"]);
                Assert.StartsWith(DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy") + " ", (string)subido["fec_veoregistro"]);
                Assert.Equal("AC01", (string)subido["cod_actividad"]);
                Assert.Equal(3, subido["lst_lc_pro_veoregistro_lncontrol"].Count());
                // With 3 lines not applicable and none met or not met, the percentage is 0 instead
                // of a division by zero.
                Assert.Equal((3, 0m), ((int)subido["noa_veoregistro"], (decimal)subido["por_veoregistro"]));
                Assert.Equal("P0702", (string)subido["lst_lc_pro_participante"].Single()["cod_personal"]);
            }
        }

        [Fact]
        public void J23_una_linea_NC_crea_su_tarea_correctiva()
        {
            using (var s = Andina())
            {
                NuevoVeo(s);
                s.Send("tap btnSelUbicacion");
                s.Send("row LugarListView 1");
                // The walkthrough starts at the first line, and btnNext skips it, so "not met"
                // applies to the second line, code "02".
                s.Send("tap lncontrol");
                s.Send("tap btnNext");
                Assert.Contains("== pg_pro_veoregistro_tarea: Creando Tarea ==", s.Send("tap btnNoCumple"));
                // The task page requires a risk level before it can be saved.
                Assert.Contains("Seleccionar Nivel de Riesgo...", s.Send("tap btnGrabar"));
                s.Send("tap ACEPTAR");
                s.Send("tap pkNivelRiesgo");
                s.Send("row lv_lista 1");
                s.Send("tap btnResponsable");
                s.Send("row PersonalListView 3");
                s.Send("type lbDesQuehacer Colocar tarjeta de bloqueo");
                // Saving the task goes back to the walkthrough, where the not-met count is now 1.
                Assert.Contains("No Cumple: 1", s.Send("tap btnGrabar"));

                var tarea = LocalDB.Instance.lc_pro_tarea.ToList().Single();
                Assert.Equal("VE", tarea.cod_modulo);
                Assert.Equal("02", tarea.cod_lncontrol);
                Assert.Equal("P0702", tarea.eje_personal);
                // Reopening the line shows the task text copied into the line's comment.
                s.Send("tap lncontrol");
                Assert.Contains("edComentario: Colocar tarjeta de bloqueo", s.Send("tap btnNext"));

                // Two exits lead back to the form, and the save that follows uploads both the
                // register and its task.
                s.Send("tap btnSalir");
                s.Send("tap btnSalir");
                s.Send("tap btn_Grabar");
                s.Send("tap SI");
                var subido = s.EnServidor<JObject>("pro_veoregistro").Single();
                var tareas = s.EnServidor<JObject>("pro_tarea");
                Assert.Contains(tareas, x => (string)x["cod_referencia"] == (string)subido["cod_veoregistro"] && (string)x["cod_lncontrol"] == "02");
            }
        }

        [Fact]
        public void J24_elige_la_actividad_y_borra_el_riesgo()
        {
            using (var s = Andina())
            {
                NuevoVeo(s);
                s.Send("tap btActividad");
                s.Send("row ActividadListView 1");
                s.Send("tap btRiesgo");
                // Row 1 of the risk list fills the risk label.
                Assert.Contains("lblRiesgo: Caída de personas al mismo nivel", s.Send("row lv_lista 1"));
                s.Send("tap btActividad");
                s.Send("type edActividad altura");
                string lista = s.Send("tap btnActividad");
                Assert.DoesNotContain("Mantenimiento de equipos", lista);
                string form = s.Send("row ActividadListView 1");
                Assert.Contains("lblActividad: Trabajos en altura", form);
                // Choosing another activity clears the risk chosen earlier, leaving the label
                // empty.
                Assert.Contains("lblRiesgo:\n", form);
            }
        }

        [Fact]
        public void ValidarVEO_y_comentario_obligatorio_en_NC()
        {
            // Santa Rosa no crea tareas: el comentario de la línea NC lo escribe el evaluador
            using (var s = new Sesion("jperez@santarosa.pe", "rosa2024"))
            {
                NuevoVeo(s);
                // Opening the control lines before a location is chosen shows the location
                // message.
                Assert.Contains("Seleccionar Ubicación...", s.Send("tap lncontrol"));
                s.Send("tap ACEPTAR");
                s.Send("tap btnSelUbicacion");
                s.Send("row LugarListView 1");
                s.Send("tap lncontrol");
                s.Send("tap btnNoCumple");
                // For this company a not-met line needs a typed comment before btnNext moves on.
                Assert.Contains("Ingresar Comentario...", s.Send("tap btnNext"));
                s.Send("tap ACEPTAR");
                s.Send("tap btnSalir");
                // Leaving the walkthrough does not stop the check: the save names the line that
                // still lacks a comment.
                Assert.Contains("Ingresar COMENTARIO en LC: Equipo bloqueado con candado personal", s.Send("tap btn_Grabar"));
                // No task with module VE is created for this company.
                Assert.DoesNotContain(LocalDB.Instance.lc_pro_tarea.ToList(), x => x.cod_modulo == "VE");
            }
        }

        [Fact]
        public void CalcularCumplimiento_cuenta_C_NC_NA_y_el_porcentaje()
        {
            using (var s = new Sesion("jperez@santarosa.pe", "rosa2024"))
            {
                NuevoVeo(s);
                s.Send("tap btnSelUbicacion");
                s.Send("row LugarListView 1");
                // todas NA: 0 % sin dividir entre cero
                s.Send("tap lncontrol");
                s.Send("tap btnNoAplica");
                s.Send("tap btnNoAplica");
                Assert.Contains("lbl_por: 0 %", s.Send("tap btnNoAplica"));

                s.Send("tap btnSalir");
                s.Send("tap btnNoCumple");
                s.Send("type edComentario Sin tarjeta");
                s.Send("tap btnSalir");
                s.Send("tap btnCumple");
                s.Send("tap btnNext");
                // With one line met, one not met and one not applicable, the percentage is 1 / (1
                // + 1) = 50 %, leaving the not-applicable line out.
                string fin = s.Send("tap btnNext");
                Assert.Contains("lbl_cum: 1", fin);
                Assert.Contains("lbl_noc: 1", fin);
                Assert.Contains("lbl_noa: 1", fin);
                Assert.Contains("lbl_por: 50 %", fin);
                s.Send("tap btnNext");
                s.Send("tap btn_Grabar");
                s.Send("tap SI");
                var veo = LocalDB.Instance.lc_pro_veoregistro.ToList().Single();
                Assert.Equal(new[] { 1, 1, 1 }, new[] { veo.cum_veoregistro, veo.noc_veoregistro, veo.noa_veoregistro });
                // The record stores the percentage as a fraction, 0.5, while the screen shows 50
                // %.
                Assert.Equal(0.5m, veo.por_veoregistro);
            }
        }
    }
}
