/*
 * Holds a roc record for a company and unit. It carries period, company, area, place, line, task,
 * shift, third party, role, evaluator, supervisor and user, each code with its display text. It
 * also holds totals for the safe, low, medium, high and not-applicable categories and for a1
 * through a6, plus GPS and sync fields. Two list fields hold the detail rows and the behavior
 * rows. These reuse cod_empresa, cod_unidad and cod_roc, and callers fill them.
 */
using System.Collections.Generic;


using SQLite; //PrimaryKey, AutoIncrement



namespace valrarex.Data.ORM
{
    public class lc_pro_roc : lc_tabla_base
    {
        //... Columnas de tabla

        [PrimaryKey]
        public string cod_empresa { get; set; }

        [PrimaryKey]
        public string cod_unidad { get; set; }

        [PrimaryKey]
        public string cod_roc { get; set; }

        public string fec_roc { get; set; }

        public string cod_periodo { get; set; }

        public string cod_compania { get; set; }

        public string nom_compania { get; set; }

        public string cod_area { get; set; }

        public string nom_area { get; set; }

        public string cod_lugar { get; set; }

        public string nom_lugar { get; set; }

        public string des_lugar { get; set; }

        public string des_linea { get; set; }

        public string des_tarea { get; set; }

        public string cod_turno { get; set; }

        public string nom_turno { get; set; }

        public string cod_tercero { get; set; }

        public string nom_tercero { get; set; }

        public string des_tercero { get; set; }

        public string cod_cargo { get; set; }

        public string nom_cargo { get; set; }

        public string des_cargo { get; set; }

        public string nom_periodo { get; set; }

        /// <summary>
        /// The tot_ counters are stored ints. Nothing here sums them from the behavior rows' num_
        /// fields, so callers keep them in step.
        /// </summary>
        public int tot_compseguro { get; set; }

        public int tot_bajo { get; set; }

        public int tot_medio { get; set; }

        public int tot_alto { get; set; }

        public int tot_noaplica { get; set; }

        /// <summary>
        /// tot_a1 to tot_a6 match the num_a1 to num_a6 fields on each behavior row by name.
        /// </summary>
        public int tot_a1 { get; set; }

        public int tot_a2 { get; set; }

        public int tot_a3 { get; set; }

        public int tot_a4 { get; set; }

        public int tot_a5 { get; set; }

        public int tot_a6 { get; set; }

        public string cod_evaluador { get; set; }

        public string nom_evaluador { get; set; }

        public string cod_supervisor { get; set; }

        public string nom_supervisor { get; set; }

        public string cod_usuario{ get; set; }

        public string titulo { get; set; }

        public string retorno { get; set; }

        public string hora { get; set; }

        /// <summary>
        /// Latitude and longitude are decimals. Zero means either a real position or one that was
        /// never set.
        /// </summary>
        public decimal latitud { get; set; }

        public decimal longitud { get; set; }

        /// <summary>
        /// sincronizado and procesando are independent bools, and sincr_color is a separate stored
        /// string.
        /// </summary>
        public bool sincronizado { get; set; }

        public bool procesando { get; set; }

        public string sincr_color { get; set; }

        /// <summary>
        /// Both lists are initialized public fields, so they start empty and never null on a new
        /// instance.
        /// </summary>
        public List<lc_pro_roc_detalle> lst_lc_pro_roc_detalle = new List<lc_pro_roc_detalle>();

        public List<lc_pro_roc_comportamiento> lst_lc_pro_roc_comportamiento = new List<lc_pro_roc_comportamiento>();
    }
}
