/*
 * Row type whose cod_empresa and cod_unidad pair keys deletes in lc_acc_unidad_Data.
 */
namespace valrarex.Data.ORM
{
    public class lc_acc_unidad
    {
        public string cod_empresa { get; set; }
        public string cod_unidad { get; set; }
        public string nom_unidad { get; set; }
    }
}
