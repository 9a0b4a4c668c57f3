/*
 * Standalone row carrying cod_cuestionario and cod_item alongside code and name pairs for
 * tipoitem, tipodato and medida, plus ico_tipodato and dep_item strings.
 */
namespace valrarex.Data.ORM
{
    public class lc_cat_cuestionario_item
    {
        public string cod_empresa { get; set; }
        public string cod_cuestionario { get; set; }
        public string cod_item { get; set; }
        public string cod_tipoitem { get; set; }
        public string nom_tipoitem { get; set; }
        public string dep_item { get; set; }
        public string cod_tipodato { get; set; }
        public string nom_tipodato { get; set; }
        public string ico_tipodato { get; set; }

        public string cod_medida { get; set; }
        public string nom_medida { get; set; }

        public string nom_item { get; set; }
        /// <summary>
        /// niv_item is an int that defaults to 0; no range is enforced here.
        /// </summary>
        public int niv_item { get; set; }
    }
}
