/*
 * Row over lc_tabla_base with seven strings; lc_cat_actividad_riesgo repeats cod_riesgo and
 * nom_riesgo, and nothing keeps those copies in step with this row.
 */
namespace valrarex.Data.ORM
{
    public class lc_cat_riesgo : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_riesgo { get; set; }
        public string nom_riesgo { get; set; }
        public string des_riesgo { get; set; }
        public string cod_tbltipo { get; set; }
        public string nom_tbltipo { get; set; }
        public string cod_sisgestion { get; set; }
    }
}
