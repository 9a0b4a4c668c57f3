/*
 * Parent row over lc_tabla_base whose step list is created empty with the object, so steps can be
 * appended at once.
 */
namespace valrarex.Data.ORM
{
    using System.Collections.Generic;

    public class lc_cat_pets : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_unidad { get; set; }
        public string cod_pets { get; set; }
        public string nom_pets { get; set; }
        public string tit_pets { get; set; }
        public string cod_tipoubicacion { get; set; }
        public string nom_tipoubicacion { get; set; }
        public string cod_area { get; set; }

        /// <summary>
        /// Public field, not a property; the cod_pets of each child is not checked against this
        /// row's.
        /// </summary>
        public List<lc_cat_pets_paso> lst_paso = new List<lc_cat_pets_paso>();
    }
}
