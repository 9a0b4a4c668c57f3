/*
 * Shows a list of messages in a popup and lets a caller await the code of the chosen one. Show
 * creates the completion source, pushes the page and waits on it. Picking a row, the close control
 * and the back button all go through Cerrar, which pops the popup and then completes the task with
 * the picked cod_mensaje, or with null when nothing was picked.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using valrarex.Recursos;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_lista : PopupPage
    {
        // Devuelve el cod_mensaje elegido, o null si se cierra sin elegir.
        TaskCompletionSource<string> _tcs;

        public pg_lista(List<ent_mensaje> lista)
        {
            InitializeComponent();

            lbl_titulo.Text = VarGlobal.tit_mensaje;
            for (int c = 0; c < lista.Count; c++)
            {
                // Every item gets the global content font size before the list is bound.
                lista[c].int_contenido = VarGlobal.i_contenido;
            }
            // The list grows 50 units per row and stops at five rows, so 3 items give 150 and 8
            // items give 250.
            lv_lista.HeightRequest = Math.Min(lista.Count, 5) * 50;
            lv_lista.ItemsSource = lista;
        }

        private async void lv_lista_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            await Cerrar((e.SelectedItem as ent_mensaje).cod_mensaje);
        }

        private async void Close_List(object sender, EventArgs e)
        {
            await Cerrar(null);
        }

        protected override bool OnBackButtonPressed()
        {
            Close_List(this, EventArgs.Empty);
            // Returning true stops the default back handling, and the popup closes through
            // Close_List instead, so the awaiting caller gets null.
            return true;
        }

        async Task Cerrar(string resultado)
        {
            await Navigation.PopPopupAsync();
            // The task is completed after the pop, so the caller resumes once the popup is gone;
            // the null check skips completion when the page was pushed without Show.
            _tcs?.SetResult(resultado);
        }

        public async Task<string> Show()
        {
            _tcs = new TaskCompletionSource<string>();
            await Navigation.PushPopupAsync(this);
            return await _tcs.Task;
        }
    }
}
