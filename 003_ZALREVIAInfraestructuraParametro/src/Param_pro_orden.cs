/*
 * Returns per-company flags from static methods that share no state, with E00004, alone or paired
 * with E00000, singled out by every method except bVerCabActividad. Each method switches on the
 * exact company code string and starts from true, so any unlisted code, and null, returns true.
 * Several methods use identical tables: bVerCabUbicacion, bVerDetActividad and bVerCheckUnidad
 * agree with each other, and bVerModulo and bVerTodoPersonal agree with each other.
 */
namespace ZALREVIA.Infraestructura.Parametros
{
    public class Param_pro_orden
    {
        /// <summary>
        /// Returns false only for E00004; every other listed code and any unlisted code give true.
        /// </summary>
        public static bool bVerCabUbicacion(string sEmpresa)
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
                case "E00005":
                case "E00006":
                case "E00007":
                case "E00008":
                case "E00009":

                    bReturn = true;

                    break;

                case "E00004":

                    bReturn = false;

                    break;

            }

            return bReturn;
        }


        /// <summary>
        /// Complements bVerCabUbicacion on the thirteen listed codes: true for E00004 and false for
        /// the other twelve. An unlisted code gives true from both methods.
        /// </summary>
        public static bool bVerDetUbicacion(string sEmpresa)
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
                case "E00005":
                case "E00006":
                case "E00007":
                case "E00008":
                case "E00009":

                    bReturn = false;

                    break;

                case "E00004":

                    bReturn = true;

                    break;

            }

            return bReturn;
        }


        /// <summary>
        /// Returns false for all thirteen codes E00000 to E00012 and true only for codes outside
        /// that set.
        /// </summary>
        public static bool bVerCabActividad(string sEmpresa)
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
        /// Uses the same mapping as bVerCabUbicacion: false only for E00004.
        /// </summary>
        public static bool bVerDetActividad(string sEmpresa)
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
                case "E00005":
                case "E00006":
                case "E00007":
                case "E00008":
                case "E00009":

                    bReturn = true;

                    break;

                case "E00004":

                    bReturn = false;

                    break;

            }

            return bReturn;
        }


        /// <summary>
        /// Returns true for E00000, E00004 and unlisted codes, and false for the other eleven
        /// listed codes. bVerTodoPersonal uses the identical table.
        /// </summary>
        public static bool bVerModulo(string sEmpresa)
        {
            bool bReturn = true;

            switch (sEmpresa)
            {
                // E00000 is left out of this group and placed with E00004 below.
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00005":
                case "E00006":
                case "E00007":
                case "E00008":
                case "E00009":
                case "E00010":

                    bReturn = false;

                    break;

                case "E00000":
                case "E00004":

                    bReturn = true;

                    break;

            }

            return bReturn;
        }

        /// <summary>
        /// Uses the same table as bVerModulo: true for E00000, E00004 and anything unlisted.
        /// </summary>
        public static bool bVerTodoPersonal(string sEmpresa)
        {
            bool bReturn = true;

            switch (sEmpresa)
            {
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00005":
                case "E00006":
                case "E00007":
                case "E00008":
                case "E00009":
                case "E00010":

                    bReturn = false;

                    break;

                case "E00000":
                case "E00004":

                    bReturn = true;

                    break;

            }

            return bReturn;
        }

        /// <summary>
        /// Returns false only for E00004 and true for everything else, matching bVerCabUbicacion
        /// and bVerDetActividad.
        /// </summary>
        public static bool bVerCheckUnidad(string sEmpresa)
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
                case "E00005":
                case "E00006":
                case "E00007":
                case "E00008":
                case "E00009":

                    bReturn = true;

                    break;

                case "E00004":

                    bReturn = false;

                    break;


            }

            return bReturn;
        }
    }
}
