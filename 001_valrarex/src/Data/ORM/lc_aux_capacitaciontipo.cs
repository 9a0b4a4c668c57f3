/*
 * Carries three string properties plus the members inherited from lc_tabla_base; each string
 * starts as null.
 */
namespace valrarex.Data.ORM
{
    public class lc_aux_capacitaciontipo : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_capacitaciontipo { get; set; }
        public string nom_capacitaciontipo { get; set; }
    }
}
