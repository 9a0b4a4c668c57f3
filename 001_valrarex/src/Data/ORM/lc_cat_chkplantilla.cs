/*
 * Row over lc_tabla_base made of string settings and one int, grouped by blank lines into
 * identifying fields, three tit_ strings and tit_chkcontrol.
 */
namespace valrarex.Data.ORM
{
    public class lc_cat_chkplantilla : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_chkplantilla { get; set; }
        public string nom_chkplantilla { get; set; }
        public string cod_tipoubicacion { get; set; }
        public string nom_tipoubicacion { get; set; }
        /// <summary>
        /// An int that reads 0 when never set.
        /// </summary>
        public int par_chkplantilla { get; set; }
        /// <summary>
        /// eva_personal, ver_ubicacion and ver_cumplimiento are strings, not bools, so this class
        /// does not limit their values.
        /// </summary>
        public string eva_personal { get; set; }
        public string ver_ubicacion { get; set; }
        public string ver_cumplimiento { get; set; }

        public string tit_cumple { get; set; }
        public string tit_nocumple { get; set; }
        public string tit_noaplica { get; set; }

        public string tit_chkcontrol { get; set; }
    }
}
