/*
 * Returns per-company visibility flags for course-related features. Each method switches on the
 * company code and starts from true, so unlisted codes such as E00018 always see the feature.
 * There are really only two distinct mappings. bVerCompetencia and bVerNota hide for E00001,
 * E00013, E00014, E00016 and E00017. Every other method also hides for E00015. The methods share
 * no state and can be called in any order.
 */
namespace ZALREVIA.Infraestructura.Parametros
{
    public class Param_cat_curso
    {

        /// <summary>
        /// Hidden only for E00001, E00013, E00014, E00016 and E00017. E00015 is in the true group
        /// here, unlike in bVerTrabajador.
        /// </summary>
        public static bool bVerCompetencia(string sEmpresa)
        {
            bool lOk = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00003":
                case "E00004":
                case "E00006":
                case "E00007":
                case "E00010":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00005":
                case "E00015":
                case "E00008":
                case "E00009":
                    lOk = true; break;
                case "E00001":
                case "E00013":
                case "E00014":
                case "E00016":
                case "E00017":
                    lOk = false; break;

            }
            return lOk;

        }

        /// <summary>
        /// Same as bVerCompetencia except that E00015 is hidden. For example, "E00015" gives true
        /// there and false here.
        /// </summary>
        public static bool bVerTrabajador(string sEmpresa)
        {
            bool lOk = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00003":
                case "E00004":
                case "E00005":
                case "E00006":
                case "E00007":
                case "E00010":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00008":
                case "E00009":
                    lOk = true; break;
                case "E00001":
                case "E00013":
                case "E00014":
                case "E00015":
                case "E00016":
                case "E00017":
                    lOk = false; break;

            }
            return lOk;

        }

        /// <summary>
        /// Produces the same result as bVerTrabajador for every code, because the true and false
        /// lists are identical.
        /// </summary>
        public static bool bVerInstructor(string sEmpresa)
        {
            bool lOk = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00003":
                case "E00004":
                case "E00005":
                case "E00006":
                case "E00007":
                case "E00010":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00008":
                case "E00009":
                    lOk = true; break;
                case "E00001":
                case "E00013":
                case "E00014":
                case "E00015":
                case "E00016":
                case "E00017":
                    lOk = false; break;
            }
            return lOk;

        }


        /// <summary>
        /// Same lists as bVerTrabajador and bVerInstructor, so the result is true except for the
        /// six codes in the false group.
        /// </summary>
        public static bool bVerRecurso(string sEmpresa)
        {
            bool lOk = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00003":
                case "E00004":
                case "E00005":
                case "E00006":
                case "E00007":
                case "E00010":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00008":
                case "E00009":
                    lOk = true; break;
                case "E00001":
                case "E00013":
                case "E00014":
                case "E00015":
                case "E00016":
                case "E00017":
                    lOk = false; break;
            }
            return lOk;

        }


        /// <summary>
        /// Lists fewer codes in the true group but has a default of true. It therefore returns
        /// exactly what bVerTrabajador returns for every code: false only for E00001,
        /// E00013–E00017.
        /// </summary>
        public static bool bVerLnControl(string sEmpresa)
        {
            bool lOk = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00003":
                    lOk = true; break;
                case "E00001":
                case "E00013":
                case "E00014":
                case "E00015":
                case "E00016":
                case "E00017":
                    lOk = false; break;
                // The default case repeats the initial value, so removing it would not change any
                // result.
                default:
                    lOk = true; break;

            }
            return lOk;

        }


        /// <summary>
        /// Identical mapping to bVerCompetencia, with E00015 visible.
        /// </summary>
        public static bool bVerNota(string sEmpresa)
        {
            bool lOk = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00003":
                case "E00004":
                case "E00006":
                case "E00007":
                case "E00010":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00005":
                case "E00015":
                case "E00008":
                case "E00009":
                    lOk = true; break;
                case "E00001":
                case "E00013":
                case "E00014":
                case "E00016":
                case "E00017":
                    lOk = false; break;

            }
            return lOk;

        }

        /// <summary>
        /// Identical mapping to bVerTrabajador, with E00015 hidden.
        /// </summary>
        public static bool bVerPregunta(string sEmpresa)
        {
            bool lOk = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00003":
                case "E00004":
                case "E00005":
                case "E00006":
                case "E00007":
                case "E00010":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00008":
                case "E00009":
                    lOk = true; break;
                case "E00001":
                case "E00013":
                case "E00014":
                case "E00015":
                case "E00016":
                case "E00017":
                    lOk = false; break;

            }
            return lOk;

        }

    }
}
