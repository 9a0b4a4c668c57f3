/*
 * Confirms a person's identity before signing. It shows the code and name of a stored staff member
 * and compares the entered user and key against that record's email and document number. On a
 * match it pushes the signature page for that code; otherwise it shows an error popup held in
 * VarGlobal._mensaje. Hardware back is disabled, so the page is left through Validar or Salir.
 */
using System;
using System.Linq;
using valrarex.Data.DataLite;
using valrarex.Recursos;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Extensions;

namespace valrarex.Pages.Popup
{
    // El participante valida sus credenciales (correo y N° de documento del personal descargado) antes de firmar
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_credencial : ContentPage
    {
        public pg_credencial(string cod_personal)
        {
            InitializeComponent();
            OnBackButtonPressed();
            lbNombre.FontSize = VarGlobal.i_contenido;
            lbUsuario.FontSize = VarGlobal.i_etiqueta;
            edUsuario.FontSize = VarGlobal.i_contenido;
            lbClave.FontSize = VarGlobal.i_etiqueta;
            edClave.FontSize = VarGlobal.i_contenido;
            lbCodigo.Text = cod_personal;

            var personal = new lc_cat_personal_Data().Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_personal == cod_personal).FirstOrDefault();
            // An unknown code leaves the name blank; the page still opens, and validation will
            // fail because no record is found.
            lbNombre.Text = personal == null ? "" : personal.nom_personal;
        }
        protected override bool OnBackButtonPressed()
        {
            return true;
        }
        private async void btnValidar_Clicked(object sender, EventArgs e)
        {
            // The record is looked up again from the code label instead of reusing the one found
            // in the constructor.
            var personal = new lc_cat_personal_Data().Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_personal == lbCodigo.Text.Trim()).FirstOrDefault();
            string s_usuario = (edUsuario.Text ?? "").Trim();
            string s_clave = (edClave.Text ?? "").Trim();

            // The email is compared trimmed and case-insensitively, the document number trimmed
            // but exactly. Nulls on the record side count as empty strings.
            if (personal != null && string.Equals((personal.eml_personal ?? "").Trim(), s_usuario, StringComparison.OrdinalIgnoreCase)
                && (personal.num_personal ?? "").Trim() == s_clave)
            {
                await Navigation.PushAsync(new pg_firma(lbCodigo.Text.Trim()) { Title = "Firmar" });
            }
            else
            {
                VarGlobal._mensaje = new pg_mensaje(new ent_mensaje
                {
                    tip_mensaje = "ERR",
                    tit_mensaje = "Error de validación",
                    tex_mensaje = "Credenciales incorrectas"
                });
                await Navigation.PushPopupAsync(VarGlobal._mensaje);
            }
        }
        private async void btnSalir_Clicked(object sender, EventArgs e)
        {
            // Only "IC" has a return target; for any other module this button does nothing.
            switch (VarGlobal.cod_modulo_ret)
            {
                case "IC":
                    await Navigation.PushAsync(new valrarex.Pages.Procesos.pg_pro_iperccon_mnt("B") { Title = VarGlobal.pro_iperccon.titulo });
                    break;
            }
        }
    }
}
