/*
 * Lists the current company's safety-registration templates and, when one is picked, fills the
 * shared VarGlobal.pro_saferegistro record from it before opening the registration editor in "N"
 * mode. The constructor clears the record's detail lines, stores the caller code in a static field
 * and loads the list with the highest template code first. On selection, the header fields are
 * copied, the location fields that the template's location type leaves out are blanked, and the
 * template's detail lines are rebuilt as registration lines. The exit button asks for confirmation
 * and then returns to a menu chosen by the stored caller code.
 */
using valrarex.Data.DataLite;
using valrarex.Pages.Popup;
using valrarex.Recursos;
using Plugin.Iconize;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Extensions;

namespace valrarex.Pages.Busquedas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_plantillasafe : ContentPage
    {
        public List<Data.ORM.lc_cat_safeplantilla> lista_cat_safeplantilla;

        /// <summary>
        /// Set by the constructor and read by the exit button. Because it is static, every instance
        /// shares it, so the most recently constructed page decides where the exit button goes.
        /// </summary>
        public static string retorno;
        public pg_plantillasafe(string s_cod)
        {
            InitializeComponent();

            // Clears any lines left from an earlier registration so that none carry over if the
            // user leaves without choosing a template; a selection replaces the list again.
            VarGlobal.pro_saferegistro.lst_lc_pro_saferegistro_lndetalle = new List<Data.ORM.lc_pro_saferegistro_lndetalle>();
            NavigationPage.SetHasBackButton(this, false);

            lb_titulo.Text = "Seleccionar Plantilla";

            retorno = s_cod;

            CargarPlantillaSafe(s_cod);


        }

        private void CargarPlantillaSafe(string s_cod)
        {
            lc_cat_safeplantilla_Data data = new lc_cat_safeplantilla_Data();
            // Listar returns every template, and the company filter runs in memory afterwards.
            var lst = data.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa).ToList();

            SafePlantillaListView.ItemsSource = lst.OrderByDescending(x => x.cod_safeplantilla).ToList();
        }

        private async void btnsalir_Clicked(object sender, EventArgs e)
        {
            pg_confirmacion pg_mensaje = new pg_confirmacion(new ent_mensaje { tip_mensaje = "WAR", tit_mensaje = "Plantillas", tex_mensaje = "¿Seguro que deseas salir?" });
            bool valor = await pg_mensaje.Show();

            // The loading popup is pushed whether or not the user confirmed, and it is removed at
            // the end in both cases.
            pg_Loading page = new pg_Loading();
            await Navigation.PushPopupAsync(page);

            if (valor)
            {

                // "qry" returns to pg_pro_saferegistro_qry and "fac" to pg_factores; any other
                // code, such as "mnt", falls through to pg_gridmenu.
                if (retorno == "qry")
                {
                    await Navigation.PushModalAsync(new Pages.MasterMenu.MasterDetailPage1("pg_pro_saferegistro_qry"));
                }
                else if (retorno == "fac")
                {
                    await Navigation.PushModalAsync(new Pages.MasterMenu.MasterDetailPage1("pg_factores"));
                }
                else
                {
                    await Navigation.PushModalAsync(new Pages.MasterMenu.MasterDetailPage1("pg_gridmenu"));
                }

            }

            await Navigation.RemovePopupPageAsync(page);
        }

        private async void VeoPlantillaListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Disables the page while the async work runs, so that taps on other rows cannot start
            // a second navigation.
            Content.IsEnabled = false;
            pg_Loading page = new pg_Loading();
            await Navigation.PushPopupAsync(page);

            var swipe = sender as ListView;
            var selectItem = swipe.SelectedItem as Data.ORM.lc_cat_safeplantilla;

            // AsignarSafePlantilla copies the header fields first, UbicacionSafePlantilla then
            // blanks the unused location fields, and CargarLineaControl builds the detail lines
            // that the editor opened below will use.
            AsignarSafePlantilla(selectItem);
            UbicacionSafePlantilla(selectItem);
            CargarLineaControl(selectItem);
           

            VarGlobal.pro_saferegistro.cod_evaluador = VarGlobal.cod_personal;
            VarGlobal.pro_saferegistro.nom_evaluador = VarGlobal.nom_personal;
           
            await Navigation.PushAsync(new Pages.Procesos.pg_pro_saferegistro_mnt("N") { Title = VarGlobal.pro_saferegistro.titulo });


            await Navigation.RemovePopupPageAsync(page);
            Content.IsEnabled = true;
        }

        private void CargarLineaControl(Data.ORM.lc_cat_safeplantilla entidad)
        {
            lc_cat_safeplantilla_lndetalle_Data data = new lc_cat_safeplantilla_lndetalle_Data();
            VarGlobal.pro_saferegistro.lst_lc_pro_saferegistro_lndetalle = new List<Data.ORM.lc_pro_saferegistro_lndetalle>();
            // Keeps only the lines that match both the current company and the chosen template's
            // code.
            var lst = data.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_safeplantilla == entidad.cod_safeplantilla).ToList();

            // Each template line becomes a new registration line with the same number, name,
            // order, weight and value. The comment starts empty, and the current unit, user and ip
            // are stamped on it.
            for (int i = 0; i < lst.Count(); i++)
            {
                Data.ORM.lc_pro_saferegistro_lndetalle detalle = new Data.ORM.lc_pro_saferegistro_lndetalle();
                detalle.cod_empresa = lst[i].cod_empresa;
                detalle.cod_unidad = VarGlobal.cod_unidad;
                detalle.num_lndetalle = lst[i].num_lndetalle;
                detalle.nom_lndetalle = lst[i].nom_lndetalle;
                detalle.ord_lndetalle = lst[i].ord_lndetalle;
                detalle.pes_lndetalle = lst[i].pes_lndetalle;
                detalle.val_lndetalle = lst[i].val_lndetalle;
                detalle.com_lndetalle = "";
                detalle.usuario = VarGlobal.cod_usuario;
                detalle.ip = VarGlobal.ip;
                VarGlobal.pro_saferegistro.lst_lc_pro_saferegistro_lndetalle.Add(detalle);
            }
        }

        private void UbicacionSafePlantilla(Data.ORM.lc_cat_safeplantilla entidad)
        {
            // "E" clears labor and place but keeps equipment; "S" clears labor and equipment but
            // keeps place; "I" clears place and equipment but keeps labor. Any other code leaves
            // all location fields unchanged.
            switch (entidad.cod_tipoubicacion)
            {
                case "E":
                    VarGlobal.pro_saferegistro.nom_tipoubicacion = entidad.nom_tipoubicacion;
                    VarGlobal.pro_saferegistro.cod_labor = "";
                    VarGlobal.pro_saferegistro.nom_labor = "";
                    VarGlobal.pro_saferegistro.cod_lugar = "";
                    VarGlobal.pro_saferegistro.nom_lugar = "";
                    break;
                case "S":
                    VarGlobal.pro_saferegistro.nom_tipoubicacion = entidad.nom_tipoubicacion;
                    VarGlobal.pro_saferegistro.cod_labor = "";
                    VarGlobal.pro_saferegistro.nom_labor = "";
                    VarGlobal.pro_saferegistro.cod_equipo = "";
                    VarGlobal.pro_saferegistro.nom_equipo = "";
                    break;
                case "I":
                    VarGlobal.pro_saferegistro.nom_tipoubicacion = entidad.nom_tipoubicacion;
                    VarGlobal.pro_saferegistro.cod_lugar = "";
                    VarGlobal.pro_saferegistro.nom_lugar = "";
                    VarGlobal.pro_saferegistro.cod_equipo = "";
                    VarGlobal.pro_saferegistro.nom_equipo = "";
                    break;

            }
        }

        /// <summary>
        /// Copies the template's identity, location type, management-system fields and description
        /// onto the shared record, together with the current session's ip and user.
        /// </summary>
        private void AsignarSafePlantilla(Data.ORM.lc_cat_safeplantilla entidad)
        {
            VarGlobal.pro_saferegistro.cod_safeplantilla = entidad.cod_safeplantilla;
            VarGlobal.pro_saferegistro.nom_safeplantilla = entidad.nom_safeplantilla;
            VarGlobal.pro_saferegistro.cod_tipoubicacion = entidad.cod_tipoubicacion;
            VarGlobal.pro_saferegistro.nom_tipoubicacion = entidad.nom_tipoubicacion;
            VarGlobal.pro_saferegistro.cod_sisgestion = entidad.cod_sisgestion;
            VarGlobal.pro_saferegistro.nom_sisgestion = entidad.nom_sisgestion;
            VarGlobal.pro_saferegistro.des_safeplantilla = entidad.des_safeplantilla;
            VarGlobal.pro_saferegistro.ip = VarGlobal.ip;
            VarGlobal.pro_saferegistro.usuario = VarGlobal.cod_usuario;
        }
    }
}
