/*
 * Record of string codes and nom_ display texts, sincronizado and procesando flags, eleven int
 * slots s00 to s10 and a list of detail lines. pg_lnControl reads the date, template name, title
 * and lines from it, and reads the lines sorted by ord_lndetalle. It inherits the lc_tabla_base
 * columns.
 */
using System.Collections.Generic;

namespace valrarex.Data.ORM
{
    public class lc_pro_saferegistro : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_unidad { get; set; }
        public string cod_saferegistro { get; set; }
        public bool sincronizado { get; set; }
        public string fec_saferegistro { get; set; }
        public string cod_safeplantilla { get; set; }
        public string des_safeplantilla { get; set; }
        public string cod_tipoubicacion { get; set; }
        public string cod_sisgestion { get; set; }
        public string cod_turno { get; set; }
        public string cod_labor { get; set; }
        public string cod_lugar { get; set; }
        public string cod_equipo { get; set; }
        public string cod_evaluador { get; set; }
        /// <summary>
        /// Eleven numbered int slots, s00 through s10; no logic in this class fills them or ties
        /// them to the detail lines.
        /// </summary>
        public int s00_lndetalle { get; set; }
        public int s01_lndetalle { get; set; }
        public int s02_lndetalle { get; set; }
        public int s03_lndetalle { get; set; }
        public int s04_lndetalle { get; set; }
        public int s05_lndetalle { get; set; }
        public int s06_lndetalle { get; set; }
        public int s07_lndetalle { get; set; }
        public int s08_lndetalle { get; set; }
        public int s09_lndetalle { get; set; }
        public int s10_lndetalle { get; set; }
        public string com_saferegistro { get; set; }
        public string fil_saferegistro { get; set; }
        public string nom_evaluador { get; set; }
        public string nom_equipo { get; set; }
        public string nom_labor { get; set; }
        public string nom_lugar { get; set; }
        public string nom_sisgestion { get; set; }
        public string nom_turno { get; set; }
        public string nom_tipoubicacion { get; set; }
        public string nom_ubicacion { get; set; }
        public string nom_safeplantilla { get; set; }
        public bool procesando { get; set; }
        public string sincr_color { get; set; }
        public string titulo { get; set; }
        public string retorno { get; set; }
        /// <summary>
        /// hora is kept as a separate string alongside the string fec_saferegistro.
        /// </summary>
        public string hora { get; set; }

        /// <summary>
        /// Public field, starts empty per instance. pg_lnControl sorts this list by ord_lndetalle
        /// and counts it to get the number of pages.
        /// </summary>
        public List<lc_pro_saferegistro_lndetalle> lst_lc_pro_saferegistro_lndetalle = new List<lc_pro_saferegistro_lndetalle>();
    }
}
