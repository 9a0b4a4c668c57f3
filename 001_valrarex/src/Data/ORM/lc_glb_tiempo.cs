/*
 * Two strings; cod_tiempo also appears on lc_pro_capacitacion and its personal rows.
 */
namespace valrarex.Data.ORM
{
    public class lc_glb_tiempo
    {
        public string cod_tiempo { get; set; }
        public string nom_tiempo { get; set; }
    }
}
