/*
 * Decides per company code which control-line fields are visible and what the screen labels say.
 * Every flag starts at true, so codes no method lists, such as E00013 and E00014, see everything
 * and get empty labels. Besides bVerJerarquia, the flags fall into two groups. bVerNivel,
 * bVerRelacionOcurrencia and bVerNivelRiesgo share one code split. bVerClase, bVerMejorSi and
 * bVerProgramacion use the same split except that E00006 is true. sEtiquetaLnControl chooses its
 * long or short wording on exactly the bVerClase split. If that split changes, keep the label
 * method in step.
 */
namespace ZALREVIA.Infraestructura.Parametros
{
    public class Param_cat_lncontrol
    {
        /// <summary>
        /// Hides the hierarchy only for E00015. Every other code, listed or not, returns true.
        /// </summary>
        public static bool bVerJerarquia(string sCod)
        {
            bool lOk = true;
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
                case "E00016":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00018":
                case "E00009":
                    lOk = true; break;
                case "E00015":
                    lOk = false; break;
            }
            return lOk;
        }
        /// <summary>
        /// True for E00000, E00010, E00001, E00011, E00003, E00004 and E00012. False for the ten
        /// codes in the second group, including E00006.
        /// </summary>
        public static bool bVerNivel(string sCod)
        {
            bool lOk = true;
            switch (sCod)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00003":
                case "E00004":
                case "E00012":
                    lOk = true; break;
                case "E00002":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00018":
                case "E00009":
                    lOk = false; break;
            }
            return lOk;
        }
        /// <summary>
        /// Same split as bVerNivel for every code.
        /// </summary>
        public static bool bVerRelacionOcurrencia(string sCod)
        {
            bool lOk = true;
            switch (sCod)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00003":
                case "E00004":
                case "E00012":
                    lOk = true; break;
                case "E00002":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00018":
                case "E00009":
                    lOk = false; break;
            }
            return lOk;
        }
        /// <summary>
        /// Same split as bVerNivel for every code.
        /// </summary>
        public static bool bVerNivelRiesgo(string sCod)
        {
            bool lOk = true;
            switch (sCod)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00003":
                case "E00004":
                case "E00012":
                    lOk = true; break;
                case "E00002":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00018":
                case "E00009":
                    lOk = false; break;
            }
            return lOk;
        }
        /// <summary>
        /// Differs from bVerNivel only in moving E00006 into the true group.
        /// </summary>
        public static bool bVerClase(string sCod)
        {
            bool lOk = true;
            switch (sCod)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00003":
                case "E00004":
                case "E00006":
                case "E00012":
                    lOk = true; break;
                case "E00016":
                case "E00002":
                case "E00005":
                case "E00015":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00018":
                case "E00009":
                    lOk = false; break;
            }
            return lOk;
        }

        /// <summary>
        /// Same split as bVerClase for every code.
        /// </summary>
        public static bool bVerMejorSi(string sCod)
        {
            bool lOk = true;
            switch (sCod)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00003":
                case "E00004":
                case "E00006":
                case "E00012":
                    lOk = true; break;
                case "E00016":
                case "E00002":
                case "E00005":
                case "E00015":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00018":
                case "E00009":
                    lOk = false; break;
            }
            return lOk;
        }

        /// <summary>
        /// Builds a screen label from the company code and a kind letter: S singular, T plural, N
        /// new, M modify. Codes in the bVerClase true group get the "Línea de Control" wording, and
        /// the others get "Control". For example, ("E00002", "N") gives "Nuevo Control" and
        /// ("E00006", "T") gives "Líneas de Control". An unknown letter or an unlisted code such as
        /// E00013 returns "".
        /// </summary>
        public static string sEtiquetaLnControl(string sCod, string sTip)
        {
            string sEtiqueta = "";
            switch (sCod)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00003":
                case "E00004":
                case "E00006":
                case "E00012":
                    {
                        switch (sTip)
                        {
                            case "S": sEtiqueta = "Línea de Control"; break;
                            case "T": sEtiqueta = "Líneas de Control"; break;
                            case "N": sEtiqueta = "Nueva Línea de Control"; break;
                            case "M": sEtiqueta = "Modificar Línea de Control"; break;
                        }
                        // The inner break only leaves the nested switch. This outer break is
                        // required by C# to end the outer case section, which cannot fall through
                        // into the next group.
                        break;
                    }
                case "E00016":
                case "E00002":
                case "E00005":
                case "E00015":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00018":
                case "E00009":
                    switch (sTip)
                    {
                        case "S": sEtiqueta = "Control"; break;
                        case "T": sEtiqueta = "Controles"; break;
                        case "N": sEtiqueta = "Nuevo Control"; break;
                        case "M": sEtiqueta = "Modificar Control"; break;
                    }
                    break;
            }

            return sEtiqueta;

        }

        /// <summary>
        /// Same split as bVerClase, so programming is shown exactly where the long "Línea de
        /// Control" labels are used.
        /// </summary>
        public static bool bVerProgramacion(string sCod)
        {
            bool lOk = true;
            switch (sCod)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00003":
                case "E00004":
                case "E00006":
                case "E00012":
                    lOk = true; break;
                case "E00016":
                case "E00002":
                case "E00005":
                case "E00015":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00018":
                case "E00009":
                    lOk = false; break;
            }
            return lOk;
        }

    }
}
