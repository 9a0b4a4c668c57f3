/*
 * Two-string row over lc_tabla_base, with no cod_empresa field.
 */
namespace valrarex.Data.ORM
{
    public class lc_glb_inspecciontipo : lc_tabla_base
    {
        public string cod_inspecciontipo { get; set; }
        public string nom_inspecciontipo { get; set; }
    }
}
