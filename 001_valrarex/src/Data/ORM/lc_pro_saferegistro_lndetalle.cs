/*
 * Detail line of a lc_pro_saferegistro. It has eleven int values v00 to v10 with matching s_
 * strings and several booleans. pg_lnControl uses four of its fields: the ordering field, the
 * name, the comment and the comment-required flag.
 */
namespace valrarex.Data.ORM
{
    public class lc_pro_saferegistro_lndetalle : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_unidad { get; set; }
        public string cod_saferegistro { get; set; }
        public int num_lndetalle { get; set; }
        /// <summary>
        /// The int values v00 to v10 and the strings s_v00 to s_v10 are separate properties;
        /// nothing here keeps each pair in step.
        /// </summary>
        public int v00_lndetalle { get; set; }
        public int v01_lndetalle { get; set; }
        public int v02_lndetalle { get; set; }
        public int v03_lndetalle { get; set; }
        public int v04_lndetalle { get; set; }
        public int v05_lndetalle { get; set; }
        public int v06_lndetalle { get; set; }
        public int v07_lndetalle { get; set; }
        public int v08_lndetalle { get; set; }
        public int v09_lndetalle { get; set; }
        public int v10_lndetalle { get; set; }
        /// <summary>
        /// pg_lnControl uses this alone to decide whether the comment editor shows and whether an
        /// empty comment blocks moving on.
        /// </summary>
        public bool b_com_lndetalle { get; set; }
        public string s_v00_lndetalle { get; set; }
        public string s_v01_lndetalle { get; set; }
        public string s_v02_lndetalle { get; set; }
        public string s_v03_lndetalle { get; set; }
        public string s_v04_lndetalle { get; set; }
        public string s_v05_lndetalle { get; set; }
        public string s_v06_lndetalle { get; set; }
        public string s_v07_lndetalle { get; set; }
        public string s_v08_lndetalle { get; set; }
        public string s_v09_lndetalle { get; set; }
        public string s_v10_lndetalle { get; set; }
        public bool b_disabled { get; set; }
        public bool b_val_lndetalle { get; set; }
        /// <summary>
        /// Sort key; pg_lnControl orders by it, so position i_orden counts from 1 in this order.
        /// </summary>
        public int ord_lndetalle { get; set; }
        public string nom_lndetalle { get; set; }
        /// <summary>
        /// Written directly by the comment editor in pg_lnControl.
        /// </summary>
        public string com_lndetalle { get; set; }
        public int pes_lndetalle { get; set; }
        public decimal val_lndetalle { get; set; }
    }
}
