/*
 * Supplies per-company wording for occurrences and a flag for showing the cause. The three title
 * methods share one code split. E00013, E00016, E00007, E00017, E00008 and E00018 use "Categoría"
 * wording, and the other listed codes use "Ocurrencia". bVerCausa starts from false rather than
 * true, so unlisted codes hide the cause. Its split does not match the titles: E00012, E00014 and
 * E00015 use "Ocurrencia" wording yet return false.
 */
namespace ZALREVIA.Infraestructura.Parametros
{
    public class Param_cat_ocurrencia
    {

        /// <summary>
        /// Singular title. Codes not listed, such as E00019, get "".
        /// </summary>
        public static string sTitSingular(string sEmpresa)
        {
            string sTit = "";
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
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00009":
                    sTit = "Ocurrencia"; break;
                case "E00013":
                case "E00016":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00018":
                    sTit = "Categoría"; break;
            }
            return sTit;
        }

        /// <summary>
        /// Plural title. It uses the same split as sTitSingular, so a code's singular and plural
        /// titles always come from the same wording.
        /// </summary>
        public static string sTitPlural(string sEmpresa)
        {
            string sTit = "";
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
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00009":
                    sTit = "Ocurrencias"; break;
                case "E00013":
                case "E00016":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00018":
                    sTit = "Categorías"; break;
            }
            return sTit;
        }

        /// <summary>
        /// Title for the type field, using the same split as sTitSingular. For example, "E00008"
        /// gives "Tipo Categoría" and "E00002" gives "Tipo Ocurrencia".
        /// </summary>
        public static string sTitTipo(string sEmpresa)
        {
            string sTit = "";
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
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00009":
                    sTit = "Tipo Ocurrencia"; break;
                case "E00013":
                case "E00016":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00018":
                    sTit = "Tipo Categoría"; break;
            }
            return sTit;
        }

        /// <summary>
        /// The local named sTit holds the bool result and starts at false. Only E00000–E00006,
        /// E00009, E00010 and E00011 return true. The explicit false cases give the same result as
        /// leaving those codes out.
        /// </summary>
        public static bool bVerCausa(string sEmpresa)
        {
            bool sTit = false;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00003":
                case "E00004":
                case "E00005":
                case    "E00006":
                case "E00009":
                    sTit = true; break;
                case "E00012":
                case "E00013":
                case "E00014":
                case "E00015":
                case "E00016":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00018":
                    sTit = false; break;
            }
            return sTit;
        }

    }
}
