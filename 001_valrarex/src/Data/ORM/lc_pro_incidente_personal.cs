/*
 * Three string keys and a sincronizado flag, plus the inherited lc_tabla_base columns.
 */
namespace valrarex.Data.ORM
{
    public class lc_pro_incidente_personal : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_unidad { get; set; }
        public string cod_incidente { get; set; }
        public bool sincronizado { get; set; }
    }
}
