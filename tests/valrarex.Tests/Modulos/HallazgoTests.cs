/*
 * Drives the observation, inspection, incident, group inspection and task pages. Each test checks
 * the form's validation messages in the order the save raises them, then the rows saved locally
 * and those uploaded, read with EnServidor. Because a save stops at the first missing field, the
 * tests fill one field at a time and save again to reach the next message. After upload they check
 * that codes become 12 characters long and that child rows (tasks, inspection findings,
 * participants) point at their parent's server code. Ubicar is the location step the tests share.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using valrarex.Data.DataLite;
using valrarex.Tests.Programa;

namespace valrarex.Tests.Modulos
{
    // observaciones, inspecciones (IP y grupales HG), incidentes y tareas, por las páginas del programa
    [Collection("BaseLocal")]
    public class HallazgoTests
    {
        /// <summary>
        /// Opens the location type picker, picks row n_tipo, then row n_lugar in the list that
        /// follows. Both are row numbers as the row command takes them, starting at 1.
        /// </summary>
        static void Ubicar(Sesion s, int n_tipo, int n_lugar)
        {
            s.Send("tap pkTipoUbicacion");
            s.Send("row " + n_tipo);
            s.Send("row " + n_lugar);
        }

        [Fact]
        public void J04_OB_registra_una_observacion_con_su_tarea_la_lista_y_la_sube()
        {
            using (var s = new Sesion("jperez@santarosa.pe", "rosa2024"))
            {
                s.Send("tap menu");
                // The empty-list message confirms no observation exists before the test adds one.
                Assert.Contains("No tiene observaciones registradas", s.Send("tap Observaciones"));
                // far-file opens a new observation from the list.
                s.Send("tap far-file");
                // el primer campo vacío da su error; luego cada uno en su orden
                Assert.Contains("Seleccionar Tipo...", s.Send("tap btn_grabar"));
                s.Send("tap ACEPTAR");
                s.Send("tap pkClaseLabel");
                s.Send("row 1");
                Assert.Contains("Seleccionar Sistema...", s.Send("tap btn_grabar"));
                s.Send("tap ACEPTAR");
                s.Send("tap pkSistemaLabel");
                s.Send("row 1");
                s.Send("type edDescripcion Trabajador sin casco");
                Assert.Contains("Seleccionar Ubicación...", s.Send("tap btn_grabar"));
                s.Send("tap ACEPTAR");
                // Location type 3, first place; after this, the risk level is the only missing
                // field.
                Ubicar(s, 3, 1);
                Assert.Contains("Seleccionar Nivel de Riesgo...", s.Send("tap btn_grabar"));
                s.Send("tap ACEPTAR");
                s.Send("tap pkNivelRiesgoLabel");
                s.Send("row 2");
                s.Send("tap lbNomRiesgo");
                // Picking a risk from the list sets cod_riesgo, which the test later checks both
                // locally and on the server.
                s.Send("row RiesgoListView 1");

                // la tarea correctiva: su propia validación, y vuelve a la observación
                s.Send("tap btnTarea");
                Assert.Contains("Ingresar Descripción...", s.Send("tap btn_grabar"));
                s.Send("tap ACEPTAR");
                s.Send("type edDescripcion Charla de EPP");
                s.Send("tap btnResponsable");
                s.Send("row 1");
                // With a description and a responsible set, the flow is the next missing field.
                Assert.Contains("Seleccionar Flujo...", s.Send("tap btn_grabar"));
                s.Send("tap ACEPTAR");
                s.Send("tap pkFlujoLabel");
                s.Send("row 1");
                // Saving the task returns to the observation, whose task count now reads 1.
                Assert.Contains("Tareas (1)", s.Send("tap btn_grabar"));
                // This second save stores the observation itself, together with its task.
                s.Send("tap btn_grabar");
                var lista = s.Send("tap SI");
                Assert.Contains("OB", lista);
                Assert.Contains("Trabajador sin casco", lista);
                Assert.Contains("Almacén Central", lista);

                // la observación crea su tarea (módulo HL, referencia la observación), ambas sin subir
                var hallazgo = new lc_pro_hallazgo_Data().Listar().Single(x => x.cod_modulo == "OB");
                var tarea = new lc_pro_tarea_Data().Listar().Single(x => x.cod_modulo == "HL");
                Assert.Equal(hallazgo.cod_hallazgo, tarea.cod_referencia);
                // Saving does not upload; btnSincro below does.
                Assert.False(hallazgo.sincronizado);
                // P0403 is the code of the responsible picked in row 1 above.
                Assert.Equal("P0403", tarea.eje_personal);

                s.Send("tap btnSincro");
                // The server rows are picked by description rather than by Single alone.
                var servidor = s.EnServidor<JObject>("pro_hallazgo").Single(x => (string)x["des_hallazgo"] == "Trabajador sin casco");
                string cod_hallazgo = (string)servidor["cod_hallazgo"];
                Assert.Equal(12, cod_hallazgo.Length);
                Assert.NotNull(hallazgo.cod_riesgo);
                // The class name and risk code reach the server unchanged.
                Assert.Equal((hallazgo.nom_hallazgoclase, hallazgo.cod_riesgo), ((string)servidor["nom_hallazgoclase"], (string)servidor["cod_riesgo"]));
                var tarea_srv = s.EnServidor<JObject>("pro_tarea").Single(x => (string)x["des_tarea"] == "Charla de EPP");
                // On the server, the task's reference is the observation's server code, not the
                // local one.
                Assert.Equal(cod_hallazgo, (string)tarea_srv["cod_referencia"]);
                Assert.Equal(12, ((string)tarea_srv["cod_tarea"]).Length);
                // After upload, the side menu's observation list shows the server code.
                Assert.Contains(cod_hallazgo, s.Send("tap menu") + s.Send("tap Observaciones"));
            }
        }

        [Fact]
        public void J04_IP_registra_una_inspeccion_con_dos_hallazgos()
        {
            using (var s = new Sesion("jperez@santarosa.pe", "rosa2024"))
            {
                s.Send("tap menu");
                s.Send("tap Inspecciones");
                s.Send("tap btnNuevo");
                // The inspection form checks its fields in this order: title, then type, then
                // objective.
                Assert.Contains("Ingresar Título...", s.Send("tap btn_grabar"));
                s.Send("tap ACEPTAR");
                s.Send("type edTitulo Inspección de taller");
                Assert.Contains("Seleccionar Tipo...", s.Send("tap btn_grabar"));
                s.Send("tap ACEPTAR");
                s.Send("tap pkTipoLabel");
                s.Send("row 1");
                s.Send("tap pkSistemaLabel");
                s.Send("row 1");
                Assert.Contains("Ingresar Objetivo...", s.Send("tap btn_grabar"));
                s.Send("tap ACEPTAR");
                s.Send("type edObjetivo Orden y limpieza");
                s.Send("tap btn_grabar");
                // The new inspection is listed with a "Sin Hallazgos" link.
                Assert.Contains("Sin Hallazgos", s.Send("tap SI"));

                // The link opens the inspection's own observation list; each far-file there
                // creates a finding tied to the inspection.
                s.Send("tap Sin Hallazgos");
                foreach (var descripcion in new[] { "Cables sueltos", "Piso resbaloso" })
                {
                    s.Send("tap far-file");
                    s.Send("tap pkClaseLabel");
                    s.Send("row 2");
                    s.Send("type edDescripcion " + descripcion);
                    Ubicar(s, 3, 3);
                    s.Send("tap pkNivelRiesgoLabel");
                    s.Send("row 1");
                    s.Send("tap btn_grabar");
                    s.Send("tap SI");
                }
                // una observación del acceso directo vuelve a la lista de observaciones, no a la de la inspección; Nuevo empieza en blanco
                s.Send("tap btnMenu");
                s.Send("tap fas-bomb");
                s.Send("tap pkClaseLabel");
                s.Send("row 1");
                s.Send("tap pkSistemaLabel");
                s.Send("row 1");
                s.Send("type edDescripcion Escalera rota");
                Ubicar(s, 3, 1);
                s.Send("tap pkNivelRiesgoLabel");
                s.Send("row 2");
                s.Send("tap lbNomRiesgo");
                s.Send("row RiesgoListView 1");
                s.Send("tap btn_grabar");
                // Saving this observation returns to the company-wide list, which holds it but not
                // the inspection's findings.
                var observaciones = s.Send("tap SI");
                Assert.Contains("Escalera rota", observaciones);
                Assert.DoesNotContain("Cables sueltos", observaciones);
                // A new form opened right after starts blank; the last description does not carry
                // over.
                Assert.DoesNotContain("Escalera rota", s.Send("tap far-file"));

                s.Send("tap menu");
                // The inspection now counts its two findings.
                Assert.Contains("2 Hallazgos", s.Send("tap Inspecciones"));
                var inspeccion = new lc_pro_inspeccion_Data().Listar().Single();
                // Locally, both findings have module IP and reference the inspection's local code.
                Assert.Equal(2, new lc_pro_hallazgo_Data().Listar().Count(x => x.cod_modulo == "IP" && x.cod_referencia == inspeccion.cod_inspeccion));
                // el menú lateral abre las observaciones de la empresa aunque la última lista fuera la de la inspección
                s.Send("tap 2 Hallazgos");
                s.Send("tap menu");
                observaciones = s.Send("tap Observaciones");
                Assert.Contains("Escalera rota", observaciones);
                Assert.DoesNotContain("Cables sueltos", observaciones);

                // subida, la inspección toma su código y sus hallazgos suben con él
                s.Send("tap menu");
                s.Send("tap Inspecciones");
                // Syncing from the inspection list keeps the "2 Hallazgos" label.
                Assert.Contains("2 Hallazgos", s.Send("tap btnSincro"));
                // Filtering by the IP26 prefix singles out the uploaded inspection among the
                // server rows.
                string cod_inspeccion = s.EnServidor<JObject>("pro_inspeccion").Select(x => (string)x["cod_inspeccion"]).Single(x => x.StartsWith("IP26"));
                Assert.Equal(12, cod_inspeccion.Length);
                // Both uploaded findings reference the inspection's server code.
                Assert.Equal(new[] { cod_inspeccion, cod_inspeccion }, s.EnServidor<JObject>("pro_hallazgo").Where(x => (string)x["cod_modulo"] == "IP").Select(x => (string)x["cod_referencia"]));
            }
        }

        [Fact]
        public void J04_IN_y_J65_registra_un_incidente_con_su_tipo()
        {
            using (var s = new Sesion("jperez@santarosa.pe", "rosa2024"))
            {
                s.Send("tap menu");
                s.Send("tap Accidentes");
                s.Send("tap btnNuevo");
                // The incident form checks system, then class, then type, then location.
                Assert.Contains("Seleccionar Sistema...", s.Send("tap btn_grabar"));
                s.Send("tap ACEPTAR");
                s.Send("tap pkSistemaLabel");
                s.Send("row 1");
                Assert.Contains("Seleccionar Clase...", s.Send("tap btn_grabar"));
                s.Send("tap ACEPTAR");
                s.Send("tap pkClaseLabel");
                s.Send("row 1");
                Assert.Contains("Seleccionar Tipo...", s.Send("tap btn_grabar"));
                s.Send("tap ACEPTAR");
                // pg_incidentetipo lista los tipos del sistema y la clase elegidos
                var tipos = s.Send("tap pkTipoLabel");
                Assert.Contains("Accidente Incapacitante", tipos);
                Assert.DoesNotContain("Caída de rocas", tipos);
                // Row 2 is saved as type code "02", which the test later checks.
                s.Send("row 2");
                s.Send("type edDescripcion Golpe en la mano");
                Assert.Contains("Seleccionar Ubicación...", s.Send("tap btn_grabar"));
                s.Send("tap ACEPTAR");
                Ubicar(s, 1, 1);
                s.Send("tap btn_grabar");
                var lista = s.Send("tap SI");
                Assert.Contains("Accidente Incapacitante", lista);
                Assert.Contains("Golpe en la mano", lista);
                var incidente = new lc_pro_incidente_Data().Listar().Single();
                Assert.Equal("02", incidente.cod_incidentetipo);
                // After the save, the local incident has a non-empty cod_equipo.
                Assert.False(string.IsNullOrEmpty(incidente.cod_equipo));
            }
        }

        [Fact]
        public void J39_J40_registra_una_inspeccion_grupal_y_abre_sus_hallazgos()
        {
            using (var s = new Sesion("mrojas@andinadelsur.pe", "andina2024"))
            {
                s.Send("tap menu");
                s.Send("tap Inspección Grupal");
                // fas-plus on the list page opens a new group inspection; inside the form, each
                // fas-plus opens the person list to add a participant.
                s.Send("tap fas-plus");
                Assert.Contains("Ingresar Título...", s.Send("tap btn_grabar"));
                s.Send("tap ACEPTAR");
                s.Send("type edTitulo Recorrido de planta");
                s.Send("tap pkTipoGrupoLabel");
                s.Send("row 1");
                s.Send("tap pkSistemaLabel");
                s.Send("row 1");
                Ubicar(s, 1, 1);
                s.Send("tap fas-plus");
                s.Send("row PersonalListView 1");
                s.Send("tap fas-plus");
                // Rows 1 and 3 add two participants, which is why two references are expected on
                // the server.
                s.Send("row PersonalListView 3");
                // Yesterday's date, which the test later checks at the start of the local date.
                s.Fecha(DateTime.Today.AddDays(-1));
                s.Send("tap btn_grabar");
                // la lista la sube al volver: conserva sus nombres, y sus participantes suben con su código
                var lista = s.Send("tap SI");
                // The list row keeps the title and the creator's name after the upload.
                Assert.Contains("Recorrido de planta | fas-user | María Rojas Huamán", lista);
                Assert.StartsWith(DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy"), new lc_pro_hallazgogrupo_Data().Listar().Single().fec_hgrupo);
                Assert.Contains("Sin Hallazgos", lista);
                var grupo = s.EnServidor<JObject>("pro_hallazgogrupo").Single();
                // Both uploaded participants reference the group's server code.
                Assert.Equal(new[] { (string)grupo["cod_hgrupo"], (string)grupo["cod_hgrupo"] }, grupo["lst_lc_pro_participante"].Select(x => (string)x["cod_referencia"]));
                var hallazgos = s.Send("tap Sin Hallazgos");
                Assert.Contains("Inspección de área: Recorrido de planta", hallazgos);
                // The opened findings page carries the inspection title and is still empty.
                Assert.Contains("No tiene observaciones registradas", hallazgos);
            }
        }

        [Fact]
        public void J63_muestra_las_tareas_por_etapa_y_atiende_una()
        {
            using (var s = new Sesion("jperez@santarosa.pe", "rosa2024"))
            {
                s.Send("tap menu");
                var tab = s.Send("tap Tareas");
                // por atender: las que ejecuta sin terminar; por verificar: las que pidió y están hechas; solicitadas: las que pidió sin terminar
                Assert.Contains("Por Atender \n ( 2 )", tab.Replace("\r", ""));
                Assert.Contains("Por Verificar \n ( 1 )", tab.Replace("\r", ""));
                Assert.Contains("Solicitadas \n ( 1 )", tab.Replace("\r", ""));
                // The Vencidas filter lists only overdue tasks.
                var vencidas = s.Send("tap Vencidas");
                Assert.Contains("Señalizar la zona de carga del taller", vencidas);
                Assert.DoesNotContain("Reponer extintor", vencidas);

                // ATENDER opens the task, and the save then asks for a comment before anything
                // else.
                s.Send("tap ATENDER");
                Assert.Contains("Ingresar Comentario...", s.Send("tap btn_grabar"));
                s.Send("tap ACEPTAR");
                s.Send("type edAvance 100");
                s.Send("type edComentario Zona señalizada");
                s.Send("tap btn_grabar");
                // Finishing one task at 100 drops the count to be attended from 2 to 1.
                Assert.Contains("Por Atender \n ( 1 )", s.Send("tap SI").Replace("\r", ""));
                // The attended task is read back from the server by its existing code, so the save
                // uploaded it.
                var tarea = s.EnServidor<JObject>("pro_tarea").Single(x => (string)x["cod_tarea"] == "TR2406000001");
                Assert.Equal(100, (int)tarea["por_avance"]);
                Assert.Equal("Zona señalizada", (string)tarea["des_avance"]);

                // la verificada sube con su estado y deja de estar por verificar
                s.Send("tap tab#2");
                s.Send("tap Próximos Días");
                s.Send("tap VERIFICAR");
                s.Send("type edComentario Verificado");
                s.Send("tap btn_grabar");
                Assert.Contains("Por Verificar \n ( 0 )", s.Send("tap SI").Replace("\r", ""));
                // On the server, the verified task's state code becomes "04".
                Assert.Equal("04", (string)s.EnServidor<JObject>("pro_tarea").Single(x => (string)x["cod_tarea"] == "TR2406000003")["cod_estado"]);
            }
        }
    }
}
