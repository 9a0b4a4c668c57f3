/*
 * Returns per-company switches as booleans from static methods that share no state and can be
 * called in any order. Each method switches on the company code by exact, case-sensitive string
 * match, and starts from a default that it returns unchanged for any code not listed. Null is one
 * such code: a switch on a null string matches no constant label and none of these switches has a
 * default branch. The two-argument methods ignore the unit for every company except E00003, which
 * needs unit "049". Two of them also return true for E00008.
 */
namespace ZALREVIA.Infraestructura.Parametros
{
    public class Param_pro_iperccon
    {
        /// <summary>
        /// Returns false for each of the thirteen listed codes, E00000 to E00012, and true for
        /// anything else, including an empty string, null or a code like "E00013".
        /// </summary>
        public static bool bSelActividad(string sEmpresa)
        {
            // This is the value returned when no label matches; it is what makes unlisted and null
            // codes come out true.
            bool bReturn = true;

            switch (sEmpresa)
            {
                // The stacked labels fall through to one shared body. They are in mixed order, but
                // together they cover exactly E00000 to E00012, so a lower-case "e00003" matches
                // none of them.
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
        /// Always returns true for every input, because the default is true and the only branch
        /// also assigns true, so the company code never changes the result.
        /// </summary>
        public static bool bTexActividad(string sEmpresa)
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

                    // This gives the same value as the initial assignment, so these thirteen codes
                    // behave exactly like an unlisted code.
                    bReturn = true;

                    break;

            }


            return bReturn;

        }



        /// <summary>
        /// Returns true for E00003, E00008 and any unlisted code, and false for the other eleven
        /// listed codes. bFirmaParticipantes gives identical answers, and bFirmaCabecera gives the
        /// opposite ones on the listed codes.
        /// </summary>
        public static bool bVerParticipantes(string sEmpresa)
        {
            // The starting value is kept for codes outside the thirteen labels.
            bool bReturn = true;

            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00004":
                case "E00005":
                case "E00006":
                case "E00007":
                case "E00009":
                    bReturn = false;

                    break;

                // Assigning true here matches the default, so these two codes get the same answer
                // as an unlisted code.
                case "E00003":
                case "E00008":
                    bReturn = true;
                    break;


            }

            return bReturn;
        }


        /// <summary>
        /// Mirrors bVerParticipantes on the listed codes: false for E00003 and E00008, true for the
        /// other eleven. An unlisted code still gets the default true, so both methods return true
        /// for it.
        /// </summary>
        public static bool bFirmaCabecera(string sEmpresa)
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
                case "E00004":
                case "E00005":
                case "E00006":
                case "E00007":
                case "E00009":

                    bReturn = true;

                    break;

                case "E00003":
                case "E00008":
                    bReturn = false;

