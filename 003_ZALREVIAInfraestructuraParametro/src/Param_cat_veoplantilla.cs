/*
 * Returns per-code flags and labels through static switch methods that take a code in sCod,
 * compare it exactly and case-sensitively, and share no state, so any call order works. No switch
 * lists E00013 or E00014. Those two, like any unlisted value, get true from every flag and an
 * empty string from every label. bVerCausa, bVerRiesgo and bVerUbigeo all return true for E00000,
 * E00001, E00003, E00004, E00006, E00010 and E00012. sEtiquetaPersonal and sEtiquetaDetalle split
 * the codes along that line too, except that E00011 joins the first group.
 */
namespace ZALREVIA.Infraestructura.Parametros
{
    public class Param_cat_veoplantilla
    {
        /// <summary>
        /// Returns true for seven codes and false for ten. bVerRiesgo and bVerUbigeo use identical
        /// groups, so all three must change together to keep agreeing for a given code.
        /// </summary>
        public static bool bVerCausa(string sCod)
        {
            bool bEstado =  true;
            switch (sCod)
            {
                //ACTIVAR
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00003":
                case "E00004":
                case "E00006":
                case "E00012":
                    bEstado = true;
                    break;
                //DESACTIVAR
                case "E00011":
                case "E00016":
                case "E00002":   
                case "E00005":
                case "E00015":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00018":
                case "E00009":
                    bEstado = false;
                    break;
            }
            return bEstado;
        }


        /// <summary>
        /// Returns true for two more codes than bVerCausa: E00011 and E00018 are in the true group
        /// here but in the false group there. That gives nine true and eight false.
        /// </summary>
        public static bool bVerActividad(string sCod)
        {
            bool bEstado =  true;
            switch (sCod)
            {
                //ACTIVAR
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00003":
                case "E00004":
                case "E00006":
                case "E00012":
                case "E00018":
                    bEstado = true;
                    break;
                //DESACTIVAR
                case "E00016":
                case "E00002":
                case "E00008":
                case "E00005":
                case "E00015":
                case "E00007":
                case "E00017":
                case "E00009":
                    bEstado = false;
                    break;
            }
            return bEstado;
        }

        /// <summary>
        /// Identical groups to bVerCausa. For example "E00011" returns false and "E00012" returns
        /// true.
        /// </summary>
        public static bool bVerRiesgo(string sCod)
        {
            bool bEstado =  true;
            switch (sCod)
            {
                //ACTIVAR
                
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00003":
                case "E00004":
                case "E00006":
                case "E00012":
                    bEstado = true;
                    break;
                //DESACTIVAR
                case "E00011":
                case "E00016":
                case "E00002":
                case "E00005":
                case "E00015":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00018":
                case "E00009":
                    bEstado = false;
                    break;
            }
            return bEstado;
        }


        /// <summary>
        /// Again the bVerCausa groups: true for E00000, E00001, E00003, E00004, E00006, E00010 and
        /// E00012, false for the ten others listed.
        /// </summary>
        public static bool bVerUbigeo(string sCod)
        {
            bool bEstado =  true;
            switch (sCod)
            {
                //ACTIVAR
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00003":
                case "E00004":
                case "E00006":
                case "E00012":
                    bEstado = true;
                    break;
                //DESACTIVAR
                case "E00011":
                case "E00016":
                case "E00002":
                case "E00005":
                case "E00015":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00018":
                case "E00009":
                    bEstado = false;
                    break;
            }
            return bEstado;
        }
        /// <summary>
        /// Among listed codes, only E00000 and E00006 return true; these are the two that
        /// sEtiquetaTblAuxiliar labels "Seleccionar Momento". The fifteen others listed return
        /// false.
        /// </summary>
        public static bool bVerTblAuxiliar(string sCod)
        {
            bool bEstado =  true;
            switch (sCod)
            {
                //ACTIVAR
                case "E00000":
                case "E00006":
                    bEstado = true;
                    break;
                //DESACTIVAR
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00004":
                case "E00005":
                case "E00015":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00018":
                case "E00009":
                case "E00010":
                case "E00016":
                    bEstado = false;
                    break;
            }
            return bEstado;
        }

