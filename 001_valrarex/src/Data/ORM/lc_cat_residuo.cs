/*
 * Standalone row of four strings, not derived from lc_tabla_base.
 */
namespace valrarex.Data.ORM
{
    public class lc_cat_residuo
    {
        public string cod_empresa { get; set; }
        public string cod_residuo { get; set; }
        public string nom_residuo { get; set; }
        public string sim_medida { get; set; }

    }
}
