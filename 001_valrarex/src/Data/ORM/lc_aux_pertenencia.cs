/*
 * Three string properties over lc_tabla_base; values stay null until a caller assigns them.
 */
namespace valrarex.Data.ORM
{
    public class lc_aux_pertenencia : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_pertenencia { get; set; }
        public string nom_pertenencia { get; set; }
    }
}
