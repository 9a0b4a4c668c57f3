/*
 * Stored user row; at startup App reads one through ListarUno, copies its cod_usuario into
 * VarGlobal.cod_usuario, and opens pg_login when none exists.
 */
namespace valrarex.Data.ORM
{
    public class lc_acc_usuario : lc_tabla_base
    {
        public string cod_usuario { get; set; }
        public string cod_empresa { get; set; }
        public string cod_personal { get; set; }
        public bool syn_auxiliar { get; set; }
        public string tip_tabla { get; set; }
        public string cod_movil { get; set; }
        public string cod_anio { get; set; }
        public string cla_usuario { get; set; }
    }
}
