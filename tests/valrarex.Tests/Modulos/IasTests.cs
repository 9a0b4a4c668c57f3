/*
 * Drives the IAS audit screens end to end through a scripted session. It checks what reaches the
 * screen, the static VarGlobal draft, the local tables and the server. Each test opens a fresh
 * session on an empty new-audit form. The helpers fill the form in the order its validation checks
 * it: the header, then an unsafe act with a category and an action, then the audit save and its
 * confirmation. Send returns the text of the screen that results, and the asserts search that text
 * for labels, list rows and messages. The Collection attribute puts these tests in one xUnit
 * collection, so they do not run in parallel.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using valrarex.Data.DataLite;
using valrarex.Recursos;
using valrarex.Tests.Programa;

namespace valrarex.Tests.Modulos
{
    // IAS (índice de actos seguros): auditorías con sus actos inseguros, categorías por nivel de riesgo y acciones, por las páginas del programa
    [Collection("BaseLocal")]
    public class IasTests
    {
        /// <summary>
        /// Logs in, opens the IAS module from the menu and taps the add button, so each test starts
        /// on a blank new audit. The caller owns the returned session and disposes it with using.
        /// </summary>
        static Sesion Abrir()
        {
            var s = new Sesion("mrojas@andinadelsur.pe", "andina2024");
            s.Send("tap menu");
            s.Send("tap IAS");
            s.Send("tap fas-plus");
            return s;
        }

        // ruta, responsable (yo), segundo auditor y 2 + 1 trabajadores
        static void Cabecera(Sesion s)
        {
            // Route row 1, responsible row 2 and second auditor row 3. J42 expects this to upload
            // as route RT01, with res_personal and aud_personal both P0701 and par_personal P0702.
            s.Send("tap btRuta");
            s.Send("row RutaListView 1");
            s.Send("tap btnResponsable");
            s.Send("row PersonalListView 2");
            s.Send("tap btnSegAuditor");
            s.Send("row PersonalListView 3");
            // Two contractor taps and one company tap give num_con 2 and num_emp 1. The audit save
            // refuses zero workers, so the header sets at least one.
            s.Send("tap btnTraContraMas");
            s.Send("tap btnTraContraMas");
            s.Send("tap btnTraEmpreMas");
        }

        // en la categoría: fas-plus#1..3 suman contratistas (bajo, medio, alto), #4..6 empresa
        static void Categoria(Sesion s, int n_fila, params int[] mas)
        {
            // Must start on the act page, where fas-plus#1 opens a new category. The list row is
            // picked before any counter is tapped.
            s.Send("tap fas-plus#1");
            s.Send("tap fas-chevron-down");
            s.Send("row IndActoListView " + n_fila);
            // After the pick, the same fas-plus tags are the counters of the category page. An
            // empty mas saves the category with all six counts at zero, which J43 shows is
            // accepted.
            foreach (int n in mas)
                s.Send("tap fas-plus#" + n);
            s.Send("tap btnGrabar");
        }

        // la acción: riesgo n_riesgo, nivel n_nivel (1 Alto, 2 Medio, 3 Bajo), responsable la primera persona
        static string Accion(Sesion s, int n_riesgo, int n_nivel, string s_quehacer)
        {
            // Must start on the act page, where fas-plus#2 opens a new action. The fields are
            // filled in the order the action form validates them: risk, level, what to do, then
            // responsible.
            s.Send("tap fas-plus#2");
            s.Send("tap btnRiesgo");
            s.Send("row RiesgoListView " + n_riesgo);
            s.Send("tap fas-chevron-down#2");
            s.Send("row lv_lista " + n_nivel);
            s.Send("type lbDesQuehacer " + s_quehacer);
            s.Send("tap btnResponsable");
            s.Send("row PersonalListView 1");
            // Saving returns to the act page, whose text carries the action count, such as
            // "Acciones (1)".
            return s.Send("tap btnGrabar");
        }

        /// <summary>
        /// Adds a complete act: its description, one category with a single contractor low worker,
        /// and a low-level action. An act is refused without at least one category and one action.
        /// Returns the audit form text, which shows the act count.
        /// </summary>
        static string Acto(Sesion s, string s_acto, int n_categoria)
        {
            s.Send("tap fas-plus#3");
            s.Send("type lbDesActo " + s_acto);
            Categoria(s, n_categoria, 1);
            Accion(s, 1, 3, "Charla de " + s_acto);
            return s.Send("tap btnGrabar");
        }

        [Fact]
        public void J41_lista_sube_reabre_y_elimina_la_auditoria()
        {
            using (var s = Abrir())
            {
                Cabecera(s);
                Acto(s, "Sin casco", 1);
                s.Send("tap btnGrabar");
                // al volver a la lista la auditoría se sube: la lista la muestra con el código del servidor
                var lista = s.Send("tap SI");
                // Single fails unless exactly one audit reached the server. Its code is 12
                // characters and begins with AS, the same module code the task and the deletion
                // carry.
                var srv = s.EnServidor<JObject>("pro_ias").Single();
                string cod_ias = (string)srv["cod_ias"];
                Assert.Equal(12, cod_ias.Length);
                Assert.StartsWith("AS", cod_ias);
                // la acción del acto sube como tarea de la auditoría
                var accion = s.EnServidor<JObject>("pro_tarea").Single(x => (string)x["cod_modulo"] == "AS");
                // The task points back to its audit through cod_referencia and has a 12-character
                // code of its own.
                Assert.Equal((cod_ias, 12), ((string)accion["cod_referencia"], ((string)accion["cod_tarea"]).Length));
                // The list row shows the server code followed by the upload icon tag, and the
                // route name.
                Assert.Contains(cod_ias + " | fas-cloud-upload-alt", lista);
                Assert.Contains("Ruta Km 10 - Km 25", lista);
                // Tapping upload on a row that is already synced only reports it as synchronized.
                Assert.Contains("Registro Sincronizado", s.Send("tap fas-cloud-upload-alt"));
                s.Send("tap ACEPTAR");

                // Reopening the row loads the stored audit with its one act and its second
                // auditor.
                var mnt = s.Send("tap fas-pen-square");
                Assert.Contains("Modificar IAS", mnt);
                Assert.Contains("Actos Inseguros (1)", mnt);
                Assert.Contains("lbNomSegAuditor: Pedro Condori Sulca", mnt);
                // Leaving the edit form asks for confirmation, answered with SI.
                s.Send("tap btnSalir");
                s.Send("tap SI");

                // Deleting removes the row from the list and from the local audit table. It also
                // leaves one lc_pro_elimina record with module AS and the deleted code.
                s.Send("tap far-trash-alt");
                Assert.DoesNotContain(cod_ias, s.Send("tap SI"));
                Assert.Empty(new lc_pro_ias_Data().Listar());
                var elimina = new lc_pro_elimina_Data().Listar().Single();
                Assert.Equal(("AS", cod_ias), (elimina.cod_modulo, elimina.cod_referencia));
            }
        }

        [Fact]
        public void J42_registra_una_auditoria_con_ruta_auditores_y_trabajadores()
        {
            using (var s = Abrir())
            {
                // Saving the untouched form shows the "Nuevo IAS" title, and the first auditor is
                // already filled before any pick.
                var mnt = s.Send("tap btnGrabar");
                Assert.Contains("Nuevo IAS", mnt);
                Assert.Contains("lbNomPriAuditor: María Rojas Huamán", mnt);
                s.Send("tap ACEPTAR");
                Cabecera(s);
                Acto(s, "Sin casco", 1);
                // Acto returns the audit form text, here counting both acts.
                mnt = Acto(s, "Sin arnés", 3);
                Assert.Contains("Actos Inseguros (2)", mnt);
                // Moves the audit date back one day. The server's ini_ias must begin with that day
                // as dd/MM/yyyy followed by a space, so more text follows the date.
                s.Fecha(DateTime.Today.AddDays(-1));
                s.Send("tap btnGrabar");
                s.Send("tap SI");

                var srv = s.EnServidor<JObject>("pro_ias").Single();
                Assert.Equal("RT01", (string)srv["cod_ruta"]);
                Assert.StartsWith(DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy") + " ", (string)srv["ini_ias"]);
                // The responsible and the first auditor may share one code, while the second
                // auditor has to differ, as the validation test shows.
                Assert.Equal(("P0701", "P0701", "P0702"), ((string)srv["res_personal"], (string)srv["aud_personal"], (string)srv["par_personal"]));
                Assert.Equal((2, 1), ((int)srv["num_con"], (int)srv["num_emp"]));
                // The acts upload nested inside the audit, in the order they were entered, each
                // with its single category.
                var actos = srv["lst_lc_pro_ias_acto"].ToList();
                Assert.Equal(new[] { "Sin casco", "Sin arnés" }, actos.Select(x => (string)x["obs_ias"]));
                Assert.Equal(new[] { "IA01", "IA02" }, actos.Select(x => (string)x["lst_lc_pro_ias_indacto"].Single()["cod_indacto"]));
                // Once the upload finishes, the local audit row is flagged as synced.
                Assert.True(new lc_pro_ias_Data().Listar().Single().sincronizado);
            }
        }

        [Fact]
        public void J43_registra_un_acto_inseguro_con_sus_categorias_y_acciones()
        {
            using (var s = Abrir())
            {
                // fas-plus#3 on the audit form opens a new act. Saving it walks its checks in
                // order: description, then categories, then actions.
                s.Send("tap fas-plus#3");
                Assert.Contains("Ingresar Acto Inseguro...", s.Send("tap btnGrabar"));
                s.Send("tap ACEPTAR");
                s.Send("type lbDesActo Sin guantes");
                Assert.Contains("Asignar Categorías...", s.Send("tap btnGrabar"));
                s.Send("tap ACEPTAR");
                Categoria(s, 1);
                // The four screen texts are joined and searched as one, so the count may come from
                // any of them.
                var acto = s.Send("tap fas-plus#1") + s.Send("tap fas-chevron-down") + s.Send("row IndActoListView 2") + s.Send("tap btnGrabar");
                Assert.Contains("Categorías (2)", acto);
                // quitar una categoría la quita de la lista
                acto = s.Send("tap fas-times#1");
                Assert.Contains("Categorías (1)", acto);
                Assert.Contains("Uso de herramientas", acto);
                Assert.DoesNotContain("Uso de EPP", acto);
                Assert.Contains("Asignar Acciones...", s.Send("tap btnGrabar"));
                s.Send("tap ACEPTAR");
                Assert.Contains("Acciones (1)", Accion(s, 1, 3, "Charla de guantes"));
                var mnt = s.Send("tap btnGrabar");
                Assert.Contains("Actos Inseguros (1)", mnt);
                Assert.Contains("Sin guantes", mnt);
                // The first act of the audit gets num_ias 1 on the draft held in
                // VarGlobal.pro_ias.
                Assert.Equal(1, VarGlobal.pro_ias.lst_lc_pro_ias_acto.Single().num_ias);
                // quitar el acto
                Assert.Contains("Actos Inseguros (0)", s.Send("tap fas-times"));
            }
        }

        [Fact]
        public void J44_cuenta_trabajadores_por_nivel_de_riesgo_en_una_categoria()
        {
            using (var s = Abrir())
            {
                s.Send("tap fas-plus#3");
                s.Send("type lbDesActo Sin lentes");
                // On the category form, saving before a category is picked gives its own error.
                var cat = s.Send("tap fas-plus#1");
                Assert.Contains("Nueva Categoría", cat);
                Assert.Contains("Seleccionar Categoría...", s.Send("tap btnGrabar"));
                s.Send("tap ACEPTAR");
                s.Send("tap fas-chevron-down");
                s.Send("row IndActoListView 1");
                // fas-plus#3 is the contractor high counter and fas-plus#5 the company medium one,
                // so each label reads 1.
                s.Send("tap fas-plus#3");
                cat = s.Send("tap fas-plus#5");
                Assert.Contains("lbNomCategoria: Uso de EPP", cat);
                Assert.Contains("lbNomTraContNRA: 1", cat);
                Assert.Contains("lbNomTraEmprNRM: 1", cat);
                var acto = s.Send("tap btnGrabar");
                Assert.Contains("Categorías (1)", acto);
                Assert.Contains("Uso de EPP", acto);
            }
        }

        [Fact]
        public void J45_agrega_una_accion_con_su_riesgo_nivel_y_responsable()
        {
            using (var s = Abrir())
            {
                s.Send("tap fas-plus#3");
                s.Send("type lbDesActo Sin arnés");
                // The new action form shows the description of its act, which was typed but not
                // yet saved.
                var tarea = s.Send("tap fas-plus#2");
                Assert.Contains("Nueva Acción", tarea);
                Assert.Contains("lbNomActo: Sin arnés", tarea);
                // cada campo vacío da su error, en su orden
                Assert.Contains("Seleccionar Riesgo", s.Send("tap btnGrabar"));
                s.Send("tap ACEPTAR");
                s.Send("tap btnRiesgo");
                s.Send("row RiesgoListView 2");
                Assert.Contains("Seleccionar Nivel de Riesgo...", s.Send("tap btnGrabar"));
                s.Send("tap ACEPTAR");
                s.Send("tap fas-chevron-down#2");
                s.Send("row lv_lista 1");
                Assert.Contains("Ingresar Que Hacer...", s.Send("tap btnGrabar"));
                s.Send("tap ACEPTAR");
                s.Send("type lbDesQuehacer Capacitar en altura");
                Assert.Contains("Seleccionar Responsable...", s.Send("tap btnGrabar"));
                s.Send("tap ACEPTAR");
                s.Send("tap btnResponsable");
                // Picking row 3 of the person list fills the responsible label straight away.
                Assert.Contains("lbNomResponsable: Pedro Condori Sulca", s.Send("row PersonalListView 3"));
                var acto = s.Send("tap btnGrabar");
                Assert.Contains("Acciones (1)", acto);
                Assert.Contains("Capacitar en altura", acto);
                // The action stays on the act draft in VarGlobal.pro_ias_acto. The person picked
                // becomes eje_personal, and sol_personal holds a different code.
                var accion = VarGlobal.pro_ias_acto.lst_lc_pro_tarea.Single();
                Assert.Equal(("R01", "00000004", "P0702", "P0701"), (accion.cod_riesgo, accion.cod_tblnivelriesgo, accion.eje_personal, accion.sol_personal));
            }
        }

        [Fact]
        public void J66_busca_y_elige_la_categoria_del_acto()
        {
            using (var s = Abrir())
            {
                s.Send("tap fas-plus#3");
                s.Send("tap fas-plus#1");
                var busca = s.Send("tap fas-chevron-down");
                // Each row shows code and name. After a search the rows are numbered again from 1,
                // so the single match for limpieza is row 1.
                Assert.Contains("row 1: EPP - Uso de EPP", busca);
                Assert.Contains("row 4: OL - Orden y limpieza", busca);
                // Searching with an empty box only prompts for text.
                Assert.Contains("Ingrese lo que desea buscar", s.Send("tap btnIndActo"));
                s.Send("tap ACEPTAR");
                s.Send("type edIndActo limpieza");
                busca = s.Send("tap btnIndActo");
                Assert.Contains("row 1: OL - Orden y limpieza", busca);
                Assert.DoesNotContain("row 2:", busca);
                // Leaving the search returns to the category page, pg_pro_ias_cat, and reopening
                // the list shows every row again.
                Assert.Contains("pg_pro_ias_cat", s.Send("tap btnSalir"));
                s.Send("tap fas-chevron-down");
                Assert.Contains("lbNomCategoria: Uso de herramientas", s.Send("row IndActoListView 2"));
            }
        }

        [Fact]
        public void J67_busca_y_elige_la_ruta_de_la_auditoria()
        {
            using (var s = Abrir())
            {
                var busca = s.Send("tap btRuta");
                Assert.Contains("row 1: R - Ruta Km 10 - Km 25", busca);
                Assert.Contains("row 2: R - Ruta Campamento - Cantera", busca);
                // An empty route search is refused the same way as the category search.
                Assert.Contains("Ingrese lo que desea buscar", s.Send("tap btnRuta"));
                s.Send("tap ACEPTAR");
                s.Send("type edRuta cantera");
                // The filter cantera leaves a single row. Picking it fills the label and sets
                // cod_ruta RT02 on the audit draft.
                Assert.DoesNotContain("row 2:", s.Send("tap btnRuta"));
                Assert.Contains("lbNomRuta: Ruta Campamento - Cantera", s.Send("row RutaListView 1"));
                Assert.Equal("RT02", VarGlobal.pro_ias.cod_ruta);
            }
        }

        [Fact]
        public void J68_elige_el_riesgo_de_una_accion_y_de_una_observacion()
        {
            using (var s = Abrir())
            {
                s.Send("tap fas-plus#3");
                s.Send("type lbDesActo Sin arnés");
                s.Send("tap fas-plus#2");
                var busca = s.Send("tap btnRiesgo");
                Assert.Contains("row 1: Atrapamiento por equipos en movimiento", busca);
                // Typing a filter and tapping the search button narrows the risk list, and the
                // match is numbered row 1.
                s.Send("type edRiesgo ruido");
                Assert.Contains("row 1: Exposición a ruido", s.Send("tap btnRiesgo"));
                Assert.Contains("lbNomRiesgo: Exposición a ruido", s.Send("row RiesgoListView 1"));

                // la observación: su etiqueta de riesgo abre el buscador con los riesgos de su sistema
                s.Send("tap menu");
                s.Send("tap Observaciones");
                s.Send("tap far-file");
                // The observation's system must be picked before its risk label opens the search.
                s.Send("tap pkSistemaLabel");
                s.Send("row lv_lista 1");
                s.Send("tap lbNomRiesgo");
                Assert.Contains("lbNomRiesgo: Contacto con energía eléctrica", s.Send("row RiesgoListView 3"));
                // Picking the risk writes its code on the observation draft in
                // VarGlobal.pro_hallazgo.
                Assert.Equal("R03", VarGlobal.pro_hallazgo.cod_riesgo);
                // el borrador sin grabar seguiría en VarGlobal y la lista de observaciones lo copiaría a la próxima nueva
                VarGlobal.pro_hallazgo = new valrarex.Data.ORM.lc_pro_hallazgo();
            }
        }

        [Fact]
        public void Validacion_de_la_auditoria_en_su_orden()
        {
            using (var s = Abrir())
            {
                // Each save attempt reports only the first field still missing. The test fills the
                // fields one by one and expects the next message each time.
                Assert.Contains("Seleccionar Ruta...", s.Send("tap btnGrabar"));
                s.Send("tap ACEPTAR");
                s.Send("tap btRuta");
                s.Send("row RutaListView 1");
                Assert.Contains("Seleccionar Responsable...", s.Send("tap btnGrabar"));
                s.Send("tap ACEPTAR");
                s.Send("tap btnResponsable");
                s.Send("row PersonalListView 2");
                Assert.Contains("Seleccionar segundo Auditor...", s.Send("tap btnGrabar"));
                s.Send("tap ACEPTAR");
                s.Send("tap btnSegAuditor");
                // Picking the same person row for both auditors triggers the equality check.
                s.Send("row PersonalListView 2");
                Assert.Contains("Auditores no pueden ser iguales...", s.Send("tap btnGrabar"));
                s.Send("tap ACEPTAR");
                s.Send("tap btnSegAuditor");
                s.Send("row PersonalListView 3");
                // "−" en 0 da un error sin texto
                Assert.Contains("Error de validación", s.Send("tap btnTraContraMenos"));
                s.Send("tap ACEPTAR");
                // With both worker counts at zero the save is refused. One company worker is
                // enough to reach the act check.
                Assert.Contains("Asignar cantidad de Trabajadores de contratista o de empresa...", s.Send("tap btnGrabar"));
                s.Send("tap ACEPTAR");
                s.Send("tap btnTraEmpreMas");
                Assert.Contains("Asignar actos inseguros...", s.Send("tap btnGrabar"));
                s.Send("tap ACEPTAR");
                // None of the refused saves wrote an audit to the local table.
                Assert.Empty(new lc_pro_ias_Data().Listar());
            }
        }

        [Fact]
        public void Trabajadores_por_nivel_de_riesgo_se_guardan_por_categoria()
        {
            using (var s = Abrir())
            {
                Cabecera(s);
                s.Send("tap fas-plus#3");
                s.Send("type lbDesActo Sin casco");
                // cada contador en su nivel: 1 bajo y 2 alto de contratista, 3 medio de empresa; el mínimo es 0
                s.Send("tap fas-plus#1");
                s.Send("tap fas-chevron-down");
                s.Send("row IndActoListView 1");
                // Decrementing the company high counter at zero gives the minimum message and
                // leaves it at zero.
                Assert.Contains("Ya tiene el valor mínimo", s.Send("tap fas-minus#6"));
                s.Send("tap ACEPTAR");
                // Trace: #1 once gives con_bajo 1, and #3 twice gives con_alto 2. #5 four times,
                // then fas-minus#5 once, gives emp_medio 3. The rest stay at 0.
                foreach (int n in new[] { 1, 3, 3, 5, 5, 5, 5 })
                    s.Send("tap fas-plus#" + n);
                s.Send("tap fas-minus#5");
                s.Send("tap btnGrabar");
                // la misma categoría otra vez no entra
                s.Send("tap fas-plus#1");
                s.Send("tap fas-chevron-down");
                s.Send("row IndActoListView 1");
                // A category already on the act is refused when saved again.
                Assert.Contains("Categoría ya fue registrada", s.Send("tap btnGrabar"));
                s.Send("tap ACEPTAR");
                // btnSalir leaves the category page without adding anything, so the act keeps its
                // one category.
                s.Send("tap btnSalir");
                Accion(s, 1, 3, "Charla");
                // The first btnGrabar saves the act, the second saves the audit, and SI confirms.
                s.Send("tap btnGrabar");
                s.Send("tap btnGrabar");
                s.Send("tap SI");

                // The counts must match in the local table and on the server. After the upload the
                // local row also carries the server's cod_ias and num_ias 1.
                var local = new lc_pro_ias_indacto_Data().Listar().Single();
                var srv = s.EnServidor<JObject>("pro_ias").Single()["lst_lc_pro_ias_acto"].Single()["lst_lc_pro_ias_indacto"].Single();
                Assert.Equal((1, 0, 2, 0, 3, 0), (local.con_bajo, local.con_medio, local.con_alto, local.emp_bajo, local.emp_medio, local.emp_alto));
                Assert.Equal((1, 0, 2, 0, 3, 0), ((int)srv["con_bajo"], (int)srv["con_medio"], (int)srv["con_alto"], (int)srv["emp_bajo"], (int)srv["emp_medio"], (int)srv["emp_alto"]));
                Assert.Equal((1, (string)srv["cod_ias"]), (local.num_ias, local.cod_ias));
            }
        }

        [Fact]
        public void La_accion_vence_segun_su_nivel_de_riesgo()
        {
            using (var s = Abrir())
            {
                Cabecera(s);
                Acto(s, "Sin casco", 1);
                s.Send("tap fas-plus#3");
                s.Send("type lbDesActo Sin arnés");
                // Both actions go on the second act, which is still open on screen.
                Accion(s, 1, 3, "Charla");
                Accion(s, 1, 1, "Capacitar");
                // nivel Bajo (3 días) y Alto (1 día); el código lleva los actos ya registrados y el número de la acción
                var acciones = VarGlobal.pro_ias_acto.lst_lc_pro_tarea;
                // hoy is dd/MM/yyyy. Characters 8–9 are the last two digits of the year and 3–4
                // are the month, so yymm is year then month.
                string hoy = DateTime.Now.ToString("dd/MM/yyyy"), yymm = hoy.Substring(8, 2) + hoy.Substring(3, 2);
                Assert.Equal(new[] { hoy, hoy }, acciones.Select(x => x.ini_tarea));
                // The low-level action ends three days after today and the high-level one a day
                // after. Both start today.
                Assert.Equal(new[] { DateTime.Now.AddDays(3).ToString("dd/MM/yyyy"), DateTime.Now.AddDays(1).ToString("dd/MM/yyyy") }, acciones.Select(x => x.fin_tarea));
                // One act is already registered, so the actions of the second act end in -11 and
                // -12.
                Assert.Equal(new[] { "TR" + yymm + "-11", "TR" + yymm + "-12" }, acciones.Select(x => x.cod_tarea));
            }
        }
    }
}
