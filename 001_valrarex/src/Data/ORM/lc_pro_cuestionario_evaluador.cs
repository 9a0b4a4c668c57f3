/*
 * Carries the same cod_empresa, cod_unidad and cod_cuestregistro fields as
 * lc_pro_cuestionario_item, plus person fields, all independent auto-properties that start at
 * null.
 */
namespace valrarex.Data.ORM
{
    public class lc_pro_cuestionario_evaluador : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_unidad { get; set; }
        public string cod_cuestregistro { get; set; }
        public string cod_personal { get; set; }
        public string nom_personal { get; set; }
        public string vtip_personal { get; set; }
        public string nom_area { get; set; }
        public string eml_personal { get; set; }

        public lc_pro_cuestionario_evaluador()
        {

        }
    }
}
