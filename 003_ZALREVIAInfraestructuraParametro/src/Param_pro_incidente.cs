/*
 * Maps a code string such as "E00003" to the caption texts, on/off flags and report header strings
 * used for one incident record. Each member is a static method with its own switch over the codes
 * E00000 to E00017, so calls share no state and can come in any order. String methods return an
 * empty string for any code they do not list. Bool methods start at true and keep it for unlisted
 * codes, so an unknown code gets every flag on and blank captions. A null argument matches no case
 * and takes that same default path.
 */
namespace ZALREVIA.Infraestructura.Parametros
{
    /// <summary>
    /// Holds no fields and no instance members; every lookup is a pure switch on the code passed
    /// in. A code added elsewhere must be added to each method here, or it silently gets the
    /// defaults (empty text, true flag). Since C# forbids duplicate case labels, a code can sit in
    /// only one group per method, and moving it means deleting it from its old group.
    /// </summary>
    public class Param_pro_incidente
    {
        #region ESQUEMA SSO

        /// <summary>
        /// Picks the record title. All eighteen codes are listed across four groups: for example
        /// "E00012" falls in the second group and gets "Flash Report", and "E00003" alone gets the
        /// long NOE caption. Only an unknown or null code returns "".
        /// </summary>
        public static string sTexTitulo(string sEmpresa)
        {
            var sTexto = "";
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00004":
                case "E00006":
                case "E00007":
                    sTexto = "Incidente";
                    break;

                case "E00014":
                case "E00016":
                case "E00002":
                case "E00012":
                case "E00005":
                case "E00015":
                case "E00008":
                case "E00009":
                case "E00013":
                    sTexto = "Flash Report";
                    break;

                case "E00003":
                    sTexto = "Notificación de Ocurrencia de Evento (NOE)";
                    break;
                case "E00017":
                    sTexto = "Informe Preliminar";
                    break;
            }
            return sTexto;
        }

        /// <summary>
        /// Returns the caption for the free-text account of what happened. All eighteen codes are
        /// covered by six groups; for example "E00016" and "E00015" share "Descripción del evento",
        /// while "E00011" gets just "Descripción". Unknown or null input yields "".
        /// </summary>
        public static string sTexOcurrido(string sEmpresa)
        {
            var sTexto = "";
            switch (sEmpresa)
            {
                case "E00001":
                    sTexto = "Descripción detallada de los hechos";
                    break;
                case "E00000":
                case "E00010":
                case "E00004":
                case "E00006":
                case "E00007":
                case "E00017":
                    sTexto = "¿Que Ocurrió?";
                    break;
                case "E00014":
                case "E00002":
                case "E00012":
                case "E00005":
                case "E00008":
                case "E00009":
                case "E00013":
                    sTexto = "Circunstancias";
                    break;
                case "E00003":
                    sTexto = "Breve descripción de lo Ocurrido";
                    break;
                case "E00016":
                case "E00015":
                    sTexto = "Descripción del evento";
                    break;
                case "E00011":
                    sTexto = "Descripción";
                    break;
            }
            return sTexto;
        }

