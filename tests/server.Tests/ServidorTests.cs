// Tests of the valrarex Web API stand-in: the rules the app's jobs rest on, through HTTP.
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using valrarex.Server;
using Xunit;

namespace server.Tests
{
    /// <summary>
    /// xUnit creates a new instance for each test, running InitializeAsync before it and
    /// DisposeAsync after it, so each test starts and stops its own app from Servidor.Crear. The
    /// Assert.Single on downloaded records expects no records uploaded by other tests to be
    /// present.
    /// </summary>
    public class ServidorTests : IAsyncLifetime
    {
        WebApplication app;
        HttpClient cliente;

        public async Task InitializeAsync()
        {
            // Port 0 on the loopback address lets the operating system choose a free port, which
            // is read back from app.Urls once StartAsync returns.
            app = Servidor.Crear(new[] { "--urls", "http://127.0.0.1:0" });
            await app.StartAsync();
            // The trailing slash matters: without it, combining a relative endpoint such as
            // "pro_sincronizar" with the base would replace "api" instead of appending to it.
            cliente = new HttpClient { BaseAddress = new Uri(app.Urls.First() + "/api/") };
        }

        public async Task DisposeAsync()
        {
            cliente.Dispose();
            await app.StopAsync();
            await app.DisposeAsync();
        }

        /// <summary>
        /// Sends any anonymous object as a UTF-8 JSON body with the given verb and returns both the
        /// status and the parsed body. JsonNode.Parse throws on an empty body, so every endpoint
        /// called here, the rejected sign-in included, must answer with JSON.
        /// </summary>
        async Task<(HttpStatusCode estado, JsonNode cuerpo)> Enviar(HttpMethod verbo, string endpoint, object cuerpo)
        {
            var pedido = new HttpRequestMessage(verbo, endpoint)
            {
                Content = new StringContent(System.Text.Json.JsonSerializer.Serialize(cuerpo), Encoding.UTF8, "application/json")
            };
            var respuesta = await cliente.SendAsync(pedido);
            return (respuesta.StatusCode, JsonNode.Parse(await respuesta.Content.ReadAsStringAsync()));
        }

        /// <summary>
        /// AsArray throws unless the reply is a JSON array. In Sincronizacion.Bajar the company
        /// comes from the user's first access row, and an unknown user gets an empty array.
        /// </summary>
        async Task<JsonArray> Bajar(string usuario, string tabla)
        {
            return (await Enviar(HttpMethod.Post, "pro_sincronizar", new { cod_usuario = usuario, tip_tabla = tabla })).cuerpo.AsArray();
        }

        [Fact]
        public async Task Sincronizar_devuelve_solo_filas_de_la_empresa_del_usuario()
        {
            var minera = await Bajar("jperez@santarosa.pe", "cat_personal");
            var constructora = await Bajar("mrojas@andinadelsur.pe", "cat_personal");

            // NotEmpty comes first because Assert.All passes on an empty array and would miss a
            // download that returned nothing.
            Assert.NotEmpty(minera);
            Assert.All(minera, x => Assert.Equal("E00004", (string)x["cod_empresa"]));
            Assert.NotEmpty(constructora);
            Assert.All(constructora, x => Assert.Equal("E00007", (string)x["cod_empresa"]));
        }

        [Fact]
        public async Task Subida_sin_codigo_recibe_codigo_de_12_caracteres()
        {
            // The header has an empty code, while its child still carries an 8-character local
            // code. Subidas.Subir trims the code and replaces any code that is not 12 characters
            // long with a new server code.
            var (estado, cuerpo) = await Enviar(HttpMethod.Post, "pro_veoregistro", new
            {
                cod_empresa = "E00004", cod_unidad = "001", cod_veoregistro = "", fec_veoregistro = "10/12/2026 08:30:00",
                lst_lc_pro_veoregistro_lncontrol = new[] { new { cod_empresa = "E00004", cod_unidad = "001", cod_veoregistro = "VE2612-1", cod_lncontrol = "01" } }
            });

            Assert.Equal(HttpStatusCode.OK, estado);
            var codigo = (string)cuerpo["cod_veoregistro"];
            Assert.Equal(12, codigo.Length);
            Assert.False((bool)cuerpo["b_error"]);
            Assert.Equal("", (string)cuerpo["s_error"]);
            Assert.True((bool)cuerpo["sincronizado"]);
            // The child must come back with the header's new code in place of "VE2612-1".
            Assert.Equal(codigo, (string)cuerpo["lst_lc_pro_veoregistro_lncontrol"][0]["cod_veoregistro"]);
        }

