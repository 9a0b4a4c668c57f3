/*
 * Checks, per company code, the static lookups the pages rely on: which tables sync, which titles
 * and show flags apply, and how performance values order across ratings. Each test calls the
 * lookups directly with fixed codes, so no test depends on shared state or on another test running
 * first.
 */
using System.Linq;
using Xunit;
using ZALREVIA.Infraestructura.Parametros;

namespace valrarex.Tests.Parametros
{
    // las reglas por empresa en que se apoyan las páginas
    public class ParametrosTests
    {
        [Fact]
        public void TablasSync_dependen_de_la_empresa()
        {
            var e00004 = Param_sync._TablasSync("E00004").Select(t => t.tabla).ToList();
            Assert.Contains("cat_chkplantilla", e00004);
            Assert.Contains("pro_orden", e00004);
            Assert.DoesNotContain("cat_pets", e00004);
            // A company code with no configured tables yields an empty list rather than an error.
            Assert.Empty(Param_sync._TablasSync("E99999"));
        }

        [Fact]
        public void Etiquetas_cambian_con_la_empresa()
        {
            Assert.Equal("VEO", Param_pro_veoregistro.sTitSingular("E00004"));
            Assert.Equal("CheckList", Param_pro_veoregistro.sTitSingular("E00015"));
            Assert.Equal("Control Crítico", Param_pro_veoregistro.sTitSingular("E00018"));
            Assert.Equal("Nuevo Acto Inseguro", Param_pro_hallazgo.sTitNuevo("E00004", "00000001"));
            // The same company gets a different title depending on the second argument: a
            // non-empty code gives one label and an empty string gives the other.
            Assert.Equal("Nueva Observación", Param_pro_hallazgo.sTitNuevo("E00004", ""));
        }

        [Fact]
        public void Interruptores_cambian_con_la_empresa()
        {
            Assert.False(Param_pro_orden.bVerCabUbicacion("E00004"));
            Assert.True(Param_pro_orden.bVerDetUbicacion("E00004"));
            // Location goes on the detail for E00004 but on the header for E00003.
            Assert.True(Param_pro_orden.bVerCabUbicacion("E00003"));
            Assert.True(Param_pro_tarea.bVerNivelAprobacion("E00015"));
            Assert.False(Param_pro_tarea.bVerNivelAprobacion("E00004"));
        }

        [Fact]
        public void Desempeno_sube_con_cada_calificacion_en_cada_escala()
        {
            foreach (string empresa in new[] { "E00004", "E00007" })
            {
                // Each call sets a one in just one of the last three numeric positions, so the
                // results can be ranked against each other.
                decimal aceptable = Param_rep_factorclave.dValDesempeno(empresa, 0, 1, 0, 0);
                decimal satisfactorio = Param_rep_factorclave.dValDesempeno(empresa, 0, 0, 1, 0);
                // The company code is passed as the failure message, so a failure shows which
                // scale broke the ordering.
                Assert.True(aceptable < satisfactorio && satisfactorio < Param_rep_factorclave.dValDesempeno(empresa, 0, 0, 0, 1), empresa);
            }
        }
    }
}
