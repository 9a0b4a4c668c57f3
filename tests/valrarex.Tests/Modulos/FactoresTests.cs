using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using valrarex.Tests.Programa;

namespace valrarex.Tests.Modulos
{
    // la página de inicio, el menú de módulos y las páginas personales
    [Collection("BaseLocal")]
    public class FactoresTests
    {
        [Fact]
        public void La_alerta_llega_al_servidor_y_vuelve_al_inicio()
        {
            using (var sesion = new Sesion("altorres@cementoscentro.pe", "centro2024"))
            {
                sesion.Send("tap menu");
                Assert.Contains("label lbMsg: Solocitar ayuda médica.", sesion.Send("tap Alerta SOS"));
                Assert.DoesNotContain("pg_alerta", sesion.Send("tap ibAlerta"));
                var alerta = sesion.EnServidor<JObject>("aux_alerta").Single();
                Assert.Equal("altorres@cementoscentro.pe", (string)alerta["eml_usuario"]);
            }
        }
    }
}