        /// <summary>
        /// Gives the short title used in mail, grouped exactly like sTexTitulo but with shorter
        /// wording: the first group gets the plural "Incidentes" and "E00003" gets "NOE" instead of
        /// the full caption. Keep both methods in step when moving a code between groups, or the
        /// mail and the record will show different kinds of report.
        /// </summary>
        public static string sTitCorreo(string sEmpresa)
        {
            var sTexto = "";
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00004":
                case "E00006":
                case "E00007":
                    sTexto = "Incidentes";
                    break;

                case "E00014":
                case "E00016":
                case "E00002":
                case "E00012":
                case "E00005":
                case "E00015":
                case "E00008":
                case "E00009":
                case "E00013":
                    sTexto = "Flash Report";
                    break;

                case "E00003":
                    sTexto = "NOE";
                    break;

                case "E00017":
                    sTexto = "Informe Preliminar";
                    break;
            }
            return sTexto;
        }

        /// <summary>
        /// Seventeen codes share "Clase"; only "E00001" gets "Clasificación". Unknown or null input
        /// gives "".
        /// </summary>
        public static string sTexClase(string sEmpresa)
        {
            var sTexto = "";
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
                case "E00009":
                case "E00011":
                    sTexto = "Clase";
                    break;
                case "E00001":
                    sTexto = "Clasificación";
                    break;
            }
            return sTexto;
        }

        /// <summary>
        /// Caption for the actual-severity field, in four groups that cover all eighteen codes. For
        /// example "E00002" alone gets "Gravedad", while "E00011" gets "Clasificación", the same
        /// word sTexClase returns for "E00001".
        /// </summary>
        public static string sTexSevReal(string sEmpresa)
        {
            var sTexto = "";
            switch (sEmpresa)
            {
                case "E00002":
                    sTexto = "Gravedad";
                    break;
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00004":
                case "E00006":
                case "E00007":
                    sTexto = "Severidad Real";
                    break;

                case "E00012":
                case "E00014":
                case "E00016":
                case "E00017":
                case "E00003":
                case "E00013":
                case "E00005":
                case "E00015":
                case "E00008":
                case "E00009":
                    sTexto = "Severidad";
                    break;
                case "E00011":
                    sTexto = "Clasificación";
                    break;
            }
            return sTexto;
        }

        /// <summary>
        /// Short caption for the potential-severity field. The eighteen codes split nine and nine:
        /// the first group gets "Sev Potencial", the second "R.P. Pérdida". sTipSevPotencial gives
        /// the matching long form.
        /// </summary>
        public static string sTexSevPotencial(string sEmpresa)
        {
            var sTexto = "";
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00004":
                case "E00003":
                case "E00006":
                case "E00007":
                case "E00012":
                    sTexto = "Sev Potencial";
                    break;
                case "E00014":
                case "E00013":
                case "E00016":
                case "E00017":
                case "E00002":
                case "E00005":
                case "E00015":
                case "E00008":
                case "E00009":
                    sTexto = "R.P. Pérdida";
                    break;
            }
            return sTexto;
        }

        /// <summary>
        /// Long form of the sTexSevPotencial caption. The first group is the same nine codes and
        /// gets "Severidad Potencial". The second group lists only six of the other nine, so
        /// "E00013", "E00014" and "E00015" fall to the default "" here even though sTexSevPotencial
        /// gives them "R.P. Pérdida".
        /// </summary>
        public static string sTipSevPotencial(string sEmpresa)
        {
            var sTexto = "";
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00003":
                case "E00004":
                case "E00006":
                case "E00007":
                case "E00012":
                    sTexto = "Severidad Potencial";
                    break;
                case "E00016":
                case "E00017":
                case "E00002":
                case "E00005":
                case "E00008":
                case "E00009":
                    sTexto = "Riesgo Potencial de Pérdida";
                    break;
            }
            return sTexto;
        }

        /// <summary>
        /// Starts at true, so codes not listed here stay true. The six codes of the first group set
        /// true explicitly (no change), and the twelve in the second group set false. For example
        /// "E00002" returns false and "E00007" returns true. bVerTratamiento uses the very same
        /// split.
        /// </summary>
        public static bool bVerDiaPerdido(string sEmpresa)
        {
            bool bSw = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00004":
                case "E00006":
                case "E00007":
                case "E00011":
                    bSw = true;
                    break;
                case "E00014":
                case "E00016":
                case "E00017":
                case "E00001":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00005":
                case "E00015":
                case "E00008":
                case "E00009":
                    bSw = false;
                    break;
            }
            return bSw;
        }

        /// <summary>
        /// Returns false for seventeen listed codes. Only "E00003" and any unlisted or null code
        /// return true, the latter through the initial value.
        /// </summary>
        public static bool bVerActividad(string sEmpresa)
        {
            bool bSw = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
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
                case "E00009":
                case "E00013":
                    bSw = false;
                    break;
                case "E00003":
                    bSw = true;
                    break;
            }
            return bSw;
        }

        /// <summary>
        /// "E00001" has an empty case label, so it falls through to "E00003" and both return false.
        /// The sixteen other listed codes set true again, and unlisted codes keep the initial true,
        /// so false is reached by these two codes alone.
        /// </summary>
        public static bool bVerDiagnostico(string sEmpresa)
        {
            bool bSw = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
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
                case "E00009":
                case "E00011":
                case "E00013":
                    bSw = true;
                    break;

                // Falls through to the next label with no statements of its own, giving the same
                // false result as "E00003".
                case "E00001":
                 
                case "E00003":
                    bSw = false;
                    break;
            }
            return bSw;
        }

        /// <summary>
        /// Only "E00001" and unlisted or null codes return true; the seventeen other codes return
        /// false.
        /// </summary>
        public static bool bVerParteLesionada(string sEmpresa)
        {
            bool bSw = true;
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
                case "E00009":
                case "E00011":
                    bSw = false;
                    break;
                case "E00001":
                    bSw = true;
                    break;
            }
            return bSw;
        }

        /// <summary>
        /// "E00001" and "E00011" return true. The other sixteen listed codes return false, and any
        /// unlisted code keeps the initial true.
        /// </summary>
        public static bool bVerReqInvestigacion(string sEmpresa)
        {
            bool bSw = true;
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
                case "E00009":
                    bSw = false;
                    break;
                case "E00001":
                case "E00011":
                    bSw = true;
                    break;
            }
            return bSw;
        }

        /// <summary>
        /// Same true and false groups as bVerDiaPerdido, code for code: six codes true, twelve
        /// false, unlisted true. A change to one method's groups will not carry over to the other.
        /// </summary>
        public static bool bVerTratamiento(string sEmpresa)
        {
            bool bSw = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00004":
                case "E00006":
                case "E00007":
                case "E00011":
                    bSw = true;
                    break;
                case "E00014":
                case "E00016":
                case "E00017":
                case "E00001":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00005":
                case "E00015":
                case "E00008":
                case "E00009":
                    bSw = false;
                    break;
            }
            return bSw;
        }

        /// <summary>
        /// "E00015" is the only listed code that returns true; all seventeen other codes return
        /// false. An unlisted or null code also returns true, through the initial value.
        /// </summary>
        public static bool bVerImportarAtencion(string sEmpresa)
        {
            bool bSw = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00003":
                case "E00013":
                case "E00002":
                case "E00012":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00006":
                case "E00016":
                case "E00008":
                case "E00009":
                case "E00007":
                case "E00017":
                    bSw = false;
                    break;
                case "E00015":
                    bSw = true;
                    break;
            }
            return bSw;
        }
        #endregion

        /// <summary>
        /// Five codes return true and thirteen return false. This split is close to
        /// bVerDiaPerdido's but not the same: "E00007" is true there and false here.
        /// </summary>
        public static bool bVerTipo(string sEmpresa)
        {
            bool bSw = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00004":
                case "E00006":
                case "E00011":
                    bSw = true;
                    break;
                case "E00014":
                case "E00016":
                case "E00001":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00005":
                case "E00015":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00009":

                    bSw = false;
                    break;
            }
            return bSw;
        }

        /// <summary>
        /// Twelve codes return true and six return false; for example "E00005" is true, while
        /// "E00013" is false. Unlisted codes keep true.
        /// </summary>
        public static bool bVerTarea(string sEmpresa)
        {
            bool bSw = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00002":
                case "E00012":
                case "E00004":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00007":
                case "E00008":
                case "E00009":
                case "E00011":
                    bSw = true;
                    break;
                case "E00014":
                case "E00016":
                case "E00017":
                case "E00001":
                case "E00003":
                case "E00013":
                    bSw = false;
                    break;
            }
            return bSw;
        }

        /// <summary>
        /// Caption for the section of actions taken right away, in four groups covering all
        /// eighteen codes. For example "E00013" gets "Acciones inmediatas", "E00005" gets "Tarea
        /// Inmediata" and "E00015" alone gets "Causas". Whether the section shows at all comes from
        /// bVerTareaInmediata, so a caption can exist for a code whose section is off.
        /// </summary>
        public static string sTexTareaInmediata(string sEmpresa)
        {
            var sTexto = "";
            switch (sEmpresa)
            {
                case "E00001":
                case "E00011":
                case "E00013":
                case "E00014":
                case "E00016":
                case "E00017":
                    sTexto = "Acciones inmediatas";
                    break;
                case "E00004":
                case "E00006":
                case "E00007":
                case "E00000":
                case "E00010":
                case "E00002":
                case "E00012":
                case "E00005":
                case "E00008":
                case "E00009":
                    sTexto = "Tarea Inmediata";
                    break;
                case "E00003":
                    sTexto = "Acciones implementadas de forma inmediata";
                    break;
                case "E00015":
                    sTexto = "Causas";
                    break;
            }
            return sTexto;
        }

        /// <summary>
        /// Eleven codes return false and seven return true. For example "E00017" gets false here
        /// even though sTexTareaInmediata gives it "Acciones inmediatas", and "E00015" gets true
        /// with the caption "Causas". Unlisted codes keep true.
        /// </summary>
        public static bool bVerTareaInmediata(string sEmpresa)
        {
            bool bSw = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00002":
                case "E00012":
                case "E00004":
                case "E00005":
                case "E00006":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00009":
                    bSw = false;
                    break;
                case "E00014":
                case "E00015":
                case "E00016":
                case "E00001":
                case "E00011":
                case "E00003":
                case "E00013":
                    bSw = true;
                    break;
            }
            return bSw;
        }
       
        /// <summary>
        /// Only "E00011" among listed codes returns true; the other seventeen return false.
        /// Unlisted or null input also gives true.
        /// </summary>
        public static bool bVerCausa(string sEmpresa)
        {
            bool bSw = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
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
                case "E00009":
                    bSw = false;
                    break;
                case "E00011":
                    bSw = true;
                    break;
            }
            return bSw;
        }

        /// <summary>
        /// Seventeen codes return false and only "E00009" returns true among listed codes. Unlisted
        /// or null input keeps the initial true.
        /// </summary>
        public static bool bVerCalculadora(string sEmpresa)
        {
            bool bSw = true;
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
                    bSw = false;
                    break;
                case "E00009":
                    bSw = true;
                    break;
            }
            return bSw;
        }

        /// <summary>
        /// Six codes return false and twelve return true. For example "E00003" gives false and
        /// "E00017" gives true. Unlisted codes keep true.
        /// </summary>
        public static bool bVerResponsableArea(string sEmpresa)
        {
            bool bSw = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00003":
                case "E00004":
                case "E00006":
                case "E00011":
                    bSw = false;
                    break;
                case "E00013":
                case "E00014":
                case "E00016":
                case "E00001":
                case "E00002":
                case "E00012":
                case "E00005":
                case "E00015":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00009":
                    bSw = true;
                    break;
            }
            return bSw;
        }

        /// <summary>
        /// Returns true only for "E00001" among listed codes; the seventeen others return false.
        /// Unlisted or null input keeps the initial true.
        /// </summary>
        public static bool bVerOtros(string sEmpresa)
        {
            bool bSw = true;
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
                case "E00009":
                case "E00011":
                    bSw = false;
                    break;
                case "E00001":
                    bSw = true;
                    break;
            }
            return bSw;
        }

        /// <summary>
        /// Only "E00005" and "E00008" return true among the listed codes; the other sixteen return
        /// false. Unlisted codes keep true.
        /// </summary>
        public static bool bVerListaNotificacion(string sEmpresa)
        {
            bool bSw = true;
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
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00017":
                case "E00009":
                case "E00015":
                    bSw = false;
                    break;
                case "E00005":
                case "E00008":
                    bSw = true;
                    break;
            }
            return bSw;
        }

        /// <summary>
        /// Eleven codes return true and seven return false. For example "E00012" gives true while
        /// "E00002" gives false. bVerListaNotificacion is true for "E00005" and "E00008", and both
        /// are false here. Unlisted codes keep true.
        /// </summary>
        public static bool bVerDestinatarios(string sEmpresa)
        {
            bool bSw = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00006":
                case "E00007":
                case "E00012":
                case "E00015":
                    bSw = true;
                    break;
                case "E00011":
                case "E00016":
                case "E00017":
                case "E00002":
                case "E00005":
                case "E00008":
                case "E00009":
                    bSw = false;
                    break;
            }
            return bSw;
        }

        /// <summary>
        /// Listed codes return false except "E00003", which returns true. Any unlisted or null code
        /// keeps the initial true.
        /// </summary>
        public static bool bVerImprimirExcel(string sEmpresa)
        {
            bool bSw = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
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
                case "E00009":
                case "E00013":
                    bSw = false;
                    break;
                case "E00003":
                    bSw = true;
                    break;
            }
            return bSw;
        }

        /// <summary>
        /// Eight codes return false and ten return true. The true group is exactly the group that
        /// sFlujoTarea maps to "03", and the false group is the one it maps to "01". Moving a code
        /// in one method without the other breaks that match.
        /// </summary>
        public static bool bVerNotificarResponsablesUnidad(string sEmpresa)
        {
            bool bSw = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00003":
                case "E00004":
                case "E00006":
                case "E00007":
                    bSw = false;
                    break;
                case "E00013":
                case "E00014":
                case "E00016":
                case "E00017":
                case "E00002":
                case "E00012":
                case "E00005":
                case "E00015":
                case "E00008":
                case "E00009":
                    bSw = true;
                    break;
            }
            return bSw;
        }

        /// <summary>
        /// Returns one of two fixed two-character values, "01" or "03", with the same eight and ten
        /// codes as the false and true groups of bVerNotificarResponsablesUnidad. For example
        /// "E00007" gives "01" and "E00015" gives "03". An unknown or null code returns "", not
        /// either value.
        /// </summary>
        public static string sFlujoTarea(string sEmpresa)
        {
            var sTexto = "";
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00003":
                case "E00004":
                case "E00006":
                case "E00007":
                    sTexto = "01";
                    break;
                case "E00013":
                case "E00014":
                case "E00016":
                case "E00017":
                case "E00002":
                case "E00012":
                case "E00005":
                case "E00015":
                case "E00008":
                case "E00009":
                    sTexto = "03";
                    break;
            }
            return sTexto;
        }

        /// <summary>
        /// Twelve codes return false and six return true; for example "E00000" is true and "E00010"
        /// is false. The false group matches exactly the codes for which sEtiquetaComentario
        /// returns "Comentario". Unlisted codes keep true.
        /// </summary>
        public static bool bVerComentario(string sEmpresa)
        {
            bool bSw = true;
            switch (sEmpresa)
            {
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00009":
                case "E00010":
                case "E00012":
                    bSw = false;
                    break;
                case "E00000":
                case "E00002":
                case "E00001": 
                case "E00011":
                case "E00005":
                case "E00015":
                    bSw = true;
                    break;
            }
            return bSw;
        }
        /// <summary>
        /// Caption for the comment-like text field, in five groups covering all eighteen codes.
        /// Where bVerComentario returns true, the caption reads as a location or source label; for
        /// example "E00002" gets "Ubic. Específica" and "E00011" gets "Fuente / Parámetros". The
        /// twelve codes in the "Comentario" group are the ones bVerComentario turns off. The
        /// parameter is named sCod here, but it takes the same codes as the sEmpresa methods.
        /// </summary>
        public static string sEtiquetaComentario(string sCod)
        {
            var sTexto = "";
            switch (sCod)
            {
                case "E00000":
                    sTexto = "Detalle Ubi.";
                    break;
                case "E00001":
                    sTexto = "Ubicación";
                    break;
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00009":
                case "E00010":
                case "E00012":
                    sTexto = "Comentario";
                    break;
                case "E00002":
                case "E00005":
                case "E00015":
                    sTexto = "Ubic. Específica";
                    break;
                case "E00011":
                    sTexto = "Fuente / Parámetros";
                    break;
            }
            return sTexto;
        }

        /// <summary>
        /// Only "E00001" returns false; the seventeen other listed codes and any unlisted or null
        /// code return true. This is the reverse of bVerDocumento.
        /// </summary>
        public static bool bVerUbicacion(string sEmpresa)
        {
            bool bSw = true;
            switch (sEmpresa)
            {
                case "E00001":
                    bSw = false;
                    break;
                case "E00011":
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
                case "E00009":
                    bSw = true;
                    break;
            }
            return bSw;
        }

        /// <summary>
        /// Only "E00001" returns true among listed codes; the other seventeen return false. An
        /// unlisted or null code also returns true, through the initial value.
        /// </summary>
        public static bool bVerDocumento(string sEmpresa)
        {
            bool bSw = true;
            switch (sEmpresa)
            {
                case "E00001":
                    bSw = true;
                    break;
                case "E00011":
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
                case "E00009":
                    bSw = false;
                    break;
            }
            return bSw;
        }


        /// <summary>
        /// Returns the code text printed in the report header. Thirteen codes get "...", three get
        /// a single ".", and "E00007" and "E00008" each get their own fixed code string. Unknown or
        /// null input gives "". Callers get placeholders back as ordinary text and cannot tell them
        /// apart from real values.
        /// </summary>
        public static string sRep_Codigo(string sCod)
        {
            var sValor = "";
            switch (sCod)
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
                    sValor = "...";
                    break;
                case "E00002":
                case "E00005":
                case "E00009":
                    sValor = ".";
                    break;
                case "E00007":
                    sValor = "FP-SSO-05-07";
                    break;
                case "E00008":
                    sValor = "FP-CLI-05-07";
                    break;
            }
            return sValor;
        }
        /// <summary>
        /// Version text for the report header. Eleven codes get "." and seven get "01", spread over
        /// two case groups with the same value. Unknown or null input gives "".
        /// </summary>
        public static string sRep_Version(string sCod)
        {
            var sValor = "";
            switch (sCod)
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
                case "E00012":
                case "E00015":
                    sValor = ".";
                    break;
                case "E00002":
                case "E00005":
                case "E00007":
                case "E00009":
                    sValor = "01";
                    break;
                case "E00016":
                case "E00017":
                case "E00008":
                    sValor = "01";
                    break;
            }
            return sValor;
        }
        /// <summary>
        /// Date text for the report header, returned as a fixed day/month/year string and never
        /// parsed. Twelve codes get "...", and the other six get one of four literal dates:
        /// "E00002" and "E00005" share one, as do "E00016" and "E00008". Unknown or null input
        /// gives "".
        /// </summary>
        public static string sRep_Fecha(string sCod)
        {
            var sValor = "";
            switch (sCod)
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
                case "E00012":
                case "E00015":
                case "E00017":
                    sValor = "...";
                    break;
                case "E00002":
                case "E00005":
                    sValor = "01/01/2021";
                    break;
                case "E00007":
                    sValor = "01/02/2024";
                    break;
                case "E00016":
                case "E00008":
                    sValor = "30/09/2020";
                    break;
                case "E00009":
                    sValor = "01/01/2022";
                    break;
            }
            return sValor;
        }
        /// <summary>
        /// Label for the manager line in the report. Twelve codes get the plain "Gerente" with no
        /// colon, while the six others get a longer title ending in a colon. For example "E00002"
        /// gets "Gerente General:" and "E00008" gets "Gerente de Operaciones:".
        /// </summary>
        public static string sRep_Gerente(string sCod)
        {
            var sValor = "";
            switch (sCod)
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
                case "E00009":
                case "E00012":
                case "E00015":
                    sValor = "Gerente";
                    break;
                case "E00002":
                case "E00005":
                    sValor = "Gerente General:";
                    break;
                case "E00007":
                    sValor = "Gerente de Unidad:";
                    break;
                case "E00016":
                case "E00017":
                case "E00008":
                    sValor = "Gerente de Operaciones:";
                    break;
            }
            return sValor;
        }

        /// <summary>
        /// Sixteen codes get "Agente"; only "E00002" and "E00005" get "Tipo". Unknown or null input
        /// gives "".
        /// </summary>
        public static string sEtiquetaAgente(string sCod)
        {
            var sTexto = "";
            switch (sCod)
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
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00009":
                case "E00012":
                case "E00015":
                    sTexto = "Agente";
                    break;
                case "E00002":
                case "E00005":
                    sTexto = "Tipo";
                    break;
            }
            return sTexto;
        }

        /// <summary>
        /// "E00000" and "E00001" each get their own caption, and "E00002" and "E00005" share
        /// "Otros.". The other fourteen codes get a lone ".". Unknown or null input gives "".
        /// </summary>
        public static string sEtiquetaOtros(string sCod)
        {
            var sTexto = "";
            switch (sCod)
            {
                case "E00000":
                    sTexto = "Detalle Otros";
                    break;
                case "E00001":
                    sTexto = "Porporcionado por";
                    break;
                case "E00010":
                case "E00011":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00009":
                case "E00012":
                case "E00015":
                    sTexto = ".";
                    break;
                case "E00002":
                case "E00005":
                    sTexto = "Otros.";
                    break;
            }
            return sTexto;
        }

        /// <summary>
        /// Every listed case sets true, and the initial value is also true, so this returns true
        /// for any input, including "E00003", which is not listed, and null. Changing a result here
        /// means adding a case that sets false.
        /// </summary>
        public static bool bVerSeveridadRealNotificar(string sEmpresa)
        {
            bool bSw = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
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
                case "E00009":
                case "E00008":
                case "E00013":
                    bSw = true;
                    break;
            }
            return bSw;
        }

        /// <summary>
        /// "E00001" gets "Fecha Último EMO" and fourteen codes get "Otros.". "E00013", "E00014" and
        /// "E00015" are not listed, so they return "", while bVerDet01 returns true for them
        /// through its default. Such a field would be shown with a blank caption.
        /// </summary>
        public static string sEtiquetaDet01(string sCod)
        {
            var sTexto = "";
            switch (sCod)
            {
                case "E00001":
                    sTexto = "Fecha Último EMO";
                    break;
                case "E00011":
                case "E00000":
                case "E00010":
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
                case "E00009":
                    sTexto = "Otros.";
                    break;
            }
            return sTexto;
        }
        /// <summary>
        /// True for "E00001" and false for fourteen listed codes. "E00013", "E00014" and "E00015"
        /// are unlisted, so like any unknown or null code they keep the initial true.
        /// </summary>
        public static bool bVerDet01(string sEmpresa)
        {
            bool bSw = true;
            switch (sEmpresa)
            {
                case "E00001":
                    bSw = true;
                    break;

                case "E00011":
                case "E00000":
                case "E00010":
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
                case "E00009":
                    bSw = false;
                    break;
            }
            return bSw;
        }
        /// <summary>
        /// Same layout as sEtiquetaDet01: "E00001" gets "Fecha Ingreso", fourteen codes get
        /// "Otros.", and "E00013", "E00014" and "E00015" return "".
        /// </summary>
        public static string sEtiquetaDet02(string sCod)
        {
            var sTexto = "";
            switch (sCod)
            {
                case "E00001":
                    sTexto = "Fecha Ingreso";
                    break;
                case "E00011":
                case "E00000":
                case "E00010":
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
                case "E00009":
                    sTexto = "Otros.";
                    break;
            }
            return sTexto;
        }
        /// <summary>
        /// Same result as bVerDet01 for every code: true for "E00001", false for fourteen listed
        /// codes, and true for the unlisted "E00013", "E00014" and "E00015" and any unknown code.
        /// </summary>
        public static bool bVerDet02(string sEmpresa)
        {
            bool bSw = true;
            switch (sEmpresa)
            {
                case "E00001":
                    bSw = true;
                    break;

                case "E00000":
                case "E00010":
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
                case "E00009":
                    bSw = false;
                    break;

            }
            return bSw;
        }

        /// <summary>
        /// Only "E00001" returns true among listed codes; the other seventeen return false. An
        /// unlisted or null code keeps the initial true.
        /// </summary>
        public static bool bVerHorasTrabajadas(string sEmpresa)
        {
            bool bSw = true;
            switch (sEmpresa)
            {
                case "E00001":
                    bSw = true;
                    break;

                case "E00011":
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
                case "E00009":
                    bSw = false;
                    break;

            }
            return bSw;
        }

        /// <summary>
        /// "E00001" gets "Inicialmente reportado por" and all seventeen other codes get "Reportado
        /// por". Only an unknown or null code returns "".
        /// </summary>
        public static string sEtiquetaPersonal(string sCod)
        {
            var sTexto = "";
            switch (sCod)
            {
                case "E00001":
                    sTexto = "Inicialmente reportado por";
                    break;
                case "E00011":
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
                case "E00009":
                    sTexto = "Reportado por";
                    break;
            }
            return sTexto;
        }

        /// <summary>
        /// "E00001" gets "Responsable Investigación" and the seventeen others get "Jefe de Área".
        /// Unknown or null input gives "".
        /// </summary>
        public static string sEtiquetaResponsable(string sCod)
        {
            var sTexto = "";
            switch (sCod)
            {
                case "E00001":
                    sTexto = "Responsable Investigación";
                    break;
                case "E00011":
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
                case "E00009":
                    sTexto = "Jefe de Área";
                    break;
            }
            return sTexto;
        }

        /// <summary>
        /// All eighteen codes return the same "Fecha Incidente". Only an unknown or null code
        /// differs, with "".
        /// </summary>
        public static string sEtiquetaFecha(string sCod)
        {
            var sTexto = "";
            switch (sCod)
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
                case "E00009":
                    sTexto = "Fecha Incidente";
                    break;
            }
            return sTexto;
        }

        /// <summary>
        /// Same pattern as bVerHorasTrabajadas: true for "E00001", false for the seventeen other
        /// codes, and true for any unlisted or null code.
        /// </summary>
        public static bool bVerFechaReporte(string sEmpresa)
        {
            bool bSw = true;
            switch (sEmpresa)
            {
                case "E00001":
                    bSw = true;
                    break;

                case "E00011":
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
                case "E00009":
                    bSw = false;
                    break;
            }
            return bSw;
        }

        /// <summary>
        /// Again true only for "E00001" among listed codes. The seventeen others are false, and
        /// unknown or null input keeps the initial true.
        /// </summary>
        public static bool bVerTestigos(string sEmpresa)
        {
            bool bSw = true;
            switch (sEmpresa)
            {
                case "E00001":
                    bSw = true;
                    break;

                case "E00011":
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
                case "E00009":
                    bSw = false;
                    break;
            }
            return bSw;
        }
    }
}
