
/*
 * Holds one safestart entry of an iperccon record, identified by company, iperccon code and
 * cod_tblsafestart, with one mark string.
 */
using SQLite;


namespace valrarex.Data.ORM
{
    public class lc_pro_iperccon_safestart : lc_tabla_base
    {
        //... Columnas de tabla

        [PrimaryKey]
        public string cod_empresa { get; set; }

        [PrimaryKey]
        public string cod_iperccon { get; set; }

        [PrimaryKey]
        public string cod_tblsafestart { get; set; }

        /// <summary>
        /// The mark is kept as free text, with no type or range check in this class.
        /// </summary>
        public string mar_tblsafestart { get; set; }

    }
}
