// valrarex Web API stand-in: the in-memory store, filled from seed/*.json and kept for the process life.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace valrarex.Server
{
    public class Almacen
    {
        static readonly JsonNodeOptions nodos = new JsonNodeOptions { PropertyNameCaseInsensitive = true };
        static readonly JsonDocumentOptions documento = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip };

        readonly Dictionary<string, List<JsonObject>> tablas = new Dictionary<string, List<JsonObject>>();
        readonly Dictionary<string, int> secuencias = new Dictionary<string, int>();

        // Every request works on the store under this lock (the app downloads 13 tables at once).
        public readonly object Bloqueo = new object();

        public Almacen(string carpeta)
        {
            foreach (var archivo in Directory.GetFiles(carpeta, "*.json"))
            {
                var filas = JsonNode.Parse(File.ReadAllText(archivo), nodos, documento).AsArray();
                tablas[Path.GetFileNameWithoutExtension(archivo)] = filas.Select(x => x.AsObject()).ToList();
            }
        }

        public static JsonObject Leer(string texto)
        {
            return string.IsNullOrWhiteSpace(texto) ? new JsonObject(nodos) : JsonNode.Parse(texto, nodos, documento).AsObject();
        }

        public List<JsonObject> Tabla(string nombre)
        {
            if (!tablas.TryGetValue(nombre, out var filas))
            {
                filas = new List<JsonObject>();
                tablas[nombre] = filas;
            }
            return filas;
        }

        // The rows of a table seen by a company: its own and the global ones (no cod_empresa).
        public IEnumerable<JsonObject> Filas(string tabla, string empresa)
        {
            return Tabla(tabla).Where(x => !x.ContainsKey("cod_empresa") || Texto(x, "cod_empresa") == empresa);
        }

        public JsonObject Uno(string tabla, string empresa, string campo, string valor)
        {
            return Filas(tabla, empresa).FirstOrDefault(x => Texto(x, campo) == valor);
        }

        // The user's acc_usuario rows; the first one is the active company.
        public List<JsonObject> Accesos(string cod_usuario)
        {
            return Tabla("acc_usuario").Where(x => string.Equals(Texto(x, "cod_usuario"), cod_usuario?.Trim(), StringComparison.OrdinalIgnoreCase)).ToList();
        }

        // Server code: module prefix + yyMM + 6-digit sequence = 12 characters.
        public string NuevoCodigo(string prefijo)
        {
            secuencias.TryGetValue(prefijo, out var n);
            secuencias[prefijo] = ++n;
            return prefijo + DateTime.Now.ToString("yyMM") + n.ToString("000000");
        }

        public static JsonObject Copia(JsonObject fila)
        {
            return fila.DeepClone().AsObject();
        }

        public static string Texto(JsonObject fila, string campo)
        {
            var valor = fila[campo];
            if (valor == null)
                return null;
            return valor is JsonValue v && v.TryGetValue<string>(out var s) ? s : valor.ToString();
        }

        public static decimal Numero(JsonObject fila, string campo)
        {
            decimal.TryParse(Texto(fila, campo), NumberStyles.Any, CultureInfo.InvariantCulture, out var n);
            return n;
        }

        // Dates travel as "dd/MM/yyyy[ HH:mm:ss]".
        public static DateTime? Fecha(JsonObject fila, string campo)
        {
            var s = Texto(fila, campo);
            if (s != null && s.Length >= 10 && DateTime.TryParseExact(s.Substring(0, 10), "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var d))
                return d;
            return null;
        }
    }
}
