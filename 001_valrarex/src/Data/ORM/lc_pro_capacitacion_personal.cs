/*
 * Element type of lc_pro_capacitacion.lst_lc_pro_capacitacion_personal that repeats parent values
 * such as fec_capacitacion and cod_curso, so they can drift from the parent.
 */
namespace valrarex.Data.ORM
{
    public class lc_pro_capacitacion_personal : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_capacitacion { get; set; }
        public string cod_personal { get; set; }
        public string nom_personal { get; set; }

        public decimal can_tiempo { get; set; }
        public string cod_tiempo { get; set; }
        public string nom_tiempo { get; set; }

        /// <summary>
        /// A bool that is false until set.
        /// </summary>
        public bool apr_personal { get; set; }

        public string nom_cargo { get; set; }
        public string nom_compania { get; set; }

        /// <summary>
        /// ini_nota and fin_nota are strings, so no format or range is enforced.
        /// </summary>
        public string ini_nota { get; set; }
        public string fin_nota { get; set; }

        public string fec_capacitacion { get; set; }
        public string cod_curso { get; set; }
        public string num_personal { get; set; }

        /// <summary>
        /// Per-row copies of the parent's flags, never synced from it.
        /// </summary>
        public bool sincronizado { get; set; }
        public bool procesando { get; set; }
        public string sincr_color { get; set; }
    }
}
