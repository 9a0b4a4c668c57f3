/*
 * Standalone row, not derived from lc_tabla_base, with six strings and one decimal.
 */
namespace valrarex.Data.ORM
{
    public class lc_aux_tbldetalle
    {
        public string cod_empresa { get; set; }
        public string cod_tbldetalle { get; set; }
        public string nom_tbldetalle { get; set; }
        public string cod_tblgrupo { get; set; }
        public string des_tbldetalle { get; set; }
        public string tex_tbldetalle { get; set; }
        /// <summary>
        /// Defaults to 0, so an unset value cannot be told from a stored zero.
        /// </summary>
        public decimal val_tbldetalle { get; set; }
    }
}
