/*
 * Gives per-company task settings: two labels and an approval-level switch.
 */
namespace ZALREVIA.Infraestructura.Parametros
{
    public class Param_pro_tarea
    {
        /// <summary>
        /// The switch has only a default, so every company, including null, gets "Tarea";
        /// sTitPlural gives "Tareas" the same way.
        /// </summary>
        public static string sTitSingular(string sEmpresa)
        {
            string valor = "";
            switch (sEmpresa)
            {
                default:
                    valor = "Tarea";
                    break;
            }
            return valor;
        }

        public static string sTitPlural(string sEmpresa)
        {
            string valor = "";
            switch (sEmpresa)
            {
                default:
                    valor = "Tareas";
                    break;
            }
            return valor;
        }

        //Se muestra el nivel de aprobación donde la tarea sigue el flujo "03"
        public static bool bVerNivelAprobacion(string sEmpresa)
        {
            // True only for the ten company codes listed; false for any other code or null.
            bool bSw = false;
            switch (sEmpresa)
            {
                case "E00002":
                case "E00005":
                case "E00008":
                case "E00009":
                case "E00012":
                case "E00013":
                case "E00014":
                case "E00015":
                case "E00016":
                case "E00017":
                    bSw = true;
                    break;
            }
            return bSw;
        }
    }
}
