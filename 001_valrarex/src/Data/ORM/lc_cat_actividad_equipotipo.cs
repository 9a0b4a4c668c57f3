/*
 * Link row holding cod_actividad and cod_equipotipo with copies of their names, plus a
 * cod_veoplantilla pair and cod_unidad; lc_cat_actividad.lst_equipotipo holds rows of this type.
 */
namespace valrarex.Data.ORM
{
    public class lc_cat_actividad_equipotipo : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_unidad { get; set; }
        public string cod_actividad { get; set; }
        public string nom_actividad { get; set; }
        public string cod_equipotipo { get; set; }
        public string nom_equipotipo { get; set; }
        public string cod_veoplantilla { get; set; }
        public string nom_veoplantilla { get; set; }
    }
}
