/*
 * Holds one lc_pro_ias record and its child lc_pro_ias_acto rows in lst_lc_pro_ias_acto. Every
 * value is a plain auto-property with no computation, and nothing checks that a child's
 * cod_empresa or cod_ias matches the parent's.
 */
using System.Collections.Generic;


namespace valrarex.Data.ORM
{
    public class lc_pro_ias : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_unidad { get; set; }
        public string cod_ias { get; set; }
        public string ini_ias { get; set; }
        public string fin_ias { get; set; }
        public string cod_periodo { get; set; }
        public string cod_ruta { get; set; }
        public string res_personal { get; set; }
        public string aud_personal { get; set; }
        public string par_personal { get; set; }
        public int num_con { get; set; }
        public int num_emp { get; set; }
        public int num_personal { get; set; }
        public decimal fac_con { get; set; }
        public decimal fac_emp { get; set; }
        /// <summary>
        /// fac_total is not derived from fac_con and fac_emp: with fac_con 2 and fac_emp 3 it stays
        /// 0 until assigned, and val_total behaves the same way.
        /// </summary>
        public decimal fac_total { get; set; }
        public decimal val_con { get; set; }
        public decimal val_emp { get; set; }
        public decimal val_total { get; set; }
        public string nom_periodo { get; set; }
        public string nom_ruta { get; set; }
        public string nom_res_personal { get; set; }
        public string nom_aud_personal { get; set; }
        public string nom_par_personal { get; set; }
        public int conforme { get; set; }
        public bool sincronizado { get; set; }
        public bool procesando { get; set; }
        public string sincr_color { get; set; }
        public string titulo { get; set; }
        public string hora { get; set; }

        /// <summary>
        /// A public field rather than a property, so reflection over properties skips it. It starts
        /// as an empty list, not null, unless reassigned.
        /// </summary>
        public List<lc_pro_ias_acto> lst_lc_pro_ias_acto = new List<lc_pro_ias_acto>();

        public lc_pro_ias()
        {

        }
    }
}
