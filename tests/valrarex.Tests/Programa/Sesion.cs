using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json;
using Phone;
using valrarex.Data.StandarDB;
using valrarex.Server;

namespace valrarex.Tests.Programa
{
    // el teléfono recién instalado, con el usuario que inició sesión, bajó los datos y eligió su empresa y unidad,
    // contra una Web API (stand-in) que la prueba inicia; las pruebas de los módulos siguen desde aquí
    public sealed class Sesion : IDisposable
    {
        readonly WebApplication servidor;
        readonly string s_usuario;
        public readonly Handset Telefono = new Handset();

        public Sesion(string s_usuario, string s_clave)
        {
            this.s_usuario = s_usuario;
            // Port 0 lets the system pick a free port. The real address is read from Urls once the
            // server has started.
            servidor = Servidor.Crear(new[] { "--urls", "http://127.0.0.1:0" });
            servidor.StartAsync().GetAwaiter().GetResult();
            // This is set before the phone starts, because the login below calls this API.
            Environment.SetEnvironmentVariable("VALRAREX_API", servidor.Urls.First() + "/api/");

            LocalDB DB = LocalDB.Instance;
            // Every local table is emptied so each session starts like a fresh install.
            foreach (string s_tabla in DB.QueryScalars<string>("SELECT name FROM sqlite_master WHERE type = 'table'"))
                DB.Execute("DELETE FROM \"" + s_tabla + "\"");

            Telefono.Start();
            Send("type edUsuario " + s_usuario);
            Send("type edClave " + s_clave);
            Send("tap INGRESAR");
            // Download, then the first company and unit. Module tests carry on from the menu this
            // leaves open.
            Send("tap Bajar Datos");
            Send("row lvEmpresa 1");
            Send("row lvUnidad 1");
        }

        public string Send(string s_comando)
        {
            return Telefono.Send(s_comando);
        }

        // el día elegido en el selector de fecha del formulario (dpFecha, que abre su etiqueta)
        public string Fecha(DateTime d_dia)
        {
            Send("tap dpFechaLabel");
            return Send("date dpFecha " + d_dia.ToString("yyyy-MM-dd"));
        }

        // los registros que el servidor guarda para el usuario (lo que bajaría pro_sincronizar)
        public T[] EnServidor<T>(string tip_tabla)
        {
            // Asks the server directly, with the same request the phone uses to download, so the
            // local database plays no part.
            var cuerpo = "{\"cod_usuario\":\"" + s_usuario + "\",\"tip_tabla\":\"" + tip_tabla + "\"}";
            var respuesta = new HttpClient().PostAsync(servidor.Urls.First() + "/api/pro_sincronizar", new StringContent(cuerpo, Encoding.UTF8, "application/json")).Result;
            return JsonConvert.DeserializeObject<T[]>(respuesta.Content.ReadAsStringAsync().Result);
        }

        public void Dispose()
        {
            Telefono.Dispose();
            servidor.StopAsync().GetAwaiter().GetResult();
            servidor.DisposeAsync().AsTask().GetAwaiter().GetResult();
        }
    }
}
