
/*
 * Holds one evaluation row from SQLite for a record identified by cod_empresa and cod_iperccon.
 * The row has hazard and risk codes, a control description, and separate base and final severity,
 * frequency and risk-level values. Each cod_ field has a nom_ field beside it that holds its
 * display text, so the row carries both the code and the name.
 */
using SQLite;


namespace valrarex.Data.ORM
{
    public class lc_pro_iperccon_evalua : lc_tabla_base
    {
        //... Columnas de tabla

        [PrimaryKey]
        public string cod_empresa { get; set; }

        [PrimaryKey]
        public string cod_iperccon { get; set; }

        [PrimaryKey]
        public int num_evalua { get; set; }

        public string cod_peligro { get; set; }

        public string cod_riesgo { get; set; }

        public string des_control { get; set; }

        public string nom_peligro { get; set; }

        public string nom_riesgo { get; set; }

        public string cod_tblseveridad_base { get; set; }

        public string nom_tblseveridad_base { get; set; }

        public string cod_tblfrecuencia_base { get; set; }

        public string nom_tblfrecuencia_base { get; set; }

        public string cod_tblseveridad_fin { get; set; }

        public string nom_tblseveridad_fin { get; set; }

        public string cod_tblfrecuencia_fin { get; set; }

        public string nom_tblfrecuencia_fin { get; set; }

        /// <summary>
        /// The base and final risk levels each pair a decimal value with a col_ string. The class
        /// has no logic, so nothing keeps the two pairs consistent with each other or with the
        /// severity and frequency codes.
        /// </summary>
        public decimal val_nivelriesgo_base { get; set; }

        public string col_nivelriesgo_base { get; set; }

        public decimal val_nivelriesgo_fin { get; set; }

        public string col_nivelriesgo_fin { get; set; }

        /// <summary>
        /// ord_evalua is a separate int from num_evalua, so the display order and the identifying
        /// number can differ.
        /// </summary>
        public int ord_evalua { get; set; }

        /// <summary>
        /// sincronizado is a plain bool set by callers. The class itself never changes it.
        /// </summary>
        public bool sincronizado { get; set; }
    }
}
