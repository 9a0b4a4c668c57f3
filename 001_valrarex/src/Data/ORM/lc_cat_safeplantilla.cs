/*
 * Parent row over lc_tabla_base with code and name pairs for tipoubicacion and sisgestion, and a
 * detail list that exists from construction.
 */
namespace valrarex.Data.ORM
{
    using System.Collections.Generic;

    public class lc_cat_safeplantilla : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_safeplantilla { get; set; }
        public string nom_safeplantilla { get; set; }
        public string des_safeplantilla { get; set; }
        public string cod_tipoubicacion { get; set; }
        public string nom_tipoubicacion { get; set; }
        public string cod_sisgestion { get; set; }
        public string nom_sisgestion { get; set; }

        /// <summary>
        /// An int that reads 0 when never set.
        /// </summary>
        public int par_safeplantilla { get; set; }

        /// <summary>
        /// A public field, not a property; the list starts empty and is never null unless it is
        /// reassigned.
        /// </summary>
        public List<lc_cat_safeplantilla_lndetalle> lst_lndetalle = new List<lc_cat_safeplantilla_lndetalle>();
    }
}
