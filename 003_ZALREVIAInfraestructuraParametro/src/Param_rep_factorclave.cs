/*
 * Maps a company code to report settings: one method turns four rating counts into a percentage
 * score, and the others return yes/no flags for features. Every method is a static switch on the
 * exact code text, so matching is case-sensitive and a null or unlisted code falls to the default
 * branch. Defaults differ: the score method returns 0 for an unlisted code, while every flag
 * method starts at true and returns true. The methods share no state and can be called in any
 * order.
 */
using System;

namespace ZALREVIA.Infraestructura.Parametros
{
    public class Param_rep_factorclave
    {
        /// <summary>
        /// Returns the weighted sum of the four counts as a percentage of the highest possible
        /// weighted sum. Each count is multiplied by its weight, and the total is divided by the
        /// number of ratings times the largest weight. A result of 100 means every rating was in
        /// the highest band.
        /// </summary>
        public static decimal dValDesempeno(string sEmpresa, int iIna, int iAce, int iSat, int iSob)
        {
            int iBase = 0;
            int iComparar = 0;
            decimal dEquival = 100;
            decimal dValor = 0;

            switch (sEmpresa)
            {
                default:
                    break;
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00009":

                    // With weights 1 to 4, counts 1,1,1,1 give a base of 16 and a weighted sum of
                    // 10, so the result is 62.5.
                    iBase = (iIna + iAce + iSat + iSob) * 4;
                    iComparar = (iIna * 1) + (iAce * 2) + (iSat * 3) + (iSob * 4);
                    break;

                case "E00007":
                case "E00008":

                    // This group weights the bands 10, 20, 21 and 22. Counts 0,0,0,2 give 44 over
                    // 44, which is 100. Counts 1,0,0,0 give 10 over 22, about 45.45.
                    iBase = (iIna + iAce + iSat + iSob) * 22;
                    iComparar = (iIna * 10) + (iAce * 20) + (iSat * 21) + (iSob * 22);

                    break;

            }

            // A base of 0 occurs for an unlisted code or when all counts are zero. Returning 0
            // here avoids a divide-by-zero exception. A negative base from negative counts also
            // returns 0.
            if (iBase <= 0)
            {
                return Convert.ToDecimal(0);
            }

            // The weighted sum is converted to decimal before it is multiplied by 100, so the
            // division keeps its fraction instead of being truncated as an integer.
            return (Convert.ToDecimal(iComparar) * dEquival) / Convert.ToDecimal(iBase);
        }

        /// <summary>
        /// Returns false for the second list of codes. This list includes E00016 and E00018, which
        /// the score method does not list. E00000 to E00004 and any other code return true.
        /// </summary>
        public static bool bVerTareo(string sEmpresa)
        {
            bool valor = true;

            switch (sEmpresa)
            {
                default:
                    break;
                case "E00000":
                case "E00001":
                case "E00002":
                case "E00003":
                case "E00004":

                    valor = true;
                    break;

                case "E00010":
                case "E00011":
                case "E00012":
                case "E00013":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                case "E00018":
                case "E00009":

                    valor = false;
                    break;
            }

            return valor;
        }

        /// <summary>
        /// Only E00007 and E00008 return false. These are the same two codes that use the
        /// 10/20/21/22 weights in the score method.
        /// </summary>
        public static bool bVerRecalcular(string sEmpresa)
        {
            bool valor = true;

            switch (sEmpresa)
            {
                default:
                    break;
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00009":

                    valor = true;
                    break;

                case "E00007":
                case "E00008":

                    valor = false;
                    break;
            }

            return valor;
        }

        /// <summary>
        /// Only E00008 and unlisted codes return true. Every listed code except E00008 returns
        /// false.
        /// </summary>
        public static bool bVerPenalidad(string sEmpresa)
        {
            bool valor = true;

            switch (sEmpresa)
            {
                default:
                    break;
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00009":

                    valor = false;
                    break;
                case "E00008":

                    valor = true;
                    break;
            }

            return valor;
        }

        /// <summary>
        /// For every listed code this returns the opposite of bVerMeta, but both methods return
        /// true for an unlisted code. Changing one list without the other breaks that pairing.
        /// </summary>
        public static bool bVerMetas(string sEmpresa)
        {
            bool valor = true;

            switch (sEmpresa)
            {
                default:
                    break;
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00006":
                case "E00009":
                case "E00015":

                    valor = true;
                    break;
                case "E00005":
                case "E00007":
                case "E00016":
                case "E00008":
                case "E00018":

                    valor = false;
                    break;
            }

            return valor;
        }

        /// <summary>
        /// The reverse of bVerMetas: the codes that bVerMetas turns off are turned on here, and the
        /// codes it turns on are turned off.
        /// </summary>
        public static bool bVerMeta(string sEmpresa)
        {
            bool valor = true;

            switch (sEmpresa)
            {
                default:
                    break;
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00006":
                case "E00009":
                case "E00015":

                    valor = false;
                    break;
                case "E00005":
                case "E00007":
                case "E00016":
                case "E00008":
                case "E00018":

                    valor = true;
                    break;
            }

            return valor;
        }

        /// <summary>
        /// The lists match bVerMetas exactly, so the two methods give the same answer for every
        /// code. A new code must be added to both to keep them in step.
        /// </summary>
        public static bool bVerPC(string sEmpresa)
        {
            bool valor = true;

            switch (sEmpresa)
            {
                default:
                    break;
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00006":
                case "E00009":
                case "E00015":

                    valor = true;
                    break;
                case "E00005":
                case "E00007":
                case "E00016":
                case "E00008":
                case "E00018":

                    valor = false;
                    break;
            }

            return valor;
        }

    }
}
