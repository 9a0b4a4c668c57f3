
/*
 * Holds one person linked to an order, with name, email, role code and name, signature bytes and a
 * sync flag.
 */
using SQLite; //PrimaryKey, AutoIncrement


namespace valrarex.Data.ORM
{
    public class lc_pro_orden_personal : lc_tabla_base
    {
        //... Columnas de tabla

        [PrimaryKey]
        public string cod_empresa { get; set; }

        [PrimaryKey]
        public string cod_orden { get; set; }

        [PrimaryKey]
        public string cod_personal { get; set; }

        public string nom_personal { get; set; }
        
        public string eml_personal { get; set; }
        
        /// <summary>
        /// firma stores the signature as raw bytes. A null value and an empty array are both
        /// possible and are not told apart here.
        /// </summary>
        public byte[] firma { get; set; }
        
        public string cod_cargo { get; set; }

        public string nom_cargo { get; set; }

        public bool sincronizado { get; set; }
    }
}
