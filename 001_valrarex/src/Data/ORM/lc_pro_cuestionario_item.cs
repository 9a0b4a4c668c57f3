/*
 * Stores one item row as auto-properties with no logic. The value fields log_item, num_item,
 * fec_item and tex_item are separate, and nothing ties them to cod_tipodato, so all of them can be
 * set at once.
 */
namespace valrarex.Data.ORM
{
    public class lc_pro_cuestionario_item : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_unidad { get; set; }
        public string cod_cuestregistro { get; set; }
        public string cod_item { get; set; }
        public string cod_cuestionario { get; set; }
        public string dep_item { get; set; }
        public string cod_medida { get; set; }
        public string cod_tipodato { get; set; }
        public string ico_tipodato { get; set; }
        public bool log_item { get; set; }
        public decimal num_item { get; set; }
        public int niv_item { get; set; }
        /// <summary>
        /// Held as a string, so assigning it does no date parsing or format check.
        /// </summary>
        public string fec_item { get; set; }
        public string tex_item { get; set; }
        public string nom_item { get; set; }
        public string nom_tipodato { get; set; }

        public int id { get; set; }

        public lc_pro_cuestionario_item()
        {

        }
    }
}
