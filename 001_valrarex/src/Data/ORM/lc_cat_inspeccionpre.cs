/*
 * Row over lc_tabla_base with six strings, including a cod_tbltipo and nom_tbltipo pair that the
 * class never keeps in step.
 */
namespace valrarex.Data.ORM
{
    public class lc_cat_inspeccionpre : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_inspeccionpre { get; set; }
        public string nom_inspeccionpre { get; set; }
        public string des_inspeccionpre { get; set; }
        public string cod_tbltipo { get; set; }
        public string nom_tbltipo { get; set; }
    }
}
