/*
 * Record of one numbered reading: a decimal value with person code and name, date and hora
 * strings, and sincronizado and procesando flags.
 */
namespace valrarex.Data.ORM
{
    public class lc_pro_temperatura : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_unidad { get; set; }
        public int num_temperatura { get; set; }
        public string titulo { get; set; }
        public string retorno { get; set; }
        public string cod_personal { get; set; }
        public string nom_personal { get; set; }
        public bool sincronizado { get; set; }
        public string fec_temperatura { get; set; }
        public decimal val_temperatura { get; set; }
        public bool procesando { get; set; }
        public string hora { get; set; }
        public string sincr_color { get; set; }
    }
}
