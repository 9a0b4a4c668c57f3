/*
 * Maps a company code to settings through static methods that share no state: most return a bool
 * and one returns a text label. Each switches on the exact, case-sensitive code string, and any
 * code not listed, null included, keeps the value the method starts with, since no switch has a
 * default branch.
 */
namespace ZALREVIA.Infraestructura.Parametros
{
    public class Param_pro_opt
    {
        /// <summary>
        /// Returns true for E00008 and for any unlisted code, and false for the twelve other codes
        /// from E00000 to E00012.
        /// </summary>
        public static bool bVerTurno(string sEmpresa)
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
                case "E00009":
                    bReturn = false;
                    break;
                    

                case "E00008":

                    bReturn = true;

                    break;

            }

            return bReturn;
        }

        /// <summary>
        /// Returns the label "Trabajadores Observados" for each of the thirteen codes E00000 to
        /// E00012, and an empty string for any other code or null. The parameter is a company code
        /// even though it is named differently.
        /// </summary>
        public static string sEtiquetaEvaluado(string sCod)
        {
            string sReturn = "";

            switch (sCod)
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

                    sReturn = "Trabajadores Observados";

                    break;

            }

            return sReturn;
        }


        /// <summary>
        /// Returns false for the thirteen listed codes and true only for codes outside them.
        /// Param_pro_sac.bEnviarCorreo returns true for these same codes.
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

                    bReturn = false;

                    break;

            }

            return bReturn;
        }

        /// <summary>
        /// Has the same shape as bEnviarCorreo: false for E00000 to E00012 and true for anything
        /// else.
        /// </summary>
        public static bool bTareaQry(string sEmpresa)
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

                    bReturn = false;

                    break;

            }

            return bReturn;
        }

        /// <summary>
        /// Always returns true, because both the default and the only branch assign true.
        /// </summary>
        public static bool bCrearTarea(string sEmpresa)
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


        /// <summary>
        /// Returns false for the codes E00000 to E00012 and true for any other code.
        /// </summary>
        public static bool bVerOptUnidades(string sEmpresa)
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

                    bReturn = false;

                    break;

            }

            return bReturn;
        }


        /// <summary>
        /// Returns false for each of the thirteen listed codes and true for unlisted ones, the same
        /// table as bVerOptUnidades.
        /// </summary>
        public static bool bActualizarFecha(string sEmpresa)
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

                    bReturn = false;

                    break;

            }

            return bReturn;
        }


        /// <summary>
        /// This case list also names E00013, E00014 and E00015, which no other method in this file
        /// lists. The result is false only for E00016; every other input returns true, because the
        /// listed group and the default both give true.
        /// </summary>
        public static bool bFiltroPETSxUnidad(string sEmpresa)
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
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00007":
                case "E00008":
                case "E00009":

                    bReturn = true;

                    break;

                // This is the only input that yields false.
                case "E00016":

                    bReturn = false;

                    break;

            }

            return bReturn;
        }




    }
}
