// valrarex Web API stand-in: what the app sends: records (pro_*), my data, mails, alerts, and the sign-in.
using System;
using System.Linq;
using System.Text.Json.Nodes;

namespace valrarex.Server
{
    public class Subidas
    {
        readonly Almacen almacen;

        public Subidas(Almacen almacen)
        {
            this.almacen = almacen;
        }

        // One record with its child lists. An empty (or local, not 12-character) code gets a new server
        // code; a server code updates the stored record. The reply is the stored record.
        public JsonObject Subir(Proceso proceso, JsonObject fila)
        {
            var empresa = Almacen.Texto(fila, "cod_empresa");
            var tabla = almacen.Tabla(proceso.Tabla);
            JsonNode codigo;
            if (proceso.Codigo == "num_temperatura")
            {
                var numero = (int)Almacen.Numero(fila, proceso.Codigo);
                if (numero <= 0)
                    numero = tabla.Select(x => (int)Almacen.Numero(x, proceso.Codigo)).DefaultIfEmpty(0).Max() + 1;
                codigo = numero;
            }
            else
            {
                var texto = (Almacen.Texto(fila, proceso.Codigo) ?? "").Trim();
                codigo = texto.Length == 12 ? texto : almacen.NuevoCodigo(proceso.Modulo);
            }
            fila[proceso.Codigo] = codigo.DeepClone();
            Procesos.Propagar(fila, proceso.Codigo, codigo, true);
            if (proceso.Tabla == "pro_evidencia" && Almacen.Numero(fila, "num_evidencia") <= 0)
                fila["num_evidencia"] = tabla.Count(x => Almacen.Texto(x, "cod_referencia") == Almacen.Texto(fila, "cod_referencia")) + 1;
            var clave = codigo.ToString();
            // an attachment the server made (the signed document) stays when the app sends the record without it
            var guardado = tabla.FirstOrDefault(x => Almacen.Texto(x, "cod_empresa") == empresa && Almacen.Texto(x, proceso.Codigo) == clave);
            foreach (var adjunto in fila.Where(x => x.Key.StartsWith("adj_") && string.IsNullOrEmpty(Almacen.Texto(fila, x.Key))).Select(x => x.Key).ToList())
                fila[adjunto] = guardado?[adjunto]?.DeepClone() ?? "";
            Sincronizado(fila);

            Guardar(proceso.Tabla, fila, x => Almacen.Texto(x, "cod_empresa") == empresa && Almacen.Texto(x, proceso.Codigo) == clave);
            Console.WriteLine($"{proceso.Tabla} {empresa} {clave}");
            return Almacen.Copia(fila);
        }

        // PUT pro_iperccon/1: the signed document of a stored record; its link goes on the record (adj_iperccon),
        // which the app reads on its next upload; a signed order gets its adj_orden in its upload's reply. A record the server does not hold answers s_error.
        public JsonObject Documento(Proceso proceso, JsonObject fila, string sitio)
        {
            var empresa = Almacen.Texto(fila, "cod_empresa");
            var clave = (Almacen.Texto(fila, proceso.Codigo) ?? "").Trim();
            var guardado = almacen.Tabla(proceso.Tabla).FirstOrDefault(x => Almacen.Texto(x, "cod_empresa") == empresa && Almacen.Texto(x, proceso.Codigo) == clave);
            if (guardado == null)
                return new JsonObject { ["b_error"] = true, ["s_error"] = "Registro no encontrado" };
            guardado["adj_" + proceso.Tabla.Substring("pro_".Length)] = $"{sitio}/documentos/{proceso.Tabla}/{empresa}/{clave}.pdf";
            Console.WriteLine($"{proceso.Tabla} {empresa} {clave} documento");
            return Almacen.Copia(guardado);
        }

        // POST cat_misdatos: the user's own personal data, kept per company and person.
        public JsonObject MisDatos(JsonObject fila)
        {
            var empresa = Almacen.Texto(fila, "cod_empresa");
            var personal = Almacen.Texto(fila, "cod_personal");
            Sincronizado(fila);
            Guardar("cat_misdatos", fila, x => Almacen.Texto(x, "cod_empresa") == empresa && Almacen.Texto(x, "cod_personal") == personal);
            Console.WriteLine($"cat_misdatos {empresa} {personal}");
            return Almacen.Copia(fila);
        }

        // POST correo and aux_alerta: recorded, not sent.
        public JsonObject Registrar(string tabla, JsonObject fila, string campoCodigo)
        {
            if (tabla == "aux_alerta")
                fila["result"] = "Alerta registrada";
            almacen.Tabla(tabla).Add(fila);
            Console.WriteLine($"{tabla} {Almacen.Texto(fila, "cod_empresa")} {Almacen.Texto(fila, campoCodigo)}");
            return Almacen.Copia(fila);
        }

        // POST acc_usuario {cod_usuario, cla_usuario}: the user's row of the active company, or null.
        public JsonObject Ingresar(JsonObject pedido)
        {
            var acceso = almacen.Accesos(Almacen.Texto(pedido, "cod_usuario")).FirstOrDefault();
            if (acceso == null || Almacen.Texto(acceso, "cla_usuario") != Almacen.Texto(pedido, "cla_usuario"))
                return null;
            return new JsonObject
            {
                ["cod_usuario"] = Almacen.Texto(acceso, "cod_usuario"),
                ["cod_empresa"] = Almacen.Texto(acceso, "cod_empresa"),
                ["cod_personal"] = Almacen.Texto(acceso, "cod_personal"),
            };
        }

        void Guardar(string tabla, JsonObject fila, Func<JsonObject, bool> mismo)
        {
            var filas = almacen.Tabla(tabla);
            var i = filas.FindIndex(x => mismo(x));
            if (i >= 0)
                filas[i] = fila;
            else
                filas.Add(fila);
        }

        static void Sincronizado(JsonObject fila)
        {
            fila["b_error"] = false;
            fila["s_error"] = "";
            fila["sincronizado"] = true;
            fila["procesando"] = false;
        }
    }
}
