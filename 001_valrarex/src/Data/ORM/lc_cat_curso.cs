/*
 * Three string properties over lc_tabla_base, with tit_curso in place of a nom_ field.
 */
namespace valrarex.Data.ORM
{
    public class lc_cat_curso : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_curso { get; set; }
        public string tit_curso { get; set; }
    }
}
