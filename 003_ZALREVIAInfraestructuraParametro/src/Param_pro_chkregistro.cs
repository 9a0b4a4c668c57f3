/*
 * Returns a single show flag per code by exact string matching, with no state.
 */
namespace ZALREVIA.Infraestructura.Parametros
{
    public class Param_pro_chkregistro
    {
        /// <summary>
        /// E00004 is the only code listed as true, and twelve codes return false. E00013 onward,
        /// like any unlisted code, return true from the starting value.
        /// </summary>
        public static bool bVerTemperatura(string sEmpresa)
        {
            bool bEstado = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00001":
                case "E00002":
                case "E00003":
                case "E00005":
                case "E00006":
                case "E00007":
                case "E00008":
                case "E00009":
                case "E00010":
                case "E00011":
                case "E00012":
                    bEstado = false;
                    break;
                case "E00004":
                    bEstado = true;
                    break;
            }
            return bEstado;
        }
    }
}
