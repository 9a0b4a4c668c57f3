/*
 * Three nullable string properties layered on lc_tabla_base, with no logic of its own.
 */
namespace valrarex.Data.ORM
{
    public class lc_aux_cargo : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_cargo { get; set; }
        public string nom_cargo { get; set; }
    }
}
