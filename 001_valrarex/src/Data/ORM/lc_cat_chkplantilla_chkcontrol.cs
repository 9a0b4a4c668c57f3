/*
 * Standalone row with no base type whose properties fall into two blocks split by a blank line.
 * The first block mixes strings, ints, two decimals and the vis_chkcontrol bool; the second adds
 * nom_simbolo, the ena_simbolo flag, the decimal val_chkcontrol and two strings.
 */
namespace valrarex.Data.ORM
{
    public class lc_cat_chkplantilla_chkcontrol
    {
        public string cod_empresa { get; set; }
        public string cod_chkplantilla { get; set; }
        public string cod_chkcontrol { get; set; }
        public string nom_chkcontrol { get; set; }
        public int pes_chkcontrol { get; set; }
        public int ord_chkcontrol { get; set; }
        public string cod_tipodato { get; set; }
        public string cod_mejorsi { get; set; }
        public string cod_simbolo { get; set; }
        public int val_simbolo { get; set; }
        public string cod_medida { get; set; }
        /// <summary>
        /// pa1_chkcontrol and pa2_chkcontrol both default to 0, and nothing orders them or checks
        /// one against the other.
        /// </summary>
        public decimal pa1_chkcontrol { get; set; }
        public decimal pa2_chkcontrol { get; set; }
        public bool vis_chkcontrol { get; set; }

        public string nom_simbolo { get; set; }
        public bool ena_simbolo { get; set; }
        /// <summary>
        /// Decimal, while val_simbolo is an int, so moving a value between them needs an explicit
        /// conversion.
        /// </summary>
        public decimal val_chkcontrol { get; set; }
        public string com_chkcontrol { get; set; }
        public string ale_chkcontrol { get; set; }
    }
}
