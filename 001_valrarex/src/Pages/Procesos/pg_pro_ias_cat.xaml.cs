/*
 * This page edits one category entry held in the shared VarGlobal.pro_ias_indacto and, on save,
 * appends it to the lst_lc_pro_ias_indacto list of VarGlobal.pro_ias_acto. The constructor sizes
 * the labels, then LoadComando prepares the entry or shows it, depending on the command string.
 * The plus and minus handlers change only the value labels, so label text is the working state
 * until btnGrabar parses it back into the entry. Both save and exit leave by pushing a new
 * pg_pro_ias_acto with command "B".
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using valrarex.Recursos;
using valrarex.Pages.Popup;
using Rg.Plugins.Popup.Extensions;
using Plugin.Iconize;
using Xamarin.Essentials;
using valrarex.Pages.Busquedas;

namespace valrarex.Pages.Procesos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_ias_cat : ContentPage
    {
        /// <summary>
        /// Static, so one value is shared by every instance of this page; LoadComando sets it to
        /// "N" or "M", and "B" leaves whatever value it already held.
        /// </summary>
        public static String s_comando;
        /// <summary>
        /// Created once per page and shown as a popup around the save and exit navigation.
        /// </summary>
        public pg_Loading loadingPage;
        public pg_pro_ias_cat(String comando)

        {
            loadingPage = new pg_Loading();
            InitializeComponent();
            //
            // Ocultar Boton de Back
            //
            OnBackButtonPressed();
            // This and the OnBackButtonPressed override keep the user from backing out, so save
            // and exit are the only ways to leave.
            NavigationPage.SetHasBackButton(this, false);
            //
            // Aumentar tamaño de Fuentes
            //
            CargarFontSize();
            //
            // Cargar Información
            //
            LoadComando(comando);
        }
        /// <summary>
        /// Gives every title label VarGlobal.i_etiqueta and every value label
        /// VarGlobal.i_contenido; it must run after InitializeComponent because the labels are
        /// created there.
        /// </summary>
        void CargarFontSize()
        {
            lbTitCategoria.FontSize = VarGlobal.i_etiqueta;
            lbNomCategoria.FontSize = VarGlobal.i_contenido;

            lbTitTraContNRB.FontSize = VarGlobal.i_etiqueta;
            lbNomTraContNRB.FontSize = VarGlobal.i_contenido;

            lbTitTraContNRM.FontSize = VarGlobal.i_etiqueta;
            lbNomTraContNRM.FontSize = VarGlobal.i_contenido;

            lbTitTraContNRA.FontSize = VarGlobal.i_etiqueta;
            lbNomTraContNRA.FontSize = VarGlobal.i_contenido;

            lbTitTraEmprNRB.FontSize = VarGlobal.i_etiqueta;
            lbNomTraEmprNRB.FontSize = VarGlobal.i_contenido;

            lbTitTraEmprNRM.FontSize = VarGlobal.i_etiqueta;
            lbNomTraEmprNRM.FontSize = VarGlobal.i_contenido;

            lbTitTraEmprNRA.FontSize = VarGlobal.i_etiqueta;
            lbNomTraEmprNRA.FontSize = VarGlobal.i_contenido;
        }
        /// <summary>
        /// Any command other than "N", "B" or "M" leaves both the labels and the shared entry
        /// untouched.
        /// </summary>
        private void LoadComando(String comando)
        {
            switch (comando)
            {
                case "N":
                    //
                    // PreLoad registro
                    //
                    VarGlobal.pro_ias_indacto.cod_empresa = VarGlobal.cod_empresa;
                    // Copies the parent's cod_ias and num_ias so the new entry matches the record
                    // it is added to on save; cod_indacto and nom_indacto are not set here and
                    // keep whatever the shared entry already held.
                    VarGlobal.pro_ias_indacto.cod_ias = VarGlobal.pro_ias_acto.cod_ias;
                    VarGlobal.pro_ias_indacto.num_ias = VarGlobal.pro_ias_acto.num_ias;
                    // Zeroes all six counts in the entry; the labels are not written in this case.
                    VarGlobal.pro_ias_indacto.con_bajo = 0;
                    VarGlobal.pro_ias_indacto.con_medio = 0;
                    VarGlobal.pro_ias_indacto.con_alto = 0;
                    VarGlobal.pro_ias_indacto.emp_bajo = 0;
                    VarGlobal.pro_ias_indacto.emp_medio = 0;
                    VarGlobal.pro_ias_indacto.emp_alto = 0;
                    s_comando = "N";
                    break;
                // "B" and "M" fill the same labels from the stored entry; only "M" also sets
                // s_comando.
                case "B":
                    //
                    // Buscar registro
                    //
                    lbNomCategoria.Text = VarGlobal.pro_ias_indacto.nom_indacto;
                    //
                    lbNomTraContNRB.Text = VarGlobal.pro_ias_indacto.con_bajo.ToString().Trim();
                    lbNomTraContNRM.Text = VarGlobal.pro_ias_indacto.con_medio.ToString().Trim();
                    lbNomTraContNRA.Text = VarGlobal.pro_ias_indacto.con_alto.ToString().Trim();
                    //
                    lbNomTraEmprNRB.Text = VarGlobal.pro_ias_indacto.emp_bajo.ToString().Trim();
                    lbNomTraEmprNRM.Text = VarGlobal.pro_ias_indacto.emp_medio.ToString().Trim();
                    lbNomTraEmprNRA.Text = VarGlobal.pro_ias_indacto.emp_alto.ToString().Trim();
                    break;
                case "M":
                    //
                    // LoadRegistro
                    //
                    lbNomCategoria.Text = VarGlobal.pro_ias_indacto.nom_indacto;
                    //
                    lbNomTraContNRB.Text = VarGlobal.pro_ias_indacto.con_bajo.ToString().Trim();
                    lbNomTraContNRM.Text = VarGlobal.pro_ias_indacto.con_medio.ToString().Trim();
                    lbNomTraContNRA.Text = VarGlobal.pro_ias_indacto.con_alto.ToString().Trim();
                    //
                    lbNomTraEmprNRB.Text = VarGlobal.pro_ias_indacto.emp_bajo.ToString().Trim();
                    lbNomTraEmprNRM.Text = VarGlobal.pro_ias_indacto.emp_medio.ToString().Trim();
                    lbNomTraEmprNRA.Text = VarGlobal.pro_ias_indacto.emp_alto.ToString().Trim();
                    s_comando = "M";
                    break;
            }
        }
        //
        //-- Event
        //
        protected override bool OnBackButtonPressed()
        {
            // Returning true tells Xamarin.Forms the back press was handled, so the hardware back
            // button does not pop this page.
            return true;
        }
        /// <summary>
        /// Nothing happens until ValidarRegistro returns false, meaning a category name is shown;
        /// the entry is then added only if its cod_indacto is not already in the parent list.
        /// </summary>
        private async void btnGrabar_Clicked(object sender, EventArgs e)
        {
            if (!ValidarRegistro())
            {
                // Copied into a local before the query, so the lambda compares against this value.
                String s_buscar = VarGlobal.pro_ias_indacto.cod_indacto;
                // Duplicate check by code: if the list already holds an entry whose cod_indacto
                // equals s_buscar, Count is 1 or more and the error branch runs.
                if (VarGlobal.pro_ias_acto.lst_lc_pro_ias_indacto.Where(x => x.cod_indacto == s_buscar).ToList().Count == 0)
                {
                    //
                    // Message Loading
                    //
                    await Navigation.PushPopupAsync(loadingPage);
                    // Convert.ToInt32 returns 0 for null text and throws FormatException for text
                    // that is not an integer, so the labels must hold integer text or be null.
                    VarGlobal.pro_ias_indacto.con_bajo = Convert.ToInt32(lbNomTraContNRB.Text);
                    VarGlobal.pro_ias_indacto.con_medio = Convert.ToInt32(lbNomTraContNRM.Text);
                    VarGlobal.pro_ias_indacto.con_alto = Convert.ToInt32(lbNomTraContNRA.Text);

                    VarGlobal.pro_ias_indacto.emp_bajo = Convert.ToInt32(lbNomTraEmprNRB.Text);
                    VarGlobal.pro_ias_indacto.emp_medio = Convert.ToInt32(lbNomTraEmprNRM.Text);
                    VarGlobal.pro_ias_indacto.emp_alto = Convert.ToInt32(lbNomTraEmprNRA.Text);

                    // Stamps the current user on the entry before it goes into the list.
                    VarGlobal.pro_ias_indacto.usu_crea = VarGlobal.cod_usuario;
                    VarGlobal.pro_ias_acto.lst_lc_pro_ias_indacto.Add(VarGlobal.pro_ias_indacto);
                    // Retornar is async void and is not awaited, so the loading popup is removed
                    // once the push has started, not after it completes.
                    Retornar();
                    await Navigation.RemovePopupPageAsync(loadingPage);
                }
                else
                {
                    // On a duplicate the entry stays out of the list and the page stays open.
                    VarGlobal._mensaje = new pg_mensaje(new ent_mensaje { tip_mensaje = "ERR", tit_mensaje = "Error de Usuario", tex_mensaje = "Categoría ya fue registrada " });
                    await Navigation.PushPopupAsync(VarGlobal._mensaje);
                }
            }
        }

        private void btnSelCategoria_Clicked(object sender, EventArgs e)
        {
            // Puts "AS" in the shared VarGlobal.cod_modulo_ret before pg_indacto is created and
            // pushed.
            VarGlobal.cod_modulo_ret = "AS";
            Navigation.PushAsync(new pg_indacto() { Title = "Seleccionar" });
        }

        /// <summary>
        /// CommandParameter names the counter and the direction; a parameter that matches no case
        /// changes nothing.
        /// </summary>
        private void btnTrabContrata_Clicked(object sender, EventArgs e)
        {
            Int32 N_Valor = 0;
            // The cast throws InvalidCastException if the sender is not a Button.
            String s_parametro = ((Button)sender).CommandParameter as String;
            switch (s_parametro)
            {
                case "NRB_Menos":
                    N_Valor = Convert.ToInt32(lbNomTraContNRB.Text);
                    // Decrements only above zero, so these buttons never take a count below 0: "2"
                    // becomes "1", while "0" stays and raises the message popup.
                    if (N_Valor > 0)
                    {
                        lbNomTraContNRB.Text = (N_Valor - 1).ToString().Trim();
                    }
                    else
                    {
                        VarGlobal._mensaje = new pg_mensaje(new ent_mensaje { tip_mensaje = "ERR", tit_mensaje = "Error de validación", tex_mensaje = "Ya tiene el valor mínimo" });
                        Navigation.PushPopupAsync(VarGlobal._mensaje);
                    }
                    break;
                case "NRM_Menos":
                    N_Valor = Convert.ToInt32(lbNomTraContNRM.Text);
                    if (N_Valor > 0)
                    {
                        lbNomTraContNRM.Text = (N_Valor - 1).ToString().Trim();
                    }
                    else
                    {
                        VarGlobal._mensaje = new pg_mensaje(new ent_mensaje { tip_mensaje = "ERR", tit_mensaje = "Error de validación", tex_mensaje = "Ya tiene el valor mínimo" });
                        Navigation.PushPopupAsync(VarGlobal._mensaje);
                    }
                    break;
                case "NRA_Menos":
                    N_Valor = Convert.ToInt32(lbNomTraContNRA.Text);
                    if (N_Valor > 0)
                    {
                        lbNomTraContNRA.Text = (N_Valor - 1).ToString().Trim();
                    }
                    else
                    {
                        VarGlobal._mensaje = new pg_mensaje(new ent_mensaje { tip_mensaje = "ERR", tit_mensaje = "Error de validación", tex_mensaje = "Ya tiene el valor mínimo" });
                        Navigation.PushPopupAsync(VarGlobal._mensaje);
                    }
                    break;
                // Increments have no upper bound; at Int32.MaxValue the unchecked addition wraps
                // to Int32.MinValue.
                case "NRB_Mas":
                    N_Valor = Convert.ToInt32(lbNomTraContNRB.Text);
                    lbNomTraContNRB.Text = (N_Valor + 1).ToString().Trim();
                    break;
                case "NRM_Mas":
                    N_Valor = Convert.ToInt32(lbNomTraContNRM.Text);
                    lbNomTraContNRM.Text = (N_Valor + 1).ToString().Trim();
                    break;
                case "NRA_Mas":
                    N_Valor = Convert.ToInt32(lbNomTraContNRA.Text);
                    lbNomTraContNRA.Text = (N_Valor + 1).ToString().Trim();
                    break;
            }

        }

        /// <summary>
        /// Same scheme as btnTrabContrata_Clicked, applied to the three emp_ labels instead of the
        /// con_ labels.
        /// </summary>
        private void btnTrabEmpresa_Clicked(object sender, EventArgs e)
        {
            Int32 N_Valor = 0;
            String s_parametro = ((Button)sender).CommandParameter as String;
            switch (s_parametro)
            {
                // Decrements only above zero, so "1" becomes "0" and a further press shows the
                // message and leaves the label at "0".
                case "NRB_Menos":
                    N_Valor = Convert.ToInt32(lbNomTraEmprNRB.Text);
                    if (N_Valor > 0)
                    {
                        lbNomTraEmprNRB.Text = (N_Valor - 1).ToString().Trim();
                    }
                    else
                    {
                        VarGlobal._mensaje = new pg_mensaje(new ent_mensaje { tip_mensaje = "ERR", tit_mensaje = "Error de validación", tex_mensaje = "Ya tiene el valor mínimo" });
                        Navigation.PushPopupAsync(VarGlobal._mensaje);
                    }
                    break;
                case "NRM_Menos":
                    N_Valor = Convert.ToInt32(lbNomTraEmprNRM.Text);
                    if (N_Valor > 0)
                    {
                        lbNomTraEmprNRM.Text = (N_Valor - 1).ToString().Trim();
                    }
                    else
                    {
                        VarGlobal._mensaje = new pg_mensaje(new ent_mensaje { tip_mensaje = "ERR", tit_mensaje = "Error de validación", tex_mensaje = "Ya tiene el valor mínimo" });
                        Navigation.PushPopupAsync(VarGlobal._mensaje);
                    }
                    break;
                case "NRA_Menos":
                    N_Valor = Convert.ToInt32(lbNomTraEmprNRA.Text);
                    if (N_Valor > 0)
                    {
                        lbNomTraEmprNRA.Text = (N_Valor - 1).ToString().Trim();
                    }
                    else
                    {
                        VarGlobal._mensaje = new pg_mensaje(new ent_mensaje { tip_mensaje = "ERR", tit_mensaje = "Error de validación", tex_mensaje = "Ya tiene el valor mínimo" });
                        Navigation.PushPopupAsync(VarGlobal._mensaje);
                    }
                    break;
                // No upper bound here either; each press adds one to the parsed label value.
                case "NRB_Mas":
                    N_Valor = Convert.ToInt32(lbNomTraEmprNRB.Text);
                    lbNomTraEmprNRB.Text = (N_Valor + 1).ToString().Trim();
                    break;
                case "NRM_Mas":
                    N_Valor = Convert.ToInt32(lbNomTraEmprNRM.Text);
                    lbNomTraEmprNRM.Text = (N_Valor + 1).ToString().Trim();
                    break;
                case "NRA_Mas":
                    N_Valor = Convert.ToInt32(lbNomTraEmprNRA.Text);
                    lbNomTraEmprNRA.Text = (N_Valor + 1).ToString().Trim();
                    break;
            }
        }
        /// <summary>
        /// Returns true when the entry is invalid, which currently means the category label text is
        /// null or empty, after showing the message popup; callers go on only when it returns
        /// false.
        /// </summary>
        Boolean ValidarRegistro()
        {
            Boolean bRetValor = false;
            String messagevalidar = "";

            if (String.IsNullOrEmpty(lbNomCategoria.Text))
            {
                bRetValor = true;
                messagevalidar = "Seleccionar Categoría...";
            }

            //
            // Mostrar Mensaje de Validacion
            //
            if (bRetValor)
            {
                VarGlobal._mensaje = new pg_mensaje(new ent_mensaje { tip_mensaje = "ERR", tit_mensaje = "Error de validación", tex_mensaje = messagevalidar });
                Navigation.PushPopupAsync(VarGlobal._mensaje);
            }
            return bRetValor;
        }
        /// <summary>
        /// Exits without copying the label values back, so counter changes made on this page are
        /// not written to the shared entry.
        /// </summary>
        private async void btnSalir_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushPopupAsync(loadingPage);
            Retornar();
            await Navigation.RemovePopupPageAsync(loadingPage);
        }
        async void Retornar()
        {
            // Pushes rather than pops, so this page stays below the new one on the navigation
            // stack; the title comes from the parent's titulo.
            await Navigation.PushAsync(new pg_pro_ias_acto("B") { Title = VarGlobal.pro_ias_acto.titulo });
        }
    }
}
