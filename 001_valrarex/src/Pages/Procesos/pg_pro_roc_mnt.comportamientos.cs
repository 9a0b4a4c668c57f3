/*
 * Builds a card of controls for each behaviour item in the shared VarGlobal.pro_roc record and
 * appends each card to the page's stItem layout. MostrarComportamiento first calls
 * VerComportamiento and stops if it returns true. Otherwise it reads the item list and, for each
 * item, creates a bold name header, five numeric entries and six checkboxes, all filled from that
 * item's fields. Every entry carries the item's cod_comportamiento in Placeholder and every
 * checkbox carries it in StyleId. Each control is subscribed to its own Completed or
 * CheckedChanged handler, which is defined elsewhere in the class.
 */
using valrarex.Data.ORM;
using valrarex.Recursos;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace valrarex.Pages.Procesos
{
    public partial class pg_pro_roc_mnt : ContentPage
    {
        #region Mostrar
        /// <summary>
        /// Processes the list in order, so cards appear in the same order as
        /// lst_lc_pro_roc_comportamiento. An empty list adds nothing to the page.
        /// </summary>
        private void MostrarComportamiento()
        {
            // When VerComportamiento returns true, no card is built on this call.
            if (VerComportamiento())
                return;

            // Takes the list object held by the shared VarGlobal.pro_roc record. The cards reflect
            // the state of that list at the moment of this call.
            List<lc_pro_roc_comportamiento> lista = VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento;
            // A null list is handled like an empty one: the method ends without touching stItem.
            if (lista != null)
            {
                // The index x is used only to read the current item, so each iteration builds one
                // card independently of the others.
                for (int x = 0; x < lista.Count; x++)
                {
                    // This label is never added to a layout and stays invisible. It only turns the
                    // item code into text, which the five entries below copy into their
                    // Placeholder.
                    Label codcomportamiento = new Label
                    {
                        Text = Convert.ToString(lista[x].cod_comportamiento),
                        TextColor = Color.Black,
                        IsVisible = false,
                    };

                    // Outer card for one item. The 1-unit bottom margin leaves a thin gap between
                    // consecutive cards, where the parent's background shows through.
                    var stSeguimiento = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Margin = new Thickness(0, 0, 0, 1),
                        BackgroundColor = Color.White,
                    };

                    // Vertical column that starts with the item name. The value row, the
                    // concern-level row and the three checkbox rows are added to it at the end of
                    // the iteration, after they are built.
                    var stCabeceraSeg = new StackLayout
                    {
                        Orientation = StackOrientation.Vertical,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(10, 2, 10, 2),
                        BackgroundColor = Color.White,
                        Children =
                        {
                            new Label
                            {
                                // The item name is shown unchanged. Only this header uses bold and
                                // the content font size, VarGlobal.i_contenido.
                                Text=lista[x].nom_comportamiento,
                                TextColor = Color.Black,
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.Center,
                                FontAttributes = FontAttributes.Bold,
                                FontFamily = "Asap-Regular.ttf#Asap-Regular",
                                FontSize = VarGlobal.i_contenido
                            }
                        }
                      };

                    // Entry for the num_compseguro count. Placeholder holds the item code, and the
                    // transparent PlaceholderColor keeps that code out of sight even when the
                    // field is empty. Keyboard.Numeric only chooses the on-screen keyboard; it
                    // does not limit the text the field can hold.
                    var edComSeg = new Entry
                    {
                        Text = Convert.ToString(lista[x].num_compseguro),
                        TextColor = Color.Black,
                        Placeholder = codcomportamiento.Text,
                        PlaceholderColor = Color.Transparent,
                        FontSize = VarGlobal.i_contenido,
                        WidthRequest=100,
                        Keyboard=Keyboard.Numeric,
                        BackgroundColor=Color.FromHex("#D8D8D8"),
                        HorizontalTextAlignment=TextAlignment.Center
                    };
                    // The handler is attached after the initializer has set Text. Completed is
                    // raised when the user finishes editing, so building the card does not invoke
                    // it.
                    edComSeg.Completed += EdValComSeg_Completed;

                    // Built the same way as edComSeg but for the num_noaplica count, and it has
                    // its own Completed handler.
                    var edNoApl = new Entry
                    {
                        Text=Convert.ToString(lista[x].num_noaplica),
                        TextColor=Color.Black,
                        Placeholder = codcomportamiento.Text,
                        PlaceholderColor = Color.Transparent,
                        FontSize = VarGlobal.i_contenido,
                        WidthRequest=100,
                        Keyboard=Keyboard.Numeric,
                        BackgroundColor=Color.FromHex("#D8D8D8"),
                        HorizontalTextAlignment=TextAlignment.Center
                    };
                    edNoApl.Completed += EdValNoApl_Completed;

                    // First row under the name. It has two columns, each with a caption above its
                    // entry: the safe-behaviour count and the not-applicable count.
                    var stValorSeg = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(10, 2, 10, 2),
                        BackgroundColor = Color.White,
                        Children =
                            {
                                new StackLayout
                                {
                                    // Both columns fill and expand horizontally, so they share the
                                    // row's spare width equally. The entry inside each column
                                    // keeps its 100-unit width request.
                                    Orientation=StackOrientation.Vertical,
                                    HorizontalOptions=LayoutOptions.FillAndExpand,
                                    Padding = new Thickness(10, 2, 10, 2),
                                    BackgroundColor = Color.White,
                                    Children =
                                        {
                                            new Label
                                            {
                                                // Captions use VarGlobal.i_etiqueta while entry
                                                // values use VarGlobal.i_contenido, so the two sizes
                                                // can be tuned independently.
                                                Text = "COMPORTAMIENTO SEGURO",
                                                TextColor = Color.Black,
                                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                                VerticalOptions = LayoutOptions.Center,
                                                FontFamily = "Asap-Regular.ttf#Asap-Regular",
                                                FontSize = VarGlobal.i_etiqueta
                                            },
                                            edComSeg
                                        }
                                },
                                new StackLayout
                                {
                                    Orientation=StackOrientation.Vertical,
                                    HorizontalOptions=LayoutOptions.FillAndExpand,
                                    Padding = new Thickness(10, 2, 10, 2),
                                    BackgroundColor = Color.White,
                                    Children =
                                        {
                                            new Label
                                            {
                                                // The not-applicable column mirrors the first column
                                                // and holds edNoApl.
                                                Text="NO APLICA",
                                                TextColor = Color.Black,
                                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                                VerticalOptions = LayoutOptions.Center,
                                                FontFamily = "Asap-Regular.ttf#Asap-Regular",
                                                FontSize = VarGlobal.i_etiqueta
                                            },
                                            edNoApl
                                        }
                                }
                            }
                      };

                    // The three concern-level entries follow the same pattern as the count
                    // entries: they read num_bajo, num_medio and num_alto, have a fixed 100-unit
                    // width and keep the hidden code in Placeholder.
                    var edPreBaj = new Entry
                    {
                        Text=Convert.ToString(lista[x].num_bajo),
                        TextColor=Color.Black,
                        Placeholder=codcomportamiento.Text,
                        PlaceholderColor = Color.Transparent,
                        FontSize=VarGlobal.i_contenido,
                        WidthRequest=100,
                        Keyboard=Keyboard.Numeric,
                        BackgroundColor=Color.FromHex("#D8D8D8"),
                        HorizontalTextAlignment=TextAlignment.Center
                    };
                    edPreBaj.Completed += EdValPreBaj_Completed;

                    var edPreMed = new Entry
                    {
                        Text=Convert.ToString(lista[x].num_medio),
                        TextColor=Color.Black,
                        Placeholder=codcomportamiento.Text,
                        PlaceholderColor = Color.Transparent,
                        FontSize=VarGlobal.i_contenido,
                        WidthRequest=100,
                        Keyboard=Keyboard.Numeric,
                        BackgroundColor=Color.FromHex("#D8D8D8"),
                        HorizontalTextAlignment=TextAlignment.Center
                    };
                    // Each of the five entries gets a different handler. That handler is the only
                    // thing that tells which field an edit belongs to, because all five entries of
                    // a card carry the same Placeholder code.
                    edPreMed.Completed += EdValPreMed_Completed;

                    var edPreAlt = new Entry
                    {
                        Text=Convert.ToString(lista[x].num_alto),
                        TextColor=Color.Black,
                        Placeholder=codcomportamiento.Text,
                        PlaceholderColor = Color.Transparent,
                        FontSize=VarGlobal.i_contenido,
                        WidthRequest=100,
                        Keyboard=Keyboard.Numeric,
                        BackgroundColor=Color.FromHex("#D8D8D8"),
                        HorizontalTextAlignment=TextAlignment.Center
                    };
                    edPreAlt.Completed += EdValPreAlt_Completed;

                    // Second row, with three columns for the low, medium and high concern levels,
                    // built like stValorSeg. With three fill-and-expand columns of equal content,
                    // each column takes about a third of the row.
                    var stTiempoSeg = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(10, 2, 10, 2),
                        BackgroundColor = Color.White,
                        Children =
                        {
                            new StackLayout
                            {
                                Orientation = StackOrientation.Vertical,
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                Padding = new Thickness(10, 2, 10, 2),
                                BackgroundColor = Color.White,
                                Children =
                                    {
                                        new Label
                                        {
                                            Text="PREOC. BAJO",
                                            TextColor = Color.Black,
                                            HorizontalOptions = LayoutOptions.FillAndExpand,
                                            VerticalOptions = LayoutOptions.Center,
                                            FontFamily = "Asap-Regular.ttf#Asap-Regular",
                                            FontSize = VarGlobal.i_etiqueta
                                        },
                                        edPreBaj
                                    }
                            },
                            new StackLayout
                            {
                                Orientation = StackOrientation.Vertical,
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                Padding = new Thickness(10, 2, 10, 2),
                                BackgroundColor = Color.White,
                                Children =
                                    {
                                        new Label
                                        {
                                            Text="PREOC. MEDIO",
                                            TextColor = Color.Black,
                                            HorizontalOptions = LayoutOptions.FillAndExpand,
                                            VerticalOptions = LayoutOptions.Center,
                                            FontFamily = "Asap-Regular.ttf#Asap-Regular",
                                            FontSize = VarGlobal.i_etiqueta

                                        },
                                        edPreMed
                                    }
                            },
                            new StackLayout
                            {
                                Orientation = StackOrientation.Vertical,
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                Padding = new Thickness(10, 2, 10, 2),
                                BackgroundColor = Color.White,
                                Children =
                                    {
                                        new Label
                                        {
                                            Text="PREOC. ALTO",
                                            TextColor = Color.Black,
                                            HorizontalOptions = LayoutOptions.FillAndExpand,
                                            VerticalOptions = LayoutOptions.Center,
                                            FontFamily = "Asap-Regular.ttf#Asap-Regular",
                                            FontSize = VarGlobal.i_etiqueta
                                        },
                                        edPreAlt
                                    }
                            }
                        }
                      };

                    // IsChecked is true only when num_a1 equals exactly 1; zero or any other value
                    // shows as unchecked. StyleId carries the item code, in the same way that the
                    // entries carry it in Placeholder.
                    var chkA1 = new CheckBox
                    {
                        IsChecked = lista[x].num_a1 == 1,
                        BackgroundColor = Color.White,
                        StyleId = lista[x].cod_comportamiento,
                        HorizontalOptions = LayoutOptions.Center
                    };
                    // The subscription happens after the initializer has set IsChecked. As a
                    // result, the item's stored state does not raise CheckedChanged while the card
                    // is built; only later changes to IsChecked do.
                    chkA1.CheckedChanged += OnChkA1CheckedChanged;

                    // Mirrors chkA1 for num_a2. The six checkboxes differ only in which num_aN
                    // field they read and which CheckedChanged handler they use. All six in a card
                    // share the same StyleId.
                    var chkA2 = new CheckBox
                    {
                        IsChecked = lista[x].num_a2 == 1,
                        BackgroundColor = Color.White,
                        StyleId = lista[x].cod_comportamiento,
                        HorizontalOptions = LayoutOptions.Center
                    };
                    chkA2.CheckedChanged += OnChkA2CheckedChanged;

                    // First checkbox row, laid out as checkbox, caption, checkbox, caption. Widths
                    // scale with the screen. For example, on a screen 360 units wide the row
                    // requests 360 × 0.8 = 288, and each caption requests 360 × 0.4 = 144. The two
                    // captions alone therefore already request the row's full width.
                    var stAltComSeg = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(0, 5, 0, 0),
                        BackgroundColor = Color.White,
                        WidthRequest = App.ScreenSize.Width * 0.8,
                        Children =
                            {
                                chkA1,
                                new Label
                                {
                                    Text = "Prisa apuro",
                                    TextColor = Color.DarkBlue,
                                    Padding = new Thickness(0, 9, 0, 0),
                                    HorizontalOptions = LayoutOptions.FillAndExpand,
                                    WidthRequest = App.ScreenSize.Width * 0.4,
                                    FontFamily = "Asap-Regular.ttf#Asap-Regular",
                                    FontSize = 10
                                },
                                chkA2,
                                new Label
                                {
                                    Text = "Percepción inadecuada el riesgo",
                                    TextColor = Color.DarkBlue,
                                    Padding = new Thickness(0, 9, 0, 0),
                                    HorizontalOptions = LayoutOptions.FillAndExpand,
                                    WidthRequest = App.ScreenSize.Width * 0.4,
                                    FontFamily = "Asap-Regular.ttf#Asap-Regular",
                                    FontSize = 10
                                }
                            }
                      };

                    // The flag for num_a3 starts the second checkbox row. In every checkbox row,
                    // each caption has a 9-unit top padding that lowers its text relative to the
                    // checkbox beside it. Captions also use a fixed font size of 10 instead of the
                    // global sizes.
                    var chkA3 = new CheckBox
                    {
                        IsChecked = lista[x].num_a3 == 1,
                        BackgroundColor = Color.White,
                        StyleId = lista[x].cod_comportamiento,
                        HorizontalOptions = LayoutOptions.Center
                    };
                    chkA3.CheckedChanged += OnChkA3CheckedChanged;

                    var chkA4 = new CheckBox
                    {
                        IsChecked = lista[x].num_a4 == 1,
                        BackgroundColor = Color.White,
                        StyleId = lista[x].cod_comportamiento,
                        HorizontalOptions = LayoutOptions.Center
                    };
                    chkA4.CheckedChanged += OnChkA4CheckedChanged;

                    // Same layout and width requests as stAltComSeg: chkA3 with its caption, then
                    // chkA4 with its caption.
                    var stAltComSeg2 = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(0, 5, 0, 0),
                        BackgroundColor = Color.White,
                        WidthRequest = App.ScreenSize.Width * 0.8,
                        Children =
                            {
                                chkA3,
                                new Label
                                {
                                    Text = "distracción u olvido",
                                    TextColor = Color.DarkBlue,
                                    Padding = new Thickness(0, 9, 0, 0),
                                    HorizontalOptions = LayoutOptions.FillAndExpand,
                                    FontFamily = "Asap-Regular.ttf#Asap-Regular",
                                    WidthRequest = App.ScreenSize.Width * 0.4,
                                    FontSize = 10
                                },
                                chkA4,
                                new Label
                                {
                                    Text = "Costumbre / ejemplo de otros",
                                    TextColor = Color.DarkBlue,
                                    Padding = new Thickness(0, 9, 0, 0),
                                    HorizontalOptions = LayoutOptions.FillAndExpand,
                                    FontFamily = "Asap-Regular.ttf#Asap-Regular",
                                    WidthRequest = App.ScreenSize.Width * 0.4,
                                    FontSize = 10
                                }
                            }
                      };

                    // The third and last pair of flags starts here, reading num_a5 and num_a6.
                    var chkA5 = new CheckBox
                    {
                        IsChecked = lista[x].num_a5 == 1,
                        BackgroundColor = Color.White,
                        StyleId = lista[x].cod_comportamiento,
                        HorizontalOptions = LayoutOptions.Center
                    };
                    chkA5.CheckedChanged += OnChkA5CheckedChanged;

                    var chkA6 = new CheckBox
                    {
                        IsChecked = lista[x].num_a6 == 1,
                        BackgroundColor = Color.White,
                        StyleId = lista[x].cod_comportamiento,
                        HorizontalOptions = LayoutOptions.Center
                    };
                    chkA6.CheckedChanged += OnChkA6CheckedChanged;

                    // Last checkbox row. The six flags appear as three rows of two, ordered a1 to
                    // a6 from left to right and top to bottom.
                    var stAltComSeg3 = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(0, 5, 0, 0),
                        BackgroundColor = Color.White,
                        WidthRequest = App.ScreenSize.Width * 0.8,
                        Children =
                            {
                                chkA5,
                                new Label
                                {
                                    Text = "Poca experiencia (NO SABE)",
                                    TextColor = Color.DarkBlue,
                                    Padding = new Thickness(0, 9, 0, 0),
                                    HorizontalOptions = LayoutOptions.FillAndExpand,
                                    FontFamily = "Asap-Regular.ttf#Asap-Regular",
                                    WidthRequest = App.ScreenSize.Width * 0.4,
                                    FontSize = 10
                                },
                                chkA6,
                                new Label
                                {
                                    Text = "Permisividad",
                                    TextColor = Color.DarkBlue,
                                    Padding = new Thickness(0, 9, 0, 0),
                                    HorizontalOptions = LayoutOptions.FillAndExpand,
                                    FontFamily = "Asap-Regular.ttf#Asap-Regular",
                                    WidthRequest = App.ScreenSize.Width * 0.4,
                                    FontSize = 10
                                }
                            }
                      };

                    // Appends the rows beneath the name label. The order of these Add calls sets
                    // the vertical order: counts, concern levels, then the three checkbox rows.
                    stCabeceraSeg.Children.Add(stValorSeg);
                    stCabeceraSeg.Children.Add(stTiempoSeg);
                    stCabeceraSeg.Children.Add(stAltComSeg);
                    stCabeceraSeg.Children.Add(stAltComSeg2);
                    stCabeceraSeg.Children.Add(stAltComSeg3);
                    // The finished column goes into the outer card only after all its rows have
                    // been added.
                    stSeguimiento.Children.Add(stCabeceraSeg);
                    // Adds the completed card to stItem, after any children stItem already holds.
                    // stItem is a layout of the page that is not created in this method.
                    stItem.Children.Add(stSeguimiento);
                }
            }
        }
        #endregion
    }
}
