/*
 * Row type deriving from lc_tabla_base, with string codes and texts plus four int values.
 */
namespace valrarex.Data.ORM
{
    public class lc_acc_menu : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_modulo { get; set; }
        /// <summary>
        /// Unset int values stay 0 and unset strings stay null.
        /// </summary>
        public int int_ancho { get; set; }
        public int int_alto { get; set; }
        public int int_icono { get; set; }
        public int int_texto { get; set; }
        public string col_secundario { get; set; }
        public string ico_menu { get; set; }
        public string nom_menu { get; set; }
        public string sen_menu { get; set; }
    }
}
