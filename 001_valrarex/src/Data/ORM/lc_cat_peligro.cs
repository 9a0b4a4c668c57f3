/*
 * Row over lc_tabla_base with six strings; the cod_tbltipo and nom_tbltipo pair is set
 * independently and can disagree.
 */
namespace valrarex.Data.ORM
{
    public class lc_cat_peligro : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_peligro { get; set; }
        public string nom_peligro { get; set; }
        public string des_peligro { get; set; }
        public string cod_tbltipo { get; set; }
        public string nom_tbltipo { get; set; }
    }
}
