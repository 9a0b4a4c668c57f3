/*
 * Row over lc_tabla_base with five strings; cod_labortipo has the same property name as in
 * lc_cat_ocurrencia_labortipo.
 */
namespace valrarex.Data.ORM
{
    public class lc_cat_labor : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_unidad { get; set; }
        public string cod_labor { get; set; }
        public string nom_labor { get; set; }
        public string cod_labortipo { get; set; }

    }
}
