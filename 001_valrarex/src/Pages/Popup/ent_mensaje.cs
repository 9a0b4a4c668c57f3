/*
 * Data class built on lc_tabla_base holding one message record: six string properties, a bool and
 * a byte array, with no logic of its own.
 */
using valrarex.Data.ORM;

namespace valrarex.Pages.Popup
{


    public class ent_mensaje: lc_tabla_base
    {
        public string cod_mensaje { get; set; }

        //propiedades
        public string tit_mensaje { get; set; }
        public string tex_mensaje { get; set; }
        public string ico_mensaje { get; set; }
        public string col_mensaje { get; set; }
        public string tip_mensaje { get; set; }
        public bool sel_mensaje { get; set; }
        /// <summary>
        /// Stays null until set, as do the string properties.
        /// </summary>
        public byte[] dat_foto { get; set; }

    }///fin clase
}
