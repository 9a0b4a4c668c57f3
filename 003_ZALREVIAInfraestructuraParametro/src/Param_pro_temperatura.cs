/*
 * Returns a decimal chosen by code string. The thirteen listed codes, E00000 through E00012, get
 * 37.5, and every other code gets 0.
 */
using System;

namespace ZALREVIA.Infraestructura.Parametros
{
    public class Param_pro_temperatura
    {
        public static decimal dParamTemperatura(string sEmpresa)
        {
            //CASOS ESPECIALES

            decimal valor = 0;

            switch (sEmpresa)
            {
                // Unlisted codes land here and keep the starting 0. This includes null, since a
                // string switch sends null to default.
                default:
                    break;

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

                    // Convert.ToDecimal turns the double literal into the decimal 37.5. That value
                    // is exact in binary, so no rounding enters.
                    valor = Convert.ToDecimal(37.5);
                    break;
            }

            return valor;
        }
    }
}
