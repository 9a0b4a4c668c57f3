/*
 * Standalone detail row; num_, pes_ and ord_lndetalle are ints and val_lndetalle is a decimal, all
 * defaulting to 0, so unset values read as zero.
 */
namespace valrarex.Data.ORM
{
    public class lc_cat_safeplantilla_lndetalle
    {
        public string cod_empresa { get; set; }
        public string cod_safeplantilla { get; set; }
        public int num_lndetalle { get; set; }
        public string nom_lndetalle { get; set; }
        public int pes_lndetalle { get; set; }
        public int ord_lndetalle { get; set; }
        public decimal val_lndetalle { get; set; }
        public string com_lndetalle { get; set; }
    }
}
