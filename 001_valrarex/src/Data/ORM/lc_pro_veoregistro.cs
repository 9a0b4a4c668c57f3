/*
 * Record with string codes, nom_ display texts and three int totals with a decimal ratio, which
 * pg_lnControl recomputes from the control lines. It has caption strings for the three checkboxes,
 * string ver_ values and four child lists. pg_lnControl reads and updates it in place through
 * VarGlobal.pro_veoregistro for modules "VE" and "PT".
 */
using System.Collections.Generic;

namespace valrarex.Data.ORM
{
    public class lc_pro_veoregistro : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_unidad { get; set; }
        public string cod_veoregistro { get; set; }
        public string cod_actividad { get; set; }
        public string nom_actividad { get; set; }
        public string cod_riesgo { get; set; }
        public string nom_riesgo { get; set; }
        public string titulo { get; set; }
        public string cod_tipoubicacion { get; set; }
        public string nom_equipo { get; set; }
        public string cod_labor { get; set; }
        public string nom_labor { get; set; }
        public string cod_lugar { get; set; }
        public string nom_lugar { get; set; }
        public string cod_equipo { get; set; }
        public string hora { get; set; }
        public string com_veoregistro { get; set; }
        public bool sincronizado { get; set; }
        /// <summary>
        /// pg_lnControl overwrites these three totals by summing the lines each time a line page
        /// loads. A stored value is only as fresh as the last load.
        /// </summary>
        public int cum_veoregistro { get; set; }
        public int noc_veoregistro { get; set; }
        public int noa_veoregistro { get; set; }
        /// <summary>
        /// A fraction, not a percentage: pg_lnControl stores cum / (cum + noc), using 1 as the
        /// divisor when both are 0. For example 3 and 1 give 0.75.
        /// </summary>
        public decimal por_veoregistro { get; set; }
        public string retorno { get; set; }
        public string nom_ubicacion { get; set; }
        public string fec_veoregistro { get; set; }
        public string cod_veoplantilla { get; set; }
        public string des_veoplantilla { get; set; }
        /// <summary>
        /// Compared with "PT" to choose between the two form pages and the task's return page.
        /// </summary>
        public string cod_veoclase { get; set; }
        public string cod_sisgestion { get; set; }
        public string cod_evaluador { get; set; }
        public string cod_tblauxiliar { get; set; }
        public int par_veoregistro { get; set; }
        public string fil_veoregistro { get; set; }
        public string nom_evaluador { get; set; }
        public string nom_sisgestion { get; set; }
        public string nom_tipoubicacion { get; set; }
        public string nom_veoplantilla { get; set; }
        public string nom_tblauxiliar { get; set; }
        public bool procesando { get; set; }
        /// <summary>
        /// These captions label both the per-line checkboxes and the totals in pg_lnControl.
        /// </summary>
        public string tit_cumple { get; set; }
        public string tit_nocumple { get; set; }
        public string tit_noaplica { get; set; }
        public string eva_personal { get; set; }
        public string ver_actividad { get; set; }
        public string ver_riesgo { get; set; }
        public string ver_ubicacion { get; set; }
        public string ver_tblauxiliar { get; set; }
        public string ver_cumplimiento { get; set; }
        public string sincr_color { get; set; }
        public string cer_veoregistro { get; set; }

        /// <summary>
        /// Public fields, each starting empty per instance. The control-line list is the one
        /// pg_lnControl pages through, ordered by ord_lncontrol.
        /// </summary>
        public List<lc_pro_participante> lst_lc_pro_participante = new List<lc_pro_participante>();
        public List<lc_pro_veoregistro_lncontrol> lst_lc_pro_veoregistro_lncontrol = new List<lc_pro_veoregistro_lncontrol>();
        public List<lc_pro_coordenada> lst_lc_pro_coordenada = new List<lc_pro_coordenada>();
        public List<lc_pro_evidencia> lst_lc_pro_evidencia = new List<lc_pro_evidencia>();
    }
}
