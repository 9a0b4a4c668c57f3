/*
 * Edits one unsafe-act record kept in the shared VarGlobal.pro_ias_acto: it shows the record's
 * description, its categories and its actions, and lets the user remove entries or open other
 * pages to add new ones. The constructor first copies company and user into the shared record. It
 * then applies the command mode and only after that builds the two row lists, because mode "N"
 * creates the category list those rows read. Deleting a row edits the shared list and pushes a
 * fresh "B" instance of this page to redraw it. Saving validates the record, numbers it if needed,
 * appends it to VarGlobal.pro_ias.lst_lc_pro_ias_acto and opens pg_pro_ias_mnt.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Extensions;
using valrarex.Pages.Popup;

using valrarex.Recursos;

namespace valrarex.Pages.Procesos
{ 
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_ias_acto : ContentPage
    {
        /// <summary>
        /// Static, so it is shared by every instance of this page; "N" and "M" set it, while "B"
        /// leaves whatever value an earlier instance stored.
        /// </summary>
        public static string s_comando;
   
        /// <summary>
        /// Created once per page and reused as the busy popup by save and exit; the two add
        /// handlers create their own local popup instead.
        /// </summary>
        public pg_Loading loadingPage;
        public pg_pro_ias_acto(string comando)
        {
            loadingPage = new pg_Loading();

            InitializeComponent();

            base.OnBackButtonPressed();
            // Hides the navigation bar's back arrow, so the user leaves through the exit button,
            // which goes to the maintenance page.
            NavigationPage.SetHasBackButton(this, false);

            CargarFontSize();
            CargarVariables();
            LoadComando(comando);
         
            MostrarListaCategorias();
            MostrarListaTareas();
        }

   
        private void CargarFontSize()
        {
            lbTitActo.FontSize = VarGlobal.i_etiqueta;
            lbDesActo.FontSize = VarGlobal.i_contenido;

            lblCategoria.FontSize = VarGlobal.i_contenido;          
        }

        private void CargarVariables()
        {
            // Stamps company and user on every open, whatever the mode.
            VarGlobal.pro_ias_acto.cod_empresa = VarGlobal.cod_empresa;
            VarGlobal.pro_ias_acto.usuario = VarGlobal.cod_usuario;
        }

        private void LoadComando(string comando)
        {
            switch (comando)
            {
                case "N":
                    VarGlobal.pro_ias_acto.cod_empresa = VarGlobal.cod_empresa;
                    // Only the category list is replaced with an empty one; the action list keeps
                    // whatever the shared record already holds.
                    VarGlobal.pro_ias_acto.lst_lc_pro_ias_indacto = new List<Data.ORM.lc_pro_ias_indacto>();     
                    s_comando = "N";
                    break;
                case "B":
                    // "B" reloads the description the editor stored in the shared record, which is
                    // how it survives the refresh that follows a delete.
                    lbDesActo.Text = VarGlobal.pro_ias_acto.obs_ias;
                    break;
                case "M":
                    lbDesActo.Text = VarGlobal.pro_ias_acto.obs_ias;
                    s_comando = "M";
                    break;
                default:
                    break;
            }
        }

        private async void btnAddCategoria_Clicked(Object sender, EventArgs e)
        {
            // The page stays disabled until the pushed page has been awaited, so repeated taps
            // cannot start a second navigation.
            Content.IsEnabled = false;
            var loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);

            // A fresh shared category record is prepared; its titulo also becomes the Title of the
            // pushed page.
            VarGlobal.pro_ias_indacto = new Data.ORM.lc_pro_ias_indacto();
            VarGlobal.pro_ias_indacto.titulo = "Nueva Categoría";
            VarGlobal.pro_ias_indacto.retorno = "pg_pro_ias_cat";

            await Navigation.PushAsync(new pg_pro_ias_cat("N") { Title = VarGlobal.pro_ias_indacto.titulo });
            await Navigation.RemovePopupPageAsync(loadingPage);
            Content.IsEnabled = true;
        }
        private void MostrarListaCategorias()
        {
            var lst = VarGlobal.pro_ias_acto.lst_lc_pro_ias_indacto;
            if (lst != null)
            {
                // Shows the count in the header; for example, three entries give "Categorías (3)".
                lblCategoria.Text = "Categorías (" + lst.Count.ToString().Trim() + ")";
                for (int i = 0; i < lst.Count; i++)
                {
                    // The category code travels in CommandParameter so the click handler can find
                    // the matching entries.
                    var btnEli = new Plugin.Iconize.IconButton
                    {
                        WidthRequest = 40,
                        Text = "fas-times",
                        BackgroundColor = Color.Transparent,
                        HorizontalOptions = LayoutOptions.Center,
                        FontSize = 20,
                        TextColor = Color.FromHex("#B40404"),
                        CommandParameter = lst[i].cod_indacto,

                    };
                    btnEli.Clicked += btnEliIndActoClicked;
                    StackLayout nuStackEli = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.Fill,
                        Margin = new Thickness(0, 0, 0, 1),
                        Padding = new Thickness(10, 0, 10, 0),
                        BackgroundColor = Color.White,
                        Children = {
                        new Plugin.Iconize.IconImage{ Icon= "fas-ban", IconColor = Color.Black,
                          VerticalOptions = LayoutOptions.Center,
                          IconSize = 20, WidthRequest=30,HeightRequest=30 },
                        new Label {Text = lst[i].nom_indacto, TextColor = Color.Black,
                            HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Center,
                            FontSize = VarGlobal.i_etiqueta, FontFamily = "Asap-Regular.ttf#Asap-Regular" }
                    }};

                    var nuStackTot = nuStackEli;
                    // Added after the icon and label, so the delete button sits at the right end
                    // of the row.
                    nuStackTot.Children.Add(btnEli);

                    stDetCategoria.Children.Add(nuStackTot);
                }
            }
        }

        private void btnEliIndActoClicked(Object sender, EventArgs e)
        {
            var command = ((Button)sender).CommandParameter;
            var lst = VarGlobal.pro_ias_acto.lst_lc_pro_ias_indacto;
            for (int i = 0; i < lst.Count; i++)
            {
               // Codes are compared as trimmed strings, and every entry with a matching code is
               // removed, not just the first.
               if (lst[i].cod_indacto.ToString().Trim() == command.ToString().Trim())
               {
                    lst.RemoveAt(i);
                    // Steps back so the element that shifted into this index is checked too; with
                    // matches at 2 and 3, removing 2 sets i to 1, the loop raises it to 2 and
                    // finds the former 3.
                    i = i - 1;
               }
            }

            VarGlobal.pro_ias_acto.lst_lc_pro_ias_indacto = lst;
            stDetCategoria.Children.Remove(stDetCategoria);
            // Redraws by pushing a new "B" instance rather than rebuilding rows here; the call is
            // not awaited, and each delete adds another page to the stack.
            Navigation.PushAsync(new pg_pro_ias_acto("B") { Title = VarGlobal.pro_ias_acto.titulo });
        }



        private async void btnAddTarea_Clicked(Object sender, EventArgs e)
        {
           Content.IsEnabled = false;
           var loadingPage = new pg_Loading();
           await Navigation.PushPopupAsync(loadingPage);

           VarGlobal.pro_tarea = new Data.ORM.lc_pro_tarea();
           VarGlobal.pro_tarea.titulo = "Nueva Acción";
           // Marks this page as the one to come back to once the action is entered.
           VarGlobal.pro_tarea.retorno = "pg_pro_ias_acto";

           await Navigation.PushAsync(new pg_pro_ias_tarea("N") { Title = VarGlobal.pro_tarea.titulo });
           await Navigation.RemovePopupPageAsync(loadingPage);
           Content.IsEnabled = true;
        }
        private void MostrarListaTareas()
        {
            var lst = VarGlobal.pro_ias_acto.lst_lc_pro_tarea;
            if(lst!=null)
            {
              // Same count header as for categories, using the action list.
              lblTarea.Text = "Acciones (" + lst.Count.ToString().Trim() + ")";
              for (int i = 0; i < lst.Count; i++)
              {
                var btnEli = new Plugin.Iconize.IconButton
                {
                    WidthRequest = 40,
                    Text = "fas-times",
                    BackgroundColor = Color.Transparent,
                    HorizontalOptions = LayoutOptions.Center,
                    FontSize = 20,
                    TextColor = Color.FromHex("#B40404"),
                    CommandParameter = lst[i].cod_tarea,
     
                };
                btnEli.Clicked += btnEliTareaClicked;
                StackLayout nuStackEli = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.Fill,
                    Margin = new Thickness(0,0,0,1),
                    Padding= new Thickness(10,0,10,0),
                    BackgroundColor = Color.White,
                    Children = {
                        new Plugin.Iconize.IconImage{ Icon= "fas-ban", IconColor = Color.Black,
                          VerticalOptions = LayoutOptions.Center,
                          IconSize = 20, WidthRequest=30,HeightRequest=30 },
                        new Label {Text = lst[i].des_tarea, TextColor = Color.Black,
                            HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Center,
                            FontSize = VarGlobal.i_etiqueta, FontFamily = "Asap-Regular.ttf#Asap-Regular" }
                    }};

                var nuStackTot = nuStackEli;
                nuStackTot.Children.Add(btnEli);

                stDetTarea.Children.Add(nuStackTot);
              }
            }
        }

        private void btnEliTareaClicked(Object sender, EventArgs e)
        {
            var command = ((Button)sender).CommandParameter;
            var lst = VarGlobal.pro_ias_acto.lst_lc_pro_tarea;
            for (int i = 0; i < lst.Count; i++)
            {
                // Same trimmed string match as for categories, removing all matching actions.
                if (lst[i].cod_tarea.ToString().Trim() == command.ToString().Trim())
                {
                    lst.RemoveAt(i);
                    i = i - 1;
                }
            }       

            VarGlobal.pro_ias_acto.lst_lc_pro_tarea = lst;
            stDetTarea.Children.Remove(stDetTarea);
            Navigation.PushAsync(new pg_pro_ias_acto("B") { Title = VarGlobal.pro_ias_acto.titulo });
        }

        private async void btnGrabar_Clicked(Object sender, EventArgs e)
        {
            // ValidarRegistro returns true when a check fails, so saving runs only when it returns
            // false.
            if (!ValidarRegistro())
            {
                await Navigation.PushPopupAsync(loadingPage);

                if (VarGlobal.pro_ias_acto.num_ias == 0)
                {
                    // A new record's number starts at count plus one and is raised until unused;
                    // with existing numbers 1 and 3, the count is 2, so 3 is tried, found, and 4
                    // is taken.
                    int nu_pos = VarGlobal.pro_ias.lst_lc_pro_ias_acto.Count + 1;
                    while (VarGlobal.pro_ias.lst_lc_pro_ias_acto.Exists(x => x.num_ias == nu_pos)) nu_pos++;
                    VarGlobal.pro_ias_acto.num_ias = nu_pos;
                    // The creating user is recorded only when a number is assigned here.
                    VarGlobal.pro_ias_acto.usu_crea = VarGlobal.cod_usuario;
                }
                VarGlobal.pro_ias.lst_lc_pro_ias_acto.Add(VarGlobal.pro_ias_acto);
                // Retornar is async void and cannot be awaited, so the popup is removed without
                // waiting for the navigation to finish.
                Retornar();
                await Navigation.RemovePopupPageAsync(loadingPage);
            }
        }


        private bool ValidarRegistro()
        {
            // A true value means a validation failure, which is what the method returns.
            bool red = false;
            string ls_txt = "";

            if (String.IsNullOrEmpty(lbDesActo.Text))
            {
                red = true;
                ls_txt = "Ingresar Acto Inseguro...";
            }

            // Each later check runs only while no earlier one failed, so only the first problem is
            // reported, in this order: description, categories, actions.
            if (VarGlobal.pro_ias_acto.lst_lc_pro_ias_indacto.Count == 0 && red==false)
            {
                red = true;
                ls_txt = "Asignar Categorías...";
            }

            if (VarGlobal.pro_ias_acto.lst_lc_pro_tarea.Count == 0 && red == false)
            {
                red = true;
                ls_txt = "Asignar Acciones...";
            }

            if (red)
            {
                VarGlobal._mensaje = new pg_mensaje(new ent_mensaje
                {
                    tip_mensaje = "ERR",
                    tit_mensaje = "Error de validación",
                    tex_mensaje = ls_txt
                });
                // Not awaited; the error popup is shown while the method has already returned
                // true.
                Navigation.PushPopupAsync(VarGlobal._mensaje);
            }

            return red;
        }
    


        private async void btnSalir_Clicked(Object sender, EventArgs e)
        {
            await Navigation.PushPopupAsync(loadingPage);
            // Exiting saves nothing; changes made on this page stay only in the shared record.
            Retornar();
            await Navigation.RemovePopupPageAsync(loadingPage);
        }

        private async void Retornar()
        {
            // Goes forward to a new maintenance page in "B" mode instead of popping back to an
            // earlier one.
            await Navigation.PushAsync(new pg_pro_ias_mnt("B") { Title = VarGlobal.pro_ias.titulo });
        }

        void lbDesActo_TextChanged(Object sender, TextChangedEventArgs e)
        {
            // Get the source of the event.
            Editor vActoDes = (Editor)sender;

            // Get the current text of the event.
            string vTextDes = vActoDes.Text;
            // Keeps the shared record in step with every keystroke, so a refresh in mode "B" or
            // "M" shows the current description.
            VarGlobal.pro_ias_acto.obs_ias = vTextDes;
        }
    }
}
