/*
 * Answers per-code settings: each static method takes a code string such as "E00015", switches on
 * it, and returns a title, a label or a flag. The methods share no state, so they may be called in
 * any order and give the same result each time for the same code. Text methods start from an empty
 * string and flag methods from true, and a code that matches no case, including null, keeps that
 * start value. Matching is exact and case-sensitive, so "e00015" or a padded code takes the
 * default path. Each method keeps its own code lists, so changing one setting for a code means
 * editing only that method.
 */
namespace ZALREVIA.Infraestructura.Parametros
{
    public class Param_pro_veoregistro
    {
        /// <summary>
        /// Gives the singular title for a code. Twelve codes get "VEO", and E00012, E00015 and
        /// E00017 get "CheckList". E00009 and E00018 each get their own title, and E00013, E00014
        /// or any other code get "". sTitPlural uses the same grouping, so a code moved here must
        /// move there too for the singular and plural titles to match.
        /// </summary>
        public static string sTitSingular(string sEmpresa)
        {
            string valor = "";
            switch (sEmpresa)
            {
                // Unmatched codes, and null, return the empty string set above.
                default:
                    break;

                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00003":
                case "E00004":
                case "E00005":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":

                    valor = "VEO";
                    break;

                // E00015 and E00017 share this title, although sEtiquetaEvaluado gives them
                // different labels.
                case "E00012":
                case "E00015":
                case "E00017":

                    valor = "CheckList";
                    break;

                case "E00009":

                    valor = "Inspección de Campo";
                    break;
                case "E00018":

                    valor = "Control Crítico";
                    break;
            }

            return valor;
        }

        /// <summary>
        /// Plural counterpart of sTitSingular with identical code groups. For example, E00009
        /// returns "Inspecciones de Campo" where the singular gives "Inspección de Campo".
        /// </summary>
        public static string sTitPlural(string sEmpresa)
        {
            string valor = "";
            switch (sEmpresa)
            {
                default:
                    break;
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00003":
                case "E00004":
                case "E00005":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":

                    valor = "VEOs";
                    break;

                case "E00012":
                case "E00015":
                case "E00017":

                    valor = "CheckLists";
                    break;

                case "E00009":

                    valor = "Inspecciones de Campo";
                    break;

                case "E00018":

                    valor = "Controles Críticos";
                    break;
            }

            return valor;
        }

        /// <summary>
        /// Eleven codes turn this flag false. The true group below repeats the start value, so
        /// E00013 and any unknown code also get true even though they are not listed.
        /// </summary>
        public static bool bVerTurno(string sEmpresa)
        {
            bool valor = true;

            switch (sEmpresa)
            {
                default:
                    break;

                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00003":

                case "E00004":

                case "E00006":
                case "E00012":
                case "E00015":
                case "E00017":
                case "E00018":

                    valor = false;
                    break;

                // Assigning true here leaves these seven codes with the value they would have had
                // anyway.
                case "E00014":
                case "E00016":
                case "E00002":
                case "E00005":
                case "E00007":
                case "E00008":
                case "E00009":

                    valor = true;
                    break;
            }

            return valor;
        }

        /// <summary>
        /// Picks a label text by code. Eight codes get "Trabajadores Evaluados" and eight others
        /// get "Lista de Trabajadores y Supervisores". E00015 gets "Participantes de la
        /// Inspección", and E00013, E00014 or unknown codes get "". Example: "E00009" returns the
        /// second label.
        /// </summary>
        public static string sEtiquetaEvaluado(string sCod)
        {
            string sEtiqueta = "";

            switch (sCod)
            {
                default:
                    break;

                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00003":

                case "E00004":

                case "E00006":

                case "E00012":

                    sEtiqueta = "Trabajadores Evaluados";
                    break;

                // E00016 and E00017 share this label, though sTitSingular puts E00016 with the
                // "VEO" codes and E00017 with the "CheckList" codes.
                case "E00016":
                case "E00002":
                case "E00005":
                case "E00007":
                case "E00017":

                case "E00008":
                case "E00018":
                case "E00009":

                    sEtiqueta = "Lista de Trabajadores y Supervisores";
                    break;

                case "E00015":

                    sEtiqueta = "Participantes de la Inspección";
                    break;
            }

            return sEtiqueta;

        }

