/*
 * Holds one lc_pro_iperccon record as plain auto-properties plus four child lists:
 * lst_lc_pro_iperccon_personal, lst_lc_pro_iperccon_evalua, lst_lc_pro_iperccon_safestart and
 * lst_lc_pro_iperccon_listaiper. The class runs no logic, so every field keeps what callers assign
 * and starts at its default. Nothing makes the child rows agree with the parent's cod_empresa or
 * cod_iperccon.
 */
using System.Collections.Generic;

namespace valrarex.Data.ORM
{
    public class lc_pro_iperccon : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_unidad { get; set; }
        public string nom_unidad { get; set; }
        public string cod_iperccon { get; set; }
        /// <summary>
        /// fec_iperccon and hor_iperccon are strings, so assigning them does no date or time
        /// parsing or format check.
        /// </summary>
        public string fec_iperccon { get; set; }
        public string cod_periodo { get; set; }
        public string cod_tipoubicacion { get; set; }
        /// <summary>
        /// Each of these cod_ fields has a nom_ partner further down, such as cod_labor with
        /// nom_labor and cod_equipo with nom_equipo. They are set separately, so changing a code
        /// does not refresh its name.
        /// </summary>
        public string cod_labor { get; set; }
        public string cod_lugar { get; set; }
        public string cod_equipo { get; set; }
        public string cod_labortipo { get; set; }
        public string cod_lugartipo { get; set; }
        public string cod_equipotipo { get; set; }
        public string nom_tipoubicacion { get; set; }
        public string nom_ubicacion { get; set; }
        public string nom_labor { get; set; }
        public string nom_lugar { get; set; }
        public string nom_equipo { get; set; }
        public string nom_periodo { get; set; }
        public string gen_pare { get; set; }
        public string cod_actividad { get; set; }
        public string nom_actividad { get; set; }
        public string des_actividad { get; set; }
        public string cod_personal { get; set; }
        public string nom_personal { get; set; }
        public string nom_area_personal { get; set; }
        public string cod_estado { get; set; }
        public string nom_estado { get; set; }
        public string des_estado { get; set; }
        public string adj_iperccon { get; set; }
        public string cod_turno { get; set; }
        public string nom_turno { get; set; }
        public string cod_supervisor { get; set; }
        public string nom_supervisor { get; set; }
        public string hor_iperccon { get; set; }
        public string equ_iperccon { get; set; }
        public string her_iperccon { get; set; }
        public string mat_iperccon { get; set; }
        public string titulo { get; set; }
        /// <summary>
        /// sincr_color is a separate string: the class does not derive it from sincronizado or
        /// procesando, which both start false.
        /// </summary>
        public string sincr_color { get; set; }
        public bool sincronizado { get; set; }
        public bool procesando { get; set; }
        public string ubicacion { get; set; }

        /// <summary>
        /// These five flags start false and the class never sets them, so a new instance reports
        /// all of them as false until assigned.
        /// </summary>
        public bool ver_modificar { get; set; }
        public bool ver_eliminar { get; set; }

        public bool ver_firmar { get; set; }
        public bool gen_firmar { get; set; }

        public bool ver_adjunto { get; set; }

        public string des_tarea { get; set; }
        public string cla_tarea { get; set; }
        public string nom_cla_tarea { get; set; }
        public string des_orden { get; set; }
        public string des_pets { get; set; }
        public string des_elaborar { get; set; }
        public string des_ubicacion { get; set; }
        public string sel_requiere { get; set; }
        public string nom_sel_requiere { get; set; }
        public string sel_revision { get; set; }
        public string nom_sel_revision { get; set; }




        /// <summary>
        /// These are public fields rather than properties, so reflection over properties misses
        /// them. Each starts as an empty list, not null, but any caller can replace it.
        /// </summary>
        public List<lc_pro_iperccon_personal> lst_lc_pro_iperccon_personal = new List<lc_pro_iperccon_personal>();

        public List<lc_pro_iperccon_evalua> lst_lc_pro_iperccon_evalua = new List<lc_pro_iperccon_evalua>();

        public List<lc_pro_iperccon_safestart> lst_lc_pro_iperccon_safestart = new List<lc_pro_iperccon_safestart>();

        public List<lc_pro_iperccon_listaiper> lst_lc_pro_iperccon_listaiper = new List<lc_pro_iperccon_listaiper>();

        public lc_pro_iperccon()
        {

        }
    }
}
