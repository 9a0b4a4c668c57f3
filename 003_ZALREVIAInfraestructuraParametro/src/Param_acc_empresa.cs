/*
 * Answers per-company settings for a company code string: display texts (name, tax number,
 * address, activity), yes/no flags for profile display and password rules, and uppercase handling.
 * Every method is an independent static switch over literal codes, with no shared state and no
 * required call order. A code that no case lists keeps the method's starting value, which is an
 * empty string for text methods and true for the flags. Each method lists a different set of
 * codes, so a new code has to be added to every method where it should not get that fallback.
 */
using System;

namespace ZALREVIA.Infraestructura.Parametros
{
    public class Param_acc_empresa
    {
        /// <summary>
        /// Gives the company name. E00007, E00008, E00017 and E00018 each get their own name, while
        /// fifteen other codes share the generic label "Nombre de Empresa".
        /// </summary>
        public static string sNombre(string sEmpresa)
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
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00009":
                    sTit = "Nombre de Empresa"; break;
                case "E00007":
                    sTit = "EMPRESA DEMO ALFA"; break;
                case "E00008":
                    sTit = "EMPRESA DEMO BETA"; break;
                case "E00017":
                    sTit = "EMPRESA DEMO GAMMA"; break;
                case "E00018":
                    sTit = "EMPRESA DEMO DELTA"; break;


            }
            // A code with no matching case, null included, leaves sTit as the empty string,
            // because a C# string switch with no match and no default runs no branch.
            return sTit;
        }

        /// <summary>
        /// Gives the tax number text. E00008 is the only code with its own value. The other listed
        /// codes share one placeholder, and E00018 is not listed, so it returns "".
        /// </summary>
        public static string sRUC(string sEmpresa)
        {
            string sRET = "";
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
                case "E00016":
                case "E00007":
                case "E00017":
                case "E00009":
                    sRET = "00000000000"; break;
                case "E00008":
                    sRET = "20999999999"; break;


            }
            return sRET;
        }


        /// <summary>
        /// Gives the address text. Only E00008 has a specific address. E00017 and E00018 are not
        /// listed here, unlike in sNombre, so they get "" rather than the generic label.
        /// </summary>
        public static string sDireccion(string sEmpresa)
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
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00009":
                    sTit = "Detalle de  dirección"; break;
                case "E00008":
                    sTit = "Calle Ficticia 123 - Distrito Ejemplo - Ciudad Ejemplo"; break;
            }
            return sTit;
        }

        /// <summary>
        /// Gives the activity text. E00016, E00007 and E00008 share one specific activity, the
        /// other listed codes share the generic label, and E00017 and E00018 fall through to "".
        /// </summary>
        public static string sActividad(string sEmpresa)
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
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00009":
                    sTit = "Detalle de ACTIVIDAD"; break;
                case "E00016":
                case "E00007":
                case "E00008":
                    sTit = "EXPLOTACION DE OTRAS MINAS Y CANTERAS"; break;
            }
            return sTit;
        }
        /// <summary>
        /// Says whether the profile is shown. The result starts at true, so only the twelve codes
        /// in the false list turn it off. For example, "E00013" appears in neither list and returns
        /// true, and "E00010" returns false.
        /// </summary>
        public static bool bVerPerfil(string sEmpresa)
        {
            bool lOk = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00006":
                case "E00003":
                case "E00005":
                case "E00015":
                    lOk = true; break;
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00004":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00018":
                case "E00009":
                case "E00010":
                case "E00016":
                    lOk = false; break;

            }
            return lOk;
        }

        /// <summary>
        /// Returns true only for E00015 among E00000–E00018. Codes outside the listed set, such as
        /// "E00019", also return true through the initial value.
        /// </summary>
        public static bool bValidarContrasena(string sEmpresa)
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
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00018":
                case "E00009":
                    lOk = false; break;
                case "E00015":
                    lOk = true; break;

            }
            return lOk;

        }
        /// <summary>
        /// Lists exactly the same codes and results as bValidarContrasena, so the two methods agree
        /// for every input. Change both together if they are meant to stay aligned.
        /// </summary>
        public static bool bPoliticaContrasena(string sEmpresa)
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
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00018":
                case "E00009":
                    lOk = false; break;
                case "E00015":
                    lOk = true; break;

            }
            return lOk;

        }

        /// <summary>
        /// Returns a CSS declaration that forces uppercase display, but only for E00015. Every
        /// other code, listed or not, gets "", so callers can concatenate the result into a style
        /// attribute unconditionally.
        /// </summary>
        public static string sMayuscula(string sEmpresa)
        {
            string sRet = "";

            switch (sEmpresa)
            {
                case "E00000":
                case "E00001":
                case "E00002":
                case "E00003":
                case "E00004":
                case "E00005":
                case "E00006":
                case "E00007":
                case "E00008":
                case "E00009":
                case "E00010":
                case "E00011":
                case "E00012":
                case "E00013":
                case "E00014":
                case "E00016":
                case "E00017":
                case "E00018":
                case "E00019":
                case "E00020":
                    sRet = ""; break;
                case "E00015":
                    sRet = "text-transform: uppercase;"; break;
            }

            return sRet;

        }
        /// <summary>
        /// Converts the value itself the same way sMayuscula styles it. For listed codes other than
        /// E00015, sValor is returned unchanged. A code outside E00000–E00020 returns "", not
        /// sValor, so for example ("E00021", "abc") gives "".
        /// </summary>
        public static string sEvalMayus(string sEmpresa, string sValor)
        {
            string sRet = "";

            switch (sEmpresa)
            {
                case "E00000":
                case "E00001":
                case "E00002":
                case "E00003":
                case "E00004":
                case "E00005":
                case "E00006":
                case "E00007":
                case "E00008":
                case "E00009":
                case "E00010":
                case "E00011":
                case "E00012":
                case "E00013":
                case "E00014":
                case "E00016":
                case "E00017":
                case "E00018":
                case "E00019":
                case "E00020":
                    sRet = sValor; break;
                case "E00015":
                    // ToUpper uses the current culture. A null sValor throws
                    // NullReferenceException only on this branch, while the other listed codes
                    // pass null straight back.
                    sRet = sValor.ToUpper(); break;
            }

            return sRet;

        }
    }
}
