/*
 * Plain row type without lc_tabla_base, mixing string codes and names with int and decimal values
 * for one cod_lncontrol of a cod_veoplantilla.
 */
namespace valrarex.Data.ORM
{
    public class lc_cat_veoplantilla_lncontrol
    {
        public string cod_empresa { get; set; }
        public string cod_veoplantilla { get; set; }
        public string cod_lncontrol { get; set; }
        public string cod_riesgo { get; set; }
        public string nom_lncontrol { get; set; }
        public int ord_lncontrol { get; set; }
        public int pes_lncontrol { get; set; }
        public string cod_simbolo { get; set; }
        public int val_simbolo { get; set; }
        public string cod_medida { get; set; }
        /// <summary>
        /// Decimal and int properties default to 0 on a new instance, so a stored 0 cannot be told
        /// apart from a value never set.
        /// </summary>
        public decimal pa1_lncontrol { get; set; }
        public decimal pa2_lncontrol { get; set; }
        public string cod_tipodato { get; set; }
        public string nom_simbolo { get; set; }
        public decimal val_lncontrol { get; set; }
        public string ale_lncontrol { get; set; }
        public string cod_mejorsi { get; set; }
    }
}
