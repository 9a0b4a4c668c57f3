namespace valrarex.Vistas
{
    // Pedido de correo a la Web API ("correo")
    public class wa_correo
    {
        public string cod_empresa { get; set; }
        public string cod_unidad { get; set; }
        public string cod_modulo { get; set; }
        public string cod_referencia { get; set; }
        public string gen_pare { get; set; }
        public string usuario { get; set; }
        public string comando { get; set; }
    }
}
