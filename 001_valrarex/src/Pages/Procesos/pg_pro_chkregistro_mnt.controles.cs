/*
 * Renders the checklist controls held in VarGlobal.pro_chkregistro as rows in stItem and keeps
 * each control's marks (cum/noc/noa), value and comment in step with what the user enters.
 * MostrarControles first works out each control's flags: for type "02" it compares the value with
 * thresholds, and for other types it reads the stored marks. It then builds the row widgets from
 * those flags. The value, comment and icon handlers find their control by ord_chkcontrol, which is
 * carried in a hidden label or in an entry's placeholder. Value and icon changes remove the rows
 * and call MostrarControles again, while comment edits only update the list. CalcularCumplimiento
 * turns the marks into the record's totals and its met ratio.
 */
using System;
using System.Windows.Input;
using Xamarin.Essentials;
using System.Collections.Generic;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Plugin.Iconize;
using valrarex.Data.ORM;
using valrarex.Recursos;

using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Procesos
{
    public partial class pg_pro_chkregistro_mnt : ContentPage
    {
        /// <summary>
        /// Adds one row to stItem for each control without removing existing children, so callers
        /// clear stItem before calling again. Before it builds each row, it writes the derived
        /// marks, icon keys and visibility flags back into the shared list items, so a render also
        /// changes the data that is saved later. A null list leaves stItem as it is.
        /// </summary>
        private void MostrarControles()
        {
            // The heading comes from the tit_chkcontrol value copied onto the record; a null value
            // throws here before any row is built.
            lbLinea.Text = VarGlobal.pro_chkregistro.tit_chkcontrol.Trim();

            // The list is used by reference, so every assignment below changes the objects held in
            // VarGlobal.
            List<lc_pro_chkregistro_chkcontrol> lc_chkcontrol = VarGlobal.pro_chkregistro.lst_lc_pro_chkregistro_chkcontrol;

            if (lc_chkcontrol != null)
            {
                for (int i = 0; i < lc_chkcontrol.Count; i++)
                {
                    // The values are decimals, so 2.50 and 2.5 compare as equal. pa1 is the single
                    // threshold or the lower bound, and pa2 is read only by the "04" range test.
                    decimal val = lc_chkcontrol[i].val_chkcontrol;
                    decimal pa1_chkcontrol = lc_chkcontrol[i].pa1_chkcontrol;
                    decimal pa2_chkcontrol = lc_chkcontrol[i].pa2_chkcontrol;

                    //------------
                    #region Simbolo

                    if (lc_chkcontrol[i].cod_tipodato == "02")
                    {
                        // For type "02" the marks are recomputed from val on every render, so the
                        // comparison result replaces any stored mark. A symbol code that matches
                        // no case leaves the stored flags untouched.
                        switch (lc_chkcontrol[i].cod_simbolo)
                        {
                            // "00" and "01" both test exact equality. On a match the comment is
                            // cleared and hidden; on a mismatch the typed comment is kept and the
                            // comment box is shown. Example: with pa1 = 4, val 4 gives cum and val
                            // 4.1 gives noc.
                            case "00"://=
                            case "01":
                                if (val == pa1_chkcontrol)
                                {
                                    lc_chkcontrol[i].cum_chkcontrol = 1;
                                    lc_chkcontrol[i].noc_chkcontrol = 0;
                                    lc_chkcontrol[i].noa_chkcontrol = 0;
                                    lc_chkcontrol[i].com_chkcontrol = "";
                                    lc_chkcontrol[i].b_com_chkcontrol = false;
                                   
                                }
                                else
                                {
                                    lc_chkcontrol[i].cum_chkcontrol = 0;
                                    lc_chkcontrol[i].noc_chkcontrol = 1;
                                    lc_chkcontrol[i].noa_chkcontrol = 0;
                                    lc_chkcontrol[i].b_com_chkcontrol = true;
                                }
                                break;

                            case "02"://>
                                // The test is strictly greater, so with pa1 = 10 a val of 10
                                // fails. When the test passes, the comment box is shown unless
                                // cod_mejorsi is "C".
                                if (val > pa1_chkcontrol)
                                {
                                    lc_chkcontrol[i].cum_chkcontrol = 1;
                                    lc_chkcontrol[i].noc_chkcontrol = 0;
                                    lc_chkcontrol[i].noa_chkcontrol = 0;
                                    lc_chkcontrol[i].com_chkcontrol = "";
                                    lc_chkcontrol[i].b_com_chkcontrol = lc_chkcontrol[i].cod_mejorsi == "C" ? false : true;
                                }
                                else
                                {
                                    lc_chkcontrol[i].cum_chkcontrol = 0;
                                    lc_chkcontrol[i].noc_chkcontrol = 1;
                                    lc_chkcontrol[i].noa_chkcontrol = 0;
                                    // When the test fails, the comment box is shown only when
                                    // cod_mejorsi is "N"; any other code, "C" included, hides it.
                                    lc_chkcontrol[i].b_com_chkcontrol = lc_chkcontrol[i].cod_mejorsi == "N" ? true : false;
                                }
                                break;

                            case "03"://<
                                if (val < pa1_chkcontrol)
                                {
                                    // A zero below the threshold counts as not applicable rather
                                    // than as met. Example: with pa1 = 5, val 0 gives noa, val 3
                                    // gives cum, and val 5 or 7 gives noc.
                                    if (val == 0)
                                    {
                                        lc_chkcontrol[i].cum_chkcontrol = 0;
                                        lc_chkcontrol[i].noc_chkcontrol = 0;
                                        lc_chkcontrol[i].noa_chkcontrol = 1;
                                        lc_chkcontrol[i].com_chkcontrol = "";
                                        lc_chkcontrol[i].b_com_chkcontrol = false;
                                        lc_chkcontrol[i].b_val_chkcontrol = false;
                                        lc_chkcontrol[i].b_disabled = false;
                                    }
                                    else
                                    {
                                        lc_chkcontrol[i].cum_chkcontrol = 1;
                                        lc_chkcontrol[i].noc_chkcontrol = 0;
                                        lc_chkcontrol[i].noa_chkcontrol = 0;
                                        lc_chkcontrol[i].com_chkcontrol = "";
                                        lc_chkcontrol[i].b_com_chkcontrol = false;
                                        lc_chkcontrol[i].b_val_chkcontrol = true;
                                        lc_chkcontrol[i].b_disabled = false;
                                    }
                                }
                                else
                                {
                                    lc_chkcontrol[i].cum_chkcontrol = 0;
                                    lc_chkcontrol[i].noc_chkcontrol = 1;
                                    lc_chkcontrol[i].noa_chkcontrol = 0;
                                    lc_chkcontrol[i].b_com_chkcontrol = true;
                                    lc_chkcontrol[i].b_val_chkcontrol = true;
                                    lc_chkcontrol[i].b_disabled = true;
                                }
                                break;

                            case "04"://Entre
                                // Both bounds are exclusive. Example: with pa1 = 2 and pa2 = 8,
                                // val 5 passes but val 2 and val 8 both fail.
                                if (pa1_chkcontrol < val && val < pa2_chkcontrol)
                                {
                                    lc_chkcontrol[i].cum_chkcontrol = 1;
                                    lc_chkcontrol[i].noc_chkcontrol = 0;
                                    lc_chkcontrol[i].noa_chkcontrol = 0;
                                    lc_chkcontrol[i].com_chkcontrol = "";
                                    lc_chkcontrol[i].b_com_chkcontrol = false;
                                   
                                }
                                else
                                {
                                    lc_chkcontrol[i].cum_chkcontrol = 0;
                                    lc_chkcontrol[i].noc_chkcontrol = 1;
                                    lc_chkcontrol[i].noa_chkcontrol = 0;
                                    lc_chkcontrol[i].b_com_chkcontrol = true;
                                    lc_chkcontrol[i].b_val_chkcontrol = true;
                                }
                                break;
                        }  
                        
                    }
                    else
                    {
                        //------------
                        #region Cumplimiento
                        if (lc_chkcontrol[i].cum_chkcontrol == 1)
                        {
                            // For types other than "02" the stored marks are kept and only the
                            // comment visibility is derived. A met control shows the comment box
                            // unless cod_mejorsi is "C".
                            lc_chkcontrol[i].b_com_chkcontrol = lc_chkcontrol[i].cod_mejorsi == "C" ? false : true;
                        }
                        #endregion

                        //------------
                        #region No Cumplimiento
                        if (lc_chkcontrol[i].noc_chkcontrol == 1)
                        {
                            // A failed control shows the comment box only when cod_mejorsi is "C",
                            // the reverse of the met case. If neither cum nor noc is 1,
                            // b_com_chkcontrol keeps its stored value.
                            lc_chkcontrol[i].b_com_chkcontrol = lc_chkcontrol[i].cod_mejorsi == "C" ? true : false;
                        }
                        #endregion

                        //------------
                        #region No Aplica

                        if (lc_chkcontrol[i].noa_chkcontrol == 1)
                        {
                            // b_disabled feeds IsEnabled on the three icons, so true means the
                            // icons can be tapped. A not-applicable control gets a visible value
                            // field and locked icons; any other control gets enabled icons and no
                            // value field.
                            lc_chkcontrol[i].b_val_chkcontrol = true;
                            lc_chkcontrol[i].b_disabled = false;
                        }
                        else
                        {
                            lc_chkcontrol[i].b_val_chkcontrol = false;
                            lc_chkcontrol[i].b_disabled = true;
                        }
                        #endregion
                    }
                    #endregion
                   
                    
                    //------------
                    #region Seccion de iconos

                    lc_chkcontrol[i].s_cum_chkcontrol = lc_chkcontrol[i].cum_chkcontrol == 1 ? "far-check-square" : "far-square";
                    lc_chkcontrol[i].s_noc_chkcontrol = lc_chkcontrol[i].noc_chkcontrol == 1 ? "far-check-square" : "far-square";
                    lc_chkcontrol[i].s_noa_chkcontrol = lc_chkcontrol[i].noa_chkcontrol == 1 ? "far-check-square" : "far-square";

                    // These per-type settings run after all the derivation above and decide the
                    // last values of the two flags. "01" always hides the value field and enables
                    // the icons. "02" hides the value field and locks the icons when noa is 1, and
                    // otherwise shows the field and enables the icons. Other types keep the flags
                    // set above.
                    switch(lc_chkcontrol[i].cod_tipodato)
                    {
                        case "01":
                            lc_chkcontrol[i].b_disabled = true;
                            lc_chkcontrol[i].b_val_chkcontrol = false;
                            break;
                        case "02":
                            lc_chkcontrol[i].b_disabled = lc_chkcontrol[i].noa_chkcontrol == 1 ? false:true;
                            lc_chkcontrol[i].b_val_chkcontrol = lc_chkcontrol[i].noa_chkcontrol == 1 ? false : true;
                            break;
                    }
                    

                    // This hidden label carries ord_chkcontrol for the icon tap handlers. Each
                    // row's closures capture their own label, so a tap resolves to that row's
                    // control.
                    Label lb_id = new Label
                    {
                        Text = Convert.ToString(lc_chkcontrol[i].ord_chkcontrol),
                        TextColor = Color.Black,
                        IsVisible = false,
                    };

                    // Each control gets one stRow holding one stCol. The stCol stacks, in order,
                    // the name, the value line, the mark titles, the mark icons, and the comment
                    // label and entry.
                    StackLayout stRow = new StackLayout                    
                    { 
                        Orientation = StackOrientation.Horizontal, 
                        HorizontalOptions = LayoutOptions.FillAndExpand,     
                        Margin = new Thickness(0, 0, 0, 1), 
                        BackgroundColor = Color.White
                    };
                    StackLayout stCol = new StackLayout
                    { 
                        Orientation = StackOrientation.Vertical,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(10, 2, 10, 2),
                        BackgroundColor = Color.White                    
                    };
                    stCol.Children.Add(new Label
                    {
                        Text = lc_chkcontrol[i].nom_chkcontrol,
                        TextColor = Color.Black,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.Center,
                        FontFamily = "Asap-Regular.ttf#Asap-Regular",
                        FontSize = VarGlobal.i_contenido
                    });

                    Label lb_comentario = new Label
                    {
                        Text = "Comentario :",
                        TextColor = Color.Gray,
                        HorizontalOptions = LayoutOptions.Start,
                        FontFamily = "Asap-Regular.ttf#Asap-Regular",
                        FontSize = VarGlobal.i_etiqueta,
                        IsVisible = lc_chkcontrol[i].b_com_chkcontrol,
                    };

                    // The placeholder holds the control's ord_chkcontrol and is drawn transparent
                    // so it never shows. EdComentario_TextChanged parses it back to find the
                    // control.
                    Entry edComentario = new Entry
                    {
                        Text = lc_chkcontrol[i].com_chkcontrol,
                        TextColor = Color.Gray,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Placeholder = lb_id.Text,
                        PlaceholderColor = Color.Transparent,
                        FontFamily = "Asap-Regular.ttf#Asap-Regular",
                        FontSize = VarGlobal.i_contenido,
                        IsVisible = lc_chkcontrol[i].b_com_chkcontrol,
                    };

                    // The handler is attached after the initializer has set Text, so building the
                    // row does not fire it.
                    edComentario.TextChanged += EdComentario_TextChanged;

                    StackLayout st_lCum = new StackLayout
                    { 
                        Orientation = StackOrientation.Horizontal, 
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(0, 5, 0, 0),
                        BackgroundColor = Color.White
                    };

                    // The titles come from the template fields copied onto the record. Each of the
                    // three title columns asks for 30% of the screen width so they line up with
                    // the icons beneath.
                    Label lb_cum = new Label
                    {                        
                        Text = VarGlobal.pro_chkregistro.tit_cumple,
                        TextColor = Color.Green,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        WidthRequest = App.ScreenSize.Width * 0.30,
                        FontFamily = "Asap-Regular.ttf#Asap-Regular",
                        FontSize = 10,
                    };

                    Label lb_nocum = new Label
                    {
                        Text = VarGlobal.pro_chkregistro.tit_nocumple,
                        TextColor = Color.Red,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        WidthRequest = App.ScreenSize.Width * 0.30,
                        FontFamily = "Asap-Regular.ttf#Asap-Regular",
                        FontSize = 10,
                    };

                    Label lb_noaplica = new Label
                    {
                        Text = VarGlobal.pro_chkregistro.tit_noaplica,
                        TextColor = Color.OrangeRed,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        FontFamily = "Asap-Regular.ttf#Asap-Regular",
                        WidthRequest = App.ScreenSize.Width * 0.30,
                        FontSize = 10,
                    };

                    StackLayout st_Iconos = new StackLayout
                    { 
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(0, 0, 0, 2),
                        BackgroundColor = Color.White                        
                    };

                    StackLayout stLabel = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(0, 5, 0, 2),
                        BackgroundColor = Color.White,
                        WidthRequest = App.ScreenSize.Width * 0.80,
                    };

                    // This uses the same placeholder scheme as the comment entry, and
                    // EdValor_Completed reads it. The numeric keyboard does not block other text;
                    // EdValor_Completed turns such text into 0.
                    Entry edValor = new Entry
                    {
                        Text = Convert.ToString(lc_chkcontrol[i].val_chkcontrol),
                        TextColor = Color.Black,
                        Placeholder = lb_id.Text,
                        PlaceholderColor = Color.Transparent,                        
                        FontSize = VarGlobal.i_contenido,
                        IsVisible = lc_chkcontrol[i].b_val_chkcontrol,
                        WidthRequest = 100,
                        Keyboard = Keyboard.Numeric,
                        BackgroundColor = Color.FromHex("#D8D8D8"),
                        HorizontalTextAlignment = TextAlignment.Center
                    };

                    // Completed is used instead of TextChanged, so the rows are rebuilt only when
                    // the user finishes input, not on every keystroke.
                    edValor.Completed += EdValor_Completed;

                    Label lb_valor = new Label
                    {
                        Text = lc_chkcontrol[i].nom_simbolo,
                        TextColor = Color.Black,
                        VerticalOptions = LayoutOptions.Center,
                        FontSize = VarGlobal.i_contenido,
                        FontFamily = "Asap-Regular.ttf#Asap-Regular",
                        IsVisible = lc_chkcontrol[i].b_val_chkcontrol,
                    };   

                    // IsEnabled comes from b_disabled as derived above, and a disabled label takes
                    // no taps.
                    IconLabel il_cum = new IconLabel
                    {
                        Text = lc_chkcontrol[i].s_cum_chkcontrol,
                        FontSize = VarGlobal.i_contenido + 10,
                        BackgroundColor = Color.White,
                        TextColor = Color.Black,
                        WidthRequest = App.ScreenSize.Width * 0.30,
                        HorizontalOptions = LayoutOptions.Center,
                        IsEnabled = lc_chkcontrol[i].b_disabled
                    };

                    // The lambda captures this row's icon and id label, so the tap sends the right
                    // ord with the mark name "cum"; the other two icons send "noc" and "noa".
                    il_cum.GestureRecognizers.Add(new TapGestureRecognizer
                    {
                        Command = new Command(() => OnLabelClicked(il_cum, lb_id, "cum"))
                    });

                    IconLabel il_noc = new IconLabel
                    {
                        Text = lc_chkcontrol[i].s_noc_chkcontrol,
                        FontSize = VarGlobal.i_contenido + 10,
                        BackgroundColor = Color.White,
                        TextColor = Color.Black,
                        WidthRequest = App.ScreenSize.Width * 0.30,
                        IsEnabled = lc_chkcontrol[i].b_disabled
                    };

                    il_noc.GestureRecognizers.Add(new TapGestureRecognizer
                    {
                        Command = new Command(() => OnLabelClicked(il_noc, lb_id, "noc"))
                    });

                    IconLabel il_noa = new IconLabel
                    {
                        Text = lc_chkcontrol[i].s_noa_chkcontrol,
                        FontSize = VarGlobal.i_contenido + 10,
                        BackgroundColor = Color.White,
                        TextColor = Color.Black,
                        WidthRequest = App.ScreenSize.Width * 0.30,
                        IsEnabled = lc_chkcontrol[i].b_disabled
                    };

                    il_noa.GestureRecognizers.Add(new TapGestureRecognizer
                    {
                        Command = new Command(() => OnLabelClicked(il_noa, lb_id, "noa"))
                    });


                    //Agregar etiquetas a filas     -------------
                    stLabel.Children.Add(edValor);
                    stLabel.Children.Add(lb_valor);
                    //---------------------------------------------
                    //Agregar etiquetas a filas     -------------
                    st_lCum.Children.Add(lb_cum);
                    st_lCum.Children.Add(lb_nocum);
                    st_lCum.Children.Add(lb_noaplica);
                    //--------------------------------
                    //Agregar iconos a concatenacion      ------------
                    st_Iconos.Children.Add(il_cum);
                    st_Iconos.Children.Add(il_noc);
                    st_Iconos.Children.Add(il_noa);
                    //-----------------------------------------         
                    //Agregar filas a columna       ------------
                    stCol.Children.Add(stLabel);
                    stCol.Children.Add(st_lCum);
                    stCol.Children.Add(st_Iconos);
                    stCol.Children.Add(lb_comentario);
                    stCol.Children.Add(edComentario);
                    //-----------------------------------------

                    //Agregar columnas a concatenacion    ------------
                    stRow.Children.Add(stCol);
                    //-----------------------------------------
                    //Agregar concatenacion al principal  ------------
                    stItem.Children.Add(stRow);
                    //-------------------------------------------
                    #endregion
                }
            }
        }

        /// <summary>
        /// Stores the entered value on the matching control and rebuilds every row, so the type
        /// "02" comparison runs again on the new value.
        /// </summary>
        private void EdValor_Completed(object sender, EventArgs e)
        {
            // The placeholder is the ord string written by MostrarControles; Convert.ToInt32
            // throws if it is not a whole number.
            int i_id = Convert.ToInt32(((Entry)sender).Placeholder);
            // Empty text becomes "0" before parsing.
            string s_val = ((Entry)sender).Text; if (string.IsNullOrEmpty(s_val)) { s_val = "0"; }
            // Text that does not parse also leaves dec_val at 0, because TryParse writes 0 on
            // failure. Parsing uses the current culture's decimal separator.
            decimal.TryParse(s_val, out decimal dec_val);

            List<lc_pro_chkregistro_chkcontrol> lc_chkcontrol = VarGlobal.pro_chkregistro.lst_lc_pro_chkregistro_chkcontrol;

            // Every control whose ord matches receives the value, so duplicate ords would all
            // change.
            for (int i = 0; i < lc_chkcontrol.Count; i++)
            {
                if (i_id == lc_chkcontrol[i].ord_chkcontrol)
                { lc_chkcontrol[i].val_chkcontrol = dec_val; }

                // Removes one stItem child per control. Each render adds exactly one row per
                // control, so this empties the rows as long as the list size has not changed since
                // the last render.
                stItem.Children.RemoveAt(0);
            }
            VarGlobal.pro_chkregistro.lst_lc_pro_chkregistro_chkcontrol = new List<lc_pro_chkregistro_chkcontrol>();
            VarGlobal.pro_chkregistro.lst_lc_pro_chkregistro_chkcontrol = lc_chkcontrol;

            // Rebuilds the rows from the updated list, which re-derives the marks and flags.
            MostrarControles();
        }
        /// <summary>
        /// Runs on every keystroke and only writes com_chkcontrol. It does not rebuild the rows, so
        /// the entry being typed in keeps its focus. Save validation later reads this comment.
        /// </summary>
        private void EdComentario_TextChanged(object sender, TextChangedEventArgs e)
        {
            int i_id = Convert.ToInt32(((Entry)sender).Placeholder);
            string s_com = ((Entry)sender).Text;

            List<lc_pro_chkregistro_chkcontrol> lc_chkcontrol = VarGlobal.pro_chkregistro.lst_lc_pro_chkregistro_chkcontrol;
            for (int i = 0; i < lc_chkcontrol.Count; i++)
            {
                if (i_id == lc_chkcontrol[i].ord_chkcontrol)
                { lc_chkcontrol[i].com_chkcontrol = s_com; }
            }
        }

        /// <summary>
        /// Applies the tapped mark to the control whose ord is in the id label, then clears and
        /// rebuilds all rows. s_nom picks the mark, and exactly one of the three ends up at 1.
        /// </summary>
        private void OnLabelClicked(IconLabel btn, Label id, string s_nom)
        {
            int i_id = Convert.ToInt32(id.Text);
            string s_txt = btn.Text;

            List<lc_pro_chkregistro_chkcontrol> lc_chkcontrol = VarGlobal.pro_chkregistro.lst_lc_pro_chkregistro_chkcontrol;
            for (int i = 0; i < lc_chkcontrol.Count; i++)
            {
                if (i_id == lc_chkcontrol[i].ord_chkcontrol)
                {
                    switch (s_nom)
                    {
                        case "cum":
                            lc_chkcontrol[i].cum_chkcontrol = 1;
                            lc_chkcontrol[i].noc_chkcontrol = 0;
                            lc_chkcontrol[i].noa_chkcontrol = 0;
                            lc_chkcontrol[i].com_chkcontrol = "";

                            lc_chkcontrol[i].s_cum_chkcontrol = "far-check-square";
                            lc_chkcontrol[i].s_noc_chkcontrol = "far-square";
                            lc_chkcontrol[i].s_noa_chkcontrol = "far-square";
                            break;
                        // "noc" keeps any existing comment, since a failed control may need one to
                        // pass save validation.
                        case "noc":
                            lc_chkcontrol[i].cum_chkcontrol = 0;
                            lc_chkcontrol[i].noc_chkcontrol = 1;
                            lc_chkcontrol[i].noa_chkcontrol = 0;

                            lc_chkcontrol[i].s_cum_chkcontrol = "far-square";
                            lc_chkcontrol[i].s_noc_chkcontrol = "far-check-square";
                            lc_chkcontrol[i].s_noa_chkcontrol = "far-square";
                            break;
                        // Not applicable also zeroes the value and clears the comment.
                        case "noa":
                            lc_chkcontrol[i].cum_chkcontrol = 0;
                            lc_chkcontrol[i].noc_chkcontrol = 0;
                            lc_chkcontrol[i].noa_chkcontrol = 1;
                            lc_chkcontrol[i].com_chkcontrol = "";

                            // For type "02" the rebuild runs the symbol comparison again on this
                            // zero, so the final marks follow that result. Example: with symbol
                            // "03" and pa1 = 5, val 0 stays noa; with symbol "00" and pa1 = 4 it
                            // becomes noc.
                            lc_chkcontrol[i].val_chkcontrol = 0;

                            lc_chkcontrol[i].s_cum_chkcontrol = "far-square";
                            lc_chkcontrol[i].s_noc_chkcontrol = "far-square";
                            lc_chkcontrol[i].s_noa_chkcontrol = "far-check-square";

                            lc_chkcontrol[i].b_val_chkcontrol = false;
                            break;
                    }
                }
            }

            // Clear removes every row, unlike the removal of one child per control in
            // EdValor_Completed.
            stItem.Children.Clear();            
            
            VarGlobal.pro_chkregistro.lst_lc_pro_chkregistro_chkcontrol = new List<lc_pro_chkregistro_chkcontrol>();                          
            VarGlobal.pro_chkregistro.lst_lc_pro_chkregistro_chkcontrol = lc_chkcontrol;

            MostrarControles();                        
        }

        /// <summary>
        /// Counts the controls carrying each mark and stores the three totals on the record. It
        /// then stores the share of met controls among those that are met or failed, so
        /// not-applicable controls are left out of the ratio.
        /// </summary>
        private void CalcularCumplimiento()
        {
            List<lc_pro_chkregistro_chkcontrol> lc_chkcontrol = VarGlobal.pro_chkregistro.lst_lc_pro_chkregistro_chkcontrol;
            int a = 0;
            int b = 0;
            int c = 0;
            int total = 0;
            // divisor is 1, so por_chkregistro is a fraction from 0 to 1, not a percentage.
            decimal divisor = Convert.ToDecimal(1);

            for (int i = 0; i < lc_chkcontrol.Count; i++)
            {
                if (lc_chkcontrol[i].cum_chkcontrol == 1)
                {
                    a = a + 1;                    
                }
                if (lc_chkcontrol[i].noc_chkcontrol == 1)
                {
                    b = b + 1;                    
                }
                if (lc_chkcontrol[i].noa_chkcontrol == 1)
                {
                    c = c + 1;
                }
            }         
            VarGlobal.pro_chkregistro.cum_chkregistro = a;
            VarGlobal.pro_chkregistro.noc_chkregistro = b;
            VarGlobal.pro_chkregistro.noa_chkregistro = c;


            // Zero met plus failed would divide by zero, so total falls back to 1 and the ratio
            // comes out as 0.
            if ((a + b).ToString()=="0")
            {
                total = 1;
            }
            else
            {
                total = a + b;
            }               
            



            // Example: a = 3, b = 1, c = 2 gives 3 / 4 = 0.75.
            VarGlobal.pro_chkregistro.por_chkregistro = Convert.ToDecimal(a) * divisor / Convert.ToDecimal(total);
        }
        /// <summary>
        /// Keeps val_tmp in step with the editor text, and colours the text red when the number is
        /// outside 35.5 to 38.2.
        /// </summary>
        private void ed_ValTmp_TextChanged(object sender, EventArgs e)
        {
            decimal v_Val;

            try
            {
                // Convert.ToDecimal returns 0 for null text and throws on text that is not a
                // number; the catch turns that case into 0.
                v_Val = Convert.ToDecimal(((Editor)sender).Text);                
            }
            catch (Exception ex)
            {
                VarGlobal.pro_chkregistro.s_error = ex.ToString().Trim();
                VarGlobal.pro_chkregistro.s_error = "";
                v_Val = Convert.ToDecimal("0");
            }

            VarGlobal.pro_chkregistro.val_tmp = v_Val;

            // The editor text is parsed again here. Text that does not parse stays black, and the
            // two bounds themselves count as inside the range.
            if(decimal.TryParse(ed_ValTmp.Text, out decimal valor) && (valor < 35.5m || valor > 38.2m))
            {
                ed_ValTmp.TextColor = Color.Red;
            }
            else
            {
                ed_ValTmp.TextColor = Color.Black;
            }
        }    
 
    }
}
