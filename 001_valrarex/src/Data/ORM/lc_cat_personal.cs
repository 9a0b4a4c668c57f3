/*
 * Row over lc_tabla_base with five personal strings plus loc_compania, the same property name used
 * on lc_cat_compania; nothing here links the two.
 */
namespace valrarex.Data.ORM
{
    public class lc_cat_personal : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_personal { get; set; }
        public string nom_personal { get; set; }
        public string num_personal { get; set; }
        public string eml_personal { get; set; }
        public string tex_personal { get; set; }

        public string loc_compania { get; set; }
    }
}
