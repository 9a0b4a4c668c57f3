// valrarex Web API stand-in: the app's record tables (pro_*): code field, module, date, person and child lists.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace valrarex.Server
{
    public class Proceso
    {
        public string Tabla, Codigo, Modulo, Fecha, Persona;

        public Proceso(string tabla, string codigo, string modulo, string fecha, string persona)
        {
            Tabla = tabla; Codigo = codigo; Modulo = modulo; Fecha = fecha; Persona = persona;
        }
    }

    public static class Procesos
    {
        // Modulo is the code prefix and the cod_modulo the app uses for the record.
        public static readonly List<Proceso> Lista = new List<Proceso>
        {
            new Proceso("pro_hallazgo", "cod_hallazgo", "HL", "fec_hallazgo", "cod_personal"),
            new Proceso("pro_veoregistro", "cod_veoregistro", "VE", "fec_veoregistro", "cod_evaluador"),
            new Proceso("pro_saferegistro", "cod_saferegistro", "SF", "fec_saferegistro", "cod_evaluador"),
            new Proceso("pro_chkregistro", "cod_chkregistro", "VM", "fec_chkregistro", "cod_evaluador"),
            new Proceso("pro_cuestionario", "cod_cuestregistro", "CU", "fec_cuestregistro", "usuario"),
            new Proceso("pro_tarea", "cod_tarea", "TR", "ini_tarea", "sol_personal"),
            new Proceso("pro_evidencia", "id_evidencia", "EV", "fec_evidencia", "usuario"),
            new Proceso("pro_incidente", "cod_incidente", "IN", "fec_incidente", "cod_personal"),
            new Proceso("pro_inspeccion", "cod_inspeccion", "IP", "fec_inspeccion", "cod_personal"),
            new Proceso("pro_hallazgogrupo", "cod_hgrupo", "HG", "fec_hgrupo", "cod_personal"),
            new Proceso("pro_roc", "cod_roc", "OC", "fec_roc", "cod_evaluador"),
            new Proceso("pro_capacitacion", "cod_capacitacion", "CA", "fec_capacitacion", "cod_instructor"),
            new Proceso("pro_opt", "cod_opt", "PT", "fec_opt", "cod_evaluador"),
            new Proceso("pro_ias", "cod_ias", "AS", "ini_ias", "res_personal"),
            new Proceso("pro_temperatura", "num_temperatura", "TT", "fec_temperatura", "cod_personal"),
            new Proceso("pro_orden", "cod_orden", "OT", "fec_orden", "cod_personal"),
            new Proceso("pro_recoleccion", "cod_recoleccion", "GR", "fec_recoleccion", "cod_personal"),
            new Proceso("pro_iperccon", "cod_iperccon", "IC", "fec_iperccon", "cod_personal"),
        };

        // The child lists of each record type (as the lc_* classes declare them).
        static readonly Dictionary<string, string[]> listas = new Dictionary<string, string[]>
        {
            ["pro_hallazgo"] = new[] { "lst_lc_pro_evidencia", "lst_lc_pro_coordenada", "lst_lc_pro_participante", "lst_lc_pro_tarea" },
            ["pro_tarea"] = new[] { "lst_lc_pro_evidencia", "lst_lc_pro_avance", "lst_lc_pro_estado" },
            ["pro_veoregistro"] = new[] { "lst_lc_pro_participante", "lst_lc_pro_coordenada", "lst_lc_pro_veoregistro_lncontrol", "lst_lc_pro_evidencia" },
            ["pro_saferegistro"] = new[] { "lst_lc_pro_saferegistro_lndetalle" },
            ["pro_chkregistro"] = new[] { "lst_lc_pro_chkregistro_chkcontrol", "lst_lc_pro_coordenada" },
            ["pro_cuestionario"] = new[] { "lst_lc_pro_cuestionario_item", "lst_lc_pro_cuestionario_evaluador" },
            ["pro_incidente"] = new[] { "lst_lc_pro_evidencia", "lst_lc_pro_incidente_personal", "lst_lc_pro_tarea" },
            ["pro_inspeccion"] = new[] { "lst_lc_pro_hallazgo", "lst_lc_pro_participante" },
            ["pro_hallazgogrupo"] = new[] { "lst_lc_pro_hallazgo", "lst_lc_pro_participante" },
            ["pro_roc"] = new[] { "lst_lc_pro_roc_detalle", "lst_lc_pro_roc_comportamiento" },
            ["pro_capacitacion"] = new[] { "lst_lc_pro_capacitacion_personal", "lst_lc_pro_evidencia" },
            ["pro_opt"] = new[] { "lst_lc_pro_opt_paso", "lst_lc_pro_opt_tblpregunta", "lst_lc_pro_opt_personal" },
            ["pro_ias"] = new[] { "lst_lc_pro_ias_acto" },
            ["pro_ias_acto"] = new[] { "lst_lc_pro_ias_indacto", "lst_lc_pro_tarea" },
            ["pro_orden"] = new[] { "lst_lc_pro_orden_actividad", "lst_lc_pro_orden_personal", "lst_lc_pro_orden_ubicacion" },
            ["pro_recoleccion"] = new[] { "lst_lc_pro_recoleccion_residuo", "lst_lc_pro_evidencia" },
            ["pro_iperccon"] = new[] { "lst_lc_pro_iperccon_evalua", "lst_lc_pro_iperccon_safestart", "lst_lc_pro_iperccon_personal", "lst_lc_pro_iperccon_listaiper" },
        };

        // Records uploaded on their own that hang from a parent through cod_referencia.
        static readonly string[] enlazados = { "pro_evidencia", "pro_tarea", "pro_hallazgo" };

        public static Proceso Buscar(string tabla)
        {
            return Lista.FirstOrDefault(x => x.Tabla == tabla);
        }

        // A stored record as the app downloads it: every child list present, the records uploaded
        // separately (evidences, tasks, findings) attached to their parent, all marked as synced.
        public static JsonObject Armar(Almacen almacen, string tabla, JsonObject fila)
        {
            var copia = Almacen.Copia(fila);
            Completar(almacen, tabla, copia);
            copia["sincronizado"] = true;
            copia["procesando"] = false;
            return copia;
        }

        static void Completar(Almacen almacen, string tipo, JsonObject fila)
        {
            if (fila.ContainsKey("sincronizado"))
                fila["sincronizado"] = true;
            if (fila.ContainsKey("procesando"))
                fila["procesando"] = false;
            if (!listas.TryGetValue(tipo, out var nombres))
                return;
            var proceso = Buscar(tipo);
            var codigo = proceso == null ? null : Almacen.Texto(fila, proceso.Codigo);
            var empresa = Almacen.Texto(fila, "cod_empresa");
            foreach (var lista in nombres)
            {
                if (!(fila[lista] is JsonArray hijos))
                {
                    hijos = new JsonArray();
                    fila[lista] = hijos;
                }
                var tipoHijo = lista.Substring("lst_lc_".Length);
                if (codigo != null && enlazados.Contains(tipoHijo))
                    foreach (var enlazado in almacen.Filas(tipoHijo, empresa).Where(x => Almacen.Texto(x, "cod_referencia") == codigo))
                        hijos.Add(Almacen.Copia(enlazado));
                foreach (var hijo in hijos.OfType<JsonObject>())
                    Completar(almacen, tipoHijo, hijo);
            }
        }

        // A new code reaches the children: their parent-code field and, for direct children, cod_referencia.
        public static void Propagar(JsonObject fila, string campo, JsonNode codigo, bool directos)
        {
            foreach (var hijos in fila.Select(x => x.Value).OfType<JsonArray>().ToList())
                foreach (var hijo in hijos.OfType<JsonObject>())
                {
                    if (hijo.ContainsKey(campo))
                        hijo[campo] = codigo.DeepClone();
                    if (directos && hijo.ContainsKey("cod_referencia"))
                        hijo["cod_referencia"] = codigo.DeepClone();
                    Propagar(hijo, campo, codigo, false);
                }
        }
    }
}
