
/*
 * Holds one activity of an order, identified by company, order code and activity number, with
 * labor, hours, minutes, description and a sync flag.
 */
using SQLite; //PrimaryKey, AutoIncrement


namespace valrarex.Data.ORM
{
    public class lc_pro_orden_actividad : lc_tabla_base
    {
        //... Columnas de tabla

        [PrimaryKey]
        public string cod_empresa { get; set; }

        [PrimaryKey]
        public string cod_orden { get; set; }

        [PrimaryKey]
        public int num_actividad { get; set; }
                
        public string des_labor { get; set; }

        /// <summary>
        /// Hours and minutes are separate strings, so any duration arithmetic requires parsing
        /// both.
        /// </summary>
        public string hor_actividad { get; set; }

        public string min_actividad { get; set; }

        public string des_actividad { get; set; }

        public bool sincronizado { get; set; }
    }
}