        /// <summary>
        /// Only E00007 and E00008 yield false. The long true group assigns the value already held,
        /// so any other code, listed or not, yields true.
        /// </summary>
        public static bool bEnviarCorreo(string sEmpresa)
        {
            bool valor = true;

            switch (sEmpresa)
            {
                default:
                    break;

                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":

                case "E00002":
                case "E00012":
                case "E00003":

                case "E00004":
                case "E00005":
                case "E00015":

                case "E00006":
                case "E00016":

                case "E00009":

                case "E00017":
                case "E00018":

                    valor = true;
                    break;

                case "E00007":
                case "E00008":

                    valor = false;
                    break;


            }

            return valor;
        }

        /// <summary>
        /// Splits the codes in two. E00000, E00010, E00001, E00011, E00003, E00004, E00006 and
        /// E00012, plus unlisted codes, give true, and the nine codes in the second group give
        /// false. bVerVeosUnidades, bVerClase and bCompletarComentLnControl use the same split but
        /// keep separate lists, so editing one does not change the others.
        /// </summary>
        public static bool bTareaQry(string sEmpresa)
        {
            bool valor = true;

            switch (sEmpresa)
            {
                default:
                    break;

                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00003":

                case "E00004":

                case "E00006":
                case "E00012":

                    valor = true;
                    break;

                case "E00016":
                case "E00002":
                case "E00005":
                case "E00015":
                case "E00007":

                case "E00017":

                case "E00018":
                case "E00008":
                case "E00009":

                    valor = false;
                    break;
            }

            return valor;
        }

        /// <summary>
        /// Unlike bTareaQry, this gives false to E00000, E00010, E00001, E00004 and E00006 and true
        /// to every other code. E00011, E00003 and E00012 get true in both methods. Example:
        /// "E00000" makes bTareaQry return true but this method return false.
        /// </summary>
        public static bool bCrearTarea(string sEmpresa)
        {
            bool valor = true;

            switch (sEmpresa)
            {
                default:
                    break;

                // E00011 is not in this group, unlike in bTareaQry where it sits with E00000 and
                // E00010.
                case "E00000":
                case "E00010":
                case "E00001":

                case "E00004":

                case "E00006":

                    valor = false;
                    break;

                case "E00011":
                case "E00016":
                case "E00002":
                case "E00012":

                case "E00003":

                case "E00005":
                case "E00015":

                case "E00007":

                case "E00017":

                case "E00008":

                case "E00018":

                case "E00009":

                    valor = true;
                    break;
            }

            return valor;
        }

        /// <summary>
        /// Same true/false split as bTareaQry, held in its own copy of the lists.
        /// </summary>
        public static bool bVerVeosUnidades(string sEmpresa)
        {
            bool valor = true;

            switch (sEmpresa)
            {
                default:
                    break;

                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":

                case "E00003":

                case "E00004":

                case "E00006":
                case "E00012":

                    valor = true;
                    break;

                case "E00016":
                case "E00002":
                case "E00005":
                case "E00015":
                case "E00007":

                case "E00017":

                case "E00008":
                case "E00018":
                case "E00009":

                    valor = false;
                    break;
            }

            return valor;
        }

        /// <summary>
        /// Same split as bTareaQry once more. A code added to the false group of only one of these
        /// methods makes this flag disagree with bVerVeosUnidades for that code.
        /// </summary>
        public static bool bVerClase(string sEmpresa)
        {
            bool valor = true;

            switch (sEmpresa)
            {
                default:
                    break;

                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":

                case "E00003":

                case "E00004":

                case "E00006":
                case "E00012":

                    valor = true;
                    break;

                case "E00016":
                case "E00002":
                case "E00005":
                case "E00015":
                case "E00007":

                case "E00017":

                case "E00008":
                case "E00018":
                case "E00009":

                    valor = false;
                    break;
            }

            return valor;
        }

        /// <summary>
        /// Seven codes get true here: E00000, E00010, E00001, E00011, E00003, E00004 and E00012.
        /// Ten listed codes get false, and unlisted codes such as E00013 still get true.
        /// </summary>
        public static bool bActualizarFecha_ModificarReg(string sEmpresa)
        {
            bool valor = true;

            switch (sEmpresa)
            {
                default:
                    break;

                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":

                case "E00003":
                case "E00004":

                case "E00012":

                    valor = true;
                    break;

                case "E00002":
                case "E00005":
                case "E00015":

                // E00006 sits here with the false codes, which sets this flag apart from the
                // bTareaQry split.
                case "E00006":
                case "E00016":

                case "E00007":
                case "E00017":

                case "E00008":
                case "E00018":
                case "E00009":

                    valor = false;
                    break;
            }

            return valor;
        }       
        
