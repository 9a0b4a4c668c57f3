/*
 * Builds the page's question section by turning each entry of the shared question list in
 * VarGlobal.pro_opt into a white card with the question text, a SI/NO pair of tappable check icons
 * and a comment entry, each card appended to stTblPregunta. Before each card is built, the entry's
 * display flags are reset and its icon names are derived from its stored answer values. Taps on
 * the icons go to OnLabelTblClicked and comment edits go to EdComentarioTbl_TextChanged, both
 * wired per row.
 */
using valrarex.Data.ORM;
using valrarex.Recursos;

using Plugin.Iconize;

using System;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Procesos
{
    public partial class pg_pro_opt_mnt : ContentPage
    {
        private void MostrarTblPregunta()
        {
            // The items are edited in place in the loop below, so the reset flags and icon names
            // stay on the shared objects after this method returns.
            List<lc_pro_opt_tblpregunta> lst_lc_pro_opt_tblpregunta = VarGlobal.pro_opt.lst_lc_pro_opt_tblpregunta;

            // A null list adds no cards and leaves the section as it was.
            if( lst_lc_pro_opt_tblpregunta != null )
            {
                for( int i = 0; i < lst_lc_pro_opt_tblpregunta.Count; i++ )
                {
                    //<---- LIMPIO LAS VARIABLES ---->
                    lst_lc_pro_opt_tblpregunta[ i ].b_obs_tblpregunta = true;
                    lst_lc_pro_opt_tblpregunta[ i ].b_disabled = true;
                    // Only an exact 1 shows the checked icon: cum_tblpregunta 1 gives
                    // "far-check-square", while 0 or 2 gives "far-square". The NO column follows
                    // the same rule with noc_tblpregunta.
                    lst_lc_pro_opt_tblpregunta[ i ].s_cum_tblpregunta = lst_lc_pro_opt_tblpregunta[ i ].cum_tblpregunta == 1 ? "far-check-square" : "far-square";
                    lst_lc_pro_opt_tblpregunta[ i ].s_noc_tblpregunta = lst_lc_pro_opt_tblpregunta[ i ].noc_tblpregunta == 1 ? "far-check-square" : "far-square";

                    //<---- CAJA DE PREGUNTAS ---->
                    Label lb_idTbl = new Label() { Text = Convert.ToString( lst_lc_pro_opt_tblpregunta[ i ].cod_tblpregunta ), TextColor = Color.Black, IsVisible = false };

                    StackLayout s = new StackLayout()
                    {
                        Orientation = StackOrientation.Horizontal,
                        Margin = new Thickness( 0, 0, 0, 1 ),
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        BackgroundColor = Color.White
                    };

                    StackLayout btn = new StackLayout() { Orientation = StackOrientation.Vertical, HorizontalOptions = LayoutOptions.FillAndExpand, Padding = new Thickness( 10, 2, 10, 2 ), BackgroundColor = Color.White };
                    btn.Children.Add( new Label() { Text = lst_lc_pro_opt_tblpregunta[ i ].tex_tblpregunta, TextColor = Color.Black, FontFamily = "Asap-Regular.ttf#Asap-Regular", HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Center, FontSize = VarGlobal.i_contenido } );

                    // Visibility comes from b_obs_tblpregunta, which was just set to true, so the
                    // label and entry are always shown.
                    Label lb_obsTbl = new Label() { Text = "Comentario :", TextColor = Color.Gray, IsVisible = lst_lc_pro_opt_tblpregunta[ i ].b_obs_tblpregunta, HorizontalOptions = LayoutOptions.Start, FontFamily = "Asap-Regular.ttf#Asap-Regular", FontSize = VarGlobal.i_etiqueta };
                    // The placeholder carries the question code in a transparent colour, so the
                    // entry holds its row's code without displaying it.
                    Entry edComentarioTbl = new Entry() { Text = lst_lc_pro_opt_tblpregunta[ i ].obs_tblpregunta, TextColor = Color.Gray, Placeholder = lb_idTbl.Text, PlaceholderColor = Color.Transparent, IsVisible = lst_lc_pro_opt_tblpregunta[ i ].b_obs_tblpregunta, HorizontalOptions = LayoutOptions.FillAndExpand, FontFamily = "Asap-Regular.ttf#Asap-Regular", FontSize = VarGlobal.i_contenido };

                    edComentarioTbl.TextChanged += EdComentarioTbl_TextChanged;

                    StackLayout btnMcc = new StackLayout()
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness( 0, 5, 0, 0 ),
                        BackgroundColor = Color.White
                    };

                    // Each column asks for half the screen width, e.g. 180 on a 360-wide screen,
                    // so SI and NO sit side by side above their icons.
                    Label lb_Cumple = new Label() { Text = "SI", TextColor = Color.Green, HorizontalOptions = LayoutOptions.FillAndExpand, WidthRequest = App.ScreenSize.Width * 0.5, FontFamily = "Asap-Regular.ttf#Asap-Regular", FontSize = 10 };
                    Label lb_Nocumple = new Label() { Text = "NO", TextColor = Color.Red, HorizontalOptions = LayoutOptions.FillAndExpand, WidthRequest = App.ScreenSize.Width * 0.5, FontFamily = "Asap-Regular.ttf#Asap-Regular", FontSize = 10 };

                    StackLayout btnMcc2 = new StackLayout()
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness( 0, 0, 0, 2 ),
                        BackgroundColor = Color.White
                    };

                    // IsEnabled takes b_disabled, set to true above, so the icon accepts taps.
                    IconLabel il_cumTbl = new IconLabel() { Text = lst_lc_pro_opt_tblpregunta[ i ].s_cum_tblpregunta, TextColor = Color.Black, BackgroundColor = Color.White, HorizontalOptions = LayoutOptions.Center, WidthRequest = App.ScreenSize.Width * 0.5, FontSize = VarGlobal.i_contenido + 10, IsEnabled = lst_lc_pro_opt_tblpregunta[ i ].b_disabled };
                    // The lambda captures variables declared inside this iteration, so every row's
                    // command passes its own icon and id label rather than the last row's.
                    il_cumTbl.GestureRecognizers.Add( new TapGestureRecognizer() { Command = new Command( () => { OnLabelTblClicked( il_cumTbl, lb_idTbl, "cum" ); } ) } );

                    IconLabel il_nocTbl = new IconLabel() { Text = lst_lc_pro_opt_tblpregunta[ i ].s_noc_tblpregunta, TextColor = Color.Black, BackgroundColor = Color.White, WidthRequest = App.ScreenSize.Width * 0.5, FontSize = VarGlobal.i_contenido + 10, IsEnabled = lst_lc_pro_opt_tblpregunta[ i ].b_disabled };
                    // Passes "noc" instead of "cum" so the shared handler can tell which of the
                    // two icons was tapped.
                    il_nocTbl.GestureRecognizers.Add( new TapGestureRecognizer() { Command = new Command( () => { OnLabelTblClicked( il_nocTbl, lb_idTbl, "noc" ); } ) } );

                    btnMcc.Children.Add( lb_Cumple );
                    btnMcc.Children.Add( lb_Nocumple );

                    btnMcc2.Children.Add( il_cumTbl );
                    btnMcc2.Children.Add( il_nocTbl );

                    btn.Children.Add( btnMcc );
                    btn.Children.Add( btnMcc2 );
                    btn.Children.Add( lb_obsTbl );
                    btn.Children.Add( edComentarioTbl );

                    s.Children.Add( btn );
                    // Cards are added after any children already in stTblPregunta, in list order.
                    stTblPregunta.Children.Add( s );
                }
            }
        }
    }
}
