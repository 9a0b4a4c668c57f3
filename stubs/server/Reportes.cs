// valrarex Web API stand-in: online queries and reports (pro_tarea_online, pro_programa_ubicacion, rep_*), computed from the store.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace valrarex.Server
{
    public class Reportes
    {
        static readonly string[] meses = { "Enero", "Febrero", "Marzo", "Abril", "Mayo", "Junio", "Julio", "Agosto", "Septiembre", "Octubre", "Noviembre", "Diciembre" };

        readonly Almacen almacen;

        public Reportes(Almacen almacen)
        {
            this.almacen = almacen;
        }

        // Task stages of a person: ATE = to attend (executor, not done), VER = to verify (requester, done,
        // not closed), SOL = requested (requester, not done).
        static IEnumerable<string> Etapas(JsonObject tarea, string personal)
        {
            var hecha = Almacen.Numero(tarea, "por_avance") >= 100;
            if (Almacen.Texto(tarea, "eje_personal") == personal && !hecha)
                yield return "ATE";
            if (Almacen.Texto(tarea, "sol_personal") == personal && hecha && Almacen.Texto(tarea, "cod_estado") != "04")
                yield return "VER";
            if (Almacen.Texto(tarea, "sol_personal") == personal && !hecha)
                yield return "SOL";
        }

        // VEN = overdue, HOY = due today, PRX = due later.
        static string Plazo(JsonObject tarea)
        {
            var fin = Almacen.Fecha(tarea, "fin_tarea");
            return fin == null || fin > DateTime.Today ? "PRX" : fin == DateTime.Today ? "HOY" : "VEN";
        }

        public JsonArray TareaOnline(JsonObject pedido)
        {
            var comando = (Almacen.Texto(pedido, "s_comando") ?? "").Split('_');
            var personal = comando[0] == "ATE" ? Almacen.Texto(pedido, "eje_personal") : Almacen.Texto(pedido, "sol_personal");
            var resultado = new JsonArray();
            foreach (var tarea in almacen.Filas("pro_tarea", Almacen.Texto(pedido, "cod_empresa")))
                if (comando.Length == 2 && Etapas(tarea, personal).Contains(comando[0]) && Plazo(tarea) == comando[1])
                    resultado.Add(Procesos.Armar(almacen, "pro_tarea", tarea));
            return resultado;
        }

        public JsonArray Tarea(JsonObject pedido)
        {
            var personal = Almacen.Texto(pedido, "cod_personal");
            var tareas = almacen.Filas("pro_tarea", Almacen.Texto(pedido, "cod_empresa")).ToList();
            var resultado = new JsonArray();
            foreach (var etapa in new[] { "ATE", "VER", "SOL" })
            {
                var plazos = tareas.Where(x => Etapas(x, personal).Contains(etapa)).Select(Plazo).ToList();
                resultado.Add(new JsonObject
                {
                    ["cod_empresa"] = Almacen.Texto(pedido, "cod_empresa"),
                    ["cod_personal"] = personal,
                    ["nom_etapa"] = etapa,
                    ["num_total"] = plazos.Count,
                    ["num_vencido"] = plazos.Count(x => x == "VEN"),
                    ["num_hoy"] = plazos.Count(x => x == "HOY"),
                    ["num_proximo"] = plazos.Count(x => x == "PRX"),
                });
            }
            return resultado;
        }

        // The waste-collection route ("GR"): the unit's places that hold waste containers.
        public JsonArray ProgramaUbicacion(JsonObject pedido)
        {
            var empresa = Almacen.Texto(pedido, "cod_empresa");
            var unidad = Almacen.Texto(pedido, "cod_unidad");
            var resultado = new JsonArray();
            if (Almacen.Texto(pedido, "cod_modulo") != "GR")
                return resultado;
            var tipo = almacen.Filas("acc_unidad_tipoubicacion", empresa).FirstOrDefault(x => Almacen.Texto(x, "cod_unidad") == unidad && Almacen.Texto(x, "cod_tipoubicacion") == "S");
            var lugares = almacen.Filas("cat_lugar_residuo", empresa).Where(x => Almacen.Texto(x, "cod_unidad") == unidad);
            foreach (var lugar in lugares.GroupBy(x => Almacen.Texto(x, "cod_lugar")).Select(x => x.First()))
                resultado.Add(new JsonObject
                {
                    ["cod_empresa"] = empresa,
                    ["cod_unidad"] = unidad,
                    ["cod_modulo"] = "GR",
                    ["fec_programa"] = Almacen.Texto(pedido, "fec_programa"),
                    ["cod_lugar"] = Almacen.Texto(lugar, "cod_lugar"),
                    ["nom_lugar"] = Almacen.Texto(lugar, "nom_lugar"),
                    ["cod_labor"] = "",
                    ["nom_labor"] = "",
                    ["cod_equipo"] = "",
                    ["nom_equipo"] = "",
                    ["cod_tipoubicacion"] = "S",
                    ["nom_tipoubicacion"] = tipo == null ? "Lugar" : Almacen.Texto(tipo, "nom_tipoubicacion"),
                });
            return resultado;
        }

        // Work orders in a state (the app asks for "02", signed), each place with the wastes kept there.
        public JsonArray Orden(JsonObject pedido)
        {
            var empresa = Almacen.Texto(pedido, "cod_empresa");
            var unidad = Almacen.Texto(pedido, "cod_unidad");
            var resultado = new JsonArray();
            foreach (var orden in almacen.Filas("pro_orden", empresa).Where(x => Almacen.Texto(x, "cod_unidad") == unidad && Almacen.Texto(x, "cod_estado") == Almacen.Texto(pedido, "cod_estado")))
            {
                var copia = Procesos.Armar(almacen, "pro_orden", orden);
                foreach (var ubicacion in copia["lst_lc_pro_orden_ubicacion"].AsArray().OfType<JsonObject>())
                {
                    // its name from the unit's equipment (E), labour (I) or place (S) catalogue: an imported location holds its codes
                    var tipo = Almacen.Texto(ubicacion, "cod_tipoubicacion");
                    var catalogo = tipo == "E" ? "equipo" : tipo == "I" ? "labor" : "lugar";
                    var sitio = almacen.Filas("cat_" + catalogo, empresa).FirstOrDefault(x => Almacen.Texto(x, "cod_unidad") == unidad && Almacen.Texto(x, "cod_" + catalogo) == Almacen.Texto(ubicacion, "cod_" + catalogo));
                    if (sitio != null)
                        ubicacion["nom_ubicacion"] = Almacen.Texto(sitio, "nom_" + catalogo);
                    var residuos = new JsonArray();
                    foreach (var lugar in almacen.Filas("cat_lugar_residuo", empresa).Where(x => Almacen.Texto(x, "cod_unidad") == unidad && Almacen.Texto(x, "cod_lugar") == Almacen.Texto(ubicacion, "cod_lugar")))
                    {
                        var residuo = almacen.Uno("cat_residuo", empresa, "cod_residuo", Almacen.Texto(lugar, "cod_residuo"));
                        residuos.Add(new JsonObject
                        {
                            ["cod_empresa"] = empresa,
                            ["cod_residuo"] = Almacen.Texto(lugar, "cod_residuo"),
                            ["nom_residuo"] = Almacen.Texto(lugar, "nom_residuo"),
                            ["sim_medida"] = residuo == null ? "" : Almacen.Texto(residuo, "sim_medida"),
                        });
                    }
                    ubicacion["lst_lc_cat_residuo"] = residuos;
                }
                resultado.Add(copia);
            }
            return resultado;
        }

        // Key factors of the home page: my records of the month against the company's goals (cat_factorclave).
        public JsonArray FactorClave(JsonObject pedido)
        {
            var empresa = Almacen.Texto(pedido, "cod_empresa");
            var personal = Almacen.Texto(pedido, "cod_personal");
            var periodo = Almacen.Texto(pedido, "cod_periodo") ?? DateTime.Today.ToString("yyyy-MM");
            DateTime.TryParseExact(periodo + "-01", "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var inicio);
            var resultado = new JsonArray();
            foreach (var factor in almacen.Filas("cat_factorclave", empresa))
            {
                var proceso = Procesos.Buscar(Almacen.Texto(factor, "tip_tabla"));
                if (proceso == null)
                    continue;
                var mios = almacen.Filas(proceso.Tabla, empresa).Where(x => Almacen.Texto(x, proceso.Persona) == personal).ToList();
                var actual = mios.Count(x => Almacen.Fecha(x, proceso.Fecha)?.ToString("yyyy-MM") == inicio.ToString("yyyy-MM"));
                var anterior = mios.Count(x => Almacen.Fecha(x, proceso.Fecha)?.ToString("yyyy-MM") == inicio.AddMonths(-1).ToString("yyyy-MM"));
                decimal min = Almacen.Numero(factor, "val_min"), sat = Almacen.Numero(factor, "val_sat"), sob = Almacen.Numero(factor, "val_sob");
                var desempeno = actual >= sob ? new[] { "Sobresaliente", "#04B404", "fas-smile-beam" }
                    : actual >= sat ? new[] { "Satisfactorio", "#2E86C1", "fas-smile" }
                    : actual >= min ? new[] { "Regular", "#F5B041", "fas-meh" }
                    : new[] { "Insuficiente", "#DF0101", "fas-frown" };
                var tendencia = actual > anterior ? new[] { "fas-arrow-up", "#04B404" }
                    : actual < anterior ? new[] { "fas-arrow-down", "#DF0101" } : new[] { "fas-arrow-right", "#808080" };
                resultado.Add(new JsonObject
                {
                    ["cod_empresa"] = empresa,
                    ["cod_personal"] = personal,
                    ["cod_periodo"] = periodo,
                    ["cod_factorclave"] = Almacen.Texto(factor, "cod_factorclave"),
                    ["nom_factorclave"] = Almacen.Texto(factor, "nom_factorclave"),
                    ["abr_factorclave"] = Almacen.Texto(factor, "abr_factorclave"),
                    ["pco_factorclave"] = sat > 0 ? (int)Math.Round(100 * actual / sat) : 0,
                    ["sim_medida"] = Almacen.Texto(factor, "sim_medida"),
                    ["col_desempeno"] = desempeno[1],
                    ["nom_desempeno"] = desempeno[0],
                    ["ico_desempeno"] = desempeno[2],
                    ["ico_tendencia"] = tendencia[0],
                    ["col_tendencia"] = tendencia[1],
                    ["val_min"] = min,
                    ["val_sat"] = sat,
                    ["val_sob"] = sob,
                    ["v00_factorclave"] = actual,
                });
            }
            return resultado;
        }

        // Records of a module (the app asks for "OC") in a unit, per month (M) or week (S), last 12 periods.
        public JsonArray Dashboard(JsonObject pedido, string sitio)
        {
            var empresa = Almacen.Texto(pedido, "cod_empresa");
            var unidad = Almacen.Texto(pedido, "cod_unidad");
            var proceso = Procesos.Lista.FirstOrDefault(x => x.Modulo == Almacen.Texto(pedido, "cod_modulo"));
            var resultado = new JsonArray();
            if (proceso == null)
                return resultado;
            var nombre = almacen.Filas("acc_unidad", empresa).FirstOrDefault(x => Almacen.Texto(x, "cod_unidad") == unidad);
            var semanal = Almacen.Texto(pedido, "tip_periodo") == "S";
            var fechas = almacen.Filas(proceso.Tabla, empresa).Where(x => Almacen.Texto(x, "cod_unidad") == unidad)
                .Select(x => Almacen.Fecha(x, proceso.Fecha)).Where(x => x != null).Select(x => x.Value).ToList();
            Func<DateTime, string> periodo = d => semanal ? ISOWeek.GetYear(d) + "-S" + ISOWeek.GetWeekOfYear(d).ToString("00") : d.ToString("yyyy-MM");
            for (var k = 11; k >= 0; k--)
            {
                var dia = semanal ? DateTime.Today.AddDays(-7 * k) : DateTime.Today.AddMonths(-k);
                var cantidad = fechas.Count(x => periodo(x) == periodo(dia));
                resultado.Add(new JsonObject
                {
                    ["cod_empresa"] = empresa,
                    ["cod_unidad"] = unidad,
                    ["nom_unidad"] = nombre == null ? "" : Almacen.Texto(nombre, "nom_unidad"),
                    ["cod_modulo"] = proceso.Modulo,
                    ["tip_periodo"] = semanal ? "S" : "M",
                    ["cod_periodo"] = periodo(dia),
                    ["nom_periodo"] = semanal ? "Semana " + ISOWeek.GetWeekOfYear(dia) : meses[dia.Month - 1] + " " + dia.Year,
                    ["codigo"] = unidad,
                    ["descripcion"] = cantidad + (cantidad == 1 ? " registro" : " registros"),
                    ["ruta"] = $"{sitio}/graficos/{proceso.Modulo}/{periodo(dia)}/{cantidad}.svg",
                    ["cod_anio"] = dia.Year.ToString(),
                });
            }
            return resultado;
        }

        // A period's chart: one bar as high as its record count, with the count written under it.
        public static string Grafico(string modulo, string periodo, int cantidad)
        {
            var alto = Math.Min(cantidad * 10, 100);
            return $"<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"300\" height=\"130\"><rect x=\"130\" y=\"{100 - alto}\" width=\"40\" height=\"{alto}\" fill=\"#1E88E5\"/>" +
                $"<text x=\"150\" y=\"120\" text-anchor=\"middle\">{modulo} {periodo}: {cantidad}</text></svg>";
        }

        // The year's training program of a person: one row per company course, with the last result.
        public JsonArray Capacitacion(JsonObject pedido)
        {
            var empresa = Almacen.Texto(pedido, "cod_empresa");
            var personal = Almacen.Texto(pedido, "cod_personal");
            var anio = Almacen.Texto(pedido, "cod_anio");
            var resultado = new JsonArray();
            foreach (var curso in almacen.Filas("cat_curso", empresa))
            {
                var cod_curso = Almacen.Texto(curso, "cod_curso");
                var ultima = almacen.Filas("pro_capacitacion", empresa)
                    .Where(x => Almacen.Texto(x, "cod_curso") == cod_curso && Almacen.Fecha(x, "fec_capacitacion")?.Year.ToString() == anio)
                    .Select(x => new { fecha = Almacen.Fecha(x, "fec_capacitacion").Value, cap = x, yo = (x["lst_lc_pro_capacitacion_personal"] as JsonArray)?.OfType<JsonObject>().FirstOrDefault(p => Almacen.Texto(p, "cod_personal") == personal) })
                    .Where(x => x.yo != null).OrderBy(x => x.fecha).LastOrDefault();
                var aprobado = ultima != null && ultima.yo["apr_personal"]?.GetValue<bool>() == true;
                resultado.Add(new JsonObject
                {
                    ["cod_curso"] = cod_curso,
                    ["tit_curso"] = Almacen.Texto(curso, "tit_curso"),
                    ["prg_fecha"] = "",
                    ["ult_fecha"] = ultima == null ? "" : ultima.fecha.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture),
                    ["fin_nota"] = ultima == null ? "" : Almacen.Texto(ultima.yo, "fin_nota") ?? "",
                    ["res_nota"] = ultima == null ? "" : aprobado ? "Aprobado" : "Desaprobado",
                    ["com_nota"] = ultima == null ? "" : Almacen.Texto(ultima.cap, "com_capacitacion") ?? "",
                    ["vig_nota"] = ultima == null ? "" : ultima.fecha.AddYears(1).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture),
                    ["des_nota"] = ultima == null ? "Pendiente" : aprobado ? "Curso aprobado" : "Curso desaprobado",
                    ["ico_nota"] = ultima == null ? "fas-clock" : aprobado ? "fas-check-circle" : "fas-times-circle",
                    ["estado"] = ultima == null ? "P" : aprobado ? "S" : "N",
                });
            }
            return resultado;
        }
    }
}
