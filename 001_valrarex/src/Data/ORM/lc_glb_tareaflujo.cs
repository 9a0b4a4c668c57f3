/*
 * Two strings plus an int ord_tareaflujo that defaults to 0.
 */
namespace valrarex.Data.ORM
{
    public class lc_glb_tareaflujo
    {
        public string cod_tareaflujo { get; set; }
        public string nom_tareaflujo { get; set; }
        public int ord_tareaflujo { get; set; }
    }
}