        /// <summary>
        /// Returns true for E00007, E00008, E00016 and E00017, and false for the thirteen others
        /// listed. E00009 has its own branch but sets the same false as the first group, so moving
        /// it there would change nothing.
        /// </summary>
        public static bool bGenIndicador(string sCod)
        {
            bool bEstado =  true;
            switch (sCod)
            {
                //ACTIVAR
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
                case "E00018":
                    bEstado = false;
                    break;
                //DESACTIVAR
                case "E00016":
                case "E00008":
                case "E00007":
                case "E00017":
                    bEstado = true;
                    break;
                case "E00009":
                    bEstado = false;                    
                    break;
            }
            return bEstado;
        }
        //CLASIFICACIÓN: Correctivo, Planificada, Programada, Especial
        public static bool bVerClase(string sCod)
        {
            // Returns true for E00001, E00003, E00004, E00006, E00010, E00011 and E00012. E00000
            // returns false here although bVerCausa returns true for it, and E00011 returns true
            // although bVerCausa returns false.
            bool bEstado = true;
            switch (sCod)
            {
                //MOSTRAR
                case "E00001":
                case "E00011":
                case "E00003":
                case "E00004":
                case "E00006":
                case "E00010":
                case "E00012":
                    bEstado = true;
                    break;
                //OCULTAR
                case "E00016":
                case "E00000":
                case "E00002":
                case "E00005":
                case "E00015":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00018":
                case "E00009":
                    bEstado = false;
                    break;
            }
            return bEstado;
        }

        /// <summary>
        /// Returns true only for E00000, E00001, E00010, E00011 and E00012. E00003, E00004 and
        /// E00006, which bVerCausa shows, return false here along with the other listed codes.
        /// </summary>
        public static bool bVerProgramacion(string sCod)
        {
            bool bEstado = true;
            switch (sCod)
            {
                //MOSTRAR
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00012":
                    bEstado = true;
                    break;
                //OCULTAR
                case "E00002":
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
                case "E00009":
                    bEstado = false;
                    break;
            }
            return bEstado;
        }

        /// <summary>
        /// Returns "Evalúa Personal" for the bVerCausa true group plus E00011, and "Agregar
        /// Trabajadores/Supervisores" for the nine others listed. sEtiquetaDetalle splits the codes
        /// the same way.
        /// </summary>
        public static string sEtiquetaPersonal(string sCod)
        {
            string sResultado = "";
            switch (sCod)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00003":
                case "E00004":
                case "E00006":
                case "E00012":
                    sResultado = "Evalúa Personal";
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
                    sResultado = "Agregar Trabajadores/Supervisores";
                    break;
            }
            return sResultado;
        }
        /// <summary>
        /// E00000 and E00006, the codes bVerTblAuxiliar shows, get "Seleccionar Momento". The
        /// fifteen others listed get "Auxiliar".
        /// </summary>
        public static string sEtiquetaTblAuxiliar(string sCod)
        {
            string sResultado = "";
            switch (sCod)
            {
                case "E00000":                
                case "E00006":
                    sResultado = "Seleccionar Momento";
                    break;
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00004":
                case "E00005":
                case "E00015":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00018":
                case "E00009":
                case "E00010":
                case "E00016":
                    sResultado = "Auxiliar";
                    break;
            }
            return sResultado;
        }
        /// <summary>
        /// Same groups as sEtiquetaPersonal: "Líneas de Control" for eight codes and "Criterios
        /// Operacionales" for nine. For example "E00011" gets "Líneas de Control" even though
        /// bVerCausa returns false for it.
        /// </summary>
        public static string sEtiquetaDetalle(string sCod)
        {
            string sResultado = "";
            switch (sCod)
            { 
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00003":
                case "E00004":
                case "E00006":
                case "E00012":
                    sResultado = "Líneas de Control";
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
                    sResultado = "Criterios Operacionales";
                    break;
            }
            return sResultado;
        }

        /// <summary>
        /// E00009 is the one listed code that returns true, and sixteen listed codes return false.
        /// E00013, E00014 and other unlisted codes return true through the starting value.
        /// </summary>
        public static bool bVerCriticidad(string sCod)
        {
            bool bEstado = true;
            switch (sCod)
            {
                //OCULTAR
                case "E00000":
                case "E00001":
                case "E00010":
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
                    bEstado = false;
                    break;
                //MOSTRAR
                case "E00009":
                    bEstado = true;
                    break;
            }
            return bEstado;
        }        
    }
}
