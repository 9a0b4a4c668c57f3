/*
 * Returns captions and flags for a code such as "E00008" by exact, case-sensitive switch matching,
 * with no state shared between methods. A code that no case lists keeps the starting value: true
 * for flags, an empty string for captions. E00015 stands apart: it alone gets the alternative
 * captions from sTitLugar and sTitDesLugar and false from bVerRadioButton. sTitSuperficie,
 * sTitSubterraneo and bVerTipo don't list E00015, nor E00013 or E00014.
 */
namespace ZALREVIA.Infraestructura.Parametros
{
    public class Param_cat_ubicacion
    {
        /// <summary>
        /// Returns "Superficie" for sixteen codes. E00013, E00014 and E00015 are not listed, so
        /// they get an empty caption.
        /// </summary>
        public static string sTitSuperficie(string sEmpresa)
        {
            string sTitulo = "";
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
                case "E00016":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00018":
                case "E00009":
                    sTitulo = "Superficie";
                    break;
            }
            return sTitulo;
        }
        /// <summary>
        /// Returns "Subterraneo" for eleven codes and "Operación" for E00005, E00008, E00016,
        /// E00017 and E00018. E00013, E00014 and E00015 get an empty string.
        /// </summary>
        public static string sTitSubterraneo( string sEmpresa)
        {
            string sTitulo = "";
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
                case "E00006":
                case "E00007":
                case "E00009":
                    sTitulo = "Subterraneo";
                    break;
                case "E00016":
                case "E00017":
                case "E00005":
                case "E00008":
                case "E00018":
                    sTitulo = "Operación";
                    break;
            }
            return sTitulo;
        }
        /// <summary>
        /// Returns true for E00008, E00016, E00017 and E00018, which are the codes sTitSubterraneo
        /// captions "Operación" except E00005, which returns false here. E00013, E00014 and E00015
        /// fall through and also return true.
        /// </summary>
        public static bool bVerTipo( string sEmpresa)
        {
            bool bEstado = true;
            switch (sEmpresa)
            {
                //OCULTAR (FALSE): Mostrar todo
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
                    bEstado = false;
                    break;
                //MOSTRAR (TRUE): Ultimo
                case "E00016":
                case "E00017":
                case "E00008":
                case "E00018":
                    bEstado = true;
                    break;
            }
            return bEstado;
        }
        /// <summary>
        /// E00015 is the only code that returns false. Every other code, listed or not, gets true.
        /// </summary>
        public static bool bVerRadioButton(string sEmpresa)
        {
            bool bEstado = true;
            switch (sEmpresa)
            {
               //MOSTRAR: Cambio a DropDownList (FALSE)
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
                    bEstado = true;
                    break;
                //DESACTIVAR: Colocar valor por defecto y Desactivar
                case "E00015":
                    bEstado = false;
                    break;
            }
            return bEstado;
        }

        /// <summary>
        /// E00008 is left out of the false group, so it is the one code from E00000 to E00018 that
        /// returns true. Any code outside that range also returns true.
        /// </summary>
        public static bool bMarcarLaboresProgramadas(string sEmpresa)
        {
            bool bEstado = true;
            switch (sEmpresa)
            {
                //DESACTIVAR: Colocar valor por defecto y Desactivar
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
                case "E00018":
                    bEstado = false;
                    break;
                //MARCADOS
                case "E00008":
                    bEstado = true;
                    break;
            }
            return bEstado;
        }
            /// <summary>
            /// E00015 gets "Sub Área" and the eighteen other codes from E00000 to E00018 get
            /// "Lugar". Anything else gets an empty string.
            /// </summary>
            public static string sTitLugar(string sEmpresa)
        {
            string sTitulo = "";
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
                    sTitulo = "Lugar";
                    break;
                case "E00015":
                    sTitulo = "Sub Área";
                    break;
            }
            return sTitulo;
        }
        /// <summary>
        /// Same split as sTitLugar: E00015 gets "Lugar Especifico", the other eighteen codes get
        /// "Detalle Lugar", and anything else gets an empty string.
        /// </summary>
        public static string sTitDesLugar(string sEmpresa)
        {
            string sTitulo = "";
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
                    sTitulo = "Detalle Lugar";
                    break;
                case "E00015":
                    sTitulo = "Lugar Especifico";
                    break;
            }
            return sTitulo;
        }

    }
}
