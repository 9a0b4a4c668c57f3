/*
 * Row over lc_tabla_base with six strings: cod_unidad, cod_ruta and its name, pre_ruta and
 * des_ruta.
 */
namespace valrarex.Data.ORM
{
    public class lc_cat_ruta : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_unidad { get; set; }
        public string cod_ruta { get; set; }
        public string nom_ruta { get; set; }
        public string pre_ruta { get; set; }
        public string des_ruta { get; set; }
    }
}
