/*
 * Event handlers and list-cell templates for the task tab page. The three action buttons share
 * AbrirTarea, which puts the tapped task into VarGlobal.pro_tarea with an action code and return
 * data, then opens the task editor in "M" mode. The refresh button runs synchronisation and import
 * off the UI thread, behind the shared loading popup.
 */
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Linq;
using System.Threading.Tasks;
using valrarex.Data.ORM;
using valrarex.Pages.MasterMenu;
using valrarex.Pages.Popup;
using valrarex.Recursos;
using Xamarin.Forms;

namespace valrarex.Pages.Procesos
{
    // los eventos que la vista de pg_pro_tarea_tab nombra y ninguna pieza tiene, y las plantillas de sus tres listas
    public partial class pg_pro_tarea_tab : TabbedPage
    {
        // plantilla "Por Atender": ATENDER y COMENTAR
        private sealed class vk
        {
            internal object[] parentValues;
            internal pg_pro_tarea_tab root;

            internal object LoadDataTemplate()
            {
                // Uses the shared cell layout from CrearCeldaTarea with no extra bindings.
                return root.CrearCeldaTarea();
            }
        }

        private sealed partial class vl
        {
            internal object[] parentValues;
            internal pg_pro_tarea_tab root;
        }

        // plantilla "Solicitadas": solo COMENTAR (ver_btnAtender no se marca en ListarSolicitadas)
        private sealed partial class vm
        {
            internal object LoadDataTemplate()
            {
                ViewCell celda = root.CrearCeldaTarea();
                // Relies on the cell's View being a Grid whose last child is the button
                // StackLayout with the attend button first; otherwise the casts or Last() throw.
                StackLayout botones = (StackLayout)((Grid)celda.View).Children.Last();
                botones.Children[0].SetBinding(VisualElement.IsVisibleProperty, "ver_btnAtender");
                return celda;
            }
        }

        bool VerificarConexion()
        {
            // Runs on the Task.Run thread from btnActualizar_Clicked, so the error popup is queued
            // to the main thread and false is returned without waiting for it.
            if (!CrossConnectivity.Current.IsConnected)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    VarGlobal._mensaje = new pg_mensaje(new ent_mensaje { tip_mensaje = "ERR", tit_mensaje = "Error de Conexión", tex_mensaje = "Sin conexión a Internet" });
                    Navigation.PushPopupAsync(VarGlobal._mensaje, true);
                });
                return false;
            }
            return true;
        }

        async void AbrirTarea(object sender, string s_opcion, string s_titulo)
        {
            // The button's CommandParameter must be an lc_pro_tarea; anything else leaves
            // pro_tarea null and the next line throws.
            VarGlobal.pro_tarea = (sender as Button).CommandParameter as lc_pro_tarea;
            VarGlobal.pro_tarea.s_comando = s_opcion;
            VarGlobal.pro_tarea.ret_hijo = "pg_pro_tarea_tab";
            // For example, "Atender " followed by the company's singular task title; the editor
            // page uses the same text as its title.
            VarGlobal.pro_tarea.ret_titulo = s_titulo + " " + ZALREVIA.Infraestructura.Parametros.Param_pro_tarea.sTitSingular(VarGlobal.cod_empresa);
            await Navigation.PushAsync(new pg_pro_tarea_mnt("M") { Title = VarGlobal.pro_tarea.ret_titulo });
        }

        void btnAtender_Clicked(object sender, EventArgs e)
        {
            AbrirTarea(sender, "ATE", "Atender");
        }

        void btnVerificar_Clicked(object sender, EventArgs e)
        {
            AbrirTarea(sender, "VER", "Verificar");
        }

        void btnComentar_Clicked(object sender, EventArgs e)
        {
            AbrirTarea(sender, "COM", "Comentar");
        }

        async void btnActualizar_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushPopupAsync(loadingPage, true);
            // Synchronisation and import run only when a connection exists; either way the loading
            // popup is removed afterwards.
            await Task.Run(() =>
            {
                if (VerificarConexion())
                {
                    Syncr.onLineTareasModificadas();
                    ImportarResumen();
                }
            });
            await Navigation.RemovePopupPageAsync(loadingPage, true);
        }

        async void btnMenu_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushPopupAsync(loadingPage, true);
            await Navigation.PushModalAsync(new MasterDetailPage1("pg_factores"));
            await Navigation.RemovePopupPageAsync(loadingPage, true);
        }
    }
}
