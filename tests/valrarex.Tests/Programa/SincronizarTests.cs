/*
 * These tests drive the app's login, download, company choice and upload pages against an
 * in-process Web API started for each test. InitializeAsync starts the server, points VALRAREX_API
 * at it and empties every local SQLite table, so each test begins like a fresh install.
 * DisposeAsync stops and releases the server. The tests belong to the BaseLocal collection, so
 * they don't run in parallel with other tests using the shared LocalDB and environment variable.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json;
using Phone;
using Xunit;
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Data.StandarDB;
using valrarex.Recursos;
using valrarex.Server;

namespace valrarex.Tests.Programa
{
    // inicio de sesión, bajada, elección de empresa y subida: las páginas del programa contra la Web API (stand-in)
    [Collection("BaseLocal")]
    public class SincronizarTests : IAsyncLifetime
    {
        /// <summary>
        /// This field is assigned in InitializeAsync and is read later to build request URLs.
        /// </summary>
        WebApplication servidor;

        public async Task InitializeAsync()
        {
            // Port 0 asks the OS for a free port. The actual address is only known from Urls after
            // StartAsync.
            servidor = Servidor.Crear(new[] { "--urls", "http://127.0.0.1:0" });
            await servidor.StartAsync();
            // The trailing "/api/" makes this the base that page requests are appended to.
            Environment.SetEnvironmentVariable("VALRAREX_API", servidor.Urls.First() + "/api/");

            // cada trabajo empieza con el teléfono recién instalado
            LocalDB DB = LocalDB.Instance;
            // Table names are read from sqlite_master, so every table is emptied without keeping a
            // list. The name is quoted in case it needs quoting.
            foreach (string s_tabla in DB.QueryScalars<string>("SELECT name FROM sqlite_master WHERE type = 'table'"))
                DB.Execute("DELETE FROM \"" + s_tabla + "\"");
        }

        public async Task DisposeAsync()
        {
            await servidor.StopAsync();
            await servidor.DisposeAsync();
        }

        /// <summary>
        /// A wrong password must first show the error, which ACEPTAR dismisses. Only the right
        /// password moves on to pg_sincronizar.
        /// </summary>
        [Fact]
        public void Inicia_sesion_baja_los_catalogos_y_elige_la_empresa()
        {
            using (var telefono = new Handset())
            {
                telefono.Start();
                telefono.Send("type edUsuario jperez@santarosa.pe");
                telefono.Send("type edClave mala");
                Assert.Contains("Usuario o contraseña incorrectos", telefono.Send("tap INGRESAR"));
                telefono.Send("tap ACEPTAR");
                telefono.Send("type edClave rosa2024");
                Assert.StartsWith("== pg_sincronizar", telefono.Send("tap INGRESAR"));

                string pantalla = telefono.Send("tap Bajar Datos");
                Assert.StartsWith("== pg_empresa", pantalla);
                Assert.Contains("row 1: Minera Santa Rosa S.A.C.", pantalla);
                Assert.NotEmpty(new lc_cat_personal_Data().Listar());
                Assert.True(new lc_acc_usuario_Data().ListarUno().syn_auxiliar);

                telefono.Send("row lvEmpresa 1");
                telefono.Send("row lvUnidad 1");
                // Choosing the first company and unit rows sets these globals, including the
                // personnel code tied to the user.
                Assert.Equal("E00004", VarGlobal.cod_empresa);
                Assert.Equal("001", VarGlobal.cod_unidad);
                Assert.Equal("P0401", VarGlobal.cod_personal);
                Assert.Contains("row 1: VEO PETS", telefono.Send("tap menu"));
            }
        }

        [Fact]
        public async Task Subir_envia_el_registro_pendiente_y_guarda_el_codigo_del_servidor()
        {
            // Seeding the user row directly replaces the login. The unsynced record then shows as
            // a pending count of 1 at start.
            new lc_acc_usuario_Data().Insertar(new lc_acc_usuario { cod_usuario = "jperez@santarosa.pe", cod_empresa = "E00004", cod_personal = "P0401" });
            var o_veo = new lc_pro_veoregistro { cod_empresa = "E00004", cod_unidad = "001", cod_veoregistro = "VE1012-1", fec_veoregistro = "10/12/2026 08:30:00", cod_evaluador = "P0401" };
            o_veo.lst_lc_pro_veoregistro_lncontrol.Add(new lc_pro_veoregistro_lncontrol { cod_empresa = "E00004", cod_unidad = "001", cod_veoregistro = "VE1012-1", cod_lncontrol = "C01" });
            new lc_pro_veoregistro_Data().Insertar(o_veo);

            using (var telefono = new Handset())
            {
                Assert.Contains("label lb_numeric: 1", telefono.Start());
                telefono.Send("tap Subir Datos");
                telefono.Send("tap SI");
            }

            // Local data is read only after the handset is disposed, once the upload and its
            // confirmation have finished.
            var local = new lc_pro_veoregistro_Data().Listar().Single();
            Assert.Equal(12, local.cod_veoregistro.Length);
            Assert.True(local.sincronizado);

            // Asking pro_sincronizar for this user's pro_veoregistro rows shows what the server
            // stored. Matching codes and the C01 child line prove the header and its detail
            // travelled together.
            var respuesta = await new HttpClient().PostAsync(servidor.Urls.First() + "/api/pro_sincronizar",
                new StringContent("{\"cod_usuario\":\"jperez@santarosa.pe\",\"tip_tabla\":\"pro_veoregistro\"}", Encoding.UTF8, "application/json"));
            var remoto = JsonConvert.DeserializeObject<lc_pro_veoregistro[]>(await respuesta.Content.ReadAsStringAsync()).Single();
            Assert.Equal(local.cod_veoregistro, remoto.cod_veoregistro);
            Assert.Equal("C01", remoto.lst_lc_pro_veoregistro_lncontrol.Single().cod_lncontrol);
        }
    }
}
