/*
 * Row over lc_tabla_base with six strings and three decimals, val_bajo, val_medio and val_alto.
 */
namespace valrarex.Data.ORM
{
    public class lc_cat_indacto : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_indacto { get; set; }
        public string nom_indacto { get; set; }
        public string sig_indacto { get; set; }
        public string des_indacto { get; set; }
        public string cod_tbltipo { get; set; }
        /// <summary>
        /// All three default to 0, and nothing requires val_bajo &lt;= val_medio &lt;= val_alto.
        /// </summary>
        public decimal val_bajo { get; set; }
        public decimal val_medio { get; set; }
        public decimal val_alto { get; set; }
    }
}
