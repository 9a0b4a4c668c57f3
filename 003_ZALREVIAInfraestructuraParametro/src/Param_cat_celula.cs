/*
 * Gives one flag per company code saying whether all personnel are shown. The flag is true for
 * E00000 and E00004 and for any code not listed, such as E00013.
 */
namespace ZALREVIA.Infraestructura.Parametros
{
    public class Param_cat_celula
    {
        /// <summary>
        /// The result starts at true, so only the eleven codes in the second group disable the
        /// view.
        /// </summary>
        public static bool bVerTodoPersonal(string sEmpresa)
        {
            bool lOk = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00004":
                    lOk = true; break;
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
                    lOk = false; break;

            }
            return lOk;
        }
    }
}
