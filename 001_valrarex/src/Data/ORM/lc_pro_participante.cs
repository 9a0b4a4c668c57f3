/*
 * Links a person, given by code and name, to a cod_referencia under a tip_participante value.
 */
namespace valrarex.Data.ORM
{
    public class lc_pro_participante : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_unidad { get; set; }
        public string cod_referencia { get; set; }
        public string tip_participante { get; set; }
        public string cod_personal { get; set; }
        public string nom_personal { get; set; }
    }
}
