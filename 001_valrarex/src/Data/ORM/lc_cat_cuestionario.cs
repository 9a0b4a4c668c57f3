/*
 * Row over lc_tabla_base carrying its own code, name and description, plus tipoubicacion and
 * sisgestion code and name pairs stored as plain strings.
 */
namespace valrarex.Data.ORM
{
    public class lc_cat_cuestionario : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_unidad { get; set; }
        public string cod_cuestionario { get; set; }
        public string nom_cuestionario { get; set; }
        public string des_cuestionario { get; set; }
        public string cod_tipoubicacion { get; set; }
        public string nom_tipoubicacion { get; set; }
        public string cod_sisgestion { get; set; }
        public string nom_sisgestion { get; set; }
        /// <summary>
        /// An int, so an unset value is 0.
        /// </summary>
        public int tam_letra { get; set; }
    }
}
