/*
 * Each static method takes a code such as "E00004" and returns a show-or-hide flag, a caption, or
 * a one-letter value for it. It does this by exact, case-sensitive matching in a switch over the
 * codes E00000 to E00018. The methods share no state, so they can be called alone and in any
 * order. No switch has a default branch, so an unlisted code (null, an empty string, a lower-case
 * variant, or E00019) gets the starting value: true for flags, an empty string for captions, and
 * "T" from bVerAlcance. Where a flag and a caption share a name, each code given a special caption
 * is one the flag shows, as E00001 and E00008 are for Ocupación.
 */
using System;

namespace ZALREVIA.Infraestructura.Parametros
{
    public class Param_cat_personal
    {
        /// <summary>
        /// Returns false for fifteen listed codes and true for E00000, E00001, E00006 and E00008.
        /// The explicit true branch gives the same result as the starting value, so taking a code
        /// out of the false list makes it return true. For example "E00008" reaches the second
        /// group and returns true, and "E00019" matches nothing and also returns true.
        /// </summary>
        public static bool bVerOcupacion(string sEmpresa)
        {
            bool bEstado = true;
            switch (sEmpresa)
            {
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00007":
                case "E00017":
                case "E00009":
                case "E00010":
                case "E00011":
                case "E00016":
                case "E00018":
                    bEstado = false;
                    break;
                case "E00000":
                case "E00001":
                case "E00006":
                case "E00008":
                    bEstado = true;
                    break;
            }
            return bEstado;
        }

        /// <summary>
        /// E00008 gets "Área Local" and E00001 gets "Modalidad"; bVerOcupacion returns true for
        /// both. The other listed codes get "Ocupación", including E00000 and E00006, which
        /// bVerOcupacion also shows. A code in no case, such as E00019, keeps the empty starting
        /// title, so its caption comes back blank.
        /// </summary>
        public static string sTitOcupacion(string sEmpresa)
        {
            string sTitulo = "";
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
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
                case "E00011":
                case "E00018":
                    sTitulo = "Ocupación";
                    break;
                case "E00008":
                    sTitulo = "Área Local";
                    break;
                case "E00001":
                    sTitulo = "Modalidad";
                    break;
            }
            return sTitulo;
        }

        /// <summary>
        /// Hides the field for sixteen listed codes, E00008 among them, and returns true for
        /// E00000, E00001 and E00006. Unlike bVerOcupacion, E00008 returns false here, so one flag
        /// can't be derived from the other.
        /// </summary>
        public static bool bVerPuesto(string sEmpresa)
        {
            bool bEstado = true;
            switch (sEmpresa)
            {
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00018":
                case "E00009":
                case "E00010":
                case "E00011":
                case "E00016":

                    bEstado = false;
                    break;
                case "E00000":
                case "E00001":
                case "E00006":
                    bEstado = true;
                    break;
            }
            return bEstado;
        }

