/*
 * Holds an opt record for a company and unit, read from or written to SQLite. It covers period,
 * pets procedure, location, labor, place, equipment, evaluator, type, task type, background, risk
 * level, shift and user, each code with its display name. It also holds answer counters, a
 * percentage, GPS coordinates and sync flags. Three list fields carry the record's steps, staff
 * and questions. The child classes repeat the cod_empresa and cod_opt names, and the steps also
 * repeat cod_unidad. Callers fill and save these lists separately.
 */
using System.Collections.Generic;



using SQLite; //PrimaryKey


namespace valrarex.Data.ORM
{
    public class lc_pro_opt : lc_tabla_base
    {
        //... Columnas de tabla

        [PrimaryKey]
        public string cod_empresa { get; set; }

        [PrimaryKey]
        public string cod_unidad { get; set; }

        [PrimaryKey]
        public string cod_opt { get; set; }

        /// <summary>
        /// fec_opt, like hora, is a string, so date and time handling is left to callers.
        /// </summary>
        public string fec_opt { get; set; }

        public string cod_periodo { get; set; }

        public string cod_pets { get; set; }

        public string cod_tipoubicacion { get; set; }

        public string cod_labor { get; set; }

        public string cod_lugar { get; set; }

        public string cod_equipo { get; set; }

        /// <summary>
        /// cum_opt, noc_opt and noa_opt are int counters and por_opt is a decimal percentage. None
        /// is computed here, so callers must keep them consistent with the step rows.
        /// </summary>
        public int cum_opt { get; set; }

        public int noc_opt { get; set; }

        public int noa_opt { get; set; }

        public decimal por_opt { get; set; }

        public string cer_opt { get; set; }

        public string nom_periodo { get; set; }

        public string nom_pets { get; set; }

        public string nom_tipoubicacion { get; set; }

        public string nom_ubicacion { get; set; }

        public string nom_labor { get; set; }

        public string nom_lugar { get; set; }

        public string nom_equipo { get; set; }

        public string cod_evaluador { get; set; }

        public string nom_evaluador { get; set; }

        public string cod_tbltipo { get; set; }

        public string nom_tbltipo { get; set; }

        public string cod_tbltipotarea { get; set; }

        public string nom_tbltipotarea { get; set; }

        public string cod_tblantecedente { get; set; }

        public string nom_tblantecedente { get; set; }

        public string cod_tblnivelriesgo { get; set; }

        public string nom_tblnivelriesgo { get; set; }

        public string mar_personal { get; set; }

        public string mar_procedimiento { get; set; }

        public string mar_actividad { get; set; }

        public string tar_observada { get; set; }

        public string cod_turno { get; set; }

        public string nom_turno { get; set; }

        public string cod_usuario { get; set; }

        public string titulo { get; set; }

        public string retorno { get; set; }

        public string hora { get; set; }

        /// <summary>
        /// Latitude and longitude are decimals. A zero is indistinguishable from a position that
        /// was never captured.
        /// </summary>
        public decimal latitud { get; set; }

        public decimal longitud { get; set; }

        /// <summary>
        /// sincronizado and procesando are independent bools. A record can be flagged as processing
        /// and as synced at the same time unless callers prevent it.
        /// </summary>
        public bool sincronizado { get; set; }

        public bool procesando { get; set; }

        public string sincr_color { get; set; }

        /// <summary>
        /// The three lists are public fields with initializers, so every new instance starts with
        /// empty, non-null lists that callers can add to directly. Being fields, not properties,
        /// they are not among the columns an ORM that maps properties would store.
        /// </summary>
        public List<lc_pro_opt_paso> lst_lc_pro_opt_paso = new List<lc_pro_opt_paso>();

        /// <summary>
        /// The staff rows for this opt. They match the parent through cod_empresa and cod_opt only.
        /// </summary>
        public List<lc_pro_opt_personal> lst_lc_pro_opt_personal = new List<lc_pro_opt_personal>();

        /// <summary>
        /// The question rows for this opt. They match the parent through cod_empresa and cod_opt.
        /// </summary>
        public List<lc_pro_opt_tblpregunta> lst_lc_pro_opt_tblpregunta = new List<lc_pro_opt_tblpregunta>();
    }
}
