/*
 * Row type deriving from lc_tabla_base with cod_empresa, cod_modulo, cod_estado, nom_estado, the
 * int eta_estado and ver_opcion.
 */
namespace valrarex.Data.ORM
{
    public class lc_aux_estado : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_modulo { get; set; }
        public string cod_estado { get; set; }
        public string nom_estado { get; set; }
        public int eta_estado { get; set; }
        public string ver_opcion { get; set; }
    }
}
