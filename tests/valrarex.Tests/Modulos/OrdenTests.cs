/*
 * Covers work orders and work days from one login: building an order with crew, activities and
 * places imported from an origin, listing, uploading and signing stored orders, editing an
 * activity, and recording a work day from the menu. NuevaOrden opens a blank order and Actividad
 * adds one activity through the third plus icon, returning the screen after its save. Results are
 * read from VarGlobal.pro_orden, from local tables and from the server through EnServidor.
 */
using System;
using System.Linq;
using Xunit;
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Tests.Programa;

namespace valrarex.Tests.Modulos
{
    // órdenes de trabajo (OT) y jornadas (JR): E00015 ve todas las partes de la orden (Param_pro_orden por omisión)
    [Collection("BaseLocal")]
    public class OrdenTests
    {
        /// <summary>
        /// Each call opens a new session for the same login; callers dispose it with using.
        /// </summary>
        static Sesion Iniciar()
        {
            return new Sesion("lquispe@valleverde.pe", "verde2024");
        }

        static string NuevaOrden(Sesion s)
        {
            s.Send("tap menu");
            s.Send("tap Órdenes de Trabajo");
            return s.Send("tap fas-plus");
        }

        /// <summary>
        /// fas-plus#3 is the third plus icon on the form, the one that opens the activity editor.
        /// </summary>
        static string Actividad(Sesion s, string s_labor, string s_actividad)
        {
            s.Send("tap fas-plus#3");
            s.Send("type edLabor " + s_labor);
            s.Send("type edActividad " + s_actividad);
            return s.Send("tap far-save");
        }

        [Fact]
        public void J59_registra_la_orden_con_cuadrilla_actividades_y_ubicaciones_importadas()
        {
            using (var s = Iniciar())
            {
                NuevaOrden(s);
                // Dropdown #1 picks the shift, #2 the place type followed by the place, and #6 the
                // origin; importing with fas-download then leaves two places on the form.
                s.Send("tap fas-chevron-down#1");
                s.Send("row lv_lista 1");
                s.Send("tap fas-chevron-down#2");
                s.Send("row lv_lista 3");
                s.Send("row LugarListView 1");
                s.Send("tap fas-chevron-down#6");
                s.Send("row lv_lista 1");
                Assert.Contains("label: Ubicaciones (2)", s.Send("tap fas-download"));
                s.Send("tap fas-plus#2");
                Assert.Contains("label: Colaboradores (1)", s.Send("row PersonalListView 1"));
                Actividad(s, "Cosecha lote 4", "Retiro de envases");
                Assert.Contains("label: Actividades (2)", Actividad(s, "Cosecha lote 5", "Limpieza de zona"));
                s.Send("tap far-save");
                string pantalla = s.Send("tap SI");

                Assert.Contains("PENDIENTE | - | OT", pantalla);
                lc_pro_orden o_orden = s.EnServidor<lc_pro_orden>("pro_orden").Single();
                Assert.Equal(12, o_orden.cod_orden.Length);
                Assert.Contains(o_orden.cod_orden, pantalla);
                // Place codes are sorted before comparing, so the stored order of places does not
                // affect the check.
                Assert.Equal(new[] { "L01", "L02" }, o_orden.lst_lc_pro_orden_ubicacion.Select(x => x.cod_lugar).OrderBy(x => x));
                Assert.Equal("Ana Torres Paredes", o_orden.lst_lc_pro_orden_personal.Single().nom_personal);
                // Activities sorted by num_actividad come back in the order they were entered.
                Assert.Equal(new[] { "Retiro de envases", "Limpieza de zona" }, o_orden.lst_lc_pro_orden_actividad.OrderBy(x => x.num_actividad).Select(x => x.des_actividad));
                // The two activities are also kept locally under the server code of the order.
                Assert.Equal(2, new lc_pro_orden_actividad_Data().Listar().Count(x => x.cod_orden == o_orden.cod_orden));
            }
        }

        [Fact]
        public void J58_lista_mis_ordenes_las_sube_y_firma()
        {
            using (var s = Iniciar())
            {
                // Seeds a pending night-shift order with one crew member through
                // lc_pro_orden_Data.Modificar; the list then shows it under its server code.
                var o_orden = new lc_pro_orden { cod_empresa = "E00015", cod_unidad = "001", cod_orden = "OT2612-1", fec_orden = "10/12/2026", cod_personal = "P1501", nom_personal = "Luis Quispe Vega", cod_turno = "N", nom_turno = "NOCHE", cod_estado = "01", nom_estado = "PENDIENTE" };
                o_orden.lst_lc_pro_orden_personal.Add(new lc_pro_orden_personal { cod_empresa = "E00015", cod_orden = "OT2612-1", cod_personal = "P1503", nom_personal = "Miguel Ramos Cruz" });
                new lc_pro_orden_Data().Modificar(o_orden);

                s.Send("tap menu");
                string pantalla = s.Send("tap Órdenes de Trabajo");
                string s_codigo = s.EnServidor<lc_pro_orden>("pro_orden").Single().cod_orden;
                Assert.Contains("PENDIENTE | - | " + s_codigo + " |", pantalla);
                Assert.Contains("NOCHE", pantalla);

                // Signing asks for confirmation, then moves the order to FIRMADO, cod_estado 02 on
                // the server, keeping its crew member.
                Assert.Contains("¿Desea Firmar Registro?", s.Send("tap fas-signature"));
                Assert.Contains("FIRMADO | - | " + s_codigo, s.Send("tap SI"));
                lc_pro_orden o_servidor = s.EnServidor<lc_pro_orden>("pro_orden").Single();
                Assert.Equal("02", o_servidor.cod_estado);
                Assert.Equal("Miguel Ramos Cruz", o_servidor.lst_lc_pro_orden_personal.Single().nom_personal);
            }
        }

