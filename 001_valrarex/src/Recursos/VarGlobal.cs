/*
 * App-wide static state that pages share instead of passing parameters: session identity, font
 * sizes, popup instances, navigation and return keys, temporary evidence data, and one record
 * object of each kind being edited. A page fills a record here and the next page reads or changes
 * that same instance, so only one record of each kind can be in progress at a time. It also holds
 * a blocking JSON helper for the web API that sends POST and PUT requests through a single shared
 * HttpClient.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Pages;
using valrarex.Data.ORM;
using valrarex.Pages.Popup;

namespace valrarex.Recursos
{
    public static class VarGlobal
    {
        //... Sesión
        public static string cod_usuario { get; set; }
        /// <summary>
        /// Pages use company and unit codes to filter locally stored rows and to stamp new records.
        /// </summary>
        public static string cod_empresa { get; set; }
        public static string cod_unidad { get; set; }
        public static string nom_unidad { get; set; }
        public static string cod_personal { get; set; }
        public static string nom_personal { get; set; }
        public static string ip { get; set; } = "";
        public static string versionApp { get; set; } = "1.0.0";

        //... Tamaños de letra
        public static int i_etiqueta { get; set; } = 12;
        public static int i_contenido { get; set; } = 14;
        public static int i_icono { get; set; } = 20;
        public static int i_font_boton { get; set; } = 20;

        //... Ventanas emergentes
        public static pg_mensaje _mensaje { get; set; }
        public static pg_btn _btn { get; set; }
        public static pg_registro _registro { get; set; }
        public static PopupPage _imagen { get; set; }
        /// <summary>
        /// Callers set this just before opening a list popup, as the V.E.O. risk and auxiliary
        /// pickers do.
        /// </summary>
        public static string tit_mensaje { get; set; }
        public static string tit_boton { get; set; }
        public static bool alerta_registro { get; set; }
        public static int alerta_can_registro { get; set; }
        public static bool b_atajo_op { get; set; } = true;
        public static bool b_atajo_op_acto { get; set; } = true;
        public static bool b_atajo_op_cond { get; set; } = true;
        public static bool b_atajo_veo { get; set; } = true;
        public static bool b_atajo_chk { get; set; } = true;

        //... Navegación
        public static string retorno { get; set; }
        public static string ret_hallazgo_hijo { get; set; }
        public static string ret_hallazgo_padre { get; set; }
        public static string ret_ias_hijo { get; set; }
        public static string ret_tarea_hijo { get; set; }
        public static string ret_tarea_padre { get; set; }
        public static string ret_titulo { get; set; }
        /// <summary>
        /// Module codes such as "VE" are set before a shared child page opens, so the child knows
        /// which form it serves.
        /// </summary>
        public static string cod_modulo { get; set; }
        public static string cod_modulo_2do { get; set; }
        public static string cod_modulo_ret { get; set; }
        public static string rm_cod_modulo { get; set; }
        public static string rm_page_origen { get; set; }
        public static string ruta_boton { get; set; }
        public static string s_menu { get; set; }
        public static string tit_inspeccion_hall { get; set; }
        public static string tip_inspeccion_hall { get; set; }

        //... Datos temporales
        public static int id { get; set; }
        public static byte[] dat_evidencia { get; set; }
        public static long tam_evidencia { get; set; }
        public static string tip_evidencia { get; set; }

        //... Registros en edición
        public static lc_pro_opt pro_opt { get; set; } = new lc_pro_opt();
        public static lc_pro_veoregistro pro_veoregistro { get; set; } = new lc_pro_veoregistro();
        public static lc_pro_tarea pro_tarea { get; set; } = new lc_pro_tarea();
        public static lc_pro_recoleccion pro_recoleccion { get; set; } = new lc_pro_recoleccion();
        public static lc_pro_iperccon pro_iperccon { get; set; } = new lc_pro_iperccon();
        public static lc_pro_orden pro_orden { get; set; } = new lc_pro_orden();
        public static lc_pro_roc pro_roc { get; set; } = new lc_pro_roc();
        public static lc_pro_chkregistro pro_chkregistro { get; set; } = new lc_pro_chkregistro();
        public static lc_pro_cuestionario pro_cuestionario { get; set; } = new lc_pro_cuestionario();
        public static lc_pro_hallazgogrupo pro_hallazgogrupo { get; set; } = new lc_pro_hallazgogrupo();
        public static lc_pro_hallazgo pro_hallazgo { get; set; } = new lc_pro_hallazgo();
        public static lc_pro_capacitacion pro_capacitacion { get; set; } = new lc_pro_capacitacion();
        public static lc_pro_ias pro_ias { get; set; } = new lc_pro_ias();
        public static lc_pro_ias_acto pro_ias_acto { get; set; } = new lc_pro_ias_acto();
        public static lc_pro_ias_indacto pro_ias_indacto { get; set; } = new lc_pro_ias_indacto();
        public static lc_pro_saferegistro pro_saferegistro { get; set; } = new lc_pro_saferegistro();
        public static lc_pro_jornada pro_jornada { get; set; } = new lc_pro_jornada();
        public static lc_pro_temperatura pro_temperatura { get; set; } = new lc_pro_temperatura();
        public static lc_pro_opt_personal pro_opt_personal { get; set; } = new lc_pro_opt_personal();
        public static lc_pro_incidente pro_incidente { get; set; } = new lc_pro_incidente();
        public static lc_pro_inspeccion pro_inspeccion { get; set; } = new lc_pro_inspeccion();
        public static lc_cat_misdatos cat_misdatos { get; set; } = new lc_cat_misdatos();

        //... Web API: la dirección base es la variable de entorno VALRAREX_API
        private static readonly HttpClient cliente = new HttpClient();

        public static HttpResponseMessage LoadWebApiPost(string name, object body)
        {
            // Blocks the caller until the response or the fallback arrives; PUT below works the
            // same way.
            return Enviar(HttpMethod.Post, name, body);
        }

        public static HttpResponseMessage LoadWebApiPut(string name, object body)
        {
            return Enviar(HttpMethod.Put, name, body);
        }

        // Sin conexión responde sin éxito y con un JSON vacío: los llamadores leen Content siempre
        private static HttpResponseMessage Enviar(HttpMethod metodo, string name, object body)
        {
            // Without the variable a local fallback base is used. The relative name is resolved
            // against the base by standard Uri rules, so the base needs a trailing slash for the
            // name to be appended rather than replacing its last segment.
            var direccion = new Uri(Environment.GetEnvironmentVariable("VALRAREX_API") ?? "http://127.0.0.1:5080/api/");
            var mensaje = new HttpRequestMessage(metodo, new Uri(direccion, name))
            {
                Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json")
            };
            try
            {
                // Result wraps any send failure in AggregateException, so every failure, not only
                // a missing connection, becomes 503 with "{}". Error status codes from the server
                // are returned unchanged.
                return Task.Run(() => cliente.SendAsync(mensaje)).Result;
            }
            catch (AggregateException)
            {
                return new HttpResponseMessage(HttpStatusCode.ServiceUnavailable) { Content = new StringContent("{}") };
            }
        }
    }
}
