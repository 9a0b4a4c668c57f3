/*
 * Tests the home page with its key factors and shortcuts, the module grid menu, the pending-sync
 * notice, the dashboard, the personal data page and the SOS alert, using Sesion commands and
 * reading screens through Send or Telefono.Screen. Each test logs in with its own account and
 * checks local rows or server rows fetched with EnServidor. The alert test starts a separate
 * ASP.NET Core app that answers with HTTP 500 HTML, points the VALRAREX_API environment variable
 * at it for one tap, and then restores the previous value.
 */
using System;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json.Linq;
using Xunit;
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Tests.Programa;

namespace valrarex.Tests.Modulos
{
    // la página de inicio (factores clave y accesos directos), el menú de módulos y las páginas personales
    [Collection("BaseLocal")]
    public class FactoresTests
    {
        [Fact]
        public void J06_el_inicio_muestra_los_factores_clave_del_mes_y_solo_E00015_ve_el_dashboard()
        {
            using (var sesion = new Sesion("jperez@santarosa.pe", "rosa2024"))
            {
                // Telefono.Screen reads the current screen without sending a command, which here
                // is the page shown right after login.
                string inicio = sesion.Telefono.Screen;
                Assert.StartsWith("== pg_factores", inicio);
                Assert.Contains("label: U.M. Santa Rosa - Mina", inicio);
                // The factor row shows zero observations against a minimum target of 2.
                Assert.Contains("Registros de Observaciones | Status | 0 | und | Meta Min: 2", inicio);
                Assert.Contains(", " + DateTime.Now.Year, inicio);
                // This account's home page has no DashBoard label, whereas the account in J09
                // does.
                Assert.DoesNotContain("DashBoard", inicio);
            }
        }

        [Fact]
        public void J07_cada_acceso_directo_abre_el_formulario_de_su_modulo()
        {
            using (var sesion = new Sesion("jperez@santarosa.pe", "rosa2024"))
            {
                // Each of the three bomb shortcuts is picked by index, and "back" returns home
                // before the next one is tapped.
                Assert.StartsWith("== pg_pro_hallazgo_mnt: Nueva Observación", sesion.Send("tap fas-bomb"));
                sesion.Send("back");
                Assert.StartsWith("== pg_pro_hallazgo_mnt: Nuevo Acto Inseguro", sesion.Send("tap fas-bomb#2"));
                sesion.Send("back");
                Assert.StartsWith("== pg_pro_hallazgo_mnt: Nueva Condición Insegura", sesion.Send("tap fas-bomb#3"));
                sesion.Send("back");
                Assert.Contains("row 1: Control de salud al ingreso", sesion.Send("tap fas-heartbeat"));
                sesion.Send("back");
                Assert.Contains("row 1: VEO Bloqueo y Etiquetado", sesion.Send("tap fas-check"));
                // el VEO deja su módulo a las líneas de control (el último módulo abierto fue OB)
                sesion.Send("row PlantillaListView 1");
                sesion.Send("tap btnSelUbicacion");
                sesion.Send("row LugarListView 1");
                Assert.Contains("lbl_linea: 1/3", sesion.Send("tap lncontrol"));
            }
        }

