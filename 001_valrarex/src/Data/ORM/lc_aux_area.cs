/*
 * Three string properties on top of whatever lc_tabla_base declares; each starts as null.
 */
namespace valrarex.Data.ORM
{
    public class lc_aux_area : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_area { get; set; }
        public string nom_area { get; set; }
    }
}
