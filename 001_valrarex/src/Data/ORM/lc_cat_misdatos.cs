/*
 * Standalone row, not derived from lc_tabla_base, holding personal strings, three decimals, and
 * the sincronizado, procesando and error flags.
 */
namespace valrarex.Data.ORM
{
    public class lc_cat_misdatos
    {
        public string cod_empresa { get; set; }
        public string cod_personal { get; set; }
        public string nom_personal { get; set; }
        public string cod_interno { get; set; }

        public string sex_personal { get; set; }
        public string nom_sexo { get; set; }
        public string tip_personal { get; set; }
        public string num_personal { get; set; }
        public string mov_personal { get; set; }
        public string emp_personal { get; set; }
        public string eml_personal { get; set; }

        /// <summary>
        /// Kept as a string; no date format is parsed or checked here.
        /// </summary>
        public string fec_nacimiento { get; set; }
        public decimal val_peso { get; set; }
        public decimal val_altura { get; set; }
        /// <summary>
        /// Stored, not computed: changing val_peso or val_altura leaves val_imc unchanged.
        /// </summary>
        public decimal val_imc { get; set; }
        public string estado { get; set; }

        /// <summary>
        /// sincronizado and procesando are independent bools; nothing stops both from being true.
        /// </summary>
        public bool sincronizado { get; set; }
        public bool procesando { get; set; }

        public string usuario { get; set; }
        /// <summary>
        /// b_error and s_error are set separately, so s_error can be null while b_error is true.
        /// </summary>
        public bool b_error { get; set; }
        public string s_error { get; set; }
    }
}
