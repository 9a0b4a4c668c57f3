/*
 * Four string properties over lc_tabla_base; a property named loc_compania also appears on
 * lc_cat_personal, and nothing links the two.
 */
namespace valrarex.Data.ORM
{
    public class lc_cat_compania : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_compania { get; set; }
        public string nom_compania { get; set; }
        public string loc_compania { get; set; }
    }
}
