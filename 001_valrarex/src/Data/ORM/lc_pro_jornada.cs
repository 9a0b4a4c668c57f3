
/*
 * Holds one work-day row for a unit. It pairs each segment, operation, service and person code
 * with its display name, and adds date, start and end time, comment and order number.
 */
using SQLite; //PrimaryKey, AutoIncrement


namespace valrarex.Data.ORM
{
    public class lc_pro_jornada : lc_tabla_base
    {
        //... Columnas de tabla
        [PrimaryKey]
        public string cod_empresa { get; set; }

        [PrimaryKey]
        public string cod_unidad { get; set; }

        public string nom_unidad { get; set; }

        [PrimaryKey]
        public string cod_jornada { get; set; }

        /// <summary>
        /// The date and both times are strings, so any sorting or comparison on them is textual
        /// unless a caller parses them first.
        /// </summary>
        public string fec_jornada { get; set; }

        public string ini_jornada { get; set; }

        public string fin_jornada { get; set; }

        public string cod_personal { get; set; }

        public string nom_personal { get; set; }
        
        
        public string cod_tblsegmento { get; set; }

        public string nom_tblsegmento { get; set; }
        
        public string cod_tbloperacion { get; set; }

        public string nom_tbloperacion { get; set; }
        
        public string cod_tblservicio { get; set; }

        public string nom_tblservicio { get; set; }

        public string com_jornada { get; set; }
        
        /// <summary>
        /// num_orden is a string, not a number. Values like "10" and "9" therefore compare as text.
        /// </summary>
        public string num_orden { get; set; }

        /// <summary>
        /// sincronizado marks whether the row has been synced, and sincr_color is a separate string
        /// stored with it. Nothing here sets one from the other.
        /// </summary>
        public bool sincronizado { get; set; }

        public string titulo { get; set; }

        public string sincr_color { get; set; }
    }
}
