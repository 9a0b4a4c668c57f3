/*
 * Row over lc_tabla_base with five strings; cod_lugartipo shares its name with the property in
 * lc_cat_ocurrencia_lugartipo.
 */
namespace valrarex.Data.ORM
{
    public class lc_cat_lugar : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_unidad { get; set; }
        public string cod_lugar { get; set; }
        public string nom_lugar { get; set; }
        public string cod_lugartipo { get; set; }

    }
}
