/*
 * Shows a pop-up list of messages and lets the caller await it, with the list as the result. The
 * constructor sets the title and button text from VarGlobal, stamps VarGlobal.i_contenido on every
 * item and sizes the list by item count. Show creates the completion source before pushing the
 * page, so it must be used for Close_List to return anything.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using System;
using valrarex.Recursos;
using Plugin.Iconize;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_seleccion : PopupPage
    {
        // Holds the list handed back to the caller when the pop-up is closed.
        TaskCompletionSource<List<ent_mensaje>> _tcs;

        List<ent_mensaje> lst_resul=new List<ent_mensaje>();
       
        public pg_seleccion(List<ent_mensaje> lista)
        {
            InitializeComponent();

            AlturaList(lista.Count);
            lbl_titulo.Text = VarGlobal.tit_mensaje;
            icon_si.Text = VarGlobal.tit_boton;
            // The caller's own list is shown, changed and handed back.
            lst_resul = lista;

            for (int c = 0; c < lst_resul.Count; c++)
            {
                lst_resul[c].int_contenido = VarGlobal.i_contenido;
            }

            lv_seleccion.ItemsSource = lst_resul;

        }
        /// <summary>
        /// Altura del list
        /// </summary>
        /// <param name="count"></param>
        void AlturaList(int count)
        {
            if (count >= 3 || count <= 5)
            {

                // Each row gets 50 units, so 3, 4 and 5 items give 150, 200 and 250; fewer than 3
                // keep the default height.
                switch(count)
                {
                    case 3:
                        lv_seleccion.HeightRequest = 150;
                        break;
                    case 4:
                        lv_seleccion.HeightRequest = 200;
                        break;
                    case 5:
                        lv_seleccion.HeightRequest = 250;
                        break;
                }
            }    
              
            if (count > 5)
            {

               // Longer lists stay at the five-row height of 250.
               lv_seleccion.HeightRequest =250;
                
            }
               


        }
       
        async void Close_List(System.Object sender, EventArgs e)
        {
            await Navigation.PopPopupAsync();
            // If the page was opened without Show, _tcs is null and nothing is returned.
            _tcs?.SetResult(lst_resul);
        }
        public async Task<List<ent_mensaje>> Show()
        {
            _tcs = new TaskCompletionSource<List<ent_mensaje>>();
            await Navigation.PushPopupAsync(this);
            return await _tcs.Task;
        }
    }
}