        [Fact]
        public void J04_J05_el_menu_de_modulos_abre_el_nuevo_y_la_lista_y_los_botones_flotantes_vuelven_a_el()
        {
            using (var sesion = new Sesion("jperez@santarosa.pe", "rosa2024"))
            {
                sesion.Send("tap menu");
                // Row 2 of the grid holds the Lista and Nuevo entries for Observaciones.
                Assert.Contains("row 2: fas-list* | Lista* | fas-plus* | Nuevo* | fas-eye | Observaciones", sesion.Send("tap Menú de Módulos"));
                // cada formulario nuevo vuelve al menú de módulos al salir
                Assert.StartsWith("== pg_pro_hallazgo_mnt: Nueva Observación", sesion.Send("tap Nuevo#2"));
                sesion.Send("tap btn_salir");
                Assert.StartsWith("== pg_gridmenu", sesion.Send("tap SI"));
                Assert.StartsWith("== pg_pro_tarea_mnt: Nueva Tarea", sesion.Send("tap Nuevo#5"));
                sesion.Send("tap btn_salir");
                sesion.Send("tap SI");

                // la lista de observaciones muestra Nuevo e Inicio (pg_btn); Inicio vuelve al menú de módulos
                string lista = sesion.Send("tap Lista#2");
                Assert.StartsWith("== pg_pro_hallazgo_qry", lista);
                // The popup's text must match exactly, including the line break between the two
                // buttons.
                Assert.Contains("== popup pg_btn ==\nlabel*: far-file\nlabel*: fas-home", lista);
                Assert.StartsWith("== pg_gridmenu", sesion.Send("tap fas-home"));
                // dejada por el menú lateral, la lista quita sus botones
                sesion.Send("tap Lista#2");
                sesion.Send("tap menu");
                // Once the list has been left through the side menu, the grid screen no longer
                // shows the floating far-file button.
                Assert.DoesNotContain("label*: far-file", sesion.Send("tap Menú de Módulos"));
                Assert.StartsWith("== pg_cuestionario", sesion.Send("tap Nuevo#6"));
                // un VEO nuevo del menú de módulos lleva su código, como el de la lista, y se graba
                sesion.Send("tap fas-reply");
                sesion.Send("tap SI");
                // "Nuevo#1" opens the VEO flow, which needs a template and a location before it
                // can be saved.
                sesion.Send("tap Nuevo#1");
                sesion.Send("row PlantillaListView 1");
                sesion.Send("tap btnSelUbicacion");
                sesion.Send("row LugarListView 1");
                sesion.Send("tap btn_Grabar");
                Assert.StartsWith("== pg_gridmenu", sesion.Send("tap SI"));
                // The stored VEO code starts with "VE".
                Assert.StartsWith("VE", new lc_pro_veoregistro_Data().Listar().Single().cod_veoregistro);
            }
        }

        [Fact]
        public void J03_un_registro_pendiente_se_avisa_en_el_menu_y_se_sube_desde_la_sincronizacion()
        {
            using (var sesion = new Sesion("jperez@santarosa.pe", "rosa2024"))
            {
                // A pending record is inserted directly into the local store, with a code that did
                // not come from the server.
                new lc_pro_veoregistro_Data().Insertar(new lc_pro_veoregistro { cod_empresa = "E00004", cod_unidad = "001", cod_veoregistro = "VE2612-1", fec_veoregistro = "10/12/2026 08:30:00", cod_evaluador = "P0401" });
                sesion.Send("tap menu");
                Assert.Contains("Tiene 1 registro(s) pendientes de sincronizar", sesion.Send("tap Menú de Módulos"));

                // el aviso se cierra solo
                Assert.DoesNotContain("pendientes de sincronizar", sesion.Send("tap menu"));
                // lb_numeric shows the number of records waiting to be uploaded.
                Assert.Contains("label lb_numeric: 1", sesion.Send("tap Sincronizar"));
                sesion.Send("tap Subir Datos");
                sesion.Send("tap SI");
                // After the upload the server holds a 12-character code, longer than the local
                // "VE2612-1".
                Assert.Equal(12, sesion.EnServidor<lc_pro_veoregistro>("pro_veoregistro").Single().cod_veoregistro.Length);
            }
        }

        [Fact]
        public void J09_el_dashboard_muestra_un_grafico_por_mes_del_servidor()
        {
            using (var sesion = new Sesion("lquispe@valleverde.pe", "verde2024"))
            {
                Assert.Contains("label: DashBoard", sesion.Telefono.Screen);
                Assert.Contains("lbiMensaje: Seleccionar Periodo", sesion.Send("tap fas-chart-line"));
                sesion.Send("tap pkPeriodo");
                string graficos = sesion.Send("row lv_lista 1");
                // The chart rows are images served from the loopback address, and a 12th row
                // exists.
                Assert.Contains("row 12: image:http://127.0.0.1:", graficos);
                // The image path holds the current year and month and the chart index 0.
                Assert.Contains("/graficos/OC/" + DateTime.Today.ToString("yyyy-MM") + "/0.svg", graficos);
            }
        }

