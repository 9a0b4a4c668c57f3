/*
 * Parent row over lc_tabla_base with many string switches and tit_ strings, plus two child lists
 * created empty with the object: lncontrol lines and unidad link rows.
 */
namespace valrarex.Data.ORM
{
    using System.Collections.Generic;

    public class lc_cat_veoplantilla : lc_tabla_base

    {
        public string cod_empresa { get; set; }
        public string cod_veoplantilla { get; set; }
        public string nom_veoplantilla { get; set; }
        public string cod_tipoubicacion { get; set; }
        public string nom_tipoubicacion { get; set; }
        public string cod_sisgestion { get; set; }
        public string nom_sisgestion { get; set; }
        /// <summary>
        /// An int defaulting to 0.
        /// </summary>
        public int par_veoplantilla { get; set; }
        /// <summary>
        /// The ver_ and eva_ settings are strings, not bools, so this class does not restrict their
        /// values.
        /// </summary>
        public string ver_causa { get; set; }
        public string ver_actividad { get; set; }
        public string ver_riesgo { get; set; }
        public string eva_personal { get; set; }
        public string ver_ubicacion { get; set; }
        public string ver_cumplimiento { get; set; }
        public string ver_ubigeo { get; set; }
        public string ver_tblauxiliar { get; set; }
        public string cod_veoclase { get; set; }
        public string tit_cumple { get; set; }
        public string tit_nocumple { get; set; }
        public string tit_noaplica { get; set; }

        /// <summary>
        /// Both lists are public fields; lc_cat_veoplantilla_unidad rows carry their own
        /// cod_veoplantilla, which nothing here checks against this row's.
        /// </summary>
        public List<lc_cat_veoplantilla_lncontrol> lst_lncontrol = new List<lc_cat_veoplantilla_lncontrol>();
        public List<lc_cat_veoplantilla_unidad> lst_unidad = new List<lc_cat_veoplantilla_unidad>();
    }
}
