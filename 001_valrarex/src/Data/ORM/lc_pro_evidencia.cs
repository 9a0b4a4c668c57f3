/*
 * Row keyed by cod_modulo, cod_referencia and num_evidencia that holds raw content in
 * dat_evidencia, together with its name, type, decimal size, comment, stage fields and a
 * sincronizado flag.
 */
namespace valrarex.Data.ORM
{
    public class lc_pro_evidencia : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_unidad { get; set; }
        public string cod_modulo { get; set; }
        public string cod_referencia { get; set; }
        public int num_evidencia { get; set; }
        public byte[] dat_evidencia { get; set; }
        public string com_evidencia { get; set; }
        public bool sincronizado { get; set; }
        public string nom_evidencia { get; set; }
        public string tip_evidencia { get; set; }
        /// <summary>
        /// tam_evidencia is set separately; nothing in this class derives it from the length of
        /// dat_evidencia.
        /// </summary>
        public decimal tam_evidencia { get; set; }
        public string tip_etapa { get; set; }
        public int num_etapa { get; set; }
        public string id_evidencia { get; set; }
        public string fec_evidencia { get; set; }
        public string cod_lncontrol { get; set; }
    }
}
