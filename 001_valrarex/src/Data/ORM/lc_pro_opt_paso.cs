
/*
 * Holds one step of an opt record, identified by company, unit, opt code and step number. It
 * stores weight, answer counters, observation, name, basic cause, state and error codes with
 * names, and a second set of derived display fields.
 */
using SQLite; //PrimaryKey, AutoIncrement


namespace valrarex.Data.ORM
{
    public class lc_pro_opt_paso : lc_tabla_base
    {
        //... Columnas de tabla

        [PrimaryKey]
        public string cod_empresa { get; set; }

        [PrimaryKey]
        public string cod_unidad { get; set; }

        [PrimaryKey]
        public string cod_opt { get; set; }
        
        /// <summary>
        /// num_paso is the int that orders and identifies steps within one opt.
        /// </summary>
        [PrimaryKey]
        public int num_paso { get; set; }

        /// <summary>
        /// pes_paso is an int weight per step. Nothing in this class applies it to the counters.
        /// </summary>
        public int pes_paso { get; set; }

        public int cum_paso { get; set; }

        public int noc_paso { get; set; }

        public int noa_paso { get; set; }

        public string obs_paso { get; set; }

        public string nom_paso { get; set; }

        public string rea_paso { get; set; }

        public string cod_causabas { get; set; }

        public string nom_causabas { get; set; }

        public string cod_tblestado { get; set; }

        public string nom_tblestado { get; set; }

        public string cod_tblerror { get; set; }

        public string nom_tblerror { get; set; }

        //... Columnas calculadas
        public bool b_cum_paso { get; set; }

        /// <summary>
        /// The b_ flags mirror the cum, noc and noa counters as bools. Nothing keeps them in step
        /// with the int values.
        /// </summary>
        public bool b_noc_paso { get; set; }

        public bool b_noa_paso { get; set; }

        /// <summary>
        /// ib_check, ib_check_nc and ib_check_na are strings set by callers for each of the three
        /// answer states.
        /// </summary>
        public string ib_check { get; set; }

        public string ib_check_nc { get; set; }

        public string ib_check_na { get; set; }

        /// <summary>
        /// The s_ strings are text forms of the counters and are filled independently of them.
        /// </summary>
        public string s_cum_paso { get; set; }

        public string s_noc_paso { get; set; }

        public string s_noa_paso { get; set; }

        public bool b_obs_paso { get; set; }

        /// <summary>
        /// b_disabled is a stored bool with no logic behind it here.
        /// </summary>
        public bool b_disabled { get; set; }

        [AutoIncrement]
        public int id { get; set; }
    }
}
