/*
 * Holds one participant of an iperccon record, with name, observation, actor code and name, and an
 * optional signature.
 */
using SQLite;

namespace valrarex.Data.ORM
{
    public class lc_pro_iperccon_personal : lc_tabla_base
    {
        //... Columnas de tabla

        [PrimaryKey]
        public string cod_empresa { get; set; }

        [PrimaryKey]
        public string cod_iperccon { get; set; }

        [PrimaryKey]
        public string cod_personal { get; set; }

        public string nom_personal { get; set; }

        public string obs_personal { get; set; }

        public bool firmado { get; set; }

        /// <summary>
        /// The signature bytes are stored as a byte array next to tip_firma, a string, and
        /// tam_firma, a decimal. firmado is a separate bool that nothing ties to whether dat_firma
        /// holds data.
        /// </summary>
        public byte[] dat_firma { get; set; }

        public string tip_firma { get; set; }

        public decimal tam_firma { get; set; }

        public string cod_actor { get; set; }

        public string nom_actor { get; set; }
    }
}
