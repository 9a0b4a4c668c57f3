/*
 * Returns per-company visibility flags for place-related fields. Each method switches on the
 * company code and starts from true, so unlisted codes such as E00019 get true. bVerCondicion is
 * on only for E00000 among the listed codes, and bVerActividad is off only for E00004. bVerResiduo
 * and bVerGrupo share one mapping that is on for E00000 and E00004.
 */
namespace ZALREVIA.Infraestructura.Parametros
{
    public class Param_cat_lugar
    {


        /// <summary>
        /// Among E00000–E00018, only E00000 returns true. A code outside that range still returns
        /// true through the initial value.
        /// </summary>
        public static bool bVerCondicion(string sEmpresa)
        {
            bool lOk = true;
            switch (sEmpresa)
            {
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
                case "E00017":
                case "E00008":
                case "E00018":
                case "E00009":
                case "E00010":
                    lOk = false; break;
                case "E00000":
                    lOk = true; break;

            }
            return lOk;
        }
        /// <summary>
        /// The inverse pattern to bVerCondicion: E00004 is the only code that returns false.
        /// </summary>
        public static bool bVerActividad(string sEmpresa)
        {
            bool lOk = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00018":
                case "E00009":
                case "E00014":
                    lOk = true; break;
                case "E00004":
                    lOk = false; break;
            }
            return lOk;
        }
        /// <summary>
        /// True for E00000 and E00004, and false for the other seventeen listed codes.
        /// </summary>
        public static bool bVerResiduo(string sEmpresa)
        {
            bool lOk = true;
            switch (sEmpresa)
            {
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00018":
                case "E00009":
                case "E00010":
                case "E00014":
                    lOk = false; break;
                case "E00000":
                case "E00004":
                    lOk = true; break;

            }
            return lOk;
        }

        /// <summary>
        /// Uses exactly the same lists as bVerResiduo, so both return the same value for every
        /// code.
        /// </summary>
        public static bool bVerGrupo(string sEmpresa)
        {
            bool lOk = true;
            switch (sEmpresa)
            {
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00018":
                case "E00009":
                case "E00010":
                case "E00014":
                    lOk = false; break;
                case "E00000":
                case "E00004":
                    lOk = true; break;

            }
            return lOk;
        }


    }
}
