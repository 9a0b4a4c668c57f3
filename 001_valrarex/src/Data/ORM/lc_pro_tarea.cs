/*
 * Record with string codes and nom_ display texts, start and end strings, a decimal por_avance,
 * several flags and option fields, and three child lists. pg_lnControl builds a new one in
 * VarGlobal.pro_tarea, linking it to a record and one of its control lines. It inherits the
 * lc_tabla_base columns.
 */
using System.Collections.Generic;

namespace valrarex.Data.ORM
{
    public class lc_pro_tarea : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_unidad { get; set; }
        public string cod_tarea { get; set; }
        public bool sincronizado { get; set; }
        /// <summary>
        /// cod_modulo together with cod_referencia point at the parent record; pg_lnControl sets
        /// them to "VE" and the cod_veoregistro.
        /// </summary>
        public string cod_referencia { get; set; }
        public string cod_modulo { get; set; }
        public string ret_titulo { get; set; }
        public string ini_tarea { get; set; }
        public string fin_tarea { get; set; }
        public string cod_periodo { get; set; }
        public string sol_personal { get; set; }
        public string eje_personal { get; set; }
        public string des_tarea { get; set; }
        /// <summary>
        /// pg_lnControl sets this to an empty string, not null, when it creates a task.
        /// </summary>
        public string cod_modulo_2do { get; set; }
        public string cod_tipoubicacion { get; set; }
        public string cod_labor { get; set; }
        public string cod_lugar { get; set; }
        public string cod_equipo { get; set; }
        public decimal por_avance { get; set; }
        public string des_avance { get; set; }
        public string cod_estado { get; set; }
        public string cod_tareatipo { get; set; }
        public string cod_tareaflujo { get; set; }
        public int num_referencia { get; set; }
        public string cod_riesgo { get; set; }
        public string cod_tblnivelriesgo { get; set; }
        /// <summary>
        /// Set from the control line that caused the task, together with its name, risk code and
        /// risk name.
        /// </summary>
        public string cod_lncontrol { get; set; }
        public int dia_tarea { get; set; }
        public string nom_periodo { get; set; }
        public string nom_sol_personal { get; set; }
        public string nom_eje_personal { get; set; }
        public string nom_tareatipo { get; set; }
        public string nom_tareaflujo { get; set; }
        public string nom_modulo { get; set; }
        public string nom_tipoubicacion { get; set; }
        public string nom_ubicacion { get; set; }
        public string nom_labor { get; set; }
        public string nom_lugar { get; set; }
        public string nom_equipo { get; set; }
        public string nom_estado { get; set; }
        public string des_origen { get; set; }
        public string cod_opcion { get; set; }
        public string nom_opcion { get; set; }
        public int can_opcion { get; set; }
        public string ver_opcion { get; set; }
        public string mis_opcion { get; set; }
        public string com_avance { get; set; }
        public int eta_estado { get; set; }
        public bool procesando { get; set; }
        public string nom_riesgo { get; set; }
        public string titulo { get; set; }
        public string nom_lncontrol { get; set; }
        public string nom_tblnivelriesgo { get; set; }
        /// <summary>
        /// Holds the name of a page class as a string; pg_lnControl stores pg_pro_veopets_mnt when
        /// cod_veoclase is "PT" and pg_pro_veoregistro_mnt otherwise.
        /// </summary>
        public string ret_hijo { get; set; }
        public string s_comando { get; set; }
        public string fecha { get; set; }
        public bool coment_boton { get; set; }
        public string btn_opcion { get; set; }
        public bool ena_boton { get; set; }
        public bool ver_btnAtender { get; set; }
        public string niv_color { get; set; }
        public string retorno { get; set; }
        public string nom_unidad { get; set; }

        /// <summary>
        /// Each list is a public field created empty per instance, so nothing starts null.
        /// </summary>
        public List<lc_pro_evidencia> lst_lc_pro_evidencia = new List<lc_pro_evidencia>();
        public List<lc_pro_avance> lst_lc_pro_avance = new List<lc_pro_avance>();
        public List<lc_pro_estado> lst_lc_pro_estado = new List<lc_pro_estado>();
    }
}
