/*
 * Standalone step row; num_paso is an int that defaults to 0, and nothing enforces an order across
 * a list.
 */
namespace valrarex.Data.ORM
{
    public class lc_cat_pets_paso
    {
        public string cod_empresa { get; set; }
        public string cod_pets { get; set; }
        public int num_paso { get; set; }
        public string nom_paso { get; set; }
        public string cal_paso { get; set; }
    }
}
