/*
 * Runs the training, programme, evidence and report flows of the app on the shared local base.
 * Each test opens a Sesion for one of two users and drives the screens with text commands through
 * Send: tap, row, type, toggle, date and answer. It then checks the screen text that Send returns.
 * Results are also read from the local tables through the *_Data classes and from the server's
 * copy through EnServidor. Some tests insert local rows first, so that they start from a pending
 * or an already synchronized record.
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
    // capacitaciones (CA), su programa anual, las evidencias (fotos) y los reportes (cuestionarios, CU/CT), en el teléfono
    [Collection("BaseLocal")]
    public class CapacitacionTests
    {
        /// <summary>
        /// The training tests sign in with this user. The rows J33 inserts belong to its company,
        /// E00015.
        /// </summary>
        static Sesion ValleVerde() => new Sesion("lquispe@valleverde.pe", "verde2024");

        /// <summary>
        /// The report tests use this user, whose company E00004 matches the rows J36 inserts.
        /// </summary>
        static Sesion SantaRosa() => new Sesion("jperez@santarosa.pe", "rosa2024");

        // la lista de capacitaciones y "Nuevo": el formulario vacío
        static void NuevaCapacitacion(Sesion s)
        {
            s.Send("tap menu");
            s.Send("tap Capacitaciones");
            s.Send("tap btnNue");
        }

        // J34: curso, tipo, duración, instructor, lugar, dos participantes y una foto; se graba y, al volver a la lista, se sube
        [Fact]
        public void J34_Registra_una_capacitacion_y_la_lista_la_sube()
        {
            using (var s = ValleVerde())
            {
                NuevaCapacitacion(s);
                // Saving the empty form asks for the course first, and ACEPTAR dismisses the
                // warning before the fields are filled.
                Assert.Contains("Seleccionar Curso...", s.Send("tap btGrabar"));
                s.Send("tap ACEPTAR");
                // The first chevron opens the course list. Its row 3 is the course checked on the
                // form and uploaded as CU03.
                s.Send("tap fas-chevron-down#1");
                s.Send("row 3");
                // Type row 2 is uploaded as cod_capacitaciontipo "02".
                s.Send("tap pkTipo");
                s.Send("row 2");
                // The typed 3 becomes can_tiempo 3, shows as "3 Horas" once row 2 of pkTiempo sets
                // the unit, and is copied to both participants.
                s.Send("type lbDesCantidad 3");
                s.Send("tap pkTiempo");
                s.Send("row 2");
                // Instructor type row 1 with row 1 of the fifth chevron gives instructor P1502.
                // Row 2 of the sixth chevron gives place L03, shown as Comedor.
                s.Send("tap pkTipoInstructor");
                s.Send("row 1");
                s.Send("tap fas-chevron-down#5");
                s.Send("row 1");
                s.Send("tap fas-chevron-down#6");
                s.Send("row 2");
                // Each tap on the first plus adds one participant from the row picked. Rows 2 and
                // 3 give P1501 and P1503.
                s.Send("tap fas-plus#1");
                s.Send("row 2");
                s.Send("tap fas-plus#1");
                s.Send("row 3");
                // Only P1501 is toggled, so it alone is uploaded as approved.
                s.Send("toggle P1501");
                // The second plus opens the evidence page, btnCam adds one photo, and btnSalir
                // returns to the form, whose screen is checked next.
                s.Send("tap fas-plus#2");
                s.Send("tap btnCam");
                string pantalla = s.Send("tap btnSalir");
                Assert.Contains("lbNomCurso: Primeros Auxilios", pantalla);
                Assert.Contains("lbNomInstructor: Ana Torres Paredes", pantalla);
                Assert.Contains("lbNomLugar: Comedor", pantalla);
                Assert.Contains("Participantes (2)", pantalla);
                Assert.Contains("Evidencias (1)", pantalla);
                // The training date is set to yesterday. The server copy must start with that day
                // in dd/MM/yyyy followed by a space, so a time part is expected after it.
                s.Fecha(DateTime.Today.AddDays(-1));

                s.Send("tap btGrabar");
                // Confirming with SI saves and lands on the list. The local row already holds a
                // 12-character code and is marked sincronizado, and that same code is on screen.
                pantalla = s.Send("tap SI");
                Assert.StartsWith("== pg_pro_capacitacion_qry", pantalla);
                var local = new lc_pro_capacitacion_Data().Listar().Single();
                Assert.Equal(12, local.cod_capacitacion.Length);
                Assert.True(local.sincronizado);
                Assert.Contains(local.cod_capacitacion, pantalla);
                Assert.Contains("3 Horas", pantalla);

                var subida = s.EnServidor<lc_pro_capacitacion>("pro_capacitacion").Single(x => x.cod_capacitacion == local.cod_capacitacion);
                Assert.Equal("CU03", subida.cod_curso);
                Assert.StartsWith(DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy") + " ", subida.fec_capacitacion);
                Assert.Equal("02", subida.cod_capacitaciontipo);
                Assert.Equal(3, subida.can_tiempo);
                Assert.Equal("P1502", subida.cod_instructor);
                Assert.Equal("L03", subida.cod_lugar);
                // Each participant becomes a code:approved:hours string and the strings are
                // sorted, so the order in which they were added does not matter.
                Assert.Equal(new[] { "P1501:True:3", "P1503:False:3" }, subida.lst_lc_pro_capacitacion_personal.Select(x => x.cod_personal + ":" + x.apr_personal + ":" + (int)x.can_tiempo).OrderBy(x => x));
                Assert.Equal("CA", subida.lst_lc_pro_evidencia.Single().cod_modulo);
                // The photo is uploaded under module CA together with its bytes.
                Assert.NotEmpty(subida.lst_lc_pro_evidencia.Single().dat_evidencia);
            }
        }

        // J33: la lista sube lo pendiente al abrirse; Modificar trae participantes y fotos y graba el registro guardado; Eliminar pregunta y deja la baja
        [Fact]
        public void J33_Lista_sube_reabre_y_elimina_una_capacitacion()
        {
            using (var s = ValleVerde())
            {
                // This is a pending record with an 8-character local code, one participant and one
                // photo, and it is not marked sincronizado.
                new lc_pro_capacitacion_Data().Insertar(new lc_pro_capacitacion
                {
                    cod_empresa = "E00015", cod_unidad = "001", cod_capacitacion = "CA2612-1", fec_capacitacion = "10/12/2026 08:00:00",
                    cod_curso = "CU01", tit_curso = "Inducción en Seguridad y Salud en el Trabajo", cod_capacitaciontipo = "01", nom_capacitaciontipo = "Inducción",
                    can_tiempo = 2, cod_tiempo = "H", nom_tiempo = "Horas", tip_instructor = "E", ext_instructor = "Ing. Pedro Salas",
                    lst_lc_pro_capacitacion_personal = new List<lc_pro_capacitacion_personal> { new lc_pro_capacitacion_personal { cod_empresa = "E00015", cod_capacitacion = "CA2612-1", cod_personal = "P1503", nom_personal = "Miguel Ramos Cruz" } },
                    lst_lc_pro_evidencia = new List<lc_pro_evidencia> { new lc_pro_evidencia { cod_empresa = "E00015", cod_unidad = "001", cod_modulo = "CA", cod_referencia = "CA2612-1", num_evidencia = 1, dat_evidencia = new byte[] { 1, 2, 3 }, com_evidencia = "Pizarra" } }
                });
                s.Send("tap menu");
                string pantalla = s.Send("tap Capacitaciones");
                // No save was made, yet once the list has opened the local code CA2612-1 has
                // become 12 characters long and the server holds the participant's name.
                string codigo = new lc_pro_capacitacion_Data().Listar().Single().cod_capacitacion;
                Assert.Equal(12, codigo.Length);
                // A list row shows code, course, duration and instructor, separated by their
                // icons.
                Assert.Contains(codigo + " | fas-wrench | Inducción en Seguridad y Salud en el Trabajo | fas-map-marker-alt | 2 Horas | fas-comment | Ing. Pedro Salas", pantalla);
                Assert.Equal("Miguel Ramos Cruz", s.EnServidor<lc_pro_capacitacion>("pro_capacitacion").Single(x => x.cod_capacitacion == codigo).lst_lc_pro_capacitacion_personal.Single().nom_personal);

                // Modificar loads the record with its participant and its photo's comment.
                pantalla = s.Send("tap fas-pen-square");
                Assert.Contains("== pg_pro_capacitacion_mnt: Modificar Capacitacion ==", pantalla);
                Assert.Contains("Participantes (1)", pantalla);
                Assert.Contains("Evidencias (1)", pantalla);
                Assert.Contains("label: Pizarra", pantalla);
                // la modificación se vuelve a subir, sin repetir la foto ya enviada
                s.Send("type lbDesComentario Reprogramada");
                s.Send("tap btGrabar");
                // Saving the change returns to the list with the same code, so the record was
                // updated rather than given a new code.
                Assert.Contains(codigo + " | fas-wrench | Inducción en Seguridad y Salud en el Trabajo | fas-map-marker-alt | 2 Horas |", s.Send("tap SI"));
                var subida = s.EnServidor<lc_pro_capacitacion>("pro_capacitacion").Single(x => x.cod_capacitacion == codigo);
                Assert.Equal("Reprogramada", subida.com_capacitacion);
                Assert.Equal("Pizarra", subida.lst_lc_pro_evidencia.Single().com_evidencia);

                // The trash icon raises a question, which is answered with "answer Si" rather than
                // a tap.
                Assert.Contains("¿Desea Eliminar Registro?", s.Send("tap far-trash-alt"));
                s.Send("answer Si");
                Assert.Empty(new lc_pro_capacitacion_Data().Listar());
                // After the delete the record is gone from the phone, but lc_pro_elimina keeps its
                // server code as cod_referencia.
                Assert.Equal(codigo, new lc_pro_elimina_Data().Listar().Single().cod_referencia);
                // Tapping the list now shows the empty-list message.
                Assert.Contains("No tiene Capacitaciones", s.Send("tap lvLista"));
            }
        }

        // J35: buscar sin texto avisa; el filtro deja el curso y elegirlo vuelve al formulario
        [Fact]
        public void J35_Busca_y_elige_un_curso()
        {
            using (var s = ValleVerde())
            {
                NuevaCapacitacion(s);
                // The course list opens with all courses, including the one the filter will drop.
                string pantalla = s.Send("tap fas-chevron-down#1");
                Assert.Contains("Manejo Seguro de Agroquímicos", pantalla);
                // btnCurso with an empty search box only shows a warning.
                Assert.Contains("Ingrese lo que desea buscar", s.Send("tap btnCurso"));
                s.Send("tap ACEPTAR");
                // The search ignores case: "auxilios" keeps "Primeros Auxilios" and drops the
                // other course.
                s.Send("type edCurso auxilios");
                pantalla = s.Send("tap btnCurso");
                Assert.DoesNotContain("Manejo Seguro de Agroquímicos", pantalla);
                // Picking row 1 of the filtered list fills the course on the form.
                Assert.Contains("lbNomCurso: Primeros Auxilios", s.Send("row 1"));
            }
        }

        // pg_evidencia y J70: foto de la cámara y de la galería, pg_foto al tocarla, borrar tras confirmar, volver al formulario
        [Fact]
        public void J70_Evidencias_de_la_camara_y_la_galeria_se_ven_en_pg_foto_y_se_borran()
        {
            using (var s = ValleVerde())
            {
                NuevaCapacitacion(s);
                s.Send("tap fas-plus#2");
                // A comment typed before btnCam goes with the camera photo. btnGal then adds a
                // second photo from the gallery.
                s.Send("type edComentario Charla en campo");
                s.Send("tap btnCam");
                string pantalla = s.Send("tap btnGal");
                Assert.Contains("Evidencias (2)", pantalla);
                Assert.Contains("label: Charla en campo", pantalla);

                // Tapping the second image opens the pg_foto popup, and the close icon removes it
                // again.
                pantalla = s.Send("tap image#2");
                Assert.Contains("== popup pg_foto ==", pantalla);
                Assert.Contains("image img_foto: (photo)", pantalla);
                Assert.DoesNotContain("pg_foto", s.Send("tap fas-times-circle"));

                // The first remove icon asks before deleting, and NO keeps both photos.
                Assert.Contains("¿Desea Eliminar Evidencia?", s.Send("tap fas-times#1"));
                Assert.Contains("Evidencias (2)", s.Send("tap NO"));
                s.Send("tap fas-times#1");
                // SI removes the first photo, the one that carried the comment.
                pantalla = s.Send("tap SI");
                Assert.Contains("Evidencias (1)", pantalla);
                Assert.DoesNotContain("Charla en campo", pantalla);

                pantalla = s.Send("tap btnSalir");
                Assert.StartsWith("== pg_pro_capacitacion_mnt: Nueva Capacitación ==", pantalla);
                Assert.Contains("Evidencias (1)", pantalla);
                // The remaining photo keeps num_evidencia 2, so numbers are not reassigned when an
                // earlier photo is removed.
                Assert.Equal(new[] { 2 }, Recursos.VarGlobal.pro_capacitacion.lst_lc_pro_evidencia.Select(x => x.num_evidencia));
            }
        }

        // las reglas del formulario: curso, luego tipo, luego tiempo; la duración pasa a cada participante
        [Fact]
        public void Capacitacion_valida_curso_tipo_y_tiempo_en_ese_orden()
        {
            using (var s = ValleVerde())
            {
                NuevaCapacitacion(s);
                s.Send("tap fas-chevron-down#1");
                s.Send("row 1");
                // With a course chosen, saving now stops at the type.
                Assert.Contains("Seleccionar Tipo...", s.Send("tap btGrabar"));
                s.Send("tap ACEPTAR");
                s.Send("tap pkTipo");
                s.Send("row 1");
                // una duración que no es número cuenta como 0
                s.Send("type lbDesCantidad dos");
                Assert.Equal(0m, VarGlobal.pro_capacitacion.can_tiempo);
                // With the type chosen, saving stops at the unit of time, and the table is still
                // empty afterwards.
                Assert.Contains("Seleccionar Tiempo...", s.Send("tap btGrabar"));
                s.Send("tap ACEPTAR");
                Assert.Empty(new lc_pro_capacitacion_Data().Listar());
            }
        }

        // J12: el programa del año con los resultados que el servidor calcula de sus capacitaciones
        [Fact]
        public void J12_Programa_de_capacitacion_del_anio()
        {
            using (var s = ValleVerde())
            {
                s.Send("tap menu");
                // The programme screen names the signed-in person and lists each course with its
                // status, an empty scheduled date, the execution date and a date one year later.
                // For example, 16/03/2026 is followed by 16/03/2027.
                string pantalla = s.Send("tap Programa de Capacitación");
                Assert.Contains("lbPer: Luis Quispe Vega", pantalla);
                Assert.Contains("Curso aprobado | Inducción en Seguridad y Salud en el Trabajo | Programado:  | Ejecutado: 16/03/2026 | 16/03/2027", pantalla);
                Assert.Contains("Curso desaprobado | Manejo Seguro de Agroquímicos | Programado:  | Ejecutado: 22/06/2026 | 22/06/2027", pantalla);
                // A course with no training done is shown as Pendiente.
                Assert.Contains("Pendiente | Primeros Auxilios", pantalla);
            }
        }

        // J37: desde Reportes, Nuevo lista las plantillas de la empresa; el filtro y la elección arman el reporte
        [Fact]
        public void J37_Elige_una_plantilla_de_reporte()
        {
            using (var s = SantaRosa())
            {
                s.Send("tap menu");
                s.Send("tap Reportes");
                // On the reports list, il_nuevo shows the company's templates as numbered rows.
                string pantalla = s.Send("tap il_nuevo");
                Assert.Contains("row 1: Reporte de Extintores", pantalla);
                Assert.Contains("row 2: Reporte de Orden y Limpieza", pantalla);
                // The filter is applied through btnModi. "limpieza" drops the extinguisher
                // template, which leaves the cleaning template as row 1.
                s.Send("type edCuest limpieza");
                Assert.DoesNotContain("Extintores", s.Send("tap btnModi"));
                pantalla = s.Send("row 1");
                // The new report opens with the template's items and one person already listed as
                // evaluator.
                Assert.StartsWith("== pg_pro_cuestionario_mnt: Nuevo Reporte ==", pantalla);
                Assert.Contains("lbl_plantilla: Reporte de Orden y Limpieza", pantalla);
                Assert.Contains("label: Juan Pérez Quispe", pantalla);
                Assert.Contains("label: Trabajadores en el área", pantalla);
            }
        }

        // J38 y sus reglas: ubicación y evaluador obligatorios, en ese orden; las respuestas (casilla, número, texto) se graban,
        // la lista lo muestra y lo sube con sus ítems y evaluadores, y lo quita del teléfono
        [Fact]
        public void J38_Llena_un_reporte_que_la_lista_muestra_y_sube()
        {
            using (var s = SantaRosa())
            {
                s.Send("tap menu");
                s.Send("tap Reportes");
                s.Send("tap il_nuevo");
                // Row 2 is the cleaning template. On the form, il_nuevo is the save button, and
                // the location is the first thing it asks for.
                s.Send("row 2");
                Assert.Contains("Seleccionar Detalle ubicación...", s.Send("tap il_nuevo"));
                s.Send("tap ACEPTAR");
                s.Send("tap UbicacionLabel");
                // Row 2 of the location list is Comedor, uploaded as L03.
                Assert.Contains("UbicacionLabel: Comedor", s.Send("row 2"));
                // The trash icon removes the evaluator already listed, so the next save asks for
                // one.
                s.Send("tap far-trash-alt");
                Assert.Contains("Ingresar Evaluador...", s.Send("tap il_nuevo"));
                s.Send("tap ACEPTAR");
                // Row 4 of the people list is uploaded as evaluator P0402.
                s.Send("tap fas-plus");
                Assert.Contains("label: Rosa Flores Mamani", s.Send("row 4"));

                // Tapping the second check box leaves it empty. Item 02 is uploaded as false,
                // while item 03 stays true.
                Assert.Contains("label*: far-square", s.Send("tap far-check-square#2"));
                // The first entry holds number item 04 and the second holds text item 05.
                s.Send("type entry#1 4");
                s.Send("type entry#2 Todo en orden");
                s.Send("tap il_nuevo");
                string pantalla = s.Send("tap SI");
                Assert.Contains("row 1: fas-cloud-upload-alt* | Vencimiento | ", pantalla);
                Assert.Contains("Reporte de Orden y Limpieza | Lugar | Comedor", pantalla);

                var subido = s.EnServidor<lc_pro_cuestionario>("pro_cuestionario").Single();
                Assert.Equal("RC01", subido.cod_cuestionario);
                Assert.Equal("L03", subido.cod_lugar);
                Assert.Equal("P0402", subido.lst_lc_pro_cuestionario_evaluador.Single().cod_personal);
                var items = subido.lst_lc_pro_cuestionario_item.ToDictionary(x => x.cod_item);
                Assert.False(items["02"].log_item);
                Assert.True(items["03"].log_item);
                Assert.Equal(4, items["04"].num_item);
                Assert.Equal("Todo en orden", items["05"].tex_item);

                // After the upload the report is removed from the phone, and the list has no row
                // left.
                Assert.Empty(new lc_pro_cuestionario_Data().Listar());
                Assert.DoesNotContain("row 1", s.Send("tap lvLista"));
            }
        }

        // J36: un reporte ya sincronizado se lista (no se vuelve a subir), Modificar trae sus ítems y Eliminar lo borra
        [Fact]
        public void J36_Lista_modifica_y_elimina_un_reporte()
        {
            using (var s = SantaRosa())
            {
                // This report is already marked sincronizado and holds a 12-character code.
                new lc_pro_cuestionario_Data().Insertar(new lc_pro_cuestionario
                {
                    cod_empresa = "E00004", cod_unidad = "001", cod_cuestregistro = "CU2612000009", fec_cuestregistro = "09/12/2026", sincronizado = true,
                    cod_cuestionario = "RC02", nom_cuestionario = "Reporte de Extintores", cod_tipoubicacion = "S", nom_tipoubicacion = "Lugar", cod_lugar = "L01", nom_lugar = "Taller de Mantenimiento",
                    lst_lc_pro_cuestionario_item = new List<lc_pro_cuestionario_item> {
                        new lc_pro_cuestionario_item { cod_empresa = "E00004", cod_unidad = "001", cod_cuestionario = "RC02", cod_item = "02", cod_tipodato = "01", nom_item = "Carga vigente", log_item = true, niv_item = 2 },
                        new lc_pro_cuestionario_item { cod_empresa = "E00004", cod_unidad = "001", cod_cuestionario = "RC02", cod_item = "03", cod_tipodato = "03", nom_item = "Última recarga", fec_item = "", niv_item = 2, id = 1 } },
                    lst_lc_pro_cuestionario_evaluador = new List<lc_pro_cuestionario_evaluador> { new lc_pro_cuestionario_evaluador { cod_empresa = "E00004", cod_personal = "P0401", nom_personal = "Juan Pérez Quispe" } }
                });
                s.Send("tap menu");
                Assert.Contains("09/12/2026 | Plantilla Reporte | Reporte de Extintores | Lugar | Taller de Mantenimiento", s.Send("tap Reportes"));
                // Listing it sends nothing to the server, unlike the pending training in J33.
                Assert.Empty(s.EnServidor<lc_pro_cuestionario>("pro_cuestionario"));

                string pantalla = s.Send("tap fas-pen-square");
                Assert.StartsWith("== pg_pro_cuestionario_mnt: Modificar Reporte ==", pantalla);
                Assert.Contains("label: Carga vigente", pantalla);
                Assert.Contains("label: Juan Pérez Quispe", pantalla);
                // la fecha elegida es la respuesta de su ítem
                s.Send("date date " + DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"));
                Assert.Equal(DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy"), VarGlobal.pro_cuestionario.lst_lc_pro_cuestionario_item.Single(x => x.cod_item == "03").fec_item);
                // il_Salir followed by SI leaves the form and returns to the list.
                s.Send("tap il_Salir");
                s.Send("tap SI");

                // The delete question on this list speaks of a VEO.
                Assert.Contains("¿Desea Eliminar VEO?", s.Send("tap far-trash-alt"));
                s.Send("answer Si");
                Assert.Empty(new lc_pro_cuestionario_Data().Listar());
                // Deleting the report also removes its items.
                Assert.Empty(new lc_pro_cuestionario_item_Data().Listar());
            }
        }
    }
}
