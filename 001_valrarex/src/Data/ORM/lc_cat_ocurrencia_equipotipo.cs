/*
 * Link row pairing cod_ocurrencia with cod_equipotipo under cod_empresa, with no name fields.
 */
namespace valrarex.Data.ORM
{
    public class lc_cat_ocurrencia_equipotipo : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_ocurrencia { get; set; }
        public string cod_equipotipo { get; set; }
    }
}
