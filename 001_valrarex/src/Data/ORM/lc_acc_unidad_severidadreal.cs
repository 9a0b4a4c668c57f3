/*
 * Row type with one property, cod_empresa, which stays null until set.
 */
namespace valrarex.Data.ORM
{
    public class lc_acc_unidad_severidadreal
    {
        public string cod_empresa { get; set; }
    }
}
