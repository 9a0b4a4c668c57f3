
/*
 * Holds one numbered detail line of a roc record, with free-text who, what, when and where fields.
 */
using SQLite; //PrimaryKey, AutoIncrement


namespace valrarex.Data.ORM
{
    public class lc_pro_roc_detalle : lc_tabla_base
    {
        //... Columnas de tabla

        [PrimaryKey]
        public string cod_empresa { get; set; }

        [PrimaryKey]
        public string cod_unidad { get; set; }

        [PrimaryKey]
        public string cod_roc { get; set; }

        [PrimaryKey]
        public int num_roc { get; set; }

        /// <summary>
        /// All four descriptions are unvalidated strings, and des_cuando is text rather than a
        /// date.
        /// </summary>
        public string des_quien { get; set; }

        public string des_que { get; set; }
        
        public string des_cuando { get; set; }
        
        public string des_donde { get; set; }
    }
}
