/*
 * Wide record in which most cod_ fields are paired with a nom_ display text. It also carries the
 * sincronizado and procesando flags and a decimal por_avance. It owns four child lists of
 * lc_pro_evidencia, lc_pro_coordenada, lc_pro_participante and lc_pro_tarea rows. From
 * lc_tabla_base it inherits the request-context strings, the error pair and the [Ignore] counters.
 */
using System.Collections.Generic;

namespace valrarex.Data.ORM
{
    public class lc_pro_hallazgo : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_unidad { get; set; }
        public string cod_hallazgo { get; set; }
        public string cod_modulo { get; set; }
        public string cod_referencia { get; set; }
        public string titulo { get; set; }
        public string cod_tblocurrenciatipo { get; set; }
        public string niv_color { get; set; }
        public string nom_tblnivelriesgo { get; set; }
        public bool sincronizado { get; set; }
        public string gen_pare { get; set; }
        public string fec_hallazgo { get; set; }
        public string cod_hallazgoclase { get; set; }
        public string cod_tblnivelriesgo { get; set; }
        public string cod_pertenencia { get; set; }
        public string cod_periodo { get; set; }
        public string cod_estado { get; set; }
        public string cod_ocurrencia { get; set; }
        public string des_hallazgo { get; set; }
        public string cod_sisgestion { get; set; }
        public string cod_tipoubicacion { get; set; }
        public string cod_labor { get; set; }
        public string cod_lugar { get; set; }
        public string cod_equipo { get; set; }
        public string cod_personal { get; set; }
        /// <summary>
        /// por_avance is a decimal, while the i_avance counters inherited from lc_tabla_base are
        /// ints; nothing in this class converts one into the other.
        /// </summary>
        public decimal por_avance { get; set; }
        public string nom_hallazgoclase { get; set; }
        public string nom_pertenencia { get; set; }
        public string nom_estado { get; set; }
        public string nom_ocurrencia { get; set; }
        public string nom_tblocurrenciatipo { get; set; }
        public string nom_sisgestion { get; set; }
        public string nom_tipoubicacion { get; set; }
        public string nom_labor { get; set; }
        public string nom_lugar { get; set; }
        public string nom_equipo { get; set; }
        public string nom_ubicacion { get; set; }
        public string nom_personal { get; set; }
        public string nom_modulo { get; set; }
        public string des_origen { get; set; }
        public string ver_clase { get; set; }
        /// <summary>
        /// The three *tipo codes sit beside cod_labor, cod_lugar and cod_equipo but are kept
        /// independently; nothing here keeps them consistent.
        /// </summary>
        public string cod_labortipo { get; set; }
        public string cod_lugartipo { get; set; }
        public string cod_equipotipo { get; set; }
        public bool procesando { get; set; }
        public string cod_riesgo { get; set; }
        public string nom_riesgo { get; set; }

        /// <summary>
        /// All four lists are public fields, separate from the property columns, and each new
        /// instance starts with its own empty, non-null list.
        /// </summary>
        public List<lc_pro_evidencia> lst_lc_pro_evidencia = new List<lc_pro_evidencia>();
        public List<lc_pro_coordenada> lst_lc_pro_coordenada = new List<lc_pro_coordenada>();
        public List<lc_pro_participante> lst_lc_pro_participante = new List<lc_pro_participante>();
        public List<lc_pro_tarea> lst_lc_pro_tarea = new List<lc_pro_tarea>();
    }
}
