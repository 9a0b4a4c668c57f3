/*
 * Row over lc_tabla_base carrying cod_empresa and cod_unidad, with cod_tblgrupolistaiper and its
 * name stored as separate strings.
 */
namespace valrarex.Data.ORM
{
    public class lc_cat_listaiper : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_unidad { get; set; }
        public string cod_listaiper { get; set; }
        public string nom_listaiper { get; set; }
        public string cod_tblgrupolistaiper { get; set; }
        public string nom_tblgrupolistaiper { get; set; }
    }
}
