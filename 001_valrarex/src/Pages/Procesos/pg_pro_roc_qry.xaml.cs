/*
 * Shows the observation records (lc_pro_roc) stored on the device for the current company and
 * unit, and runs create, modify, delete and sync from that list. The constructor starts
 * Sincronizar without awaiting it and then calls Listar, so the list is drawn from local data
 * first and drawn again when sync ends. Pages share state through VarGlobal: the new or chosen
 * record goes into VarGlobal.pro_roc before pg_pro_roc_mnt is pushed with "N" or "M". Create,
 * modify and delete disable the page and show a pg_Loading popup until they finish.
 */
using ZALREVIA.Infraestructura.Parametros;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using valrarex.Recursos;
using Plugin.Connectivity;
using valrarex.Data.DataLite;
using System.Threading;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Extensions;
using System.Collections.Generic;
using System.Linq;
using valrarex.Data.ORM;

namespace valrarex.Pages.Procesos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_roc_qry : ContentPage
    {

        public pg_pro_roc_qry()
        {
            InitializeComponent();
            BindingContext = this;
            // Sincronizar is async void, so it returns at its first await and Listar below can run
            // before syncing has finished.
            Sincronizar();
            Listar();
        }

        void Listar()
        {
            VarGlobal.cod_modulo_ret = "OC";
            lc_pro_roc_Data _data = new lc_pro_roc_Data();
            List<lc_pro_roc> objLista = _data.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad).ToList();
            lbiMensaje.Text = "No tiene Observaciones Conductuales";
            // The message panel shows only when no records match the current company and unit.
            slMensaje.IsVisible = objLista.Count <= 0;
            for (int i = 0; i < objLista.Count; i++)
            {
                decimal avance = 0;
                // Progress is the safe count as a percentage of safe plus low, medium and high;
                // not-applicable is left out. A safe count of zero gives 0 and also avoids
                // dividing by zero when all totals are zero. For example, 3 safe and 1 low give
                // 300 / 4 = 75.
                if (objLista[i].tot_compseguro > 0)
                {
                    avance = Convert.ToDecimal((objLista[i].tot_compseguro * 100) / (objLista[i].tot_compseguro + objLista[i].tot_bajo +
                    objLista[i].tot_medio + objLista[i].tot_alto));
                }

                objLista[i].i_avance = Convert.ToInt32(avance);
                int ia = objLista[i].i_avance;
                // Screen width less 20 is split in proportion to the progress. With a width of 380
                // and progress 75, ancho is 360, the start part is 270 and the end part is 90.
                int ancho = Convert.ToInt32(App.ScreenSize.Width) - 20;
                objLista[i].i_avance_ini = Convert.ToInt32((double)ancho * ia / 100);
                objLista[i].i_avance_fin = Convert.ToInt32((double)ancho * (100 - ia) / 100);
                // Green means synchronized and red means not, the same colours the sync popup
                // uses.
                if (objLista[i].sincronizado)
                {
                    objLista[i].sincr_color = "#04B404";
                }
                else
                {
                    objLista[i].sincr_color = "#DF0101";
                }

                objLista[i].int_etiqueta = VarGlobal.i_etiqueta;
                objLista[i].int_contenido = VarGlobal.i_contenido;
            }
            // The sort is by string, not by number. "OC2403-9" therefore lists above "OC2403-10".
            lvLista.ItemsSource = objLista.OrderByDescending(x => x.cod_roc).ToList();
        }

        void lvLista_ItemSelected(System.Object sender, Xamarin.Forms.SelectedItemChangedEventArgs e)
        {
        }

        async void btnNue_Clicked(System.Object sender, System.EventArgs e)
        {
            this.Content.IsEnabled = false;
            var loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);

            VarGlobal.pro_roc = new lc_pro_roc();
            VarGlobal.pro_roc.titulo = "Nueva Observación Conductual";
            VarGlobal.pro_roc.retorno = "pg_pro_roc_qry";

            lc_pro_roc_Data _data = new lc_pro_roc_Data();
            List<lc_pro_roc> lista = _data.Listar();
            // The number starts at the count of all stored records, not only those for this
            // company and unit. It then increases until the code is unused.
            int item = lista.Count + 1;

            string fecha = DateTime.Now.ToString("dd/MM/yyyy");
            // With the "dd/MM/yyyy" layout, position 8 holds the last two digits of the year and
            // position 3 holds the month. On 05/03/2024 with 4 stored records, the code is
            // "OC2403-5".
            string aa = fecha.Substring(8, 2);
            string mm = fecha.Substring(3, 2);
            while (lista.Any(x => x.cod_roc == "OC" + aa + mm + "-" + item.ToString()))
                item++;
            string roc = "OC" + aa + mm + "-" + item.ToString();

            VarGlobal.pro_roc.cod_empresa = VarGlobal.cod_empresa;
            VarGlobal.pro_roc.cod_unidad = VarGlobal.cod_unidad;
            VarGlobal.pro_roc.cod_roc = roc;
            VarGlobal.pro_roc.cod_turno = "D";

            // This must run after cod_roc is set, because every behaviour row copies the record's
            // cod_roc.
            CargarComportamiento();

            await Navigation.PushAsync(new pg_pro_roc_mnt("N") { Title = VarGlobal.pro_roc.titulo });

            await Navigation.RemovePopupPageAsync(loadingPage);
            this.Content.IsEnabled = true;
        }

        /// <summary>
        /// Adds one behaviour row per catalogue entry to the new record, with every counter at
        /// zero.
        /// </summary>
        void CargarComportamiento()
        {
            lc_cat_comportamiento_Data _data = new lc_cat_comportamiento_Data();
            List<lc_cat_comportamiento> objLista = _data.Listar();
            for (int i = 0; i < objLista.Count; i++)
            {
                VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento.Add(new lc_pro_roc_comportamiento()
                {
                    cod_empresa = VarGlobal.cod_empresa,
                    cod_unidad = VarGlobal.cod_unidad,
                    cod_roc = VarGlobal.pro_roc.cod_roc,
                    cod_comportamiento = objLista[i].cod_comportamiento,
                    nom_comportamiento = objLista[i].nom_comportamiento,
                    cod_tbltipo = objLista[i].cod_tbltipo,
                    nom_tbltipo = objLista[i].nom_tbltipo,
                    num_a1 = 0,
                    num_a2 = 0,
                    num_a3 = 0,
                    num_a4 = 0,
                    num_a5 = 0,
                    num_a6 = 0,
                    num_compseguro = 0,
                    num_bajo = 0,
                    num_medio = 0,
                    num_alto = 0,
                    num_noaplica = 0
                });
            }

        }

        async void btnModi_Clicked(System.Object sender, System.EventArgs e)
        {
            this.Content.IsEnabled = false;
            var loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);

            // The button's CommandParameter is the record shown in that row. The title and return
            // page are set on that same object.
            VarGlobal.pro_roc = (sender as Button).CommandParameter as lc_pro_roc;
            VarGlobal.pro_roc.titulo = "Modificar Observación Conductual";
            VarGlobal.pro_roc.retorno = "pg_pro_roc_qry";
            await Navigation.PushAsync(new pg_pro_roc_mnt("M") { Title = VarGlobal.pro_roc.titulo });

            await Navigation.RemovePopupPageAsync(loadingPage);
            this.Content.IsEnabled = true;
        }

        async void btnElim_Clicked(System.Object sender, System.EventArgs e)
        {
            lc_pro_roc o_Entidad = (sender as Button).CommandParameter as lc_pro_roc;

            bool result = await DisplayAlert(o_Entidad.cod_roc, "¿Desea Eliminar Observación?", "Si", "No");
            // EliminarROC is async void and is not awaited, so this handler returns while the
            // delete is still running.
            if (result)
                EliminarROC(o_Entidad);
        }

        async void EliminarROC(lc_pro_roc o_Entidad)
        {
            this.Content.IsEnabled = false;
            var loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);

            lc_pro_roc_Data _data = new lc_pro_roc_Data();
            _data.EliminarUno(o_Entidad);

            // Only a code exactly 12 characters long is logged to lc_pro_elimina, with its module,
            // reference and ip. Sincronizar also re-sends records whose trimmed code is shorter
            // than 12.
            if (o_Entidad.cod_roc.Length == 12)
            {
                lc_pro_elimina_Data _dataE = new lc_pro_elimina_Data();
                _dataE.Insertar(new lc_pro_elimina()
                {
                    cod_empresa = VarGlobal.cod_empresa,
                    cod_unidad = VarGlobal.cod_unidad,
                    cod_modulo = VarGlobal.cod_modulo,
                    cod_referencia = o_Entidad.cod_roc,
                    ip = VarGlobal.ip,
                });

            }

            await Navigation.RemovePopupPageAsync(loadingPage);
            this.Content.IsEnabled = true;
            // The list is rebuilt after the popup closes, so the deleted row disappears.
            Listar();
        }

        void lvLista_Refreshing(System.Object sender, System.EventArgs e)
        {
            Listar();
            // Listar runs synchronously, so the pull-to-refresh spinner can be stopped straight
            // away.
            lvLista.IsRefreshing = false;
        }

        void TapGestureRecognizer_Tapped_sincro(System.Object sender, System.EventArgs e)
        {
            // The record is read from the tapped label's first gesture recognizer, which is
            // assumed to be a TapGestureRecognizer. The popup is kept in VarGlobal._mensaje and
            // pushed without awaiting.
            VarGlobal.pro_roc = ((TapGestureRecognizer)((Label)sender).GestureRecognizers[0]).CommandParameter as lc_pro_roc;
            VarGlobal._mensaje = new Popup.pg_mensaje(new Popup.ent_mensaje()
            {
                ico_mensaje = "fas-cloud-upload-alt",
                tit_mensaje = "Sincronizado",
                tex_mensaje = VarGlobal.pro_roc.sincronizado ? "Registro Sincronizado" : "Registro NO Sincronizado",
                col_mensaje = VarGlobal.pro_roc.sincronizado ? "#04B404" : "#DF0101",
            });
            Navigation.PushPopupAsync(VarGlobal._mensaje);
        }

        async void btnMenu_Clicked(System.Object sender, System.EventArgs e)
        {
            var loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);
            // The menu opens as a modal page and is passed "pg_factores".
            await Navigation.PushModalAsync(new MasterMenu.MasterDetailPage1("pg_factores"));
            await Navigation.RemovePopupPageAsync(loadingPage);
        }

        async void Sincronizar()
        {
            // With no connection nothing happens here. The list then stays as the constructor's
            // Listar drew it.
            if (CrossConnectivity.Current.IsConnected)
            {
                var loadingPage = new pg_Loading();
                // The popup is pushed without await, so the work below starts while it is still
                // appearing.
                Navigation.PushPopupAsync(loadingPage);

                lc_pro_roc_Data _data = new lc_pro_roc_Data();
                // A record is pending if its trimmed code is shorter than 12 characters, or if it
                // is neither synchronized nor processing. Each pending record gets procesando
                // cleared and saved through ModificarEstado before the upload starts.
                List<lc_pro_roc> objLista = _data.Listar().Where(x => x.cod_roc.Trim().Length < 12 || (!x.sincronizado && !x.procesando)).ToList();
                for (int i = 0; i < objLista.Count; i++)
                {
                    objLista[i].procesando = false;
                    _data.ModificarEstado(objLista[i]);
                }
                // The upload always runs on a thread-pool thread. It is awaited only when records
                // were pending; otherwise the popup is removed without waiting for it.
                Task tarea = Task.Run(() =>
                {
                    Syncr.onLineProROC();
                });

                if (objLista.Count > 0)
                    await tarea;
                await Navigation.RemovePopupPageAsync(loadingPage);
                // The list is drawn again so the sync colours reflect the upload.
                Listar();
            }
        }
    }
}
