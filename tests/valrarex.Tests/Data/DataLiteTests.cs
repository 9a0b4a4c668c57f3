/*
 * Checks the app's local SQLite data layer: rows are written through LocalDB.Instance or the
 * *_Data classes and read back with Listar and the query methods. Every class in the "BaseLocal"
 * collection shares one database, and rows written by one test stay there for the next. Each test
 * therefore writes under its own company code, E1 to E5, and filters its reads by it.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Data.StandarDB;

namespace valrarex.Tests.Data
{
    [Collection("BaseLocal")]
    public class DataLiteTests
    {
        [Fact]
        public void Ocurrencia_cruza_sisgestion_y_tipo_de_ubicacion()
        {
            LocalDB DB = LocalDB.Instance;
            // Three occurrences: O1 and O2 have table type T, and O3 has type X.
            DB.lc_cat_ocurrencia.Add(new lc_cat_ocurrencia { cod_empresa = "E1", cod_ocurrencia = "O1", cod_tbltipo = "T" });
            DB.lc_cat_ocurrencia.Add(new lc_cat_ocurrencia { cod_empresa = "E1", cod_ocurrencia = "O2", cod_tbltipo = "T" });
            DB.lc_cat_ocurrencia.Add(new lc_cat_ocurrencia { cod_empresa = "E1", cod_ocurrencia = "O3", cod_tbltipo = "X" });
            // O2 is the only occurrence under management system S2. The other two are under S1.
            foreach (string s_ocu in new[] { "O1", "O2", "O3" })
                DB.lc_cat_ocurrencia_sisgestion.Add(new lc_cat_ocurrencia_sisgestion { cod_empresa = "E1", cod_ocurrencia = s_ocu, cod_sisgestion = s_ocu == "O2" ? "S2" : "S1" });
            DB.lc_cat_ocurrencia_lugartipo.Add(new lc_cat_ocurrencia_lugartipo { cod_empresa = "E1", cod_ocurrencia = "O1", cod_lugartipo = "L1" });
            DB.lc_cat_ocurrencia_lugartipo.Add(new lc_cat_ocurrencia_lugartipo { cod_empresa = "E1", cod_ocurrencia = "O2", cod_lugartipo = "L1" });
            DB.lc_cat_ocurrencia_lugartipo.Add(new lc_cat_ocurrencia_lugartipo { cod_empresa = "E1", cod_ocurrencia = "O3", cod_lugartipo = "L1" });
            DB.lc_cat_ocurrencia_labortipo.Add(new lc_cat_ocurrencia_labortipo { cod_empresa = "E1", cod_ocurrencia = "O1", cod_labortipo = "B1" });
            DB.lc_cat_ocurrencia_equipotipo.Add(new lc_cat_ocurrencia_equipotipo { cod_empresa = "E1", cod_ocurrencia = "O2", cod_equipotipo = "Q1" });
            DB.SaveChanges();

            lc_cat_ocurrencia_Data o_Data = new lc_cat_ocurrencia_Data();
            // Worked case for place type L1: all three occurrences link to L1, but O2 is under S2
            // and O3 has type X, so only O1 remains.
            Assert.Equal(new[] { "O1" }, o_Data.ListarLugarTipo("E1", "T", "S1", "L1").Select(x => x.cod_ocurrencia));
            Assert.Equal(new[] { "O1" }, o_Data.ListarLaborTipo("E1", "T", "S1", "B1").Select(x => x.cod_ocurrencia));
            // Equipment type Q1 is linked only to O2, which is under S2, so the query for S1 finds
            // nothing.
            Assert.Empty(o_Data.ListarEquipoTipo("E1", "T", "S1", "Q1"));
            // The same filters under company E2 give nothing, since every row here belongs to E1.
            Assert.Empty(o_Data.ListarLugarTipo("E2", "T", "S1", "L1"));
        }

        [Fact]
        public void Clave_compuesta_guarda_filas_distintas_y_reemplaza_la_misma()
        {
            lc_pro_orden_actividad_Data o_Data = new lc_pro_orden_actividad_Data();
            // The test expects the row key to be company, order and activity number. The third
            // insert repeats (E2, OT1, 1) and must replace "a" with "c", while activity 2 stays a
            // row of its own.
            o_Data.Insertar(new lc_pro_orden_actividad { cod_empresa = "E2", cod_orden = "OT1", num_actividad = 1, des_actividad = "a" });
            o_Data.Insertar(new lc_pro_orden_actividad { cod_empresa = "E2", cod_orden = "OT1", num_actividad = 2, des_actividad = "b" });
            o_Data.Insertar(new lc_pro_orden_actividad { cod_empresa = "E2", cod_orden = "OT1", num_actividad = 1, des_actividad = "c" });

            // Ordering by num_actividad makes the expected sequence c, b independent of the order
            // in which Listar returns rows.
            List<lc_pro_orden_actividad> l_datos = o_Data.Listar().Where(x => x.cod_empresa == "E2").OrderBy(x => x.num_actividad).ToList();
            Assert.Equal(new[] { "c", "b" }, l_datos.Select(x => x.des_actividad));
        }

        [Fact]
        public void EliminarUno_borra_la_cabecera_y_sus_hijos()
        {
            lc_pro_veoregistro_Data o_Data = new lc_pro_veoregistro_Data();
            // Each of the two headers gets one control line linked by cod_veoregistro, plus one
            // participant and one evidence linked by cod_referencia.
            foreach (string s_cod in new[] { "VE0101-1", "VE0101-2" })
            {
                lc_pro_veoregistro o_veo = new lc_pro_veoregistro { cod_empresa = "E3", cod_unidad = "U1", cod_veoregistro = s_cod };
                o_veo.lst_lc_pro_veoregistro_lncontrol.Add(new lc_pro_veoregistro_lncontrol { cod_empresa = "E3", cod_unidad = "U1", cod_veoregistro = s_cod, cod_lncontrol = "C1" });
                o_veo.lst_lc_pro_participante.Add(new lc_pro_participante { cod_empresa = "E3", cod_unidad = "U1", cod_referencia = s_cod, cod_personal = "P1" });
                o_veo.lst_lc_pro_evidencia.Add(new lc_pro_evidencia { cod_empresa = "E3", cod_unidad = "U1", cod_referencia = s_cod, cod_modulo = "VE" });
                o_Data.Insertar(o_veo);
            }

            // Only the key fields are set on the object given to EliminarUno.
            o_Data.EliminarUno(new lc_pro_veoregistro { cod_empresa = "E3", cod_unidad = "U1", cod_veoregistro = "VE0101-1" });

            // The other header and its three children must survive, and no child of the deleted
            // header may remain in any of the three tables.
            Assert.Equal(new[] { "VE0101-2" }, o_Data.Listar().Where(x => x.cod_empresa == "E3").Select(x => x.cod_veoregistro));
            Assert.Equal(new[] { "VE0101-2" }, new lc_pro_veoregistro_lncontrol_Data().Listar().Where(x => x.cod_empresa == "E3").Select(x => x.cod_veoregistro));
            Assert.Equal(new[] { "VE0101-2" }, new lc_pro_participante_Data().Listar().Where(x => x.cod_empresa == "E3").Select(x => x.cod_referencia));
            Assert.Equal(new[] { "VE0101-2" }, new lc_pro_evidencia_Data().Listar().Where(x => x.cod_empresa == "E3").Select(x => x.cod_referencia));
        }

        [Fact]
        public void Actualizar_cambia_el_codigo_de_la_cabecera_y_sus_hijos()
        {
            lc_pro_roc_Data o_Data = new lc_pro_roc_Data();
            // procesando starts true, so the check that it is false afterwards shows that
            // Actualizar cleared it.
            lc_pro_roc o_roc = new lc_pro_roc { cod_empresa = "E4", cod_unidad = "U1", cod_roc = "OC0101-1", procesando = true };
            o_roc.lst_lc_pro_roc_detalle.Add(new lc_pro_roc_detalle { cod_empresa = "E4", cod_unidad = "U1", cod_roc = "OC0101-1", num_roc = 1 });
            o_roc.lst_lc_pro_roc_comportamiento.Add(new lc_pro_roc_comportamiento { cod_empresa = "E4", cod_unidad = "U1", cod_roc = "OC0101-1", cod_comportamiento = "B1" });
            o_Data.Insertar(o_roc);
            // The object's own code is blanked before the call. The stored header is still
            // expected to end up with the new code passed as third argument, and its children are
            // tied to it through the old code passed second.
            o_roc.cod_roc = "";

            o_Data.Actualizar(o_roc, "OC0101-1", "OC0000000001");

            lc_pro_roc o_guardado = o_Data.Listar().Single(x => x.cod_empresa == "E4");
            Assert.Equal("OC0000000001", o_guardado.cod_roc);
            Assert.True(o_guardado.sincronizado);
            Assert.False(o_guardado.procesando);
            // Both child tables must carry the new code as well.
            Assert.Equal("OC0000000001", new lc_pro_roc_detalle_Data().Listar().Single(x => x.cod_empresa == "E4").cod_roc);
            Assert.Equal("OC0000000001", new lc_pro_roc_comportamiento_Data().Listar().Single(x => x.cod_empresa == "E4").cod_roc);
        }

        [Fact]
        public void Modificar_inserta_o_reemplaza_y_solo_cambia_hijos_cargados()
        {
            lc_pro_orden_Data o_Data = new lc_pro_orden_Data();
            lc_pro_orden o_orden = new lc_pro_orden { cod_empresa = "E5", cod_unidad = "U1", cod_orden = "OT0101-1", cod_estado = "01" };
            o_orden.lst_lc_pro_orden_actividad.Add(new lc_pro_orden_actividad { cod_empresa = "E5", cod_orden = "OT0101-1", num_actividad = 1 });
            // The first call stores the order together with one activity.
            o_Data.Modificar(o_orden);

            // This object has the same key and state "02" but an empty activity list. The header
            // is expected to be replaced and the activity stored by the first call to be kept.
            o_Data.Modificar(new lc_pro_orden { cod_empresa = "E5", cod_unidad = "U1", cod_orden = "OT0101-1", cod_estado = "02" });

            Assert.Equal(new[] { "02" }, o_Data.Listar().Where(x => x.cod_empresa == "E5").Select(x => x.cod_estado));
            Assert.Single(new lc_pro_orden_actividad_Data().Listar(), x => x.cod_empresa == "E5");
        }
    }
}
