/*
 * Plain row of four strings, cod_empresa, nom_empresa, cod_personal and nom_personal, with no base
 * class.
 */
namespace valrarex.Data.ORM
{
    public class lc_acc_empresa
    {
        public string cod_empresa { get; set; }
        public string nom_empresa { get; set; }
        public string cod_personal { get; set; }
        public string nom_personal { get; set; }
    }
}
