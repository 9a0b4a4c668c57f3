/*
 * Lists the questionnaire templates of the current company, optionally narrowed to one location
 * type, and starts a new questionnaire from the one the user taps. Picking a template fills the
 * shared VarGlobal.pro_cuestionario record: header fields, location fields and one answer item per
 * template item. Then it opens pg_pro_cuestionario_mnt in "N" mode, which reads that record. The
 * constructor resets the record's item and evaluator lists and adds the current user as the only
 * evaluator. The exit button goes back to the query menu or the grid menu, depending on the code
 * the page was opened with.
 */
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Pages.Busquedas;
using valrarex.Pages.Popup;
using valrarex.Pages.Procesos;
using valrarex.Recursos;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Busquedas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_cuestionario : ContentPage
    {
        /// <summary>
        /// Full template list, sorted by CargarPlantilla; the search box filters this list and
        /// never reloads the data.
        /// </summary>
        public List<lc_cat_cuestionario> lista_cat_cuestionario;
        /// <summary>
        /// Static, so it holds the code of the most recently built page; btnsalir_Clicked reads it
        /// to choose where to go back to.
        /// </summary>
        public static string retorno;
        public pg_cuestionario(string s_cod)
        {
            InitializeComponent();
            // Fresh lists are needed before AsignarParticipante adds to the evaluator list;
            // otherwise entries from an earlier questionnaire would remain.
            VarGlobal.pro_cuestionario.lst_lc_pro_cuestionario_item = new List<lc_pro_cuestionario_item>();
            VarGlobal.pro_cuestionario.lst_lc_pro_cuestionario_evaluador = new List<lc_pro_cuestionario_evaluador>();
            AsignarParticipante();
            Xamarin.Forms.NavigationPage.SetHasBackButton(this, false);
            retorno = s_cod;
            CargarPlantilla(s_cod);
            // Sizes follow the global button font size, e.g. i_font_boton 20 gives a 28x28 button,
            // corner radius 36 and icon font 32.
            btnSalir.HeightRequest = VarGlobal.i_font_boton + 8;
            btnSalir.WidthRequest = VarGlobal.i_font_boton + 8;
            btnSalir.CornerRadius = VarGlobal.i_font_boton + 16;
            il_Salir.FontSize = VarGlobal.i_font_boton + 12;
        }

        private void CargarPlantilla(string s_cod)
        {
            lc_cat_cuestionario_Data Entidad_Obtener = new lc_cat_cuestionario_Data();
            List<lc_cat_cuestionario> lista_cat_cuestionarios = new List<lc_cat_cuestionario>();
            // A null or empty code and "qry" both load all of the company's templates; any other
            // code is matched against cod_tipoubicacion.
            if (string.IsNullOrEmpty(s_cod))
                lista_cat_cuestionarios = Entidad_Obtener.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa).ToList();
            else if (s_cod == "qry")
                lista_cat_cuestionarios = Entidad_Obtener.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa).ToList();
            else
                lista_cat_cuestionarios = Entidad_Obtener.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_tipoubicacion == s_cod).ToList();
            // Every row gets the global content value, presumably for the list item layout to use.
            for (int i = 0; i < lista_cat_cuestionarios.Count; i++)
            {
                lista_cat_cuestionarios[i].int_contenido = VarGlobal.i_contenido;
            }
            // Sorted by cod_cuestionario in descending order, and the search keeps this order
            // because it filters this list.
            lista_cat_cuestionario = lista_cat_cuestionarios.OrderByDescending(x => x.cod_cuestionario).ToList();
            CuestionarioListView.ItemsSource = lista_cat_cuestionario;
        }
        private async void btnsalir_Clicked(object sender, EventArgs e)
        {
            pg_confirmacion pg_Confirmacion = new pg_confirmacion(new ent_mensaje()
            {
                tip_mensaje = "WAR",
                tit_mensaje = "Plantillas Reporte",
                tex_mensaje = "¿Seguro que deseas salir?"
            });
            // The loading popup is shown whether or not the user confirms, and removed in both
            // cases at the end.
            var result = await pg_Confirmacion.Show();
            pg_Loading loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);
            if (result == true)
            {
                // The "qry" code goes back to the questionnaire query page; every other code,
                // empty included, goes to the grid menu.
                if (retorno == "qry")
                    await Navigation.PushModalAsync(new valrarex.Pages.MasterMenu.MasterDetailPage1("pg_pro_cuestionario_qry", null));
                else
                    await Navigation.PushModalAsync(new valrarex.Pages.MasterMenu.MasterDetailPage1("pg_gridmenu", null));
            }
            await Navigation.RemovePopupPageAsync(loadingPage);
        }
        private async void CuestListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // SelectedItem can be null, for example when the selection is cleared, so the handler
            // stops unless a template is selected.
            if (!(((ListView)sender).SelectedItem is lc_cat_cuestionario))
                return;
            // Turning off the page's input while the loading popup shows keeps a second tap from
            // starting another questionnaire.
            Content.IsEnabled = false;
            pg_Loading loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);
            lc_cat_cuestionario entidad = ((ListView)sender).SelectedItem as lc_cat_cuestionario;
            // The three calls fill the shared record before the edit page is built, because that
            // page works on it in "N" mode.
            AsignarCuestionario(entidad);
            UbicacionCuestionario(entidad);
            CargarItem(entidad);
            // The title is taken from the shared record after the three calls above have run.
            string s_titulo = VarGlobal.pro_cuestionario.titulo;
            await Navigation.PushAsync(new pg_pro_cuestionario_mnt("N") { Title = s_titulo });
            await Navigation.RemovePopupPageAsync(loadingPage);
            Content.IsEnabled = true;
        }
        private void AsignarParticipante()
        {
            // cod_cuestregistro is copied from the shared record when the page is built; type,
            // area and email stay empty and the state is "A".
            VarGlobal.pro_cuestionario.lst_lc_pro_cuestionario_evaluador.Add(new lc_pro_cuestionario_evaluador()
            {
                cod_empresa = VarGlobal.cod_empresa,
                cod_cuestregistro = VarGlobal.pro_cuestionario.cod_cuestregistro,
                cod_personal = VarGlobal.cod_personal,
                nom_personal = VarGlobal.nom_personal,
                vtip_personal = "",
                nom_area = "",
                eml_personal = "",
                usuario = VarGlobal.cod_usuario,
                ip = VarGlobal.ip,
                estado = "A"
            });
        }
        void CargarItem(lc_cat_cuestionario o_entidad)
        {
            lc_cat_cuestionario_item_Data v_BEliminarAccion = new lc_cat_cuestionario_item_Data();
            // Loads the catalog items of the chosen template for the current company.
            List<lc_cat_cuestionario_item> lista_cat_cuestionario_items = v_BEliminarAccion.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_cuestionario == o_entidad.cod_cuestionario).ToList();
            // The list is replaced, not added to, so picking another template after going back
            // doesn't add its items to the old ones.
            VarGlobal.pro_cuestionario.lst_lc_pro_cuestionario_item = new List<lc_pro_cuestionario_item>();
            for (Int32 i = 0; i < lista_cat_cuestionario_items.Count; i++)
            {
                lc_pro_cuestionario_item o_lc_pro_cuestionario_item = new lc_pro_cuestionario_item();
                o_lc_pro_cuestionario_item.cod_empresa = lista_cat_cuestionario_items[i].cod_empresa;
                o_lc_pro_cuestionario_item.cod_unidad = VarGlobal.cod_unidad;
                // Each item starts with no registration code, log_item true, num_item 0 and empty
                // date and text, the default answers for the edit page.
                o_lc_pro_cuestionario_item.cod_cuestregistro = "";
                o_lc_pro_cuestionario_item.cod_cuestionario = lista_cat_cuestionario_items[i].cod_cuestionario;
                o_lc_pro_cuestionario_item.cod_item = lista_cat_cuestionario_items[i].cod_item;
                o_lc_pro_cuestionario_item.dep_item = lista_cat_cuestionario_items[i].dep_item;
                o_lc_pro_cuestionario_item.cod_medida = lista_cat_cuestionario_items[i].cod_medida;
                o_lc_pro_cuestionario_item.cod_tipodato = lista_cat_cuestionario_items[i].cod_tipodato;
                o_lc_pro_cuestionario_item.ico_tipodato = lista_cat_cuestionario_items[i].ico_tipodato;
                o_lc_pro_cuestionario_item.nom_item = lista_cat_cuestionario_items[i].nom_item;
                o_lc_pro_cuestionario_item.niv_item = lista_cat_cuestionario_items[i].niv_item;
                o_lc_pro_cuestionario_item.log_item = true;
                o_lc_pro_cuestionario_item.num_item = 0;
                o_lc_pro_cuestionario_item.fec_item = "";
                o_lc_pro_cuestionario_item.tex_item = "";
                // id is the item's position in the filtered list, e.g. the third item gets 2.
                o_lc_pro_cuestionario_item.id = i;
                o_lc_pro_cuestionario_item.usuario = VarGlobal.cod_usuario;
                o_lc_pro_cuestionario_item.ip = VarGlobal.ip;
                VarGlobal.pro_cuestionario.lst_lc_pro_cuestionario_item.Add(o_lc_pro_cuestionario_item);
            }
        }
        /// <summary>
        /// Clears the location fields that don't apply to the chosen type: "E" keeps equipment, "I"
        /// keeps labor, "S" keeps place. Any other code clears nothing.
        /// </summary>
        void UbicacionCuestionario(lc_cat_cuestionario entidad)
        {
            switch (entidad.cod_tipoubicacion)
            {
                case "E":
                    VarGlobal.pro_cuestionario.nom_tipoubicacion = entidad.nom_tipoubicacion;
                    VarGlobal.pro_cuestionario.cod_labor = "";
                    VarGlobal.pro_cuestionario.nom_labor = "";
                    VarGlobal.pro_cuestionario.cod_lugar = "";
                    VarGlobal.pro_cuestionario.nom_lugar = "";
                    break;
                case "I":
                    VarGlobal.pro_cuestionario.nom_tipoubicacion = entidad.nom_tipoubicacion;
                    VarGlobal.pro_cuestionario.cod_lugar = "";
                    VarGlobal.pro_cuestionario.nom_lugar = "";
                    VarGlobal.pro_cuestionario.cod_equipo = "";
                    VarGlobal.pro_cuestionario.nom_equipo = "";
                    break;
                case "S":
                    VarGlobal.pro_cuestionario.nom_tipoubicacion = entidad.nom_tipoubicacion;
                    VarGlobal.pro_cuestionario.cod_labor = "";
                    VarGlobal.pro_cuestionario.nom_labor = "";
                    VarGlobal.pro_cuestionario.cod_equipo = "";
                    VarGlobal.pro_cuestionario.nom_equipo = "";
                    break;
            }
        }
        /// <summary>
        /// Copies the template's codes and names, together with the user and IP, into the shared
        /// record's header.
        /// </summary>
        void AsignarCuestionario(lc_cat_cuestionario entidad)
        {
            VarGlobal.pro_cuestionario.cod_cuestionario = entidad.cod_cuestionario;
            VarGlobal.pro_cuestionario.nom_cuestionario = entidad.nom_cuestionario;

            VarGlobal.pro_cuestionario.cod_tipoubicacion = entidad.cod_tipoubicacion;
            VarGlobal.pro_cuestionario.nom_tipoubicacion = entidad.nom_tipoubicacion;

            VarGlobal.pro_cuestionario.cod_sisgestion = entidad.cod_sisgestion;
            VarGlobal.pro_cuestionario.nom_sisgestion = entidad.nom_sisgestion;

            VarGlobal.pro_cuestionario.ip = VarGlobal.ip;
            VarGlobal.pro_cuestionario.usuario = VarGlobal.cod_usuario;
        }

        private void btnCuest_Clicked(object sender, EventArgs e)
        {
            List<lc_cat_cuestionario> lista_cat_cuestionario_aux;
            // A null search text is treated as empty, trimmed and upper-cased before the
            // case-insensitive match. An empty string is contained in every name, so an empty box
            // shows the full list again.
            lista_cat_cuestionario_aux = lista_cat_cuestionario.Where(x => x.nom_cuestionario.ToUpper().Contains((edCuest.Text ?? "").Trim().ToUpper())).ToList();
            CuestionarioListView.ItemsSource = lista_cat_cuestionario_aux;
        }
    }
}
