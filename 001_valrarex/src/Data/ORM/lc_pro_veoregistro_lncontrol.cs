/*
 * One control line of a lc_pro_veoregistro. pg_lnControl sets its three int marks, writes its
 * comment and reads its name, order, cod_mejorsi and risk. It also carries measure, symbol and
 * value fields that the page does not use.
 */
namespace valrarex.Data.ORM
{
    public class lc_pro_veoregistro_lncontrol : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_unidad { get; set; }
        public string cod_veoregistro { get; set; }
        public string cod_lncontrol { get; set; }
        /// <summary>
        /// pg_lnControl sets exactly one of these three to 1 and the others to 0, then sums them
        /// into the parent record's totals.
        /// </summary>
        public int cum_lncontrol { get; set; }
        /// <summary>
        /// Compared with "C" and "N". A line whose only mark is cumple with "C", or no cumple with
        /// "N", needs no comment. Otherwise an unmarked line needs one, and so does a line marked
        /// the other way.
        /// </summary>
        public string cod_mejorsi { get; set; }
        public int noc_lncontrol { get; set; }
        /// <summary>
        /// Cleared to an empty string whenever the line is marked cumple or no aplica.
        /// </summary>
        public string com_lncontrol { get; set; }
        public int noa_lncontrol { get; set; }
        public string nom_lncontrol { get; set; }
        public string cod_riesgo { get; set; }
        /// <summary>
        /// Sort key; pg_lnControl counts pages 1, 2, 3 in this order.
        /// </summary>
        public int ord_lncontrol { get; set; }
        public int pes_lncontrol { get; set; }
        public string cod_simbolo { get; set; }
        public int val_simbolo { get; set; }
        public string cod_medida { get; set; }
        public decimal pa1_lncontrol { get; set; }
        public decimal pa2_lncontrol { get; set; }
        public string cod_tipodato { get; set; }
        public string nom_simbolo { get; set; }
        public decimal val_lncontrol { get; set; }
        public string ale_lncontrol { get; set; }
        public bool b_com_lncontrol { get; set; }
        public bool b_val_lncontrol { get; set; }
        public bool b_disabled { get; set; }
        public string s_cum_lncontrol { get; set; }
        public string s_noc_lncontrol { get; set; }
        public string s_noa_lncontrol { get; set; }
        public string nom_riesgo { get; set; }
    }
}