        /// <summary>
        /// Companion of bActualizarFecha_ModificarReg in which only E00009 yields false. For
        /// example, "E00002" gets false from bActualizarFecha_ModificarReg but true here.
        /// </summary>
        public static bool bActualizarFecha_NuevoReg(string sEmpresa)
        {
            bool valor = true;

            switch (sEmpresa)
            {
                default:
                    break;

                case "E00000":
                case "E00010":

                case "E00001":
                case "E00011":


                case "E00002":
                case "E00012":

                case "E00003":

                case "E00004":
                case "E00005":
                case "E00015":

                case "E00006":
                    case "E00016":

                case "E00007":
                    case "E00017":

                case "E00008":
                    case "E00018":

                    valor = true;
                    break;

                case "E00009":

                    valor = false;
                    break;
            }

            return valor;
        }       
        
        /// <summary>
        /// False for eleven codes and true for six. E00013, E00014 and unknown codes are not
        /// listed, so they get true. E00000 and E00011, which share a group in bVerTurno, differ
        /// here.
        /// </summary>
        public static bool bVerComentario(string sEmpresa)
        {
            bool valor = true;

            switch (sEmpresa)
            {
                default:
                    break;

               case "E00000":
                case "E00010":
                case "E00001":

                    case "E00004":

                    case "E00006":
                    case "E00016":

                    case "E00007":
                    case "E00017":

                    case "E00008":
                    case "E00009":

                case "E00012":

                    valor = false;
                    break;

                // These six are exactly the codes for which sEtiquetaComentario returns a caption
                // other than "Comenta", "Comentario" or "".
                case "E00011":
                case "E00018":
                case "E00002":
                case "E00003":
                case "E00005":
                case "E00015":

                    valor = true;
                    break;
            }

            return valor;
        }

        /// <summary>
        /// Sixteen codes get false and only E00015 is listed as true. E00013, E00014 and any
        /// unknown code also return true, because they are missing from the false list.
        /// </summary>
        public static bool bObligaComentario(string sEmpresa)
        {
            bool valor = true;

            switch (sEmpresa)
            {
                default:
                    break;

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

                    valor = false;
                    break;

                // E00015 is also the only listed code set true in bObligarMarcarLC and
                // bVerCargaMasiva.
                case "E00015":

                    valor = true;
                    break;
            }

            return valor;
        }

        /// <summary>
        /// Picks the caption text for a code. E00000 alone gets "Comenta", while E00010 and the
        /// other codes in the third group get "Comentario". Codes with no case, such as E00013 and
        /// E00014, return "".
        /// </summary>
        public static string sEtiquetaComentario(string sCod)
        {
            string sTexto = "";
            switch (sCod)
            {
                default:
                    break;

                case "E00000":
                    sTexto = "Comenta";
                    break;

                // E00003 and E00011 are the two codes that bActivarReportante turns false.
                case "E00003":

                case "E00011":

                    sTexto = "N. Orden";
                    break;

                case "E00010":
                case "E00001":

                case "E00004":

                case "E00006":
                case "E00016":

                case "E00007":
                case "E00017":

                case "E00008":
                case "E00009":

                case "E00012":

                    sTexto = "Comentario";
                    break;

                case "E00002":
                case "E00005":

                    sTexto = "Ubic. Específica";
                    break;

                case "E00015":

                    sTexto = "Lugar Específico";
                    break;

                case "E00018":

                    sTexto = "Actividad";
                    break;
            }

            return sTexto;
        }

        /// <summary>
        /// Only E00011 and E00003 yield false. Every other code, listed or not, yields true,
        /// because the first group reassigns the start value.
        /// </summary>
        public static bool bActivarReportante(string sEmpresa)
        {
            bool valor = true;

            switch (sEmpresa)
            {
                default:
                    break;

                case "E00000":
                case "E00010":
                case "E00001":

                case "E00002":

                case "E00012":

                case "E00004":
                case "E00005":
                case "E00015":

                case "E00006":
                case "E00016":

                case "E00007":
                case "E00017":

                case "E00008":
                case "E00018":

                case "E00009":

                    valor = true;
                    break;

                case "E00011":
                case "E00003":

                    valor = false;
                    break;
            }

            return valor;
        }

