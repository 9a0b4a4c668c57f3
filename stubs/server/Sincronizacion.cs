// valrarex Web API stand-in: pro_sincronizar, the download of one table (tip_tabla) for the user's company.
using System.Linq;
using System.Text.Json.Nodes;

namespace valrarex.Server
{
    public class Sincronizacion
    {
        // Small tables the app receives together as syn_auxiliar rows (pg_sincronizar.Bajar_GrupoAuxiliar).
        static readonly string[] auxiliares =
        {
            "glb_tareaflujo", "glb_tiempo", "acc_unidad", "acc_unidad_tipoubicacion", "acc_unidad_sisgestion",
            "aux_estado", "aux_pertenencia", "aux_cargo", "aux_area", "aux_capacitaciontipo"
        };

        readonly Almacen almacen;

        public Sincronizacion(Almacen almacen)
        {
            this.almacen = almacen;
        }

        public JsonArray Bajar(JsonObject pedido)
        {
            var resultado = new JsonArray();
            var accesos = almacen.Accesos(Almacen.Texto(pedido, "cod_usuario"));
            if (accesos.Count == 0)
                return resultado;
            var empresa = Almacen.Texto(accesos[0], "cod_empresa");
            var personal = Almacen.Texto(accesos[0], "cod_personal");
            var tabla = Almacen.Texto(pedido, "tip_tabla") ?? "";
            var proceso = Procesos.Buscar(tabla);

            if (tabla == "acc_empresa")
            {
                foreach (var acceso in accesos)
                {
                    var cod_empresa = Almacen.Texto(acceso, "cod_empresa");
                    var cod_personal = Almacen.Texto(acceso, "cod_personal");
                    resultado.Add(new JsonObject
                    {
                        ["cod_empresa"] = cod_empresa,
                        ["nom_empresa"] = Nombre("acc_empresa", cod_empresa, "cod_empresa", cod_empresa, "nom_empresa"),
                        ["cod_personal"] = cod_personal,
                        ["nom_personal"] = Nombre("cat_personal", cod_empresa, "cod_personal", cod_personal, "nom_personal"),
                    });
                }
            }
            else if (tabla == "syn_auxiliar")
            {
                foreach (var auxiliar in auxiliares)
                    foreach (var fila in almacen.Filas(auxiliar, empresa))
                        resultado.Add(Auxiliar(auxiliar, fila));
            }
            else if (tabla == "cat_misdatos")
            {
                foreach (var fila in almacen.Filas(tabla, empresa).Where(x => Almacen.Texto(x, "cod_personal") == personal))
                    resultado.Add(Almacen.Copia(fila));
            }
            else if (proceso != null)
            {
                foreach (var fila in almacen.Filas(tabla, empresa))
                    resultado.Add(Procesos.Armar(almacen, tabla, fila));
            }
            else if (tabla != "acc_usuario")
            {
                // catalogues; "version" and "acc_parametro" have no rows, so they answer [] (no version check)
                foreach (var fila in almacen.Filas(tabla, empresa))
                    resultado.Add(Almacen.Copia(fila));
            }
            return resultado;
        }

        string Nombre(string tabla, string empresa, string campo, string valor, string nombre)
        {
            var fila = almacen.Uno(tabla, empresa, campo, valor);
            return fila == null ? "" : Almacen.Texto(fila, nombre);
        }

        // glb_tareaflujo → {codigo = cod_tareaflujo, nombre = nom_tareaflujo, orden = ord_tareaflujo}, and so on.
        static JsonObject Auxiliar(string tabla, JsonObject fila)
        {
            var x = tabla.Substring(tabla.LastIndexOf('_') + 1);
            return new JsonObject
            {
                ["tabla"] = tabla,
                ["empresa"] = Almacen.Texto(fila, "cod_empresa") ?? "",
                ["unidad"] = Almacen.Texto(fila, "cod_unidad") ?? "",
                ["codigo"] = Almacen.Texto(fila, "cod_" + x),
                ["nombre"] = Almacen.Texto(fila, "nom_" + x),
                ["orden"] = (int)Almacen.Numero(fila, fila.ContainsKey("eta_" + x) ? "eta_" + x : "ord_" + x),
                ["modulo"] = Almacen.Texto(fila, "cod_modulo") ?? "",
                ["opcion"] = Almacen.Texto(fila, "ver_opcion") ?? "",
            };
        }
    }
}
