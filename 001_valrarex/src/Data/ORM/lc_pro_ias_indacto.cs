/*
 * Holds one row of bajo, medio and alto counts and decimal values as independent auto-properties
 * with no logic.
 */
namespace valrarex.Data.ORM
{
    public class lc_pro_ias_indacto : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_ias { get; set; }
        public int num_ias { get; set; }
        public string cod_indacto { get; set; }
        public string nom_indacto { get; set; }
        public string sig_indacto { get; set; }
        public string cod_tbltipo { get; set; }
        public string nom_tbltipo { get; set; }
        public int con_bajo { get; set; }
        public int con_medio { get; set; }
        public int con_alto { get; set; }
        public int emp_bajo { get; set; }
        public int emp_medio { get; set; }
        public int emp_alto { get; set; }
        /// <summary>
        /// None of these is computed from the counts: con_bajo 4 with emp_bajo 1 still leaves
        /// val_bajo at 0 until it is set.
        /// </summary>
        public decimal val_bajo { get; set; }
        public decimal val_medio { get; set; }
        public decimal val_alto { get; set; }
        /// <summary>
        /// sincronizado starts false, and this class never changes it.
        /// </summary>
        public bool sincronizado { get; set; }
        public string titulo { get; set; }
        public string retorno { get; set; }


        public lc_pro_ias_indacto()
        {

        }
    }
}
