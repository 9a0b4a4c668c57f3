
/*
 * Holds one question answered within an opt, with text, description, order, cum and noc counters,
 * observation, and derived display fields.
 */
using SQLite; //PrimaryKey, AutoIncrement


namespace valrarex.Data.ORM
{
    public class lc_pro_opt_tblpregunta : lc_tabla_base
    {
        //... Columnas de tabla

        [PrimaryKey]
        public string cod_empresa { get; set; }

        [PrimaryKey]
        public string cod_opt { get; set; }

        [PrimaryKey]
        public string cod_tblpregunta { get; set; }

        public string tex_tblpregunta { get; set; }

        public string des_tblpregunta { get; set; }

        /// <summary>
        /// ord_tblpregunta orders the questions independently of cod_tblpregunta.
        /// </summary>
        public int ord_tblpregunta { get; set; }

        /// <summary>
        /// Only cum and noc counters exist here, with no noa counter as the step rows have.
        /// </summary>
        public int cum_tblpregunta { get; set; }

        public int noc_tblpregunta { get; set; }

        public string obs_tblpregunta { get; set; }

        //... Columnas calculadas
        public bool b_cum_tblpregunta { get; set; }

        public bool b_noc_tblpregunta { get; set; }

        /// <summary>
        /// The s_ and b_ fields repeat the counters and observation state in other forms. Callers
        /// must set them alongside the ints.
        /// </summary>
        public string s_cum_tblpregunta { get; set; }

        public string s_noc_tblpregunta { get; set; }

        public bool b_obs_tblpregunta { get; set; }

        public bool b_disabled { get; set; }
    }
}
