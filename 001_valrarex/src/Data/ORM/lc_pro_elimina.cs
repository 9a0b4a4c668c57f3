/*
 * Six string fields, all null until set; unlike its neighbours this class does not extend
 * lc_tabla_base.
 */
namespace valrarex.Data.ORM
{
    public class lc_pro_elimina
    {

        public string cod_empresa { get; set; }
        public string cod_unidad { get; set; }
        public string cod_modulo { get; set; }
        public string cod_referencia { get; set; }
        public string usuario { get; set; }
        public string ip { get; set; }

        public lc_pro_elimina()
        {

        }





    }
}