        [Fact]
        public async Task Subida_con_codigo_existente_actualiza_y_se_descarga()
        {
            var nuevo = (await Enviar(HttpMethod.Post, "pro_veoregistro", new { cod_empresa = "E00004", cod_unidad = "001", cod_veoregistro = "", com_veoregistro = "primera" })).cuerpo;
            var codigo = (string)nuevo["cod_veoregistro"];

            // Sent again with the server's 12-character code, the record keeps that code, and
            // Guardar overwrites the stored row with the same company and code.
            var (estado, cuerpo) = await Enviar(HttpMethod.Put, "pro_veoregistro", new { cod_empresa = "E00004", cod_unidad = "001", cod_veoregistro = codigo, com_veoregistro = "corregida" });
            var bajados = await Bajar("jperez@santarosa.pe", "pro_veoregistro");

            Assert.Equal(HttpStatusCode.OK, estado);
            Assert.Equal(codigo, (string)cuerpo["cod_veoregistro"]);
            // Single shows that the PUT replaced the first row rather than adding a second one.
            var bajado = Assert.Single(bajados);
            Assert.Equal(codigo, (string)bajado["cod_veoregistro"]);
            Assert.Equal("corregida", (string)bajado["com_veoregistro"]);
            Assert.True((bool)bajado["sincronizado"]);
            Assert.False((bool)bajado["procesando"]);
            // Neither upload sent a participant list, yet the download is expected to carry an
            // empty one.
            Assert.Empty(bajado["lst_lc_pro_participante"].AsArray());
        }

        [Fact]
        public async Task Reporte_de_ordenes_nombra_cada_ubicacion_importada_desde_su_catalogo()
        {
            // The first location names only a place (L02, type S) and the second only a labour
            // (LB02, type I).
            var ubicaciones = new[] { ("L02", "", "S"), ("", "LB02", "I") }.Select(x => new { cod_empresa = "E00004", cod_unidad = "001", cod_lugar = x.Item1, cod_labor = x.Item2, cod_tipoubicacion = x.Item3 });
            var orden = (await Enviar(HttpMethod.Post, "pro_orden", new { cod_empresa = "E00004", cod_unidad = "001", cod_orden = "", cod_estado = "02", lst_lc_pro_orden_ubicacion = ubicaciones })).cuerpo;

            var reporte = (await Enviar(HttpMethod.Post, "rep_orden", new { cod_empresa = "E00004", cod_unidad = "001", cod_estado = "02" })).cuerpo.AsArray();

            // Picking the order by its code keeps other orders in the report out of the check. The
            // names must follow the order in which the locations were sent.
            var nombres = reporte.Single(x => (string)x["cod_orden"] == (string)orden["cod_orden"])["lst_lc_pro_orden_ubicacion"].AsArray().Select(x => (string)x["nom_ubicacion"]);
            Assert.Equal(new[] { "Almacén Central", "Rampa Principal" }, nombres);
        }

        [Fact]
        public async Task Orden_firmada_subida_sin_documento_recibe_su_enlace()
        {
            // Subir treats a null adj_orden as an empty attachment, and with no stored record to
            // copy from it becomes "".
            var pendiente = (await Enviar(HttpMethod.Post, "pro_orden", new { cod_empresa = "E00004", cod_unidad = "001", cod_orden = "", cod_estado = "01", adj_orden = (string)null })).cuerpo;
            var (estado, firmada) = await Enviar(HttpMethod.Post, "pro_orden", new { cod_empresa = "E00004", cod_unidad = "001", cod_orden = (string)pendiente["cod_orden"], cod_estado = "02", adj_orden = (string)null });

            Assert.Equal("", (string)pendiente["adj_orden"]);
            Assert.Equal(HttpStatusCode.OK, estado);
            // The expected link has the form Subidas.Documento writes, with the test's own base
            // address as the site.
            Assert.Equal(app.Urls.First() + "/documentos/pro_orden/E00004/" + pendiente["cod_orden"] + ".pdf", (string)firmada["adj_orden"]);
            Assert.Equal((string)firmada["adj_orden"], (string)(await Bajar("jperez@santarosa.pe", "pro_orden")).Single(x => (string)x["cod_orden"] == (string)pendiente["cod_orden"])["adj_orden"]);
        }

        [Fact]
        public async Task Ingreso_con_clave_correcta_devuelve_el_usuario()
        {
            // Subidas.Ingresar compares the key with the user's first access row and, on a match,
            // returns the user, company and personal codes from that row.
            var (estado, cuerpo) = await Enviar(HttpMethod.Post, "acc_usuario", new { cod_usuario = "mrojas@andinadelsur.pe", cla_usuario = "andina2024" });

            Assert.Equal(HttpStatusCode.OK, estado);
            Assert.Equal("mrojas@andinadelsur.pe", (string)cuerpo["cod_usuario"]);
            Assert.Equal("E00007", (string)cuerpo["cod_empresa"]);
            Assert.Equal("P0701", (string)cuerpo["cod_personal"]);
        }

        [Fact]
        public async Task Ingreso_con_clave_errada_es_rechazado()
        {
            var (estado, cuerpo) = await Enviar(HttpMethod.Post, "acc_usuario", new { cod_usuario = "mrojas@andinadelsur.pe", cla_usuario = "andina2025" });

            // Ingresar gives null on a wrong key, and the test expects that to reach the app as
            // 401 with b_error and a message in the body.
            Assert.Equal(HttpStatusCode.Unauthorized, estado);
            Assert.True((bool)cuerpo["b_error"]);
            Assert.Equal("Usuario o contraseña incorrectos", (string)cuerpo["s_error"]);
        }
    }
}
