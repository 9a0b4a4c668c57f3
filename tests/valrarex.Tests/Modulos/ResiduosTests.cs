/*
 * These tests drive the waste-management screens through a Sesion, which takes text commands (tap,
 * row, type) and returns the rendered screen as text for the assertions to search. Collections
 * (tip_recoleccion "R") and internments ("I") share the lc_pro_recoleccion local table, so each
 * list filters that table by type. Pendiente writes an unsent record straight into the table, and
 * opening a list then shows the upload path. After a save, each test compares the local row with
 * the server copy from EnServidor, and expects a 12-character code and sincronizado set to true.
 * The "BaseLocal" collection makes xUnit run these tests one at a time with the other classes in
 * that collection.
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
    // gestión de residuos (GR): recolecciones desde una OT firmada e internamientos en el punto de acopio, en el teléfono
    [Collection("BaseLocal")]
    public class ResiduosTests
    {
        /// <summary>
        /// Each test opens its own session with this user's credentials and disposes it through
        /// using.
        /// </summary>
        static Sesion SantaRosa() => new Sesion("jperez@santarosa.pe", "rosa2024");

        /// <summary>
        /// Opens the side menu and taps the item by its visible text. The returned screen is the
        /// page that item leads to, so J46 and J49 can read the list right after it has uploaded
        /// pending records.
        /// </summary>
        static string Abrir(Sesion s, string s_menu)
        {
            s.Send("tap menu");
            return s.Send("tap \"" + s_menu + "\"");
        }

        // un registro grabado en el teléfono y aún no subido
        static void Pendiente(string s_codigo, string s_tipo)
        {
            // The codes passed in are 8 characters long, unlike the 12-character codes the tests
            // expect after upload, so a longer code shows that the upload replaced it.
            // sincronizado keeps its default false, which marks the record as pending. The single
            // residue has quantity 3, and J46 looks for that value on the server.
            new lc_pro_recoleccion_Data().Modificar(new lc_pro_recoleccion
            {
                cod_empresa = "E00004", cod_unidad = "001", cod_recoleccion = s_codigo, tip_recoleccion = s_tipo, fec_recoleccion = "10/12/2026 08:00:00",
                cod_personal = "P0401", nom_personal = "Juan Pérez Quispe", cod_cliente = "P0405", nom_cliente = "Víctor Salas Rojas",
                cod_modulo = "OT", cod_referencia = "OT2401000001", cod_lugar = "L01", nom_ubicacion = "Taller de Mantenimiento",
                pun_recoleccion = "Acopio Norte", nom_entrega = "Transportes Sur",
                lst_lc_pro_recoleccion_residuo = new List<lc_pro_recoleccion_residuo> { new lc_pro_recoleccion_residuo { cod_empresa = "E00004", cod_residuo = "RS01", nom_residuo = "Residuos sólidos generales", can_residuo = 3 } }
            });
        }

        // J47 (con J48): recolección desde la ubicación de la OT firmada, con su residuo y una foto; la lista la sube
        [Fact]
        public void J47_Registra_una_recoleccion_desde_una_OT_firmada_y_la_lista_la_sube()
        {
            using (var s = SantaRosa())
            {
                // No local records exist yet, so the list opens empty.
                Abrir(s, "Gestión de Residuos");
                s.Send("tap fas-plus");
                // Saving before an OT is chosen brings up the OT validation message first, and
                // ACEPTAR dismisses it.
                Assert.Contains("Seleccionar Orden de Trabajo...", s.Send("tap btn_grabar"));
                s.Send("tap ACEPTAR");
                // The second chevron opens the OT picker, and its row shows the OT number with its
                // date in parentheses.
                Assert.Contains("OT2401000001 - (15/01/2024)", s.Send("tap fas-chevron-down#2"));
                s.Send("row 1");
                // Row 1 picks the OT and opens its location list. Row 2 picks the second location,
                // whose code L02 is checked on the server later.
                string pantalla = s.Send("row 2");
                // Choosing a location loads that location's residues into the form, here one
                // residue.
                Assert.Contains("pkUbicacionLabel: Almacén Central", pantalla);
                Assert.Contains("Residuos (1)", pantalla);
                Assert.Contains("label: Aceite usado", pantalla);
                // entry#1 is the residue quantity and entry#2 its comment. They arrive on the
                // server as can_residuo 12.5 and com_residuo "Bidones".
                s.Send("type entry#1 12.5");
                s.Send("type entry#2 Bidones");
                // The plus icon opens the evidence page, btnCam takes one photo, and btnSalir
                // returns to the form with the count updated.
                s.Send("tap fas-plus");
                s.Send("tap btnCam");
                Assert.Contains("Evidencias (1)", s.Send("tap btnSalir"));
                // Setting the date to yesterday lets the test check the upload by its dd/MM/yyyy
                // prefix, which differs from today's.
                s.Fecha(DateTime.Today.AddDays(-1));
                Assert.Contains("¿Desea Grabar Registro?", s.Send("tap btn_grabar"));
                pantalla = s.Send("tap SI");

                // After confirming, the app goes back to the list page, and opening that page
                // uploads the new record.
                Assert.StartsWith("== pg_pro_recoleccion_qry", pantalla);
                var local = new lc_pro_recoleccion_Data().Listar().Single();
                Assert.Equal(12, local.cod_recoleccion.Length);
                Assert.True(local.sincronizado);
                // The list row shows the code the server assigned, not the temporary one.
                Assert.Contains(local.cod_recoleccion + " | fas-cloud-upload-alt* | far-calendar-alt", pantalla);
                Assert.Contains("OT2401000001 | fas-map-marker-alt | Almacén Central", pantalla);
                var subida = s.EnServidor<lc_pro_recoleccion>("pro_recoleccion").Single();
                // The tuple compares all four uploaded fields at once; "R" marks a collection.
                Assert.Equal((local.cod_recoleccion, "R", "L02", "OT2401000001"), (subida.cod_recoleccion, subida.tip_recoleccion, subida.cod_lugar, subida.cod_referencia));
                Assert.StartsWith(DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy") + " ", subida.fec_recoleccion);
                Assert.Equal(("RS02", 12.5m, "Bidones"), subida.lst_lc_pro_recoleccion_residuo.Select(x => (x.cod_residuo, x.can_residuo, x.com_residuo)).Single());
                // The photo was uploaded under module GR, and its reference was switched to the
                // record's new server code.
                Assert.Equal(local.cod_recoleccion, s.EnServidor<lc_pro_evidencia>("pro_evidencia").Single(x => x.cod_modulo == "GR").cod_referencia);
            }
        }

        // J46: la lista sube lo pendiente al abrirse; Modificar trae los residuos; Eliminar pregunta y deja la baja
        [Fact]
        public void J46_Lista_sube_reabre_y_elimina_una_recoleccion()
        {
            using (var s = SantaRosa())
            {
                // The record is pending, so opening the list must upload it.
                Pendiente("GR2612-1", "R");
                string pantalla = Abrir(s, "Gestión de Residuos");
                // Single shows the upload replaced the row's code instead of adding a second row.
                string codigo = new lc_pro_recoleccion_Data().Listar().Single().cod_recoleccion;
                Assert.Equal(12, codigo.Length);
                Assert.Contains(codigo + " | fas-cloud-upload-alt* | far-calendar-alt | 10/12/2026 08:00:00 | fas-user | Juan Pérez Quispe", pantalla);
                // The server copy keeps the residue quantity of 3 that Pendiente wrote.
                Assert.Equal(3, s.EnServidor<lc_pro_recoleccion>("pro_recoleccion").Single(x => x.cod_recoleccion == codigo).lst_lc_pro_recoleccion_residuo.Single().can_residuo);

                // The edit icon reopens the record, and the form loads its residue lines again.
                pantalla = s.Send("tap fas-pen-square");
                Assert.Contains("== pg_pro_recoleccion_mnt: Modificar Recoleccion ==", pantalla);
                Assert.Contains("Residuos (1)", pantalla);
                // Leaving the form asks for confirmation, and SI returns to the list without
                // saving.
                s.Send("tap btn_salir");
                s.Send("tap SI");

                Assert.Contains("¿Desea Eliminar Registro?", s.Send("tap far-trash-alt"));
                pantalla = s.Send("tap SI");
                // Deleting removes the header and its residue rows from the local tables.
                Assert.Empty(new lc_pro_recoleccion_Data().Listar());
                Assert.Empty(new lc_pro_recoleccion_residuo_Data().Listar());
                // The deletion leaves one lc_pro_elimina row that holds the module and the
                // record's server code.
                Assert.Equal(("GR", codigo), new lc_pro_elimina_Data().Listar().Select(x => (x.cod_modulo, x.cod_referencia)).Single());
                Assert.Contains("No tiene Registros", pantalla);
            }
        }

        // J48 y las reglas del formulario: las ubicaciones de la OT por nombre; salir sin elegir deja la OT sin ubicación;
        // cada residuo de la ubicación llega con cantidad 0, otra ubicación los reemplaza y una cantidad no numérica vale 0
        [Fact]
        public void J48_Ubicacion_de_la_OT_trae_sus_residuos_y_la_validacion_sigue_su_orden()
        {
            using (var s = SantaRosa())
            {
                Abrir(s, "Gestión de Residuos");
                s.Send("tap fas-plus");
                // Row 1 of the OT picker selects the OT and opens a page of its locations, titled
                // with the OT number.
                s.Send("tap fas-chevron-down#2");
                string pantalla = s.Send("row 1");
                Assert.Contains("== pg_ordenubi: Ubicaciones OT N°: OT2401000001 ==", pantalla);
                Assert.Contains("row 1: Taller de Mantenimiento", pantalla);
                Assert.Contains("row 2: Almacén Central", pantalla);
                // Closing the location page without choosing leaves the OT without a location, so
                // saving warns about the location.
                s.Send("tap btnsalir");
                Assert.Contains("Seleccionar Ubicación...", s.Send("tap btn_grabar"));
                s.Send("tap ACEPTAR");

                s.Send("tap fas-chevron-down#2");
                s.Send("row 1");
                // The first row picks the OT again, and the next row 1 picks its first location.
                pantalla = s.Send("row 1");
                Assert.Contains("pkUbicacionLabel: Taller de Mantenimiento", pantalla);
                // A residue loaded from a location starts with quantity 0 in its entry.
                Assert.Contains("label: Residuos sólidos generales\nlabel: Cantidad\nentry: 0", pantalla);
                s.Send("tap fas-chevron-down#2");
                s.Send("row 1");
                // Picking the second location replaces the residue list. It still holds one
                // residue, but the first location's residue is gone.
                pantalla = s.Send("row 2");
                Assert.Contains("Residuos (1)", pantalla);
                Assert.DoesNotContain("Residuos sólidos generales", pantalla);
                // A non-numeric quantity does not block saving. It is stored as 0, as the server
                // check below shows.
                s.Send("type entry#1 mucho");
                s.Send("tap btn_grabar");
                s.Send("tap SI");

                var residuo = s.EnServidor<lc_pro_recoleccion>("pro_recoleccion").Single().lst_lc_pro_recoleccion_residuo.Single();
                Assert.Equal(("RS02", 0m), (residuo.cod_residuo, residuo.can_residuo));
            }
        }

        // J49: la lista de internamientos sube todo lo pendiente (también una recolección sin fotos) y muestra solo los internamientos
        [Fact]
        public void J49_Lista_de_internamientos_sube_lo_pendiente_y_muestra_los_suyos()
        {
            using (var s = SantaRosa())
            {
                // One pending record of each type; the internment list uploads both, even though
                // it shows only one.
                Pendiente("GR2612-1", "R");
                Pendiente("GR2612-2", "I");
                string pantalla = Abrir(s, "Internamiento de Residuos");
                var locales = new lc_pro_recoleccion_Data().Listar();
                Assert.All(locales, x => Assert.Equal(12, x.cod_recoleccion.Length));
                Assert.All(locales, x => Assert.True(x.sincronizado));
                // Both records reached the server, including the collection, which has no photos.
                Assert.Equal(2, s.EnServidor<lc_pro_recoleccion>("pro_recoleccion").Length);
                // The list filters by tip_recoleccion: the internment's code appears and the
                // collection's code does not.
                Assert.Contains(locales.Single(x => x.tip_recoleccion == "I").cod_recoleccion, pantalla);
                Assert.DoesNotContain(locales.Single(x => x.tip_recoleccion == "R").cod_recoleccion, pantalla);

                // Editing fills the client label and the collection point from the stored record.
                pantalla = s.Send("tap fas-pen-square");
                Assert.Contains("== pg_pro_internamiento_mnt: Modificar Internamiento ==", pantalla);
                Assert.Contains("lbl_cliente: Víctor Salas Rojas", pantalla);
                Assert.Contains("lbDesPunto: Acopio Norte", pantalla);
            }
        }

        // J50: internamiento con cliente, punto de acopio, entregado por y un residuo segregado; la validación sigue su orden
        [Fact]
        public void J50_Registra_un_internamiento_y_vuelve_a_su_lista()
        {
            using (var s = SantaRosa())
            {
                Abrir(s, "Internamiento de Residuos");
                // The new internment form fills the receiver with the logged-in user's name. That
                // user's code, P0401, is uploaded later as cod_personal.
                string pantalla = s.Send("tap fas-plus#1");
                Assert.Contains("lbl_recibido: Juan Pérez Quispe", pantalla);
                // Validation runs in order: client first, then collection point, then "entregado
                // por", and each message must be dismissed before the next field.
                Assert.Contains("Seleccionar Cliente...", s.Send("tap btn_grabar"));
                s.Send("tap ACEPTAR");
                pantalla = s.Send("tap fas-chevron-down#2");
                // The client picker offers one row only.
                Assert.Contains("row 1: Víctor Salas Rojas", pantalla);
                Assert.DoesNotContain("row 2", pantalla);
                s.Send("row 1");
                Assert.Contains("Ingresar Punto de Acopio...", s.Send("tap btn_grabar"));
                s.Send("tap ACEPTAR");
                s.Send("type lbDesPunto Acopio Norte");
                Assert.Contains("Ingresar Entregado por...", s.Send("tap btn_grabar"));
                s.Send("tap ACEPTAR");
                s.Send("type lbDesEntregado Transportes Sur");
                s.Send("type lbDesPlaca ABC-123");
                // On the form, the plus icon opens the segregated-residue page. There the residue
                // comes from row 2, the quantity from lbValCantidad, and the quality from the
                // second chevron's row 2.
                s.Send("tap fas-plus#1");
                s.Send("tap pkResiduoLabel");
                s.Send("row 2");
                s.Send("type lbValCantidad 8");
                s.Send("tap fas-chevron-down#2");
                s.Send("row 2");
                // Saving the residue page returns to the form with one residue line.
                Assert.Contains("Residuos (1)", s.Send("tap btn_grabar"));
                s.Fecha(DateTime.Today.AddDays(-1));
                s.Send("tap btn_grabar");
                pantalla = s.Send("tap SI");

                Assert.StartsWith("== pg_pro_internamiento_qry", pantalla);
                var subida = s.EnServidor<lc_pro_recoleccion>("pro_recoleccion").Single();
                Assert.Equal(12, subida.cod_recoleccion.Length);
                Assert.StartsWith(DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy") + " ", subida.fec_recoleccion);
                Assert.Contains(subida.cod_recoleccion, pantalla);
                Assert.Equal(("I", "P0401", "P0405", "Acopio Norte", "Transportes Sur", "ABC-123"),
                    (subida.tip_recoleccion, subida.cod_personal, subida.cod_cliente, subida.pun_recoleccion, subida.nom_entrega, subida.pla_vehiculo));
                // Quality row 2 is stored as "M". J51 shows that row 1 is stored as "B".
                Assert.Equal(("RS02", 8m, "M"), subida.lst_lc_pro_recoleccion_residuo.Select(x => (x.cod_residuo, x.can_residuo, x.cal_segregacion)).Single());
            }
        }

        // J51: el residuo segregado pide residuo, cantidad y calidad en ese orden; la cantidad acepta solo dígitos; el aspa lo quita
        [Fact]
        public void J51_Residuo_segregado_valida_y_se_quita()
        {
            using (var s = SantaRosa())
            {
                Abrir(s, "Internamiento de Residuos");
                // The first tap opens the internment form, and the second opens the
                // segregated-residue page.
                s.Send("tap fas-plus#1");
                s.Send("tap fas-plus#1");
                // With nothing filled in, the residue is checked first.
                Assert.Contains("Seleccionar Residuo.", s.Send("tap btn_grabar"));
                s.Send("tap ACEPTAR");
                // Row 3 of the residue list is shown with a check icon.
                Assert.Contains("row 3: fas-check | Chatarra metálica", s.Send("tap pkResiduoLabel"));
                s.Send("row 3");
                // An empty quantity fails the second check.
                s.Send("type lbValCantidad ");
                Assert.Contains("Ingresar Cantidad.", s.Send("tap btn_grabar"));
                s.Send("tap ACEPTAR");
                // Non-digit characters are dropped as they are typed, so "4x" leaves "4".
                Assert.Contains("entry lbValCantidad: 4", s.Send("type lbValCantidad 4x"));
                Assert.Contains("Seleccionar Calidad.", s.Send("tap btn_grabar"));
                s.Send("tap ACEPTAR");
                s.Send("tap fas-chevron-down#2");
                s.Send("row 1");
                string pantalla = s.Send("tap btn_grabar");
                Assert.Contains("Residuos (1)", pantalla);
                Assert.Contains("label: Chatarra metálica\nlabel: Cantidad\nlabel: 4", pantalla);
                // VarGlobal.pro_recoleccion holds the form's record in memory before it is saved,
                // so the quality code can be read there.
                Assert.Equal("B", VarGlobal.pro_recoleccion.lst_lc_pro_recoleccion_residuo.Single().cal_segregacion);

                // The cross icon removes the residue line, and the count drops back to 0.
                Assert.Contains("Residuos (0)", s.Send("tap fas-times"));
            }
        }
    }
}
