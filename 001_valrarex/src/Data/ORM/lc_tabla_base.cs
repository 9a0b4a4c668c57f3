/*
 * Base columns shared by the row classes: request-context strings and an error flag with a
 * message, plus five int values that SQLite-net's [Ignore] keeps out of the table.
 */
using SQLite;

namespace valrarex.Data.ORM
{
    public class lc_tabla_base
    {
        //... Columnas que viajan a la Web API
        public string usuario { get; set; }

        public string ip { get; set; }

        public string estado { get; set; }

        public string comando { get; set; }

        public string usu_crea { get; set; }

        public bool b_error { get; set; }

        public string s_error { get; set; }

        //... Columnas calculadas
        [Ignore]
        public int int_etiqueta { get; set; }

        [Ignore]
        public int int_contenido { get; set; }

        [Ignore]
        public int i_avance { get; set; }

        [Ignore]
        public int i_avance_ini { get; set; }

        [Ignore]
        public int i_avance_fin { get; set; }
    }
}
