/*
 * Data-entry page for one waste record in the current collection. The residue comes from the local
 * catalog, the quality from a fixed two-option list, and the quantity is typed in. Each picker
 * opens a pg_lista popup: the chosen code goes into a label and its display name into the picker
 * text. On save, Validar gates the entry, the record is appended to the shared
 * VarGlobal.pro_recoleccion list, and navigation moves to the internment maintenance page. Exit
 * goes to the same page without adding anything.
 */
using valrarex.Data.DataLite;
using valrarex.Recursos;
using Rg.Plugins.Popup.Extensions;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using valrarex.Data;
using valrarex.Pages.Popup;
using valrarex.Pages.Procesos;
using valrarex.Data.ORM;

namespace valrarex.Pages.Busquedas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_segregacion : ContentPage
    {
        public pg_Loading loadingPage = new pg_Loading();
        public pg_segregacion()
        {

            InitializeComponent();
            CargarFontSize();
            // The quantity starts at "0", so the empty-quantity check in Validar only fires if the
            // user clears the field.
            lbValCantidad.Text = "0";
        }

        private void CargarFontSize()
        {
            lMensaje.FontSize = VarGlobal.i_contenido;

            lbResiduoLabel.FontSize = VarGlobal.i_etiqueta;
            pkResiduoLabel.FontSize = VarGlobal.i_contenido;
            lbTitCantidad.FontSize = VarGlobal.i_etiqueta;
            lbValCantidad.FontSize = VarGlobal.i_contenido;
            lbCalidadLabel.FontSize = VarGlobal.i_etiqueta;
            pkCalidadLabel.FontSize = VarGlobal.i_contenido;
      

        }
        /// <summary>
        /// Builds the popup options from the residue catalog, using cod_residuo as the code and
        /// nom_residuo as the visible text.
        /// </summary>
        private async void pkResiduoLabel_Tapped(object sender, EventArgs e)
        {
            lc_cat_residuo_Data dataResiduo = new lc_cat_residuo_Data();
            var lst_residuo = dataResiduo.Listar();

            List<ent_mensaje> lst_mensaje = new List<ent_mensaje>();
            VarGlobal.tit_mensaje = "RESIDUOS";
            for (int i = 0; i < lst_residuo.Count; i++)
            {
                lst_mensaje.Add(new ent_mensaje { cod_mensaje = lst_residuo[i].cod_residuo, ico_mensaje = "fas-check", tex_mensaje = lst_residuo[i].nom_residuo });
            }
            pg_lista _lista = new pg_lista(lst_mensaje);
            // A null result means nothing was chosen, and both labels keep their previous values.
            var result = await _lista.Show();
            if (result != null)
            {
                // The hidden code label is what btn_grabar_Clicked stores as cod_residuo, while
                // the picker text becomes nom_residuo.
                lbl_cod_residuo.Text = result;
                pkResiduoLabel.Text = lst_residuo.Where(x => x.cod_residuo == result).FirstOrDefault().nom_residuo.ToString();
            }

        }

        /// <summary>
        /// Quality is limited to the codes "B" and "M", and lbCalidad receives the code that is
        /// saved as cal_segregacion.
        /// </summary>
        private async void pkCalidadLabel_Tapped(object sender, EventArgs e)
        {
            List<ent_mensaje> lst_mensaje = new List<ent_mensaje>();
            VarGlobal.tit_mensaje = "CALIDAD";
            lst_mensaje.Add(new ent_mensaje { cod_mensaje = "B", ico_mensaje = "fas-check", tex_mensaje = "BUENA" });
            lst_mensaje.Add(new ent_mensaje { cod_mensaje = "M", ico_mensaje = "fas-check", tex_mensaje = "MALA" });

            pg_lista _lista = new pg_lista(lst_mensaje);
            var result = await _lista.Show();
            if (result != null)
            {
                lbCalidad.Text = result;
                pkCalidadLabel.Text = lst_mensaje.Where(x => x.cod_mensaje == result).FirstOrDefault().tex_mensaje.ToString();
            }
        }

        /// <summary>
        /// Filters the input to digits only. When the new text contains any non-digit, the final
        /// character is dropped: typing "12a" leaves "12".
        /// </summary>
        private void lbValCantidad_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(e.NewTextValue))
            {
                bool isValid = e.NewTextValue.ToCharArray().All(x => char.IsDigit(x));
                ((Entry)sender).Text = isValid ? e.NewTextValue : e.NewTextValue.Remove(e.NewTextValue.Length - 1);
            }
        }

        private async void btn_grabar_Clicked(object sender, EventArgs e)
        {



            // Validar returns true when a rule failed, so the record is added only when it returns
            // false.
            if (!Validar())
            {
                // The record is queued in memory with comando "INS" and sincronizado false. The
                // quantity converts without error because the text filter keeps it to digits.
                VarGlobal.pro_recoleccion.lst_lc_pro_recoleccion_residuo.Add(new lc_pro_recoleccion_residuo
                {
                        cod_empresa = VarGlobal.cod_empresa,
                        cod_recoleccion = VarGlobal.pro_recoleccion.cod_recoleccion,
                        cod_residuo = lbl_cod_residuo.Text,
                        nom_residuo = pkResiduoLabel.Text,
                        cal_segregacion = lbCalidad.Text,
                        can_residuo = Convert.ToDecimal(lbValCantidad.Text),
                        com_residuo = ".",
                        sincronizado = false,
                        usuario = VarGlobal.cod_usuario,
                        ip = VarGlobal.ip,
                        estado = "A",
                        comando = "INS"
                    });
             
                await Navigation.PushAsync(new pg_pro_internamiento_mnt("B") { Title = VarGlobal.pro_recoleccion.titulo });
            }
        }
        /// <summary>
        /// Checks the fields in order (residue, quantity, quality). The !flag guards keep only the
        /// first failure, so one message and one focus apply at a time.
        /// </summary>
        private bool Validar()
        {
            var flag = false;
            var msjErr = "";
            if (string.IsNullOrEmpty(pkResiduoLabel.Text))
            {
                flag = true;
                pkResiduoLabel.Focus();
                msjErr = "Seleccionar Residuo.";
            }
            if (string.IsNullOrEmpty(lbValCantidad.Text) && !flag)
            {
                flag = true;
                lbValCantidad.Focus();
                msjErr = "Ingresar Cantidad.";
            }
            if (string.IsNullOrEmpty(pkCalidadLabel.Text) && !flag)
            {
                flag = true;
                pkCalidadLabel.Focus();
                msjErr = "Seleccionar Calidad.";
            }


            if (flag)
            {
                VarGlobal._mensaje = new pg_mensaje(new ent_mensaje() { tip_mensaje = "ERR", tit_mensaje = "Error de validación", tex_mensaje = msjErr });
                // The popup is not awaited, so Validar returns its result while the message is
                // still showing.
                Navigation.PushPopupAsync(VarGlobal._mensaje);
            }

            return flag;
        }

        /// <summary>
        /// Leaves without saving, reusing the same destination page and title as a successful save.
        /// </summary>
        private void btn_salir_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new pg_pro_internamiento_mnt("B") { Title = VarGlobal.pro_recoleccion.titulo });
        }
    }
}
