/*
 * Plain data holder with four string properties, all null until set, and no base class.
 */
namespace valrarex.Data.ORM
{
    public class lc_acc_unidad_sisgestion
    {
        public string cod_empresa { get; set; }
        public string cod_unidad { get; set; }
        public string cod_sisgestion { get; set; }
        public string nom_sisgestion { get; set; }
    }
}
