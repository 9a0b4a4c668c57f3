
/*
 * Holds one checklist item of an iperccon record, identified by cod_empresa, cod_iperccon and
 * cod_listaiper. It stores the item's name, comment and group, plus answer counters in both
 * numeric and text form.
 */
using SQLite; //PrimaryKey, AutoIncrement


namespace valrarex.Data.ORM
{
    public class lc_pro_iperccon_listaiper : lc_tabla_base
    {
        //... Columnas de tabla

        [PrimaryKey]
        public string cod_empresa { get; set; }

        [PrimaryKey]
        public string cod_iperccon { get; set; }

        [PrimaryKey]
        public string cod_listaiper { get; set; }

        public string nom_listaiper { get; set; }

        public string com_listaiper { get; set; }

        public string cod_tblgrupolistaiper { get; set; }

        public string nom_tblgrupolistaiper { get; set; }

        /// <summary>
        /// The int counters cum, noc and noa and their s_ string twins are independent properties.
        /// No code here converts one into the other, so callers must update both.
        /// </summary>
        public int cum_listaiper { get; set; }

        public int noc_listaiper { get; set; }

        public int noa_listaiper { get; set; }

        public string s_cum_listaiper { get; set; }

        public string s_noc_listaiper { get; set; }

        public string s_noa_listaiper { get; set; }

        /// <summary>
        /// b_com_listaiper and b_disabled are bool flags stored with the row. Nothing in this class
        /// derives them from the other fields.
        /// </summary>
        public bool b_com_listaiper { get; set; }

        public bool b_disabled { get; set; }
    }
}
