/*
 * Plain counter row, not based on lc_tabla_base, with four int counts for a cod_empresa,
 * cod_personal and nom_etapa.
 */
namespace valrarex.Data.ORM
{
    public class lc_rep_tarea
    {
        public string cod_empresa { get; set; }
        public string cod_personal { get; set; }
        public string nom_etapa { get; set; }
        public int num_total { get; set; }
        public int num_vencido { get; set; }
        public int num_hoy { get; set; }
        public int num_proximo { get; set; }
    }
}
