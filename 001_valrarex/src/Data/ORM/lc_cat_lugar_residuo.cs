/*
 * Flattened row over lc_tabla_base that joins three groups split by blank lines: lugar with its
 * description, residuo, and tblcontenedor, each code stored next to its name.
 */
namespace valrarex.Data.ORM
{
    public class lc_cat_lugar_residuo : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_unidad { get; set; }
        public string cod_lugar { get; set; }
        public string nom_lugar { get; set; }
        public string des_lugar { get; set; }

        public string cod_residuo { get; set; }
        public string nom_residuo { get; set; }

        public string cod_tblcontenedor { get; set; }
        public string nom_tblcontenedor { get; set; }
    }
}
