/*
 * Plain pair of strings, with no cod_empresa and no base class.
 */
namespace valrarex.Data.ORM
{
    public class lc_glb_tareatipo
    {
        public string cod_tareatipo { get; set; }
        public string nom_tareatipo { get; set; }
    }
}
