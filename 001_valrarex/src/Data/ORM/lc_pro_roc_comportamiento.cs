
/*
 * Holds one observed behavior within a roc, identified by company, unit, roc code and behavior
 * code. It stores type, counters for each risk level, a1 to a6 counters, and for each of a1 to a6
 * a bool flag and an icon string.
 */
using SQLite;

namespace valrarex.Data.ORM
{
    public class lc_pro_roc_comportamiento : lc_tabla_base
    {
        //... Columnas de tabla

        [PrimaryKey]
        public string cod_empresa { get; set; }

        [PrimaryKey]
        public string cod_unidad { get; set; }

        [PrimaryKey]
        public string cod_roc { get; set; }

        [PrimaryKey]
        public string cod_comportamiento { get; set; }

        public string cod_tbltipo { get; set; }

        public string nom_tbltipo { get; set; }

        /// <summary>
        /// The num_ risk-level counters are ints per behavior row. The parent's tot_ fields carry
        /// the same category names.
        /// </summary>
        public int num_compseguro { get; set; }

        public int num_bajo { get; set; }

        public int num_medio { get; set; }

        public int num_alto { get; set; }

        public int num_noaplica { get; set; }

        public string com_comportamiento { get; set; }

        public string nom_comportamiento { get; set; }

        /// <summary>
        /// Each of num_a1 to num_a6 has a b_num_ flag and an s_ico_ string of the same suffix.
        /// Nothing here keeps the three in agreement.
        /// </summary>
        public int num_a1 { get; set; }

        public int num_a2 { get; set; }

        public int num_a3 { get; set; }

        public int num_a4 { get; set; }

        public int num_a5 { get; set; }

        public int num_a6 { get; set; }

        public bool b_num_a1 { get; set; }

        public bool b_num_a2 { get; set; }

        public bool b_num_a3 { get; set; }

        public bool b_num_a4 { get; set; }

        public bool b_num_a5 { get; set; }

        public bool b_num_a6 { get; set; }

        public string s_ico_a1 { get; set; }

        public string s_ico_a2 { get; set; }

        public string s_ico_a3 { get; set; }

        public string s_ico_a4 { get; set; }

        public string s_ico_a5 { get; set; }

        public string s_ico_a6 { get; set; }

        /// <summary>
        /// b_disabled is a stored bool with no logic attached in this class.
        /// </summary>
        public bool b_disabled { get; set; }

        [AutoIncrement]
        public int id { get; set; }

    }
}
