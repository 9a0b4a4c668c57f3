/*
 * Flat record of string codes with matching nom_ display texts, a sincronizado flag and two child
 * lists of lc_pro_cuestionario_item and lc_pro_cuestionario_evaluador rows, on top of the
 * inherited lc_tabla_base columns.
 */
using System.Collections.Generic;

namespace valrarex.Data.ORM
{
    public class lc_pro_cuestionario : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_unidad { get; set; }
        public string cod_cuestregistro { get; set; }
        public bool sincronizado { get; set; }
        public string fec_cuestregistro { get; set; }
        public string cod_cuestionario { get; set; }
        public string cod_tipoubicacion { get; set; }
        public string cod_sisgestion { get; set; }
        public string cod_labor { get; set; }
        public string cod_lugar { get; set; }
        public string cod_equipo { get; set; }
        public string titulo { get; set; }
        public string nom_tipoubicacion { get; set; }
        public string nom_labor { get; set; }
        public string nom_lugar { get; set; }
        public string nom_equipo { get; set; }
        public string nom_cuestionario { get; set; }
        public string nom_sisgestion { get; set; }
        public string retorno { get; set; }
        public string sincr_color { get; set; }
        public string nom_ubicacion { get; set; }

        /// <summary>
        /// The child lists are public fields rather than properties like the columns above, and
        /// each instance starts with its own empty list, so callers can add rows without a null
        /// check.
        /// </summary>
        public List<lc_pro_cuestionario_item> lst_lc_pro_cuestionario_item = new List<lc_pro_cuestionario_item>();
        public List<lc_pro_cuestionario_evaluador> lst_lc_pro_cuestionario_evaluador = new List<lc_pro_cuestionario_evaluador>();
    }
}
