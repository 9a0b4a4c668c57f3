/*
 * Row over lc_tabla_base with seven strings; cod_tbltipo and nom_tbltipo are set independently, so
 * changing only the code leaves a stale name.
 */
namespace valrarex.Data.ORM
{
    public class lc_cat_comportamiento : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_comportamiento { get; set; }
        public string nom_comportamiento { get; set; }
        public string cod_tbltipo { get; set; }
        public string nom_tbltipo { get; set; }
        public string sig_comportamiento { get; set; }
        public string des_comportamiento { get; set; }
    }
}
