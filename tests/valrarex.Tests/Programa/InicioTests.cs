/*
 * This test starts the app on a handset with no saved user and an API base that no server answers.
 * It expects the login page first and a connection-error popup after the login attempt. It shares
 * the BaseLocal collection and the process-wide environment variable with the other program tests.
 */
using System;
using Phone;
using Xunit;
using valrarex.Data.StandarDB;

namespace valrarex.Tests.Programa
{
    // el programa desde la actividad de inicio, en el teléfono (stand-in)
    [Collection("BaseLocal")]
    public class InicioTests
    {
        [Fact]
        public void Sin_usuario_guardado_abre_el_inicio_de_sesion_y_sin_servidor_avisa()
        {
            // An empty user table is what makes start land on pg_login.
            LocalDB.Instance.Execute("DELETE FROM lc_acc_usuario");
            // Nothing listens on this local port, so the login request fails instead of reaching a
            // server.
            Environment.SetEnvironmentVariable("VALRAREX_API", "http://127.0.0.1:9/api/");
            using (var telefono = new Handset())
            {
                Assert.StartsWith("== pg_login: Iniciar Sesión ==", telefono.Start());
                telefono.Send("type edUsuario jperez@santarosa.pe");
                telefono.Send("type edClave rosa2024");
                string pantalla = telefono.Send("tap INGRESAR");
                Assert.Contains("== popup pg_mensaje ==", pantalla);
                Assert.Contains("Error de Conexión", pantalla);
            }
        }
    }
}