        [Fact]
        public void J60_agrega_y_modifica_una_actividad()
        {
            using (var s = Iniciar())
            {
                NuevaOrden(s);
                Actividad(s, "Cosecha lote 4", "Retiro de envases");
                // fas-pen reopens the activity with its stored labor; saving the changed text
                // updates the same item, so the count stays at one.
                string pantalla = s.Send("tap fas-pen");
                Assert.Contains("label lMensaje: Modificar Actividad", pantalla);
                Assert.Contains("editor edLabor: Cosecha lote 4", pantalla);
                s.Send("type edActividad Retiro de cilindros");
                pantalla = s.Send("tap far-save");

                Assert.Contains("label: Actividades (1)", pantalla);
                Assert.Contains("label: Retiro de cilindros", pantalla);
                Assert.Equal("Retiro de cilindros", valrarex.Recursos.VarGlobal.pro_orden.lst_lc_pro_orden_actividad.Single().des_actividad);
            }
        }

        [Fact]
        public void J57_registra_una_jornada_desde_el_menu()
        {
            using (var s = Iniciar())
            {
                s.Send("tap menu");
                s.Send("tap Jornada");
                // The work-day form asks for an order first; the number typed in edOrden is stored
                // as num_orden.
                Assert.Contains("Seleccionar Orden...", s.Send("tap far-save"));
                s.Send("tap ACEPTAR");
                s.Send("type edOrden OT2612000001");
                s.Send("tap fas-chevron-down#1");
                s.Send("row lv_lista 1");
                s.Send("tap fas-chevron-down#2");
                s.Send("row lv_lista 2");
                s.Send("tap fas-chevron-down#3");
                s.Send("row lv_lista 1");
                s.Send("tap fas-chevron-down#4");
                // Dropdown #4 opens the staff list, and row 3 becomes the reported person, stored
                // as cod_personal P1503.
                Assert.Contains("label lbl_reportado: Miguel Ramos Cruz", s.Send("row PersonalListView 3"));
                s.Fecha(DateTime.Today.AddDays(-1));
                s.Send("tap far-save");
                // After saving, the form clears edOrden; the added newline lets the check match
                // even when that empty editor is the last line of the screen.
                Assert.Contains("editor edOrden:\n", s.Send("tap SI") + "\n");

                lc_pro_jornada o_jornada = new lc_pro_jornada_Data().Listar().Single();
                // The local work-day code starts with JR, and its date is the one picked with
                // Fecha.
                Assert.Equal("JR", o_jornada.cod_jornada.Substring(0, 2));
                Assert.Equal("OT2612000001", o_jornada.num_orden);
                Assert.Equal(DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy"), o_jornada.fec_jornada);
                Assert.Equal(new[] { "Cosecha", "Fumigación", "Mantenimiento", "P1503" },
                    new[] { o_jornada.nom_tblsegmento, o_jornada.nom_tbloperacion, o_jornada.nom_tblservicio, o_jornada.cod_personal });
            }
        }

        // reglas: el orden de la validación de la orden, importar sin origen, y la numeración de actividades sin grabar
        [Fact]
        public void Valida_la_orden_en_orden_importa_solo_con_origen_y_numera_las_actividades()
        {
            using (var s = Iniciar())
            {
                NuevaOrden(s);
                // Import without an origin is refused; save then checks shift, place and origin in
                // that order, and the activity editor checks labor before activity.
                Assert.Contains("Debe seleccionar Origen", s.Send("tap fas-download"));
                s.Send("tap ACEPTAR");
                Assert.Contains("Seleccionar Turno...", s.Send("tap far-save"));
                s.Send("tap ACEPTAR");
                s.Send("tap fas-chevron-down#1");
                s.Send("row lv_lista 2");
                Assert.Contains("Seleccionar Ubicación...", s.Send("tap far-save"));
                s.Send("tap ACEPTAR");
                s.Send("tap fas-chevron-down#2");
                s.Send("row lv_lista 3");
                s.Send("row LugarListView 2");
                Assert.Contains("Seleccionar Origen...", s.Send("tap far-save"));
                s.Send("tap ACEPTAR");

                s.Send("tap fas-plus#3");
                Assert.Contains("Ingresar Labor.", s.Send("tap far-save"));
                s.Send("tap ACEPTAR");
                s.Send("type edLabor Riego");
                Assert.Contains("Ingresar Actividad.", s.Send("tap far-save"));
                s.Send("tap ACEPTAR");
                s.Send("type edActividad Revisión de válvulas");
                s.Send("tap far-save");
                Actividad(s, "Riego", "Cambio de mangueras");
                // Activities are numbered 1 and 2 before the order is saved.
                Assert.Equal(new[] { 1, 2 }, valrarex.Recursos.VarGlobal.pro_orden.lst_lc_pro_orden_actividad.Select(x => x.num_actividad));
            }
        }
    }
}
