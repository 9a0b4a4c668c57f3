/*
 * Record of string codes, a description, a decimal por_avance and a sincronizado flag. It owns
 * three child lists of lc_pro_incidente_personal, lc_pro_evidencia and lc_pro_tarea rows, on top
 * of the inherited lc_tabla_base columns.
 */
using System.Collections.Generic;

namespace valrarex.Data.ORM
{
    public class lc_pro_incidente : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_unidad { get; set; }
        public string cod_incidente { get; set; }
        public bool sincronizado { get; set; }
        public string fec_incidente { get; set; }
        public string cod_sisgestion { get; set; }
        /// <summary>
        /// The two severity codes are independent strings; no ordering or relation between them is
        /// enforced here.
        /// </summary>
        public string cod_severidadreal { get; set; }
        public string cod_severidadpot { get; set; }
        public string cod_incidenteclase { get; set; }
        public string cod_incidentetipo { get; set; }
        public string des_incidente { get; set; }
        public string cod_tipoubicacion { get; set; }
        public string cod_labor { get; set; }
        public string cod_lugar { get; set; }
        public string cod_equipo { get; set; }
        public string cod_personal { get; set; }
        public string cod_periodo { get; set; }
        public string cod_estado { get; set; }
        public decimal por_avance { get; set; }
        public string nom_incidentetipo { get; set; }
        public string titulo { get; set; }
        public string retorno { get; set; }

        /// <summary>
        /// Each list is a public field created empty for every instance, so a new record never has
        /// a null child list.
        /// </summary>
        public List<lc_pro_incidente_personal> lst_lc_pro_incidente_personal = new List<lc_pro_incidente_personal>();
        public List<lc_pro_evidencia> lst_lc_pro_evidencia = new List<lc_pro_evidencia>();
        public List<lc_pro_tarea> lst_lc_pro_tarea = new List<lc_pro_tarea>();
    }
}
