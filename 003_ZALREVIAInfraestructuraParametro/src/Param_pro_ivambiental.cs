/*
 * Maps a company code string to per-company display settings: a title text, whether location,
 * evidence and task deadlines are shown, and the menu sections to offer. Each static method
 * switches on the exact code with ordinal string matching. A code that is not listed, or null,
 * falls through to the method's initial value. No state is shared between the methods, so they can
 * be called independently and in any order.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
namespace ZALREVIA.Infraestructura.Parametros
{
    public class Param_pro_ivambiental
    {

        #region Titulo

        /// <summary>
        /// Returns "Investigación" for E00000 through E00012; any other code, including E00013 or
        /// null, gets the empty string.
        /// </summary>
        public static string sTexTitulo(string sEmpresa)
        {
            // The empty string is the result for every code the switch does not list.
            string sTexTitulo = "";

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
                    sTexTitulo = "Investigación";
                    break;
            }

            return sTexTitulo;
        }

        #endregion

        #region UBICACION

        /// <summary>
        /// Only E00001 hides the location. Every other code, listed or not, yields true.
        /// </summary>
        public static bool bVerUbicacion(string sEmpresa)
        {
            // Because the default is already true, an unlisted code such as E00020 still shows the
            // location without needing a case of its own.
            bool sVerUbicacion = true;

            switch (sEmpresa)
            {
                case "E00001":
                    sVerUbicacion = false;
                    break;
                case "E00000":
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
                case "E00015":
                case "E00016":
                    sVerUbicacion = true;
                    break;
            }
            return sVerUbicacion;
        }

        #endregion

        #region MENU

        /// <summary>
        /// Builds the section menu. Codes E00000 through E00020 get the same three entries, and any
        /// other code gets an empty list rather than null.
        /// </summary>
        [SuppressMessage("ReSharper", "RedundantAssignment")]
        public static List<acc_menu> lstSeccion(string sEmpresa)
        {
            // A new list is created on each call, so a caller can change the result without
            // affecting other callers.
            List<acc_menu> list = new List<acc_menu>();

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
                case "E00015":
                case "E00016":
                case "E00017":
                case "E00018":
                case "E00019":
                case "E00020":
                    // Entries are added in the order 01, 04, 06. The codes are not consecutive,
                    // and the list keeps this insertion order.
                    list.Add(new acc_menu { cod_menu = "01", sen_menu = "wf_pro_ivambiental_mnt", nom_menu = "Datos Generales" });
                    list.Add(new acc_menu { cod_menu = "04", sen_menu = "wf_pro_ivambiental_tar", nom_menu = "Plan de Acción y Anexos" });
                    list.Add(new acc_menu { cod_menu = "06", sen_menu = "wf_pro_ivambiental_par", nom_menu = "Participantes" });
                    break;
            }

            return list;
        }

        #endregion

        #region PlanAccion

        /// <summary>
        /// Every listed case sets true and the initial value is also true, so the result is true
        /// for any input.
        /// </summary>
        public static bool bVerEvidencias(string sEmpresa)
        {
            bool sOpcion = true;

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
                case "E00015":
                case "E00016":
                    sOpcion = true;
                    break;
            }
            return sOpcion;
        }

        #endregion

        #region PlanAccion

        /// <summary>
        /// E00000 and E00002 through E00016 hide the task deadline.
        /// </summary>
        public static bool bVerPlazoTarea(string sEmpresa)
        {
            // The default of true means E00001 and any unlisted code, for example E00017, show the
            // task deadline.
            bool sOpcion = true;

            switch (sEmpresa)
            {
                case "E00000":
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
                case "E00015":
                case "E00016":
                    sOpcion = false;
                    break;
                case "E00001":
                    sOpcion = true;
                    break;
            }
            return sOpcion;
        }

        #endregion
        /// <summary>
        /// One menu entry. cod_menu is the section code, nom_menu is the visible label, and
        /// sen_menu holds the name string set in lstSeccion.
        /// </summary>
        public class acc_menu
        {
            public string cod_menu { get; set; }
            public string nom_menu { get; set; }
            public string sen_menu { get; set; }
        }

    }
}
