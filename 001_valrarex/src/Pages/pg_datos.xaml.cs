/*
 * Shows and edits the current user's personal record for the company in VarGlobal.cod_empresa,
 * which lc_cat_misdatos_Data loads into the shared VarGlobal.cat_misdatos. The constructor sets
 * font sizes and then fills the controls. After that, each change handler writes its control's
 * value into VarGlobal.cat_misdatos, so that object, not the controls, is what gets saved. Saving
 * runs Validar, computes val_imc, calls Modificar and then navigates to MasterDetailPage1 with
 * "pg_factores". Leaving without saving uses the same navigation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Iconize;
using Rg.Plugins.Popup.Extensions;
using valrarex.Recursos;
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Pages.Popup;
using valrarex.Pages.MasterMenu;

namespace valrarex.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_datos : ContentPage
    {
        /// <summary>
        /// Popup shown while btn_grabar_Clicked saves; Retornar uses its own local instance
        /// instead.
        /// </summary>
        public pg_Loading loadingPage = new pg_Loading();
        public pg_datos()
        {
            InitializeComponent();
            CargarFontSize();
            ListarMisDatos();
        }

        #region "Metodos"
        private void ListarMisDatos()
        {
            lc_cat_misdatos_Data o_Data = new lc_cat_misdatos_Data();
            // Takes the first stored record whose cod_empresa matches the current company; with no
            // match this gives null.
            var item = o_Data.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa).FirstOrDefault();
            // Assigned before any control is filled, because setting Text raises the TextChanged
            // handlers that write into this object; with no stored record, a new one keyed by
            // company and personal code is used.
            VarGlobal.cat_misdatos = item ?? new lc_cat_misdatos { cod_empresa = VarGlobal.cod_empresa, cod_personal = VarGlobal.cod_personal };

            if (item != null)
            {
                edAlterno.Text = item.cod_interno;
                edNombre.Text = item.nom_personal;
                edNumDni.Text = item.num_personal;
                dpFechaLabel.Text = item.fec_nacimiento;
                pkSexo.Text = ObtenerSexo(item.sex_personal);
                // The custom format drops a leading zero and keeps two decimals: 70 becomes
                // "70.00", 0.5 becomes ".50" and 0 becomes ".00"; edPeso_TextChanged parses it
                // back.
                edPeso.Text = item.val_peso.ToString("#.00");
                edAltura.Text = item.val_altura.ToString("#.00");
                edTelefono.Text = item.mov_personal;
                edCorLaboral.Text = item.eml_personal;
                edCorPersonal.Text = item.emp_personal;
            }
        }
        private void CargarFontSize()
        {
            // Labels take VarGlobal.i_etiqueta and value controls take VarGlobal.i_contenido; a
            // control added to the page needs a line here to follow the shared sizes.
            lbNombre.FontSize = VarGlobal.i_etiqueta;
            edNombre.FontSize = VarGlobal.i_contenido;
            lbFechaLabel.FontSize = VarGlobal.i_etiqueta;
            dpFechaLabel.FontSize = VarGlobal.i_contenido;
            lbAlterno.FontSize = VarGlobal.i_etiqueta;
            edAlterno.FontSize = VarGlobal.i_contenido;
            lbNumDni.FontSize = VarGlobal.i_etiqueta;
            edNumDni.FontSize = VarGlobal.i_contenido;
            lbSexo.FontSize = VarGlobal.i_etiqueta;
            pkSexo.FontSize = VarGlobal.i_contenido;
            lbPeso.FontSize = VarGlobal.i_etiqueta;
            edPeso.FontSize = VarGlobal.i_contenido;
            lbAltura.FontSize = VarGlobal.i_etiqueta;
            edAltura.FontSize = VarGlobal.i_contenido;
            lbTelefono.FontSize = VarGlobal.i_etiqueta;
            edTelefono.FontSize = VarGlobal.i_contenido;
            lbCorLaboral.FontSize = VarGlobal.i_etiqueta;
            edCorLaboral.FontSize = VarGlobal.i_contenido;
            lbCorPersonal.FontSize = VarGlobal.i_etiqueta;
            edCorPersonal.FontSize = VarGlobal.i_contenido;
            lMensaje.FontSize = VarGlobal.i_contenido;
        }
        private void dpFecha_DateSelected(object sender, DateChangedEventArgs e)
        {
            DateTime a = ((DatePicker)sender).Date;
            // The date is kept as day/month/year text, so 5 March 1990 is shown and stored as
            // "05/03/1990", the same form ListarMisDatos puts back in the label.
            dpFechaLabel.Text = a.ToString("dd/MM/yyyy");
            VarGlobal.cat_misdatos.fec_nacimiento = a.ToString("dd/MM/yyyy");
        }
        private void dpFechaLabel_Tapped(object sender, EventArgs e)
        {
            // Focusing dpFecha opens its selector, and the chosen date arrives in
            // dpFecha_DateSelected.
            dpFecha.Focus();

        }
        private void edAlterno_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Each text handler copies the editor's current text into the matching field of
            // VarGlobal.cat_misdatos as the user types.
            string a = ((Editor)sender).Text;
            VarGlobal.cat_misdatos.cod_interno = a;
        }
        private void edNumDni_TextChanged(object sender, TextChangedEventArgs e)
        {
            string a = ((Editor)sender).Text;
            VarGlobal.cat_misdatos.num_personal = a;
        }
        private void edTelefono_TextChanged(object sender, TextChangedEventArgs e)
        {
            string a = ((Editor)sender).Text;
            VarGlobal.cat_misdatos.mov_personal = a;
        }
        private void edPeso_TextChanged(object sender, TextChangedEventArgs e)
        {
            string a = ((Editor)sender).Text;
            try
            {
                // Parses with the current culture; empty or non-numeric text throws and the catch
                // stores 0, while null text gives 0 without throwing.
                decimal b = Convert.ToDecimal(a);
                VarGlobal.cat_misdatos.val_peso = b;
            }
            catch (Exception)
            {
                VarGlobal.cat_misdatos.val_peso = 0;
            }
        }
        private void edAltura_TextChanged(object sender, TextChangedEventArgs e)
        {
            string a = ((Editor)sender).Text;
            try
            {
                // Same parsing as edPeso_TextChanged; a 0 here makes btn_grabar_Clicked store
                // val_imc as 0.
                decimal b = Convert.ToDecimal(a);
                VarGlobal.cat_misdatos.val_altura = b;
            }
            catch (Exception)
            {
                VarGlobal.cat_misdatos.val_altura = 0;
            }
        }
        private void edCorLaboral_TextChanged(object sender, TextChangedEventArgs e)
        {
            string a = ((Editor)sender).Text;
            VarGlobal.cat_misdatos.eml_personal = a;
        }
        private void edCorPersonal_TextChanged(object sender, TextChangedEventArgs e)
        {
            string a = ((Editor)sender).Text;
            VarGlobal.cat_misdatos.emp_personal = a;
        }
        async void pkSexoLabel_Tapped(object sender, EventArgs e)
        {
            List<ent_mensaje> lst_mensaje = listaSexo();
            VarGlobal.tit_mensaje = "SEXO";
            pg_lista _lista = new pg_lista(lst_mensaje);
            string result = await _lista.Show();
            if (result != null)
            {
                VarGlobal.cat_misdatos.sex_personal = result;
                // The returned code is looked up in the same list by cod_mensaje to get the text
                // shown in pkSexo; a null result leaves both fields unchanged.
                VarGlobal.cat_misdatos.nom_sexo = lst_mensaje.Where(x => x.cod_mensaje == result).FirstOrDefault().tex_mensaje.ToString();
                pkSexo.Text = VarGlobal.cat_misdatos.nom_sexo;
            }
            pkSexo.Focus();
        }
        async void btn_grabar_Clicked(object sender, EventArgs e)
        {

            lc_cat_misdatos_Data o_Data = new lc_cat_misdatos_Data();
            // Validar returns true when a field is missing, so the save runs only when it returns
            // false.
            if (!Validar())
            {
                await Navigation.PushPopupAsync(loadingPage);

                // The record is marked not sincronizado and not procesando before Modificar stores
                // it.
                VarGlobal.cat_misdatos.sincronizado = false;
                VarGlobal.cat_misdatos.procesando = false;
                VarGlobal.cat_misdatos.usuario = VarGlobal.cod_usuario;
                // Weight over height squared, e.g. 70 and 1.75 give 70 / 3.0625, about 22.86; a
                // zero height stores 0 because decimal division by zero throws.
                VarGlobal.cat_misdatos.val_imc = VarGlobal.cat_misdatos.val_altura != 0
                    ? VarGlobal.cat_misdatos.val_peso / (VarGlobal.cat_misdatos.val_altura * VarGlobal.cat_misdatos.val_altura)
                    : 0;
                o_Data.Modificar(VarGlobal.cat_misdatos);
                // Retornar is async void and not awaited, so the popup removal below can run while
                // its navigation is still in progress.
                Retornar();
                await Navigation.RemovePopupPageAsync(loadingPage);
            }

        }
        private bool Validar()
        {
            bool rpta = false;
            string mensaje = "";
            // Checks run in screen order and later ones are skipped once one fails, so with
            // identification and phone both empty only the identification message is shown.
            if (string.IsNullOrEmpty(edNumDni.Text)) { rpta = true; mensaje = "Ingresar identificación."; }
            if (string.IsNullOrEmpty(dpFechaLabel.Text) && !rpta) { rpta = true; mensaje = "Ingresar fecha de nacimiento."; }
            if (string.IsNullOrEmpty(pkSexo.Text) && !rpta) { rpta = true; mensaje = "Seleccionar Sexo."; }
            if (string.IsNullOrEmpty(edTelefono.Text) && !rpta) { rpta = true; mensaje = "Ingresar número de teléfono móvil."; }
            if (string.IsNullOrEmpty(edCorLaboral.Text) && !rpta) { rpta = true; mensaje = "Ingresar correo laboral."; }
            if (string.IsNullOrEmpty(edCorPersonal.Text) && !rpta) { rpta = true; mensaje = "Ingresar correo personal."; }

            if (rpta)
            {
                VarGlobal._mensaje = new pg_mensaje(new ent_mensaje()
                {
                    tip_mensaje = "ERR",
                    tit_mensaje = "Error de validación",
                    tex_mensaje = mensaje
                });
                // Pushed without awaiting, so Validar returns while the error popup is still
                // opening.
                Navigation.PushPopupAsync(VarGlobal._mensaje);
            }

            return rpta;
        }
        #endregion
        private void btn_salir_Clicked(object sender, EventArgs e)
        {
            Retornar();
        }
        #region "navegacion"
        async void Retornar()
        {
            // This local shadows the loadingPage field, so the popup removed below is the one
            // pushed here.
            var loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);


            await Navigation.PushModalAsync(new MasterDetailPage1("pg_factores"));
            await Navigation.RemovePopupPageAsync(loadingPage);



        }
        #endregion

        private List<ent_mensaje> listaSexo()
        {
            // Codes must match the cases in ObtenerSexo, since the chosen code is stored in
            // sex_personal and later mapped back to text there.
            return new List<ent_mensaje>()
            {
                new ent_mensaje(){ cod_mensaje="F",ico_mensaje="fas-check",tex_mensaje = "Femenino" },
                new ent_mensaje(){ cod_mensaje="M",ico_mensaje="fas-check",tex_mensaje = "Masculino" },
                new ent_mensaje(){ cod_mensaje="X",ico_mensaje="fas-check",tex_mensaje = "NO Especifíca" }
            };
        }
        private List<ent_mensaje> listaDocumento()
        {
            // Same shape as listaSexo, with document type codes D, P and C.
            return new List<ent_mensaje>()
            {
                new ent_mensaje(){ cod_mensaje="D",ico_mensaje="fas-check",tex_mensaje = "DNI" },
                new ent_mensaje(){ cod_mensaje="P",ico_mensaje="fas-check",tex_mensaje = "PASAPORTE" },
                new ent_mensaje(){ cod_mensaje="C",ico_mensaje="fas-check",tex_mensaje = "CARNET DE EXTRANJERÍA" }
            };
        }
        private string ObtenerSexo(string codigo)
        {
            string resultado = "";
            // A null or unknown code matches no case and yields "", which leaves pkSexo empty and
            // makes Validar ask for a sex.
            switch (codigo)
            {
                case "M": resultado = "Masculino"; break;
                case "F": resultado = "Femenino"; break;
                case "X": resultado = "NO Especifíca"; break;
            }
            return resultado;
        }
    }
}