        /// <summary>
        /// Another copy of the bTareaQry split. The eight codes in the first group and unlisted
        /// codes give true, and the nine in the second group give false.
        /// </summary>
        public static bool bCompletarComentLnControl(string sEmpresa)
        {
            bool valor = true;

            switch (sEmpresa)
            {
                default:
                    break;

                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":

                case "E00003":

                case "E00004":

                case "E00006":
                case "E00012":

                    valor = true;
                    break;

                case "E00016":
                case "E00002":
                case "E00005":
                case "E00015":

                case "E00007":
                case "E00017":

                case "E00008":
                case "E00018":
                case "E00009":

                    valor = false;
                    break;
            }

            return valor;
        }

        /// <summary>
        /// False only for E00015. The long true list, which includes E00013 and E00014, reassigns
        /// the value already held.
        /// </summary>
        public static bool bMarcarLC_Cumple(string sEmpresa)
        {
            bool valor = true;

            switch (sEmpresa)
            {
                default:
                    break;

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

                    valor = true;
                    break;

                case "E00015":

                    valor = false;
                    break;
            }

            return valor;
        }

        /// <summary>
        /// Mirror of bMarcarLC_Cumple over the listed codes: eighteen give false and E00015 gives
        /// true. A code outside the lists, such as "E00019" or null, falls to default and gets true
        /// like E00015.
        /// </summary>
        public static bool bObligarMarcarLC(string sEmpresa)
        {
            bool valor = true;

            switch (sEmpresa)
            {
                default:
                    break;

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

                    valor = false;
                    break;

                // E00015 is also the only code for which bMarcarLC_Cumple returns false.
                case "E00015":

                    //Obliga a marcar cumple o no cumple.

                    valor = true;
                    break;
            }

            return valor;
        }

        /// <summary>
        /// True for E00015, and also for E00013 and unknown codes, since E00013 is missing from the
        /// false list. The seventeen listed codes give false.
        /// </summary>
        public static bool bVerCargaMasiva(string sEmpresa)
        {
            bool valor = true;

            switch (sEmpresa)
            {
                default:
                    break;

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

                case "E00006":
                case "E00016":

                case "E00007":
                case "E00017":

                case "E00008":
                case "E00018":

                case "E00009":

                    valor = false;
                    break;

                case "E00015":

                    valor = true;
                    break;
            }

            return valor;
        }

        /// <summary>
        /// False only for E00015. bExpoEquipo and bExpoActividad repeat this exact split in their
        /// own lists.
        /// </summary>
        public static bool bExpoLabor(string sEmpresa)
        {
            bool valor = true;

            switch (sEmpresa)
            {
                default:
                    break;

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

                case "E00006":
                case "E00016":

                case "E00007":
                case "E00017":

                case "E00008":
                case "E00018":

                case "E00009":

                    valor = true;
                    break;

                case "E00015":

                    valor = false;
                    break;
            }

            return valor;
        }

        /// <summary>
        /// Same split as bExpoLabor: E00015 alone gives false.
        /// </summary>
        public static bool bExpoEquipo(string sEmpresa)
        {
            bool valor = true;

            switch (sEmpresa)
            {
                default:
                    break;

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

                case "E00006":
                case "E00016":

                case "E00007":
                case "E00017":

                case "E00008":
                case "E00018":

                case "E00009":

                    valor = true;
                    break;

                case "E00015":

                    valor = false;
                    break;
            }

            return valor;
        }

        /// <summary>
        /// Third copy of the bExpoLabor split. E00013, though unlisted, gets true through the
        /// default path.
        /// </summary>
        public static bool bExpoActividad(string sEmpresa)
        {
            bool valor = true;

            switch (sEmpresa)
            {
                default:
                    break;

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

                case "E00006":
                case "E00016":

                case "E00007":
                case "E00017":

                case "E00008":
                case "E00018":

                case "E00009":

                    valor = true;
                    break;

                case "E00015":

                    valor = false;
                    break;
            }

            return valor;
        }

        
    }
}
