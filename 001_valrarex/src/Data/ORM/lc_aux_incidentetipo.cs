/*
 * Repeats the five fields of lc_aux_incidenteclase and adds cod_incidentetipo and
 * nom_incidentetipo; the copies are plain settable strings, so nothing here keeps them in step
 * with that type.
 */
namespace valrarex.Data.ORM
{
    public class lc_aux_incidentetipo : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_sisgestion { get; set; }
        public string cod_incidenteclase { get; set; }
        public string cod_incidentetipo { get; set; }
        public string nom_incidenteclase { get; set; }
        public string nom_incidentetipo { get; set; }
        public string nom_sisgestion { get; set; }
    }
}
