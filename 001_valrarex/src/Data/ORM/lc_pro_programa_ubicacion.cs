/*
 * Unlike most rows here it does not derive from lc_tabla_base, so it has none of the usuario,
 * comando, error or [Ignore] fields. It holds only codes, a date string and code and name pairs.
 */
namespace valrarex.Data.ORM
{
    public class lc_pro_programa_ubicacion
    {
        public string cod_empresa { get; set; }
        public string cod_unidad { get; set; }
        public string cod_modulo { get; set; }
        public string fec_programa { get; set; }
        public string cod_lugar { get; set; }
        public string nom_lugar { get; set; }
        public string cod_labor { get; set; }
        public string nom_labor { get; set; }
        public string cod_equipo { get; set; }
        public string nom_equipo { get; set; }
        public string cod_tipoubicacion { get; set; }
        public string nom_tipoubicacion { get; set; }
    }
}
