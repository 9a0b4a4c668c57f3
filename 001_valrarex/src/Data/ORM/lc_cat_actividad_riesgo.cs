/*
 * Element type of lc_cat_actividad.lst_riesgo; its cod_actividad is never checked against the
 * parent's.
 */
namespace valrarex.Data.ORM
{
    public class lc_cat_actividad_riesgo : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_actividad { get; set; }
        public string cod_riesgo { get; set; }
        public string nom_riesgo { get; set; }
    }
}
