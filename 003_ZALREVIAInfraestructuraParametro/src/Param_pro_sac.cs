/*
 * Supplies two per-company settings through static switches on the exact company code; unlisted
 * codes and null keep each method's starting value.
 */
namespace ZALREVIA.Infraestructura.Parametros
{
    public class Param_pro_sac
    {
        /// <summary>
        /// Returns "01" for each of the thirteen codes E00000 to E00012, and an empty string for
        /// any other code or null.
        /// </summary>
        public static string sFlujoTarea(string sEmpresa)
        {
            string sReturn = "";

            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00004":
                case "E00005":
                case "E00006":
                case "E00007":
                case "E00008":
                case "E00009":

                    sReturn = "01";
                    break;

            }

            return sReturn;
        }

        /// <summary>
        /// Always returns true, because both the default and the only branch assign true. This
        /// differs from Param_pro_opt.bEnviarCorreo, which returns false for these same codes.
        /// </summary>
        public static bool bEnviarCorreo(string sEmpresa)
        {
            bool bReturn = true;

            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00004":
                case "E00005":
                case "E00006":
                case "E00007":
                case "E00008":
                case "E00009":

                    bReturn = true;

                    break;
            }

            return bReturn;
        }

    }
}
