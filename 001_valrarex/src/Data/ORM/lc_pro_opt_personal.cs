/*
 * Holds one staff member assigned to an opt, with name, task capability and action, and task
 * experience code and name.
 */
using SQLite;

namespace valrarex.Data.ORM
{
    public class lc_pro_opt_personal : lc_tabla_base
    {
        //... Columnas de tabla

        [PrimaryKey]
        public string cod_empresa { get; set; }

        [PrimaryKey]
        public string cod_opt { get; set; }

        [PrimaryKey]
        public string cod_personal { get; set; }

        public string nom_personal { get; set; }

        /// <summary>
        /// cap_tarea and acc_tarea are free strings with no fixed set of values in this class.
        /// </summary>
        public string cap_tarea { get; set; }

        public string acc_tarea { get; set; }

        public string cod_tblexptarea { get; set; }

        public string nom_tblexptarea { get; set; }

        /// <summary>
        /// titulo and retorno are plain strings stored with the row, the same names as on
        /// lc_pro_opt.
        /// </summary>
        public string titulo { get; set; }

        public string retorno { get; set; }
    }
}