        [Fact]
        public void J11_mis_datos_valida_graba_y_se_sube_al_volver_al_inicio()
        {
            using (var sesion = new Sesion("jperez@santarosa.pe", "rosa2024"))
            {
                sesion.Send("tap fas-user");
                // Typing nothing empties the phone field, so the mobile-number validation fires.
                sesion.Send("type edTelefono ");
                Assert.Contains("Ingresar número de teléfono móvil.", sesion.Send("tap btn_grabar"));
                sesion.Send("tap ACEPTAR");
                sesion.Send("type edTelefono 987650999");
                sesion.Fecha(new DateTime(1986, 7, 20));
                Assert.StartsWith("== pg_factores", sesion.Send("tap btn_grabar"));
                var misdatos = sesion.EnServidor<JObject>("cat_misdatos").Single();
                // The phone and the birth date are compared as a single tuple, with the date
                // formatted as dd/MM/yyyy on the server.
                Assert.Equal(("987650999", "20/07/1986"), ((string)misdatos["mov_personal"], (string)misdatos["fec_nacimiento"]));

                // sin datos guardados en el teléfono, la página empieza un registro de la persona en la empresa
                new lc_cat_misdatos_Data().Eliminar();
                sesion.Send("tap fas-user");
                sesion.Send("type edNumDni 43175519");
                sesion.Fecha(new DateTime(1985, 3, 14));
                sesion.Send("tap pkSexo");
                // "row 2" names no list, so it picks the second row of the picker that tapping
                // pkSexo opened.
                sesion.Send("row 2");
                sesion.Send("type edTelefono 987650888");
                sesion.Send("type edCorLaboral jperez@santarosa.pe");
                sesion.Send("type edCorPersonal juanperez85@gmail.com");
                Assert.StartsWith("== pg_factores", sesion.Send("tap btn_grabar"));
                Assert.Equal("987650888", (string)sesion.EnServidor<JObject>("cat_misdatos").Single()["mov_personal"]);
            }
        }

        [Fact]
        public void J10_la_alerta_llega_al_servidor_y_vuelve_al_inicio()
        {
            using (var sesion = new Sesion("altorres@cementoscentro.pe", "centro2024"))
            {
                sesion.Send("tap menu");
                Assert.Contains("label lbMsg: Solocitar ayuda médica.", sesion.Send("tap Alerta SOS"));
                // un servicio que responde con error y una página que no es JSON deja la alerta en pantalla
                var caido = WebApplication.Create(new[] { "--urls", "http://127.0.0.1:0" });
                caido.MapPost("/api/aux_alerta", () => Results.Content("<html>Error</html>", "text/html", null, 500));
                caido.StartAsync().GetAwaiter().GetResult();
                // The previous value is saved so that the later taps reach the normal service
                // again.
                string api = Environment.GetEnvironmentVariable("VALRAREX_API");
                Environment.SetEnvironmentVariable("VALRAREX_API", caido.Urls.First() + "/api/");
                // The failed call leaves the alert page on screen.
                Assert.StartsWith("== pg_alerta", sesion.Send("tap ibAlerta"));
                // The variable is restored before the app stops, so the retry goes to the real API
                // and returns home.
                Environment.SetEnvironmentVariable("VALRAREX_API", api);
                caido.StopAsync().GetAwaiter().GetResult();
                Assert.StartsWith("== pg_factores", sesion.Send("tap ibAlerta"));
                var alerta = sesion.EnServidor<JObject>("aux_alerta").Single();
                Assert.Equal("altorres@cementoscentro.pe", (string)alerta["eml_usuario"]);
            }
        }
    }
}
