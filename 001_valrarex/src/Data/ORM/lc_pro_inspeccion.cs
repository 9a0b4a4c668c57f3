/*
 * Record of string codes, title and objective text and a sincronizado flag, plus two child lists:
 * nested lc_pro_hallazgo records and participant rows.
 */
using System.Collections.Generic;

namespace valrarex.Data.ORM
{
    public class lc_pro_inspeccion : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_unidad { get; set; }
        public string cod_inspeccion { get; set; }
        public bool sincronizado { get; set; }
        public string fec_inspeccion { get; set; }
        public string cod_inspecciontipo { get; set; }
        public string cod_inspeccionpre { get; set; }
        public string tit_inspeccion { get; set; }
        public string obj_inspeccion { get; set; }
        public string cod_personal { get; set; }
        public string cod_estado { get; set; }
        public string cod_inspeccionprog { get; set; }
        public string cod_sisgestion { get; set; }
        public string titulo { get; set; }

        /// <summary>
        /// Fields, not properties, and each new instance starts with its own empty list.
        /// </summary>
        public List<lc_pro_hallazgo> lst_lc_pro_hallazgo = new List<lc_pro_hallazgo>();
        public List<lc_pro_participante> lst_lc_pro_participante = new List<lc_pro_participante>();
    }
}
