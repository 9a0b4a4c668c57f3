/*
 * Record that pairs string codes with nom_ display texts and keeps sincronizado and procesando
 * flags. It has a group of ver_ booleans and three child lists of activity, personnel and location
 * rows, each with its own type. It inherits the lc_tabla_base columns.
 */
using System.Collections.Generic;

namespace valrarex.Data.ORM
{
    public class lc_pro_orden : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_unidad { get; set; }
        public string cod_orden { get; set; }
        public string cod_estado { get; set; }
        public string fec_orden { get; set; }
        public bool sincronizado { get; set; }
        public string cod_personal { get; set; }
        public string cod_turno { get; set; }
        public string cod_tipoubicacion { get; set; }
        public string cod_labor { get; set; }
        public string cod_lugar { get; set; }
        public string cod_equipo { get; set; }
        public string cod_actividad { get; set; }
        public string cod_periodo { get; set; }
        public string adj_orden { get; set; }
        /// <summary>
        /// cod_modulo with cod_referencia mirrors the pair used by lc_pro_evidencia, lc_pro_estado
        /// and lc_pro_tarea, but nothing here checks that the referenced record exists.
        /// </summary>
        public string cod_modulo { get; set; }
        public string cod_referencia { get; set; }
        public string nom_personal { get; set; }
        public string nom_equipo { get; set; }
        public string nom_labor { get; set; }
        public string nom_lugar { get; set; }
        public string nom_tipoubicacion { get; set; }
        public string nom_ubicacion { get; set; }
        public bool procesando { get; set; }
        public string nom_turno { get; set; }
        public string nom_modulo { get; set; }
        public string nom_actividad { get; set; }
        public string nom_estado { get; set; }
        /// <summary>
        /// The ver_ flags are plain booleans with no logic in this class; whatever sets them
        /// decides what they mean.
        /// </summary>
        public bool ver_modificar { get; set; }
        public bool ver_eliminar { get; set; }
        public bool ver_firmar { get; set; }
        public string titulo { get; set; }
        public string ubicacion { get; set; }
        public bool ver_ubicacion { get; set; }
        public bool ver_actividad { get; set; }
        public bool ver_origen { get; set; }
        public bool ver_adjunto { get; set; }
        public string sincr_color { get; set; }

        /// <summary>
        /// Each child list is a public field created empty per instance; the lc_pro_orden_ubicacion
        /// rows carry a further nested list of their own.
        /// </summary>
        public List<lc_pro_orden_actividad> lst_lc_pro_orden_actividad = new List<lc_pro_orden_actividad>();
        public List<lc_pro_orden_personal> lst_lc_pro_orden_personal = new List<lc_pro_orden_personal>();
        public List<lc_pro_orden_ubicacion> lst_lc_pro_orden_ubicacion = new List<lc_pro_orden_ubicacion>();
    }
}
