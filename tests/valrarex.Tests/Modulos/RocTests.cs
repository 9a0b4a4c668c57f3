/*
 * These tests drive the behavioural observation pages (module OC) through a Sesion and check three
 * places: the local tables, the in-memory record VarGlobal.pro_roc, and the server copy from
 * EnServidor. Lista opens the list, which uploads pending observations. Grabar triggers a save
 * that is expected to fail validation and dismisses the alert. Completar fills the four required
 * pickers so the behaviour lines appear. Guardada inserts an observation as if the form had saved
 * it but not uploaded it, and J61 starts from that state.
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
    // ROC, observación conductual (módulo OC): la lista, el formulario con sus búsquedas y los conteos por comportamiento,
    // en las páginas del programa contra la Web API (stand-in)
    [Collection("BaseLocal")]
    public class RocTests
    {
        /// <summary>
        /// Each test opens its own session for this user and disposes it through using.
        /// </summary>
        static Sesion Iniciar()
        {
            return new Sesion("lquispe@valleverde.pe", "verde2024");
        }

        static string Lista(Sesion s)
        {
            // Opens the side menu and taps the ROC item, returning the list screen shown after any
            // pending upload.
            s.Send("tap menu");
            return s.Send("tap ROC");
        }

        /// <summary>
        /// Returns the screen of the alert raised by btGrabar, then taps ACEPTAR so the form is
        /// usable again. It is only useful where validation should fail, because a valid form would
        /// ask for confirmation instead.
        /// </summary>
        static string Grabar(Sesion s)
        {
            string pantalla = s.Send("tap btGrabar");
            s.Send("tap ACEPTAR");
            return pantalla;
        }

        // supervisor, empresa, área y lugar: con el observador (el usuario) muestran los comportamientos
        static string Completar(Sesion s)
        {
            // The rows chosen here match those in J62, and row 3 of the place picker is the one
            // that shows the behaviour list.
            s.Send("tap btSupervisor");
            s.Send("row 1");
            s.Send("tap btCompania");
            s.Send("row 2");
            s.Send("tap btArea");
            s.Send("row 2");
            s.Send("tap btLugar");
            return s.Send("row 3");
        }

        // una observación grabada en el teléfono (sin subir), como la deja el formulario
        static void Guardada(string cod_roc, int num_compseguro, int num_bajo)
        {
            // The header totals are set equal to the single behaviour line's counts. For example,
            // Guardada(..., 3, 1) stores tot_compseguro 3 and tot_bajo 1. sincronizado stays
            // false, so the next opening of the list uploads the record.
            new lc_pro_roc_Data().Insertar(new lc_pro_roc
            {
                cod_empresa = VarGlobal.cod_empresa,
                cod_unidad = VarGlobal.cod_unidad,
                cod_roc = cod_roc,
                fec_roc = "10/12/2026 08:30:00",
                cod_evaluador = "P1501",
                nom_evaluador = "Luis Quispe Vega",
                cod_supervisor = "P1502",
                nom_supervisor = "Ana Torres Paredes",
                cod_compania = "CO01",
                nom_compania = "Valle Verde S.A.C.",
                cod_area = "01",
                nom_area = "Operaciones",
                cod_lugar = "L01",
                nom_lugar = "Taller de Mantenimiento",
                cod_turno = "D",
                tot_compseguro = num_compseguro,
                tot_bajo = num_bajo,
                lst_lc_pro_roc_comportamiento = new List<lc_pro_roc_comportamiento>
                {
                    new lc_pro_roc_comportamiento { cod_empresa = VarGlobal.cod_empresa, cod_unidad = VarGlobal.cod_unidad, cod_roc = cod_roc,
                        cod_comportamiento = "CP01", nom_comportamiento = "Uso correcto del EPP", num_compseguro = num_compseguro, num_bajo = num_bajo },
                },
            });
        }

        [Fact]
        public void J61_lista_sube_reabre_y_elimina_las_observaciones()
        {
            using (var s = Iniciar())
            {
                Guardada("OC2612-1", 3, 1);

                // al abrir la lista sube lo pendiente y muestra el código del servidor
                string pantalla = Lista(s);
                // Single shows that the upload rewrote the row's code instead of adding a second
                // row.
                var local = new lc_pro_roc_Data().Listar().Single();
                Assert.Equal(12, local.cod_roc.Length);
                Assert.True(local.sincronizado);
                Assert.Contains(local.cod_roc + " | fas-wrench | Valle Verde S.A.C.", pantalla);
                var remoto = s.EnServidor<lc_pro_roc>("pro_roc").Single();
                Assert.Equal(local.cod_roc, remoto.cod_roc);
                // The behaviour line went up with the header inside lst_lc_pro_roc_comportamiento.
                Assert.Equal("CP01", remoto.lst_lc_pro_roc_comportamiento.Single().cod_comportamiento);

                // The edit icon reopens the stored observation with its supervisor and behaviour
                // lines.
                pantalla = s.Send("tap fas-pen-square");
                Assert.StartsWith("== pg_pro_roc_mnt: Modificar Observación Conductual", pantalla);
                Assert.Contains("label lbNomSupervisor: Ana Torres Paredes", pantalla);
                Assert.Contains("Uso correcto del EPP", pantalla);
                // la observación modificada se vuelve a subir
                s.Send("tap btGrabar");
                s.Send("tap SI");
                Assert.True(new lc_pro_roc_Data().Listar().Single().sincronizado);

                // The delete prompt quotes the record's code, and "answer Si" confirms it.
                Assert.Contains("== alert: " + local.cod_roc, s.Send("tap far-trash-alt"));
                s.Send("answer Si");
                Assert.Empty(new lc_pro_roc_Data().Listar());
                // The deletion leaves an lc_pro_elimina row that holds the server code.
                Assert.Equal(local.cod_roc, new lc_pro_elimina_Data().Listar().Single().cod_referencia);
            }
        }

        [Fact]
        public void J62_registra_una_observacion_y_pide_supervisor_empresa_area_y_lugar_en_orden()
        {
            using (var s = Iniciar())
            {
                // No observations exist yet, so the list shows its empty message.
                Assert.Contains("No tiene Observaciones Conductuales", Lista(s));
                string pantalla = s.Send("tap btnNue");
                Assert.Contains("label lbNomObservador: Luis Quispe Vega", pantalla);
                // Each Grabar shows the first field still missing, in the order supervisor,
                // company, area, place.
                Assert.Contains("Seleccionar Supervisor...", Grabar(s));
                s.Send("tap btSupervisor");
                s.Send("row 1");
                Assert.Contains("Seleccionar Empresa...", Grabar(s));
                s.Send("tap btCompania");
                s.Send("row 2");
                Assert.Contains("Seleccionar Área...", Grabar(s));
                s.Send("tap btArea");
                s.Send("row 2");
                pantalla = Grabar(s);
                Assert.Contains("Seleccionar Lugar...", pantalla);
                // The behaviour section stays hidden until a place is chosen.
                Assert.DoesNotContain("COMPORTAMIENTO SEGURO", pantalla);
                s.Send("tap btLugar");
                Assert.Contains("label: Uso correcto del EPP", s.Send("row 3"));

                // entry#1 is the first line's safe count.
                s.Send("type entry#1 3");
                // un conteo que no es entero deja el anterior
                s.Send("type entry#1 2.5");
                Assert.Equal(3, VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento[0].num_compseguro);
                s.Send("type entry#3 1");
                s.Send("type entry#6 2");
                s.Send("toggle CP01#2");
                s.Send("type lbDesLinea Línea 2");
                s.Fecha(DateTime.Today.AddDays(-1));
                // The hour and minute pickers set the time part of fec_roc, which is checked on
                // the server as 07:05.
                s.Send("tap pkHoraLabel");
                s.Send("pick pkHora 07");
                s.Send("tap pkMinutoLabel");
                s.Send("pick pkMinuto 05");
                s.Send("tap btGrabar");
                Assert.StartsWith("== pg_pro_roc_qry", s.Send("tap SI"));

                var roc = new lc_pro_roc_Data().Listar().Single();
                Assert.Equal(("P1501", "Ana Torres Paredes", "Valle Verde S.A.C.", "Operaciones", "Taller de Mantenimiento", "Línea 2"),
                    (roc.cod_evaluador, roc.nom_supervisor, roc.nom_compania, roc.nom_area, roc.nom_lugar, roc.des_linea));
                // The safe total of 5 is the 3 and the 2 typed into entry#1 and entry#6 added
                // together.
                Assert.Equal((5, 1, 1), (roc.tot_compseguro, roc.tot_bajo, roc.tot_a2));
                Assert.StartsWith(DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy") + " ", roc.fec_roc);
                Assert.Equal(4, new lc_pro_roc_comportamiento_Data().Listar().Count);
                var remoto = s.EnServidor<lc_pro_roc>("pro_roc").Single();
                // In the "dd/MM/yyyy HH:mm:ss" format the date takes 10 characters plus a space,
                // so Substring(11, 5) reads "07:05".
                Assert.Equal((roc.cod_roc, "07:05"), (remoto.cod_roc, remoto.fec_roc.Substring(11, 5)));
            }
        }

        [Fact]
        public void J64_elige_area_puesto_empresa_y_tercero()
        {
            using (var s = Iniciar())
            {
                Lista(s);
                s.Send("tap btnNue");
                s.Send("tap btArea");
                // Filtering the area picker by "salud" leaves a single row, and picking it fills
                // the form label.
                s.Send("type edArea salud");
                string pantalla = s.Send("tap btnArea");
                Assert.Contains("row 1: Seguridad y Salud", pantalla);
                Assert.DoesNotContain("row 2:", pantalla);
                Assert.Contains("label lbNomArea: Seguridad y Salud", s.Send("row 1"));

                // The position picker is titled "Puesto", and row 3 sets nom_cargo on the
                // in-memory record.
                s.Send("tap btCargo");
                Assert.Contains("label lb_titulo: Puesto", s.Telefono.Screen);
                s.Send("row 3");
                Assert.Equal("Técnico", VarGlobal.pro_roc.nom_cargo);

                // la empresa es una de las locales; el tercero, cualquiera
                pantalla = s.Send("tap btCompania");
                // The company picker does not list this firm, and closing the picker returns to
                // the form.
                Assert.DoesNotContain("Transportes Rápidos S.R.L.", pantalla);
                Assert.StartsWith("== pg_pro_roc_mnt", s.Send("tap btnsalir"));
                Assert.Contains("row 2: Transportes Rápidos S.R.L.", s.Send("tap btTercero"));
                s.Send("row 2");
                // Picking a third party sets cod_tercero. The ?? "" lets the test pass whether
                // cod_compania is null or empty.
                Assert.Equal(("CO03", ""), (VarGlobal.pro_roc.cod_tercero, VarGlobal.pro_roc.cod_compania ?? ""));
            }
        }

        [Fact]
        public void Conteos_las_lineas_de_control_marcan_los_comportamientos_y_la_lista_muestra_el_porcentaje_seguro()
        {
            using (var s = Iniciar())
            {
                Lista(s);
                s.Send("tap btnNue");
                // The required pickers must be filled first, or the control-line walkthrough has
                // no behaviour lines.
                Completar(s);
                // In the walkthrough each button marks the current behaviour line, and btnNext
                // moves to the next line.
                s.Send("tap LC");
                s.Send("tap btnCumple");
                s.Send("tap btnNext");
                s.Send("tap btnNoCumple");
                // A line marked as not met cannot be left without a comment.
                Assert.Contains("Ingresar Comentario...", s.Send("tap btnNext"));
                s.Send("tap ACEPTAR");
                s.Send("type edComentario sin guantes");
                s.Send("tap btnNext");
                s.Send("tap btnNoAplica");
                s.Send("tap btnNext");
                // The fourth line is passed without a mark, and the next btnNext past the last
                // line returns to the form.
                string pantalla = s.Send("tap btnNext");
                Assert.StartsWith("== pg_pro_roc_mnt", pantalla);

                var lineas = VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento;
                // Each button sets exactly one counter to 1, and the unmarked line stays at zero.
                Assert.Equal(new[] { (1, 0, 0), (0, 1, 0), (0, 0, 1), (0, 0, 0) }, lineas.Select(x => (x.num_compseguro, x.num_bajo, x.num_noaplica)));
                Assert.Equal("sin guantes", lineas[1].com_comportamiento);

                // 1 seguro de 1 seguro + 1 bajo: 50 %; una ya subida sin seguros: 0 %
                s.Send("tap btGrabar");
                s.Send("tap SI");
                // This record is inserted as already synchronized, so opening the list shows it
                // without uploading it.
                new lc_pro_roc_Data().Insertar(new lc_pro_roc { cod_empresa = VarGlobal.cod_empresa, cod_unidad = VarGlobal.cod_unidad, cod_roc = "OC0000000001",
                    fec_roc = "01/12/2026 08:00:00", nom_area = "Seguridad y Salud", tot_bajo = 2, sincronizado = true });
                pantalla = Lista(s);
                // Each list line is found by its area name. Operaciones has 1 safe and 1 low, so 1
                // / (1 + 1) gives 50 %. The other record has 0 safe and 2 low, so 0 / 2 gives 0 %.
                Assert.Contains("| TCS | 50 % |", pantalla.Split('\n').Single(x => x.Contains("Operaciones")));
                Assert.Contains("| TCS | 0 % |", pantalla.Split('\n').Single(x => x.Contains("Seguridad y Salud")));
            }
        }
    }
}