        /// <summary>
        /// E00001 gets "Tipo Empleado", and bVerPuesto shows that code. The eighteen other listed
        /// codes get "Puesto", and anything else gets an empty string.
        /// </summary>
        public static string sTitPuesto(string sEmpresa)
        {
            string sTitulo = "";
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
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
                case "E00008":
                case "E00018":
                case "E00009":
                case "E00011":
                    sTitulo = "Puesto";
                    break;
                case "E00001":
                    sTitulo = "Tipo Empleado";
                    break;
            }
            return sTitulo;
        }

        /// <summary>
        /// Among listed codes, only E00000 and E00004 return true; the other seventeen return
        /// false. bVerDireccion uses exactly the same two groups, so changing one list without the
        /// other makes the two flags disagree for that code.
        /// </summary>
        public static bool bVerCategoria(string sEmpresa)
        {
            bool bEstado = true;
            switch (sEmpresa)
            {
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00018":
                case "E00009":
                case "E00010":
                case "E00014":
                    bEstado = false;
                    break;
                case "E00000":
                case "E00004":
                    bEstado = true;
                    break;
            }
            return bEstado;
        }

        /// <summary>
        /// E00004, which bVerCategoria shows, gets "Estado Civil". The eighteen other listed codes
        /// get "Categoria", written without an accent, and unlisted codes get an empty string.
        /// </summary>
        public static string sTitCategoria(string sEmpresa)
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
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00018":
                case "E00009":
                case "E00014":
                    sTitulo = "Categoria";
                    break;
                case "E00004":
                    sTitulo = "Estado Civil";
                    break;
            }
            return sTitulo;
        }

        /// <summary>
        /// Every code from E00001 through E00018 is in the false group, so E00000 is the only
        /// listed code that returns true. Any code outside the list, such as E00019 or null, also
        /// returns true because of the starting value.
        /// </summary>
        public static bool bVerClase(string sEmpresa)
        {
            bool bEstado = true;
            switch (sEmpresa)
            {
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
                case "E00008":
                case "E00018":
                case "E00009":
                case "E00010":
                    bEstado = false;
                    break;
                case "E00000":
                    bEstado = true;
                    break;
            }
            return bEstado;
        }
        /// <summary>
        /// Same groups as bVerCategoria: true for E00000 and E00004, false for the same seventeen
        /// codes. For example "E00014" returns false from both methods.
        /// </summary>
        public static bool bVerDireccion(string sEmpresa)
        {
            bool bEstado = true;
            switch (sEmpresa)
            {
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00018":
                case "E00009":
                case "E00010":
                case "E00014":
                    bEstado = false;
                    break;
                case "E00000":
                case "E00004":
                    bEstado = true;
                    break;
            }
            return bEstado;
        }
        /// <summary>
        /// Returns true for E00000, E00003, E00004 and E00006, and false for the fifteen others
        /// listed. The only difference from bVerMovil is E00004, which returns true here and false
        /// there.
        /// </summary>
        public static bool bVerTelefono(string sEmpresa)
        {
            bool bEstado = true;
            switch (sEmpresa)
            {
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00005":
                case "E00015":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00018":
                case "E00009":
                case "E00010":
                case "E00013":
                case "E00014":
                case "E00016":
                    bEstado = false;
                    break;
                case "E00000":
                case "E00003":
                case "E00004":
                case "E00006":
                    bEstado = true;
                    break;
            }
            return bEstado;
        }
        /// <summary>
        /// Returns true for E00000, E00003 and E00006, and false for the sixteen others listed.
        /// bVerFactorClave uses exactly the same groups.
        /// </summary>
        public static bool bVerMovil(string sEmpresa)
        {
            bool bEstado = true;
            switch (sEmpresa)
            {
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00018":
                case "E00009":
                case "E00010":
                case "E00013":
                case "E00016":
                    bEstado = false;
                    break;
                case "E00000":
                case "E00003":
                case "E00006":
                    bEstado = true;
                    break;
            }
            return bEstado;
        }
        /// <summary>
        /// Same groups as bVerMovil: true for E00000, E00003 and E00006, false for the other
        /// sixteen listed codes. For example "E00004" lands in the false group and returns false,
        /// while bVerTelefono returns true for it.
        /// </summary>
        public static bool bVerFactorClave(string sEmpresa)
        {
            bool bEstado = true;
            switch (sEmpresa)
            {
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00018":
                case "E00009":
                case "E00010":
                case "E00013":
                case "E00016":
                    bEstado = false;
                    break;
                case "E00000":
                case "E00003":
                case "E00006":
                    bEstado = true;
                    break;
            }
            return bEstado;
        }
        /// <summary>
        /// Codes ten apart split here. E00002 and E00005 return true while E00012 and E00015 return
        /// false, yet E00007 and E00017 both return true, as do E00008 and E00018. All nineteen
        /// codes from E00000 to E00018 are listed, so the starting true applies only to codes
        /// outside that range.
        /// </summary>
        public static bool bVerFC_Meta(string sEmpresa)
        {
            bool bEstado = true;
            switch (sEmpresa)
            {
                // OCULTAR (false): Mostrar – Gerencia
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00006":
                case "E00016":
                case "E00009":
                case "E00012":
                case "E00015":
                    bEstado = false;
                    break;
                // MOSTRAR: Acumulativo - Especifico
                case "E00002":
                case "E00005":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00018":
                    bEstado = true;
                    break;

            }
            return bEstado;
        }

        /// <summary>
        /// Only E00000 and E00003 are listed as true. E00001, E00002 and E00004 through E00018 all
        /// return false, and codes outside the switch return true.
        /// </summary>
        public static bool bVerLicencia(string sEmpresa)
        {
            bool bEstado = true;
            switch (sEmpresa)
            {
                case "E00010":
                case "E00011":
                case "E00012":
                case "E00013":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00017":
                case "E00007":
                case "E00008":
                case "E00009":
                case "E00018":
                case "E00004":
                case "E00014":
                case "E00001":
                case "E00002":
                    bEstado = false;
                    break;
                case "E00003":
                case "E00000":
                    bEstado = true;
                    break;
            }
            return bEstado;
        }
        /// <summary>
        /// Returns true for E00000, E00001 and E00003, and false for the sixteen other listed
        /// codes. E00001 is also the code that sTitCentroCosto captions "Gerencia".
        /// </summary>
        public static bool bVerCentroCosto(string sEmpresa)
        {
            bool bEstado = true;
            switch (sEmpresa)
            {
                case "E00002":
                case "E00012":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00018":
                case "E00009":
                case "E00010":
                case "E00011":
                case "E00013":
                    bEstado = false;
                    break;
                case "E00000":
                case "E00001":
                case "E00003":
                    bEstado = true;
                    break;
            }
            return bEstado;
        }

        /// <summary>
        /// E00001 gets "Gerencia" and the eighteen other listed codes get "Centro Costo". Unlisted
        /// codes get an empty string.
        /// </summary>
        public static string sTitCentroCosto(string sEmpresa)
        {
            string sTitulo = "";
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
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
                case "E00008":
                case "E00018":
                case "E00009":
                case "E00011":
                    sTitulo = "Centro Costo";
                    break;
                case "E00001":
                    sTitulo = "Gerencia"; ;
                    break;
            }
            return sTitulo;
        }
        /// <summary>
        /// Codes ten apart don't agree here: E00005 and E00006 return false while E00015 and E00016
        /// return true. E00009 returns true here but false from bVerSexo, which otherwise uses the
        /// same two groups.
        /// </summary>
        public static bool bVerNacimiento(string sEmpresa)
        {
            bool bEstado = true;
            switch (sEmpresa)
            {
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00006":
                case "E00010":
                case "E00011":
                    bEstado = false;
                    break;
                case "E00015":
                case "E00016":
                case "E00000":
                case "E00001":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00018":
                case "E00009":
                    bEstado = true;
                    break;
            }
            return bEstado;
        }
        /// <summary>
        /// Every code from E00002 to E00018 returns false. Only E00000, E00001 and unlisted codes
        /// return true.
        /// </summary>
        public static bool bVerIngreso(string sEmpresa)
        {
            bool bEstado = true;
            switch (sEmpresa)
            {
                // OCULTAR (false): TOMA POR DEFECTO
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
                case "E00008":
                case "E00018":
                case "E00009":
                case "E00010":
                case "E00011":
                    bEstado = false;
                    break;
                // MOSTRAR (true): ENCONTRADO
                case "E00000":
                case "E00001":
                   bEstado = true;
                    break;
            }
            return bEstado;
        }
        /// <summary>
        /// Same groups as bVerNacimiento except E00009, which is in the false group here. For
        /// example "E00009" returns false from this method and true from bVerNacimiento.
        /// </summary>
        public static bool bVerSexo(string sEmpresa)
        {
            bool bEstado = true;
            switch (sEmpresa)
            {
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00006":
                case "E00009":
                case "E00010":
                case "E00011":
                    bEstado = false;
                    break;
                case "E00015":
                case "E00016":
                case "E00000":
                case "E00001":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00018":
                    bEstado = true;
                    break;
            }
            return bEstado;
        }
        /// <summary>
        /// Despite the b prefix, returns a string. E00002, E00005, E00007, E00008 and E00009 get
        /// "P"; every other code, listed or not, gets "T", because "T" is also the starting value.
        /// Codes ten apart can differ: E00007 gives "P" while E00017 gives "T".
        /// </summary>
        public static String bVerAlcance(string sEmpresa)
        {
            string sEstado = "T";
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00006":
                case "E00016":
                case "E00012":
                case "E00015":
                case "E00017":
                case "E00018":
                    sEstado = "T";
                    break;
                case "E00002":
                case "E00005":
                case "E00007":
                case "E00008":
                case "E00009":
                    sEstado = "P";
                    break;

            }
            return sEstado;
        }
        /// <summary>
        /// All nineteen codes from E00000 through E00018 are in the single false branch. The method
        /// therefore returns true only for a value outside that set, such as "E00019", an empty
        /// string or null.
        /// </summary>
        public static bool bValidarCodigoInterno(string sEmpresa)
        {
            bool bValidar = true;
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
                case "E00008":
                case "E00018":   
                case "E00009":
                    bValidar = false;       
                    break;                   
            }
            return bValidar;
        }

        /// <summary>
        /// Returns false for E00007, E00017, E00008, E00018, E00015 and E00016, and true for the
        /// thirteen others listed. Unlisted codes also return true.
        /// </summary>
        public static bool bEditarMeta(string sEmpresa)
        {
            bool bEstado = true;
            switch (sEmpresa)
            {
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00018":
                case "E00015":
                case "E00016":
                    bEstado = false;
                    break;
                case "E00005":
                case "E00006":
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
                case "E00009":
                    bEstado = true;
                    break;
            }
            return bEstado;
        }
        /// <summary>
        /// Every code from E00000 through E00018 returns false and there is no true branch, so true
        /// comes back only for a code outside that list.
        /// </summary>
        public static bool bVerApellidos(string sEmpresa)
        {
            bool bEstado = true;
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
                    bEstado = false;
                    break;
            }
            return bEstado;
        }
        /// <summary>
        /// E00004 gets "Nro Colegiatura" and the eighteen other listed codes get "Comentario".
        /// E00004 is also the code that sTitCategoria captions "Estado Civil".
        /// </summary>
        public static string sTitComentario(string sEmpresa)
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
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00018":
                case "E00009":
                case "E00014":
                    sTitulo = "Comentario";
                    break;
                case "E00004":
                    sTitulo = "Nro Colegiatura";
                    break;
            }
            return sTitulo;
        }
    }
}
