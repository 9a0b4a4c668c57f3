/*
 * Record with string codes, matching nom_ display texts, sincronizado and procesando flags and a
 * decimal por_avance. It holds participant rows and a nested list of lc_pro_hallazgo records, each
 * of which carries its own child lists. It inherits the lc_tabla_base columns.
 */
using System.Collections.Generic;

namespace valrarex.Data.ORM
{
    public class lc_pro_hallazgogrupo : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_unidad { get; set; }
        public string cod_hgrupo { get; set; }
        public bool sincronizado { get; set; }
        public string fec_hgrupo { get; set; }
        public string cod_tbltipohgrupo { get; set; }
        public string tit_hgrupo { get; set; }
        public string pro_hgrupo { get; set; }
        public string cod_periodo { get; set; }
        public string cod_personal { get; set; }
        public string cod_estado { get; set; }
        public string cod_sisgestion { get; set; }
        public string cod_tipoubicacion { get; set; }
        public string cod_labor { get; set; }
        public string cod_lugar { get; set; }
        public string cod_equipo { get; set; }
        public bool procesando { get; set; }
        public decimal por_avance { get; set; }
        public string sincr_color { get; set; }
        /// <summary>
        /// num_hallazgo, ver_hallazgo and txt_hallazgo are plain values; nothing in this class ties
        /// num_hallazgo to the count of lst_lc_pro_hallazgo.
        /// </summary>
        public int num_hallazgo { get; set; }
        public bool ver_hallazgo { get; set; }
        public string txt_hallazgo { get; set; }
        public string nom_tipoubicacion { get; set; }
        public string nom_lugar { get; set; }
        public string nom_labor { get; set; }
        public string nom_equipo { get; set; }
        public string nom_sisgestion { get; set; }
        public string nom_tbltipohgrupo { get; set; }
        public string titulo { get; set; }
        public string nom_personal { get; set; }
        public string cod_usuario { get; set; }

        /// <summary>
        /// Both lists start empty per instance and are fields, not properties like the columns.
        /// </summary>
        public List<lc_pro_participante> lst_lc_pro_participante = new List<lc_pro_participante>();
        public List<lc_pro_hallazgo> lst_lc_pro_hallazgo = new List<lc_pro_hallazgo>();
    }
}
