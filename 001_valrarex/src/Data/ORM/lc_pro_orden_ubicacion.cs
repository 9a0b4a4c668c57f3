/*
 * Row with four code and name pairs for one place, plus a sincronizado flag and a nested list of
 * lc_cat_residuo rows, on top of the lc_tabla_base columns.
 */
using System.Collections.Generic;

namespace valrarex.Data.ORM
{
    public class lc_pro_orden_ubicacion : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_unidad { get; set; }
        public string cod_orden { get; set; }
        public string cod_lugar { get; set; }
        public string nom_lugar { get; set; }
        public string cod_labor { get; set; }
        public string nom_labor { get; set; }
        public string cod_equipo { get; set; }
        public string nom_equipo { get; set; }
        public string cod_tipoubicacion { get; set; }
        public string nom_tipoubicacion { get; set; }
        public bool sincronizado { get; set; }
        public string nom_ubicacion { get; set; }

        /// <summary>
        /// Starts empty for each instance and is a field, not a property.
        /// </summary>
        public List<lc_cat_residuo> lst_lc_cat_residuo = new List<lc_cat_residuo>();
    }
}
