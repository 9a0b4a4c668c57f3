/*
 * Same shape as lc_acc_unidad_sisgestion: four string properties, each null until assigned, with
 * no base class.
 */
namespace valrarex.Data.ORM
{
    public class lc_acc_unidad_tipoubicacion
    {
        public string cod_empresa { get; set; }
        public string cod_unidad { get; set; }
        public string cod_tipoubicacion { get; set; }
        public string nom_tipoubicacion { get; set; }

    }
}
