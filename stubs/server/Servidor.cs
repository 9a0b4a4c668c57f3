// valrarex Web API stand-in: builds the server and routes each endpoint (POST/PUT /api/{name}[/{id}] and /{name}[/{id}]).
using System;
using System.IO;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace valrarex.Server
{
    public static class Servidor
    {
        // Tests start it with "--urls http://127.0.0.1:0" and read the port from app.Urls after StartAsync.
        public static WebApplication Crear(string[] args, string carpetaSeed = null)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.ClearProviders();
            if (string.IsNullOrEmpty(builder.Configuration["urls"]))
                builder.WebHost.UseUrls("http://127.0.0.1:5080");
            var app = builder.Build();

            var almacen = new Almacen(carpetaSeed ?? Path.Combine(AppContext.BaseDirectory, "seed"));
            var sincronizacion = new Sincronizacion(almacen);
            var subidas = new Subidas(almacen);
            var reportes = new Reportes(almacen);

            Func<string, JsonObject, IResult> atender = (nombre, cuerpo) =>
            {
                switch (nombre)
                {
                    case "pro_sincronizar": return Json(sincronizacion.Bajar(cuerpo));
                    case "acc_usuario":
                        var usuario = subidas.Ingresar(cuerpo);
                        return usuario != null ? Json(usuario)
                            : Json(new JsonObject { ["b_error"] = true, ["s_error"] = "Usuario o contraseña incorrectos" }, 401);
                    case "cat_misdatos": return Json(subidas.MisDatos(cuerpo));
                    case "correo": return Json(subidas.Registrar(nombre, cuerpo, "cod_referencia"));
                    case "aux_alerta": return Json(subidas.Registrar(nombre, cuerpo, "eml_usuario"));
                    case "pro_tarea_online": return Json(reportes.TareaOnline(cuerpo));
                    case "pro_programa_ubicacion": return Json(reportes.ProgramaUbicacion(cuerpo));
                    case "rep_tarea": return Json(reportes.Tarea(cuerpo));
                    case "rep_orden": return Json(reportes.Orden(cuerpo));
                    case "rep_factorclave": return Json(reportes.FactorClave(cuerpo));
                    case "rep_capacitacion": return Json(reportes.Capacitacion(cuerpo));
                    default:
                        var proceso = Procesos.Buscar(nombre);
                        return proceso != null ? Json(subidas.Subir(proceso, cuerpo)) : Results.NotFound();
                }
            };
            Func<HttpRequest, string, Task<IResult>> recibir = async (peticion, nombre) =>
            {
                var cuerpo = Almacen.Leer(await new StreamReader(peticion.Body).ReadToEndAsync());
                lock (almacen.Bloqueo)
                {
                    // PUT pro_iperccon/1: the server generates the record's signed document
                    if (peticion.Method == "PUT" && nombre == "pro_iperccon" && peticion.RouteValues["id"] != null)
                        return Json(subidas.Documento(Procesos.Buscar(nombre), cuerpo, $"{peticion.Scheme}://{peticion.Host}"));
                    // POST pro_orden: a signed order ("02") stored without its document gets it the same way
                    if (nombre == "pro_orden" && Almacen.Texto(cuerpo, "cod_estado") == "02")
                    {
                        var orden = subidas.Subir(Procesos.Buscar(nombre), cuerpo);
                        return Json(string.IsNullOrEmpty(Almacen.Texto(orden, "adj_orden")) ? subidas.Documento(Procesos.Buscar(nombre), orden, $"{peticion.Scheme}://{peticion.Host}") : orden);
                    }
                    // rep_dashboard: each period's chart is an image the server draws (GET /graficos/...)
                    if (nombre == "rep_dashboard")
                        return Json(reportes.Dashboard(cuerpo, $"{peticion.Scheme}://{peticion.Host}"));
                    return atender(nombre, cuerpo);
                }
            };
            var verbos = new[] { "POST", "PUT" };
            app.MapMethods("/api/{nombre}/{id?}", verbos, recibir);
            app.MapMethods("/{nombre}/{id?}", verbos, recibir);
            app.MapGet("/graficos/{modulo}/{periodo}/{cantidad}.svg", (string modulo, string periodo, int cantidad) =>
                Results.Content(Reportes.Grafico(modulo, periodo, cantidad), "image/svg+xml"));
            return app;
        }

        static IResult Json(JsonNode cuerpo, int estado = 200)
        {
            return Results.Content(cuerpo.ToJsonString(), "application/json; charset=utf-8", null, estado);
        }
    }
}
