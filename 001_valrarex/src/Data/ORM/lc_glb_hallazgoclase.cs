/*
 * Two-string row with no cod_empresa and no base class.
 */
namespace valrarex.Data.ORM
{
    public class lc_glb_hallazgoclase
    {
        public string cod_hallazgoclase { get; set; }
        public string nom_hallazgoclase { get; set; }
    }
}
