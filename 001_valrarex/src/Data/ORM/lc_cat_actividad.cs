/*
 * Parent row owning two child lists that start empty, so adding to them needs no null check.
 */
namespace valrarex.Data.ORM
{
    using System.Collections.Generic;

    public class lc_cat_actividad : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_actividad { get; set; }
        public string nom_actividad { get; set; }
        public string des_actividad { get; set; }

        /// <summary>
        /// Declared as public fields, not properties, so reflection that reads properties only will
        /// not see either list.
        /// </summary>
        public List<lc_cat_actividad_riesgo> lst_riesgo = new List<lc_cat_actividad_riesgo>();
        public List<lc_cat_actividad_equipotipo> lst_equipotipo = new List<lc_cat_actividad_equipotipo>();
    }
}
