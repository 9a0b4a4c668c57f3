/*
 * Four string codes and a sincronizado flag, plus the inherited lc_tabla_base columns.
 */
namespace valrarex.Data.ORM
{
    public class lc_pro_estado : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_unidad { get; set; }
        public string cod_modulo { get; set; }
        public string cod_referencia { get; set; }
        public bool sincronizado { get; set; }
    }
}
