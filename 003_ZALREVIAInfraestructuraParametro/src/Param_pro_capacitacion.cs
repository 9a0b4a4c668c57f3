/*
 * Returns show flags, required flags and nouns for a code such as "E00015" through static switch
 * methods that share no state and match exactly and case-sensitively. A code that no case lists
 * gets the starting value, true or an empty string. The lists differ between methods, so the
 * unlisted codes differ too. E00018 is missing from every method except bVerCompetencia and
 * bObligaUbiEspecifica, and only bVerCompetencia lists E00019 and E00020. E00015 gets the
 * alternative nouns and true from bVerUbicacion, bVerUbiEspecifica and bObligaUbiEspecifica.
 */
namespace ZALREVIA.Infraestructura.Parametros
{
    public class Param_pro_capacitacion
    {
        /// <summary>
        /// Returns true for E00000 through E00014 and false for E00015 through E00020. Codes beyond
        /// that, such as E00021, return true.
        /// </summary>
        public static bool bVerCompetencia(string sEmpresa)
        {
            bool bVisualizar = true;
            switch (sEmpresa)
            {
                //VISIBLE COMPETENCIA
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
                    bVisualizar = true;
                    break;

                //NO SE USA COMPETENCIA
                case "E00015":
                case "E00016":
                case "E00017":
                case "E00018":
                case "E00019":
                case "E00020":
                    bVisualizar = false;
                    break;
            }
            return bVisualizar;
        }
        /// <summary>
        /// E00016 is the only code that returns false. E00018 and any other code outside the list
        /// return true from the starting value.
        /// </summary>
        public static bool bVerInstructor(string sEmpresa)
        {
            bool bVisualizar = true;
            switch (sEmpresa)
            {
                //VISIBLE INSTRUCTOR(3)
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
                case "E00017":
                    bVisualizar = true;
                    break;
                //DESHABILITAR(13)
                case "E00016":
                    bVisualizar = false;
                    break;
            }
            return bVisualizar;
        }
        /// <summary>
        /// E00015 gets "Tema" and the seventeen other listed codes get "Curso". E00018 is not
        /// listed, so it gets an empty string here even though bVerCompetencia handles it.
        /// </summary>
        public static string sNombreCurso(string sEmpresa)
        {
            string sNombre = "";
            switch (sEmpresa)
            {
                //NOMBRE CURSO(3)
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
                    sNombre = "Curso";
                    break;
                //NOMBRE TEMA(13)
                case "E00015":
                    sNombre = "Tema";
                    break;
            }
            return sNombre;
        }

        /// <summary>
        /// Plural counterpart of sNombreCurso with the same groups: "Temas" for E00015, "Cursos"
        /// for the other seventeen, and an empty string for E00018 and any other unlisted code.
        /// </summary>
        public static string sNombreCursos(string sEmpresa)
        {
            string sNombre = "";
            switch (sEmpresa)
            {
                //NOMBRE CURSOS(3)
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
                    sNombre = "Cursos";
                    break;
                //NOMBRE TEMAS(13)
                case "E00015":
                    sNombre = "Temas";
                    break;
            }
            return sNombre;
        }
        /// <summary>
        /// Same groups again: "Capacitador" for E00015 and "Instructor" for the rest listed.
        /// Unlisted codes, E00018 among them, get an empty string.
        /// </summary>
        public static string sNombreInstructor(string sEmpresa)
        {
            string sNombre = "";
            switch (sEmpresa)
            {
                //NOMBRE INSTRUCTOR(3)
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
                    sNombre = "Instructor";
                    break;
                //NOMBRE CAPACITADOR(13)
                case "E00015":
                    sNombre = "Capacitador";
                    break;
            }
            return sNombre;
        }
        /// <summary>
        /// E00015 returns true, and E00000 to E00014, E00016 and E00017 return false. E00018 is not
        /// listed, so it also returns true, as does any other unlisted code.
        /// </summary>
        public static bool bVerUbicacion(string sEmpresa)
        {
            bool bActivo = true;
            switch (sEmpresa)
            {
                //ACTIVAR COMBO UBICACIÓN(3)
                case "E00015":
                    bActivo = true;
                    break;
                //DESACTIVAR(13)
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
                    bActivo = false;
                    break;
            }
            return bActivo;
        }
        /// <summary>
        /// Same lists as bVerUbicacion, so E00015 and unlisted codes such as E00018 get true.
        /// </summary>
        public static bool bVerUbiEspecifica(string sEmpresa)
        {
            bool bActivo = true;
            switch (sEmpresa)
            {
                //ACTIVAR COMBO UBICACION ESPECIFICAR(3)
                case "E00015":
                    bActivo = true;
                    break;
                //DESACTIVAR(13)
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
                    bActivo = false;
                    break;
            }
            return bActivo;
        }

        /// <summary>
        /// Differs from bVerUbiEspecifica by listing E00018 in the false group. For "E00018",
        /// bVerUbiEspecifica returns true but this method returns false. E00015 and codes outside
        /// the switch return true.
        /// </summary>
        public static bool bObligaUbiEspecifica(string sEmpresa)
        {
            bool bObliga = true;
            switch (sEmpresa)
            {
                //OBLIGATORIO UBICACIÓN ESPECIFICAR(3)
                case "E00015":
                    bObliga = true;
                    break;
                //NO OBLIGA(13)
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
                    bObliga = false;
                    break;
            }
            return bObliga;
        }
    }
}
