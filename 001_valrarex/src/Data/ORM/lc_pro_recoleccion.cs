/*
 * Holds a collection record for a company and unit. It carries type, location, labor, place,
 * equipment, module, reference, person, client, period, vehicle, pickup point and recipient, each
 * with its display name, plus comments and sync flags. Two list fields carry the evidence rows and
 * the waste rows of the record. The waste rows reuse cod_empresa and cod_recoleccion, but not
 * cod_unidad. Both lists start empty and are filled by callers.
 */
using System.Collections.Generic;


using SQLite; //PrimaryKey, AutoIncrement


namespace valrarex.Data.ORM
{
    public class lc_pro_recoleccion : lc_tabla_base
    {
        //... Columnas de tabla

        [PrimaryKey]
        public string cod_empresa { get; set; }

        [PrimaryKey]
        public string cod_unidad { get; set; }

        public string nom_unidad { get; set; }

        [PrimaryKey]
        public string cod_recoleccion { get; set; }

        public string fec_recoleccion { get; set; }

        /// <summary>
        /// tip_recoleccion is a free string, so nothing here limits which types are valid.
        /// </summary>
        public string tip_recoleccion { get; set; }

        public string cod_tipoubicacion { get; set; }

        public string cod_labor { get; set; }

        public string cod_lugar { get; set; }

        public string cod_equipo { get; set; }

        public string cod_modulo { get; set; }

        public string nom_modulo { get; set; }

        /// <summary>
        /// cod_referencia, like cod_modulo, is a plain string whose meaning depends on the caller
        /// that sets it.
        /// </summary>
        public string cod_referencia{ get; set; }

        public string cod_personal { get; set; }

        public string cod_cliente { get; set; }

        public string cod_periodo { get; set; }

        public string com_recoleccion { get; set; }

        public string nom_tipoubicacion { get; set; }

        public string nom_ubicacion { get; set; }

        public string nom_labor { get; set; }

        public string nom_lugar { get; set; }

        public string nom_equipo { get; set; }

        public string nom_personal { get; set; }

        public string nom_cliente { get; set; }

        public string nom_periodo { get; set; }

        /// <summary>
        /// hora and hor_recoleccion are two separate time strings. Nothing here ties them together,
        /// so callers choose which one they read.
        /// </summary>
        public string hora { get; set; }

        public string cod_vehiculo { get; set; }

        public string nom_vehiculo { get; set; }

        public string pun_recoleccion { get; set; }

        public string nom_entrega { get; set; }

        public string pla_vehiculo { get; set; }

        public string obs_recoleccion { get; set; }

        /// <summary>
        /// sincronizado and procesando are independent bools, and sincr_color is a separate string
        /// stored beside them.
        /// </summary>
        public bool sincronizado { get; set; }

        public bool procesando { get; set; }

        public string sincr_color { get; set; }

        public string titulo { get; set; }

        public string hor_recoleccion { get; set; }

        /// <summary>
        /// The evidence list is a public field initialized to an empty list, so it is never null on
        /// a new instance.
        /// </summary>
        public List<lc_pro_evidencia> lst_lc_pro_evidencia = new List<lc_pro_evidencia>();
        /// <summary>
        /// The waste list works the same way. Its rows repeat fec_recoleccion, but as a DateTime
        /// instead of this class's string.
        /// </summary>
        public List<lc_pro_recoleccion_residuo> lst_lc_pro_recoleccion_residuo = new List<lc_pro_recoleccion_residuo>();


    }
}
