/*
 * Row type holding only cod_empresa, the key lc_acc_parametro_Data deletes by.
 */
namespace valrarex.Data.ORM
{
    public class lc_acc_parametro
    {
        public string cod_empresa { get; set; }
    }
}
