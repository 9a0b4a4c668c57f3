/*
 * Renders the control-line checklist of the record in VarGlobal.pro_veoregistro as stacked rows in
 * stItem, and keeps that shared list in step with user input. MostrarLnControl first derives each
 * row's Cumple / No Cumple / No Aplica flags and visibility switches, then builds the row controls
 * and wires their handlers. The value, comment and option handlers find their row by
 * ord_lncontrol, which is stored in a hidden label or a placeholder, and write into the same
 * shared list. The value and option handlers then empty stItem and call MostrarLnControl again to
 * redraw. Choosing No Cumple can open a task page seeded through VarGlobal.pro_tarea, and
 * CalcularCumplimiento totals the flags into the record's counts and compliance ratio.
 */
using valrarex.Recursos;
using valrarex.Data.ORM;
using ZALREVIA.Infraestructura.Parametros;
using valrarex.Services;
using Plugin.Iconize;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Procesos
{
    public partial class pg_pro_veopets_mnt : ContentPage
    {
        #region -- LnControl -- 

        /// <summary>
        /// Appends one row per list entry to stItem without clearing it first, so callers must
        /// empty stItem beforehand or the rows appear twice. Before building controls it rewrites
        /// the display fields (b_com_lncontrol, b_val_lncontrol, b_disabled and the s_ icon names)
        /// on the shared objects, and for type 02 the flags themselves.
        /// </summary>
        private void MostrarLnControl()
        {
            List<lc_pro_veoregistro_lncontrol> lc_lncontrol = VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol;
            // A null list draws nothing, and an empty list adds no rows either.
            if (lc_lncontrol != null)
            {
                for (int i = 0; i < lc_lncontrol.Count; i++)
                {
                    // The value and both limits are read once here, and the branches below compare
                    // these copies.
                    decimal val_lncontrol = lc_lncontrol[i].val_lncontrol;
                    decimal val_lncontrol_pa1 = lc_lncontrol[i].pa1_lncontrol;
                    decimal val_lncontrol_pa2 = lc_lncontrol[i].pa2_lncontrol;
                    #region -- Tipo Dato Progresivo --
                    // Type 02 rows are scored from their numeric value. val_lncontrol is compared
                    // with pa1_lncontrol, or with pa1 and pa2 for a range, according to
                    // cod_simbolo, and the result overwrites any flags set earlier. Other types
                    // keep the flags the user chose and only have their visibility derived.
                    if (lc_lncontrol[i].cod_tipodato == "02")
                    {
                        // A cod_simbolo outside 00 to 04 leaves the flags and display fields
                        // unchanged at this step.
                        switch (lc_lncontrol[i].cod_simbolo)
                        {
                            case "00"://= SI
                            // Codes 00 and 01 both test exact equality. With pa1 = 5, only a value
                            // of 5 passes, and 5.0 passes too because decimal comparison ignores
                            // trailing zeros.
                            case "01":
                                if (val_lncontrol == val_lncontrol_pa1)
                                {
                                    lc_lncontrol[i].cum_lncontrol = 1;
                                    lc_lncontrol[i].noc_lncontrol = 0;
                                    lc_lncontrol[i].noa_lncontrol = 0;
                                    // Meeting the target clears any comment typed earlier and
                                    // hides the comment field.
                                    lc_lncontrol[i].com_lncontrol = "";
                                    lc_lncontrol[i].b_com_lncontrol = false;
                                }
                                else
                                {
                                    lc_lncontrol[i].cum_lncontrol = 0;
                                    lc_lncontrol[i].noc_lncontrol = 1;
                                    lc_lncontrol[i].noa_lncontrol = 0;
                                    // A miss shows the comment field but keeps whatever comment
                                    // text is already there.
                                    lc_lncontrol[i].b_com_lncontrol = true;

                                    if (lc_lncontrol[i].ale_lncontrol.Trim().Length > 0)
                                    {

                                    }
                                }
                                break;
                            case "02":
                                // This is a strict comparison: with pa1 = 10, a value of 10 fails
                                // and 10.5 passes.
                                if (val_lncontrol > val_lncontrol_pa1)
                                {
                                    lc_lncontrol[i].cum_lncontrol = 1;
                                    lc_lncontrol[i].noc_lncontrol = 0;
                                    lc_lncontrol[i].noa_lncontrol = 0;
                                    lc_lncontrol[i].com_lncontrol = "";
                                    // With cod_mejorsi C, the comment is shown only when the line
                                    // fails. Any other code reverses this: the comment is shown
                                    // when the line passes and hidden when it fails.
                                    if (lc_lncontrol[i].cod_mejorsi == "C")
                                    {
                                        lc_lncontrol[i].b_com_lncontrol = false;
                                    }
                                    else
                                    {
                                        lc_lncontrol[i].b_com_lncontrol = true;
                                    }
                                }
                                else
                                {
                                    lc_lncontrol[i].cum_lncontrol = 0;
                                    lc_lncontrol[i].noc_lncontrol = 1;
                                    lc_lncontrol[i].noa_lncontrol = 0;
                                    if (lc_lncontrol[i].cod_mejorsi == "C")
                                    {
                                        lc_lncontrol[i].b_com_lncontrol = true;
                                    }
                                    else
                                    {
                                        lc_lncontrol[i].b_com_lncontrol = false;
                                    }

                                    if (lc_lncontrol[i].ale_lncontrol.Trim().Length > 0)
                                    {

                                    }
                                }
                                break;
                            case "03":
                                // The test is strictly less than pa1, with zero handled apart.
                                // With pa1 = 8, a value of 0 becomes No Aplica, 3 becomes Cumple,
                                // and 8 or more becomes No Cumple. A zero value with pa1 at 0 or
                                // below becomes No Cumple, because 0 is not less than pa1.
                                if (val_lncontrol < val_lncontrol_pa1)
                                {
                                    if (val_lncontrol == Convert.ToDecimal(0))
                                    {
                                        lc_lncontrol[i].cum_lncontrol = 0;
                                        lc_lncontrol[i].noc_lncontrol = 0;
                                        lc_lncontrol[i].noa_lncontrol = 1;
                                        lc_lncontrol[i].com_lncontrol = "";
                                        lc_lncontrol[i].b_com_lncontrol = false;
                                        // These b_val_lncontrol and b_disabled values are replaced
                                        // by the type switch further down, which derives both from
                                        // noa_lncontrol alone for type 02.
                                        lc_lncontrol[i].b_val_lncontrol = false;
                                        lc_lncontrol[i].b_disabled = false;
                                    }
                                    else
                                    {
                                        lc_lncontrol[i].cum_lncontrol = 1;
                                        lc_lncontrol[i].noc_lncontrol = 0;
                                        lc_lncontrol[i].noa_lncontrol = 0;
                                        lc_lncontrol[i].com_lncontrol = "";
                                        lc_lncontrol[i].b_com_lncontrol = false;
                                        lc_lncontrol[i].b_val_lncontrol = true;
                                        lc_lncontrol[i].b_disabled = false;
                                    }
                                }
                                else
                                {
                                    lc_lncontrol[i].cum_lncontrol = 0;
                                    lc_lncontrol[i].noc_lncontrol = 1;
                                    lc_lncontrol[i].noa_lncontrol = 0;
                                    lc_lncontrol[i].b_com_lncontrol = true;
                                    lc_lncontrol[i].b_val_lncontrol = true;
                                    lc_lncontrol[i].b_disabled = true;

                                    if (lc_lncontrol[i].ale_lncontrol.Trim().Length > 0)
                                    {

                                    }
                                }
                                break;
                            case "04":
                                // This is an open range, so both bounds are excluded. With pa1 =
                                // 10 and pa2 = 20, a value of 15 passes while 10 and 20 fail. If
                                // pa1 is not below pa2, no value can pass.
                                if (val_lncontrol_pa1 < val_lncontrol && val_lncontrol < val_lncontrol_pa2)
                                {
                                    lc_lncontrol[i].cum_lncontrol = 1;
                                    lc_lncontrol[i].noc_lncontrol = 0;
                                    lc_lncontrol[i].noa_lncontrol = 0;
                                    lc_lncontrol[i].com_lncontrol = "";
                                    lc_lncontrol[i].b_com_lncontrol = false;
                                }
                                else
                                {
                                    lc_lncontrol[i].cum_lncontrol = 0;
                                    lc_lncontrol[i].noc_lncontrol = 1;
                                    lc_lncontrol[i].noa_lncontrol = 0;
                                    // A failed range check shows both the comment field and the
                                    // value entry.
                                    lc_lncontrol[i].b_com_lncontrol = true;
                                    lc_lncontrol[i].b_val_lncontrol = true;

                                    if (lc_lncontrol[i].ale_lncontrol.Trim().Length > 0)
                                    {

                                    }
                                }
                                break;
                        }
                    }
                    #endregion
                    else//Pregunta
                    {
                        //Pregunta SI
                        if (lc_lncontrol[i].cum_lncontrol == 1)
                        {
                            // For answered questions, comment visibility follows the same
                            // cod_mejorsi rule as symbol 02. A row with neither cum nor noc set
                            // keeps its previous b_com_lncontrol.
                            if (lc_lncontrol[i].cod_mejorsi == "C")
                                lc_lncontrol[i].b_com_lncontrol = false;
                            else
                                lc_lncontrol[i].b_com_lncontrol = true;
                        }
                        //Pregunta NO
                        if (lc_lncontrol[i].noc_lncontrol == 1)
                        {
                            if (lc_lncontrol[i].cod_mejorsi == "C")
                                lc_lncontrol[i].b_com_lncontrol = true;
                            else
                                lc_lncontrol[i].b_com_lncontrol = false;
                        }
                        //Pregunta NO APLICA
                        if (lc_lncontrol[i].noa_lncontrol == 1)
                        {
                            // No Aplica shows the value entry and disables the option icons,
                            // because b_disabled is bound to IsEnabled below. Any other state
                            // hides the entry and enables the icons.
                            lc_lncontrol[i].b_val_lncontrol = true;
                            lc_lncontrol[i].b_disabled = false;
                        }
                        else
                        {
                            lc_lncontrol[i].b_val_lncontrol = false;
                            lc_lncontrol[i].b_disabled = true;
                        }
                    }

                    // These are the icon names for the three option IconLabels: a checked box for
                    // the flag that is set and an empty box for the others.
                    lc_lncontrol[i].s_cum_lncontrol = lc_lncontrol[i].cum_lncontrol == 1 ? "far-check-square" : "far-square";
                    lc_lncontrol[i].s_noc_lncontrol = lc_lncontrol[i].noc_lncontrol == 1 ? "far-check-square" : "far-square";
                    lc_lncontrol[i].s_noa_lncontrol = lc_lncontrol[i].noa_lncontrol == 1 ? "far-check-square" : "far-square";


                    //DESHABILITAR VISIBLE POR TIPO DATOS
                    switch (lc_lncontrol[i].cod_tipodato)
                    {
                        // Type 01 always enables the option icons and hides the value entry,
                        // overriding what the question branch set for No Aplica.
                        case "01"://STRING
                            lc_lncontrol[i].b_disabled = true;
                            lc_lncontrol[i].b_val_lncontrol = false;
                            break;
                        case "02":
                            // Type 02 enables the icons and shows the value entry unless the row
                            // is No Aplica, in which case both are turned off. Types other than 01
                            // and 02 keep the values set in the branches above.
                            lc_lncontrol[i].b_disabled = (lc_lncontrol[i].noa_lncontrol == 1) ? false : true;
                            lc_lncontrol[i].b_val_lncontrol = (lc_lncontrol[i].noa_lncontrol == 1) ? false : true;
                            break;
                    }


                    // This hidden label carries ord_lncontrol. A new one is created on each
                    // iteration, so the tap lambdas below capture their own row's key. Every
                    // handler matches rows on this number and updates each entry that shares it.
                    Label lb_id = new Label
                    {
                        Text = Convert.ToString(lc_lncontrol[i].ord_lncontrol),
                        TextColor = Color.Black,
                        IsVisible = false
                    };


                    // This is the row container. Its single child column holds, from top to
                    // bottom: the control name, the value entry with its symbol, the three caption
                    // labels, the three option icons, and the comment label and entry.
                    StackLayout with_idvalor = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Margin = new Thickness(0, 0, 0, 1),
                        BackgroundColor = Color.White,
                        Children =
                        {
                            new StackLayout
                            {//OPCION / VALOR / COMENTARIO
                                Orientation=StackOrientation.Vertical,
                                HorizontalOptions=LayoutOptions.FillAndExpand,
                                Padding=new Thickness(10, 2, 10, 2),
                                BackgroundColor=Color.White,
                                Children =
                                {
                                    new Label{
                                        Text=lc_lncontrol[i].nom_lncontrol,
                                        TextColor =Color.Black,
                                        HorizontalOptions=LayoutOptions.FillAndExpand,
                                        VerticalOptions=LayoutOptions.Center,
                                        FontFamily="Asap-Regular.ttf#Asap-Regular",
                                        FontSize = VarGlobal.i_contenido,
                                    },

                                    new StackLayout
                                    {//VALORCALIFICACION
                                        Orientation=StackOrientation.Horizontal,
                                        HorizontalOptions=LayoutOptions.FillAndExpand,
                                        Padding=new Thickness(0,5,0,2),
                                        BackgroundColor=Color.White,
                                        WidthRequest = App.ScreenSize.Width * 0.80,
                                        Children =
                                        {
                                            new Entry {
                                                // The entry's Placeholder holds the row key in a
                                                // transparent colour, and EdValor_Completed parses
                                                // it back with Convert.ToInt32 to find the row.
                                                // Completed fires when the user finishes editing,
                                                // not on every keystroke.
                                                Text = Convert.ToString(lc_lncontrol[i].val_lncontrol),
                                                TextColor =Color.Black,
                                                Placeholder = lb_id.Text,//Se usa para actualizar la lista
                                                PlaceholderColor=Color.Transparent,
                                                FontSize = VarGlobal.i_contenido,
                                                IsVisible = lc_lncontrol[i].b_val_lncontrol,
                                                WidthRequest = 100,
                                                Keyboard = Keyboard.Numeric,
                                                BackgroundColor=Color.FromHex("#D8D8D8"),
                                                HorizontalTextAlignment = TextAlignment.Center
                                            }.PerformAction(x=>x.Completed+= EdValor_Completed),

                                            new Label{
                                                Text = lc_lncontrol[i].nom_simbolo,
                                                TextColor =Color.Black,
                                                VerticalOptions=LayoutOptions.Center,
                                                FontSize = VarGlobal.i_contenido,
                                                FontFamily="Asap-Regular.ttf#Asap-Regular",
                                                IsVisible = lc_lncontrol[i].b_val_lncontrol
                                            },
                                        }
                                    },

                                    new StackLayout
                                    {//VALOR
                                        Orientation=StackOrientation.Horizontal,
                                        HorizontalOptions=LayoutOptions.FillAndExpand,
                                        Padding=new Thickness(0,5,0,0),//left / top / right / down
                                        BackgroundColor=Color.White,
                                        Children =
                                        {
                                            new Label{
                                                // The captions for the three options come from the
                                                // record, not the row, so every row shows the same
                                                // texts.
                                                Text = VarGlobal.pro_veoregistro.tit_cumple,
                                                TextColor =Color.Green,
                                                HorizontalOptions=LayoutOptions.FillAndExpand,
                                                WidthRequest = App.ScreenSize.Width * 0.30,
                                                FontFamily="Asap-Regular.ttf#Asap-Regular",
                                                FontSize =10
                                            },
                                            new Label{
                                                Text = VarGlobal.pro_veoregistro.tit_nocumple ,
                                                TextColor =Color.Red,
                                                HorizontalOptions=LayoutOptions.FillAndExpand,
                                                WidthRequest = App.ScreenSize.Width * 0.30,
                                                FontFamily="Asap-Regular.ttf#Asap-Regular",
                                                FontSize = 10
                                            },
                                            new Label{
                                                Text = VarGlobal.pro_veoregistro.tit_noaplica ,
                                                TextColor =Color.OrangeRed,
                                                HorizontalOptions=LayoutOptions.FillAndExpand,
                                                FontFamily="Asap-Regular.ttf#Asap-Regular",
                                                WidthRequest = App.ScreenSize.Width * 0.30,
                                                FontSize = 10
                                            },
                                        },
                                    },

                                    new StackLayout
                                    {//OPCION
                                        Orientation=StackOrientation.Horizontal,
                                        HorizontalOptions=LayoutOptions.FillAndExpand,
                                        Padding=new Thickness(0, 0, 0, 2),//left / top / right / down
                                        BackgroundColor=Color.White,
                                        Children =
                                        {//CUMPLE
                                            new IconLabel
                                            {
                                                // Each icon's tap command passes the icon, the row's
                                                // hidden label and a fixed option code (cum, noc or
                                                // noa) to OnLabelClicked. IsEnabled takes
                                                // b_disabled, so a true b_disabled is what leaves
                                                // the icon enabled.
                                                Text = lc_lncontrol[i].s_cum_lncontrol,
                                                BackgroundColor=Color.White,
                                                TextColor =Color.Black,
                                                FontSize = VarGlobal.i_contenido+10,
                                                WidthRequest = App.ScreenSize.Width * 0.30,
                                                HorizontalOptions=LayoutOptions.Center,
                                                IsEnabled = lc_lncontrol[i].b_disabled,
                                            }.PerformAction(ctrl => ctrl.GestureRecognizers.Add(new TapGestureRecognizer
                                            {
                                                Command = new Command(() =>  OnLabelClicked(ctrl, lb_id, "cum"))
                                            })),

                                            new IconLabel
                                            {//NO CUMPLE
                                                Text = lc_lncontrol[i].s_noc_lncontrol,
                                                BackgroundColor=Color.White,
                                                TextColor =Color.Black,
                                                FontSize = VarGlobal.i_contenido+10,
                                                WidthRequest = App.ScreenSize.Width * 0.30,
                                                IsEnabled = lc_lncontrol[i].b_disabled,

                                            }.PerformAction(ctrl => ctrl.GestureRecognizers.Add(new TapGestureRecognizer
                                            {
                                                Command = new Command(() =>  OnLabelClicked(ctrl, lb_id, "noc"))
                                            })),

                                            new IconLabel
                                            {//NO APLICA
                                                Text = lc_lncontrol[i].s_noa_lncontrol,
                                                BackgroundColor=Color.White,
                                                TextColor =Color.Black,
                                                FontSize = VarGlobal.i_contenido+10,
                                                WidthRequest = App.ScreenSize.Width * 0.30,
                                                IsEnabled = lc_lncontrol[i].b_disabled,
                                            }.PerformAction(ctrl => ctrl.GestureRecognizers.Add(new TapGestureRecognizer
                                            {
                                                Command = new Command(() =>  OnLabelClicked(ctrl, lb_id, "noa"))
                                            })),
                                        },
                                    },

                                    new Label{
                                        Text = "Comentario :",
                                        TextColor =Color.Gray,
                                        HorizontalOptions=LayoutOptions.Start,
                                        FontFamily="Asap-Regular.ttf#Asap-Regular",
                                        FontSize = VarGlobal.i_etiqueta,
                                        IsVisible = lc_lncontrol[i].b_com_lncontrol
                                    },

                                    new Entry {
                                        Text = lc_lncontrol[i].com_lncontrol,
                                        TextColor =Color.Gray,
                                        HorizontalOptions=LayoutOptions.FillAndExpand,
                                        Placeholder = lb_id.Text,//Se usa para actualizar la lista
                                        PlaceholderColor=Color.Transparent,
                                        FontFamily="Asap-Regular.ttf#Asap-Regular",
                                        FontSize = VarGlobal.i_contenido,
                                        IsReadOnly = !Param_pro_veoregistro.bCompletarComentLnControl(VarGlobal.cod_empresa),
                                        IsVisible = lc_lncontrol[i].b_com_lncontrol
                                    }.PerformAction(x=>x.TextChanged+= EdComentario_TextChanged),
                                },
                            },
                        },
                    };
                    // Rows are added in list order, one child per entry, and EdValor_Completed
                    // relies on that count when it empties stItem.
                    stItem.Children.Add(with_idvalor);
                }
            }
        }

        /// <summary>
        /// Stores a typed value and redraws every row, so type 02 rows are rescored. Empty text
        /// counts as 0: for example, clearing the field of a symbol 03 row turns it into No Aplica
        /// when pa1 is above 0. Text that decimal.TryParse rejects under the current culture leaves
        /// the list and the rows unchanged.
        /// </summary>
        private void EdValor_Completed(object sender, EventArgs e)
        {
            int s_id = Convert.ToInt32(((Entry)sender).Placeholder);
            string s_valor = ((Entry)sender).Text;
            if (string.IsNullOrEmpty(s_valor)) { s_valor = "0"; }
            decimal f_valor;
            if (!decimal.TryParse(s_valor, out f_valor)) { return; }

            List<lc_pro_veoregistro_lncontrol> lc_lncontrol = VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol;
            // The loop writes the value into every entry whose ord_lncontrol matches. It also
            // removes the first child of stItem once per entry, so stItem is emptied only when it
            // holds exactly one row per entry, as MostrarLnControl builds it. RemoveAt throws when
            // stItem has fewer children than the list has entries.
            for (int i = 0; i < lc_lncontrol.Count; i++)
            {
                if (s_id == lc_lncontrol[i].ord_lncontrol)
                {
                    lc_lncontrol[i].val_lncontrol = f_valor;

                }
                stItem.Children.RemoveAt(0);
            }
            // The property ends up referencing the same list object it held before, now carrying
            // the updated value, and MostrarLnControl reads it from there.
            VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol = new List<lc_pro_veoregistro_lncontrol>();
            VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol = lc_lncontrol;
            MostrarLnControl();
        }

        /// <summary>
        /// Copies the comment into the matching entry on every keystroke. Unlike the value and
        /// option handlers, it does not redraw, so the entry being typed in stays in place. The
        /// comment entry is read-only unless Param_pro_veoregistro.bCompletarComentLnControl
        /// returns true for VarGlobal.cod_empresa.
        /// </summary>
        private void EdComentario_TextChanged(object sender, TextChangedEventArgs e)
        {
            int s_id = Convert.ToInt32(((Entry)sender).Placeholder);
            string s_comentario = ((Entry)sender).Text;

            List<lc_pro_veoregistro_lncontrol> lc_lncontrol = VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol;
            for (int i = 0; i < lc_lncontrol.Count; i++)
            {
                if (s_id == lc_lncontrol[i].ord_lncontrol)
                {
                    lc_lncontrol[i].com_lncontrol = s_comentario;
                }
            }
        }

        /// <summary>
        /// Handles a tap on one of the three option icons for the row whose key is in id. The
        /// tapped option's flag is set to 1 and the other two to 0, keeping the three mutually
        /// exclusive, and then every row is redrawn.
        /// </summary>
        private void OnLabelClicked(IconLabel btn, Label id, string s_nom)
        {
            //Este evento esta asociado a los botones Cumple / No Cumple / No Aplica
            int i_id = Convert.ToInt32(id.Text);
            string s_cod = btn.Text;

            // When ValidarVEO returns true, the tap is ignored: no flag changes and no redraw.
            if (ValidarVEO()) { return; }

            List<lc_pro_veoregistro_lncontrol> lc_lncontrol = VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol;
            for (int i = 0; i < lc_lncontrol.Count; i++)
            {
                if (i_id == lc_lncontrol[i].ord_lncontrol)
                {
                    switch (s_nom)
                    {
                        case "cum":
                            lc_lncontrol[i].cum_lncontrol = 1;
                            lc_lncontrol[i].noc_lncontrol = 0;
                            lc_lncontrol[i].noa_lncontrol = 0;
                            lc_lncontrol[i].com_lncontrol = "";//Cuando se cumple se borra el mensaje para evitar errores en la informacion
                            lc_lncontrol[i].s_cum_lncontrol = "far-check-square";
                            lc_lncontrol[i].s_noc_lncontrol = "far-square";
                            lc_lncontrol[i].s_noa_lncontrol = "far-square";
                            break;
                        case "noc":
                            lc_lncontrol[i].cum_lncontrol = 0;
                            lc_lncontrol[i].noc_lncontrol = 1;
                            lc_lncontrol[i].noa_lncontrol = 0;
                            lc_lncontrol[i].s_cum_lncontrol = "far-square";
                            lc_lncontrol[i].s_noc_lncontrol = "far-check-square";
                            lc_lncontrol[i].s_noa_lncontrol = "far-square";

                            // When the company setting from Param_pro_veoregistro.bCrearTarea is
                            // on, a No Cumple answer opens the task page for this line. CrearTarea
                            // is async void and returns at its first await, so the loop and the
                            // redraw below continue before the task page appears.
                            if (Param_pro_veoregistro.bCrearTarea(VarGlobal.cod_empresa))
                            {
                                CrearTarea(lc_lncontrol[i]);
                            }
                            break;
                        case "noa":
                            lc_lncontrol[i].cum_lncontrol = 0;
                            lc_lncontrol[i].noc_lncontrol = 0;
                            lc_lncontrol[i].noa_lncontrol = 1;
                            // No Aplica clears both the comment and the value. For type 02 rows,
                            // the redraw then rescores the value 0. Symbol 03 with pa1 above 0
                            // maps it back to No Aplica, while the other symbols apply their own
                            // rule, so the tapped choice may not survive.
                            lc_lncontrol[i].com_lncontrol = "";
                            lc_lncontrol[i].val_lncontrol = 0;
                            lc_lncontrol[i].s_cum_lncontrol = "far-square";
                            lc_lncontrol[i].s_noc_lncontrol = "far-square";
                            lc_lncontrol[i].s_noa_lncontrol = "far-check-square";
                            lc_lncontrol[i].b_val_lncontrol = false;
                            break;
                    }
                }
            }
            //Limpiar la lista y volver a pintar
            stItem.Children.Clear();
            VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol = new List<lc_pro_veoregistro_lncontrol>();
            VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol = lc_lncontrol;
            MostrarLnControl();
        }

        /// <summary>
        /// Opens the task-creation page for a failed control line while blocking the current page.
        /// The page content is disabled and a loading popup is shown first, and both are undone
        /// only after PushAsync has completed.
        /// </summary>
        private async void CrearTarea(lc_pro_veoregistro_lncontrol lc_lncontrol)
        {
            Content.IsEnabled = false;
            var loadingPage = new pg_Loading();
            await Navigation.PushPopupAsync(loadingPage);

            // The new task is built in the shared VarGlobal.pro_tarea, replacing any previous one.
            // It is linked to this record through cod_referencia and to the line through its
            // control and risk codes. Only the title is handed to the new page directly.
            VarGlobal.pro_tarea = new lc_pro_tarea();
            VarGlobal.pro_tarea.cod_modulo = "VE";
            VarGlobal.pro_tarea.cod_modulo_2do = "";
            VarGlobal.pro_tarea.cod_referencia = VarGlobal.pro_veoregistro.cod_veoregistro;
            VarGlobal.pro_tarea.cod_lncontrol = lc_lncontrol.cod_lncontrol;
            VarGlobal.pro_tarea.nom_lncontrol = lc_lncontrol.nom_lncontrol;
            VarGlobal.pro_tarea.cod_riesgo = lc_lncontrol.cod_riesgo;
            VarGlobal.pro_tarea.nom_riesgo = lc_lncontrol.nom_riesgo;
            // Both sincronizado and procesando start as false for the new task.
            VarGlobal.pro_tarea.sincronizado = false;
            VarGlobal.pro_tarea.procesando = false;
            VarGlobal.pro_tarea.titulo = "Creando " + Param_pro_tarea.sTitSingular(VarGlobal.cod_empresa);
            // ret_hijo records this page's name on the task.
            VarGlobal.pro_tarea.ret_hijo = "pg_pro_veopets_mnt";

            await Navigation.PushAsync(new pg_pro_veoregistro_tarea { Title = VarGlobal.pro_tarea.titulo });


            await Navigation.RemovePopupPageAsync(loadingPage);
            Content.IsEnabled = true;
        }
        #endregion

        #region -- CONTROLES --

        /// <summary>
        /// Totals the flags of every row into the record's counts and sets por_veoregistro to the
        /// share of Cumple among rows that are either Cumple or No Cumple, as a fraction from 0 to
        /// 1. For example, 3 Cumple, 1 No Cumple and 2 No Aplica give 3 / 4 = 0.75. No Aplica rows
        /// never enter the ratio.
        /// </summary>
        private void CalcularCumplimiento()
        {
            List<lc_pro_veoregistro_lncontrol> lc_lncontrol = VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol;
            int cum = 0, noc = 0, noa = 0;
            int div;
            // can equals 1, so multiplying by it leaves the value unchanged. Converting cum and
            // div to decimal is what keeps 3 / 4 from truncating to 0.
            decimal can = Convert.ToDecimal(1.0);
            // A row with none of the three flags set is counted in no tally.
            for (int i = 0; i < lc_lncontrol.Count; i++)
            {
                //Cumple
                if (lc_lncontrol[i].cum_lncontrol == 1) { cum = cum + 1; }
                //No Cumple
                if (lc_lncontrol[i].noc_lncontrol == 1) { noc = noc + 1; }
                //No Aplica
                if (lc_lncontrol[i].noa_lncontrol == 1) { noa = noa + 1; }
            }

            VarGlobal.pro_veoregistro.cum_veoregistro = cum;
            VarGlobal.pro_veoregistro.noc_veoregistro = noc;
            VarGlobal.pro_veoregistro.noa_veoregistro = noa;
            // When no row is Cumple or No Cumple, the divisor becomes 1, so the ratio is 0 instead
            // of a division by zero. For example, 0 Cumple, 0 No Cumple and 4 No Aplica give 0.
            if ((cum + noc).ToString() == "0") { div = 1; } else { div = cum + noc; }
            VarGlobal.pro_veoregistro.por_veoregistro = Convert.ToDecimal(cum) * can / Convert.ToDecimal(div);
        }

        #endregion

    }
}