                    break;

            }

            return bReturn;
        }

        /// <summary>
        /// Uses the same table as bVerParticipantes: false for the eleven listed codes other than
        /// E00003 and E00008, and true for those two and for anything unlisted.
        /// </summary>
        public static bool bFirmaParticipantes(string sEmpresa)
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
                case "E00004":
                case "E00005":
                case "E00006":
                case "E00007":
                case "E00009":
                    bReturn = false;
                    break;

                case "E00003":
                case "E00008":

                    bReturn = true;

                    break;

            }

            return bReturn;
        }


        /// <summary>
        /// Unlike the one-argument methods, this starts from false, so unlisted and null companies
        /// return false. The result is true only for company E00003 together with unit "049"; the
        /// unit is not read for any other company.
        /// </summary>
        public static bool bVerEquipos(string sEmpresa, string sUnidad)
        {
            bool bReturn = false;

            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00004":
                case "E00005":
                case "E00006":
                case "E00007":
                // E00008 falls in the false group here, whereas bVerDescripcionTarea and
                // bVerClaseTarea return true for it.
                case "E00008":
                case "E00009":

                    bReturn = false;

                    break;

                case "E00003":

                    // This is ordinal, case-sensitive equality, so "49", " 049" and a null unit
                    // all give false. For example, ("E00003", "049") returns true and ("E00003",
                    // "050") returns false.
                    if (sUnidad == "049")
                    {
                        bReturn = true;
                    }
                    else
                    {
                        bReturn = false;
                    }

                    break;

            }

            return bReturn;

        }


        /// <summary>
        /// Follows the same rule as bVerEquipos: true only for company E00003 with unit "049", and
        /// false for every other pair.
        /// </summary>
        public static bool bVerHerramientas(string sEmpresa, string sUnidad)
        {
            bool bReturn = false;

            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00004":
                case "E00005":
                case "E00006":
                case "E00007":
                case "E00008":
                case "E00009":

                    bReturn = false;

                    break;

                case "E00003":

                    if (sUnidad == "049")
                    {
                        bReturn = true;
                    }
                    else
                    {
                        bReturn = false;
                    }

                    break;

            }


            return bReturn;
        }


        /// <summary>
        /// Follows the same rule as bVerEquipos: true only when the company is E00003 and the unit
        /// is exactly "049".
        /// </summary>
        public static bool bVerMateriales(string sEmpresa, string sUnidad)
        {
            bool bReturn = false;

            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00004":
                case "E00005":
                case "E00006":
                case "E00007":
                case "E00008":
                case "E00009":

                    bReturn = false;

                    break;

                case "E00003":

                    if (sUnidad == "049")
                    {
                        bReturn = true;
                    }
                    else
                    {
                        bReturn = false;
                    }

                    break;

            }


            return bReturn;
        }


        /// <summary>
        /// Like bVerEquipos, except that E00008 returns true whatever the unit, even null, while
        /// E00003 still needs unit "049". For example, ("E00008", "001") returns true and
        /// ("E00003", "001") returns false.
        /// </summary>
        public static bool bVerDescripcionTarea(string sEmpresa, string sUnidad)
        {
            bool bReturn = false;

            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00004":
                case "E00005":
                case "E00006":
                case "E00007":
                case "E00009":

                    bReturn = false;

                    break;

                // For this company the unit is not checked at all.
                case "E00008":

                    bReturn = true;

                    break;



                // Only this branch reads sUnidad.
                case "E00003":

                    if (sUnidad == "049")
                    {
                        bReturn = true;
                    }
                    else
                    {
                        bReturn = false;
                    }

                    break;

            }

            return bReturn;
        }

        /// <summary>
        /// Uses the same table as bVerDescripcionTarea: true for E00008 with any unit and for
        /// E00003 with unit "049", false otherwise.
        /// </summary>
        public static bool bVerClaseTarea(string sEmpresa, string sUnidad)
        {
            bool bReturn = false;

            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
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


                case "E00003":

                    if (sUnidad == "049")
                    {
                        bReturn = true;
                    }
                    else
                    {
                        bReturn = false;
                    }

                    break;

            }


            return bReturn;
        }


        /// <summary>
        /// Follows the bVerEquipos rule: false for every company except E00003, and for E00003 only
        /// unit "049" gives true.
        /// </summary>
        public static bool bVerOrdenTrabajo(string sEmpresa, string sUnidad)
        {
            bool bReturn = false;

            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00004":
                case "E00005":
                case "E00006":
                case "E00007":
                case "E00008":
                case "E00009":

                    bReturn = false;

                    break;

                case "E00003":

                    if (sUnidad == "049")
                    {
                        bReturn = true;
                    }
                    else
                    {
                        bReturn = false;
                    }

                    break;

            }

            return bReturn;

        }


        /// <summary>
        /// Follows the bVerEquipos rule, with E00008 in the false group: the only pair giving true
        /// is ("E00003", "049").
        /// </summary>
        public static bool bVerIndicarPETS(string sEmpresa, string sUnidad)
        {
            bool bReturn = false;

            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00004":
                case "E00005":
                case "E00006":
                case "E00007":
                case "E00008":
                case "E00009":

                    bReturn = false;

                    break;

                case "E00003":

                    if (sUnidad == "049")
                    {
                        bReturn = true;
                    }
                    else
                    {
                        bReturn = false;
                    }

                    break;

            }


            return bReturn;
        }


        /// <summary>
        /// Gives the same answers as bVerIndicarPETS for every input: true only for company E00003
        /// with unit "049".
        /// </summary>
        public static bool bVerElaborarPETS(string sEmpresa, string sUnidad)
        {
            bool bReturn = false;

            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00004":
                case "E00005":
                case "E00006":
                case "E00007":
                case "E00008":
                case "E00009":

                    bReturn = false;

                    break;

                case "E00003":

                    if (sUnidad == "049")
                    {
                        bReturn = true;
                    }
                    else
                    {
                        bReturn = false;
                    }

                    break;

            }


            return bReturn;
        }


        /// <summary>
        /// Follows the bVerEquipos rule: the default false covers unlisted and null companies, and
        /// only E00003 with unit "049" returns true.
        /// </summary>
        public static bool bVerRequierePETAR(string sEmpresa, string sUnidad)
        {
            bool bReturn = false;

            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00004":
                case "E00005":
                case "E00006":
                case "E00007":
                case "E00008":
                case "E00009":

                    bReturn = false;

                    break;

                case "E00003":

                    if (sUnidad == "049")
                    {
                        bReturn = true;
                    }
                    else
                    {
                        bReturn = false;
                    }

                    break;

            }

            return bReturn;
        }


        /// <summary>
        /// Follows the bVerEquipos rule: true only for ("E00003", "049"); the unit is ignored for
        /// all other companies.
        /// </summary>
        public static bool bVerMatrizIPERC(string sEmpresa, string sUnidad)
        {
            bool bReturn = false;

            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00004":
                case "E00005":
                case "E00006":
                case "E00007":
                case "E00008":
                case "E00009":

                    bReturn = false;

                    break;

                case "E00003":

                    if (sUnidad == "049")
                    {
                        bReturn = true;
                    }
                    else
                    {
                        bReturn = false;
                    }

                    break;

            }

            return bReturn;

        }

        /// <summary>
        /// The same E00003-plus-"049" rule once more, with false for every other company and for
        /// any other unit.
        /// </summary>
        public static bool bVerDescripcionUbicacion(string sEmpresa, string sUnidad)
        {
            bool bReturn = false;

            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00004":
                case "E00005":
                case "E00006":
                case "E00007":
                case "E00008":
                case "E00009":

                    bReturn = false;

                    break;

                case "E00003":

                    if (sUnidad == "049")
                    {
                        bReturn = true;
                    }
                    else
                    {
                        bReturn = false;
                    }

                    break;

            }

            return bReturn;
        }







    }
}
