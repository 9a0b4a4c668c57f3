/*
 * Link row pairing cod_veoplantilla with cod_unidad under cod_empresa; held in
 * lc_cat_veoplantilla.lst_unidad.
 */
namespace valrarex.Data.ORM
{
    public class lc_cat_veoplantilla_unidad : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_veoplantilla { get; set; }
        public string cod_unidad { get; set; }
    }
}
