/*
 * Parent row over lc_tabla_base holding flat strings and numbers, with copied names beside codes,
 * sync flags, and two child lists that exist from construction.
 */
namespace valrarex.Data.ORM
{
    using System.Collections.Generic;

    public class lc_pro_capacitacion : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_unidad { get; set; }
        public string cod_capacitacion { get; set; }
        /// <summary>
        /// fec_capacitacion and hor_capacitacion are strings, so no date or time parsing happens
        /// here; hora below is a separate field.
        /// </summary>
        public string fec_capacitacion { get; set; }
        public string hor_capacitacion { get; set; }
        public string cod_periodo { get; set; }
        /// <summary>
        /// A decimal amount paired with cod_tiempo; the same cod_tiempo name appears on
        /// lc_glb_tiempo.
        /// </summary>
        public decimal can_tiempo { get; set; }
        public string cod_tiempo { get; set; }
        public string nom_tiempo { get; set; }

        public string cod_capacitaciontipo { get; set; }
        public string nom_capacitaciontipo { get; set; }

        public string cod_curso { get; set; }
        public string tit_curso { get; set; }

        public string tip_instructor { get; set; }
        public string cod_instructor { get; set; }
        public string nom_instructor { get; set; }
        public string ext_instructor { get; set; }
        public string com_capacitacion { get; set; }
        /// <summary>
        /// Stored separately and not kept equal to the count of lst_lc_pro_capacitacion_personal.
        /// </summary>
        public int can_personal { get; set; }

        public string cod_lugar { get; set; }
        public string nom_lugar { get; set; }
        public string des_lugar { get; set; }
        public string cod_usuario { get; set; }

        public string titulo { get; set; }
        public string retorno { get; set; }
        public string hora { get; set; }
        /// <summary>
        /// latitud and longitud default to 0, so an unset position reads as 0,0.
        /// </summary>
        public decimal latitud { get; set; }
        public decimal longitud { get; set; }
        /// <summary>
        /// sincronizado and procesando are independent; sincr_color is a plain string not derived
        /// from them.
        /// </summary>
        public bool sincronizado { get; set; }
        public bool procesando { get; set; }
        public string sincr_color { get; set; }

        public List<lc_pro_capacitacion_personal> lst_lc_pro_capacitacion_personal = new List<lc_pro_capacitacion_personal>();
        public List<lc_pro_evidencia> lst_lc_pro_evidencia = new List<lc_pro_evidencia>();
    }
}
