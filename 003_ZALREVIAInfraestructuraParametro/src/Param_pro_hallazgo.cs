/*
 * Gives the title for a new finding, chosen by occurrence type.
 */
namespace ZALREVIA.Infraestructura.Parametros
{
    public class Param_pro_hallazgo
    {
        //cod_tblocurrenciatipo: "00000001" acto inseguro, "00000003" condición insegura, "" observación
        public static string sTitNuevo(string sEmpresa, string cod_tblocurrenciatipo)
        {
            string valor = "";
            switch (cod_tblocurrenciatipo)
            {
                case "00000001":
                    valor = "Nuevo Acto Inseguro";
                    break;
                case "00000003":
                    valor = "Nueva Condición Insegura";
                    break;
                // Any other code, including null or empty, falls here.
                default:
                    valor = "Nueva Observación";
                    break;
            }
            return valor;
        }
    }
}
