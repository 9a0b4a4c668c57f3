/*
 * Row over lc_tabla_base holding cod_equipotipo; unlike lc_cat_actividad_equipotipo, it has no
 * nom_equipotipo.
 */
namespace valrarex.Data.ORM
{
    public class lc_cat_equipo : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_unidad { get; set; }
        public string cod_equipo { get; set; }
        public string nom_equipo { get; set; }
        public string cod_equipotipo { get; set; }

    }
}
