/*
 * Holds one row's values as plain auto-properties with no logic, so each field keeps whatever was
 * last assigned and starts at its type default: null strings, 0 numbers, false flags. The class
 * extends lc_tabla_base.
 */
namespace valrarex.Data.ORM
{
    public class lc_pro_chkregistro_chkcontrol : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_unidad { get; set; }
        public string cod_chkregistro { get; set; }
        public string cod_chkcontrol { get; set; }
        public int ord_chkcontrol { get; set; }
        public int pes_chkcontrol { get; set; }
        /// <summary>
        /// cum, noc and noa each appear three times: as an int here, as a bool with the b_ prefix
        /// and as a string with the s_ prefix. The class never keeps them in step, so setting
        /// cum_chkcontrol to 1 leaves b_cum_chkcontrol false and s_cum_chkcontrol null until they
        /// are set too.
        /// </summary>
        public int cum_chkcontrol { get; set; }
        public int noc_chkcontrol { get; set; }
        public int noa_chkcontrol { get; set; }
        public string com_chkcontrol { get; set; }
        public string nom_chkcontrol { get; set; }
        public bool b_cum_chkcontrol { get; set; }
        public bool b_noc_chkcontrol { get; set; }
        public bool b_noa_chkcontrol { get; set; }
        public string cod_simbolo { get; set; }
        public int val_simbolo { get; set; }
        public string cod_medida { get; set; }
        public decimal pa1_chkcontrol { get; set; }
        public decimal pa2_chkcontrol { get; set; }
        public bool vis_chkcontrol { get; set; }
        public string cod_tipodato { get; set; }
        public string nom_simbolo { get; set; }
        public bool ena_simbolo { get; set; }
        public decimal val_chkcontrol { get; set; }
        public string ib_check { get; set; }
        public string ib_check_nc { get; set; }
        public string ib_check_na { get; set; }
        public string ale_chkcontrol { get; set; }
        public string cod_mejorsi { get; set; }
        public string s_cum_chkcontrol { get; set; }
        public string s_noc_chkcontrol { get; set; }
        public string s_noa_chkcontrol { get; set; }
        public bool b_com_chkcontrol { get; set; }
        public bool b_val_chkcontrol { get; set; }
        public bool b_disabled { get; set; }

        public int id { get; set; }

        public lc_pro_chkregistro_chkcontrol()
        {

        }
    }
}
