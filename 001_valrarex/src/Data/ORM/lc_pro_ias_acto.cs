/*
 * Each instance sits in lc_pro_ias.lst_lc_pro_ias_acto and holds two nested lists of its own, both
 * public fields that start empty rather than null.
 */
using System.Collections.Generic;


namespace valrarex.Data.ORM
{
    public class lc_pro_ias_acto : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_ias { get; set; }
        /// <summary>
        /// num_ias also appears, with cod_ias and cod_empresa, on lc_pro_ias_indacto.
        /// </summary>
        public int num_ias { get; set; }
        public string obs_ias { get; set; }
        public int num_con { get; set; }
        public int num_emp { get; set; }

        public string titulo { get; set; }
        public string retorno { get; set; }

        public List<lc_pro_ias_indacto> lst_lc_pro_ias_indacto = new List<lc_pro_ias_indacto>();

        public List<lc_pro_tarea> lst_lc_pro_tarea = new List<lc_pro_tarea>();


        public lc_pro_ias_acto()
        {

        }
    }
}
