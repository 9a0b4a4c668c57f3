/*
 * Builds and drives the checklist and participants sections of a Xamarin.Forms page, keeping every
 * edit in the shared record VarGlobal.pro_iperccon rather than in page fields. MostrarListaIper
 * turns each checklist item into a card with three tappable icons (C, NC, NA) and a comment box. A
 * tap goes through OnLabelClicked, which updates the item's flags in the shared list and redraws
 * the whole list, while comment typing goes through EdComentario_TextChanged. Participants are
 * either loaded from local storage by CargarParticipantes or replaced by a single leader entry by
 * PredeterminarParticipantes, and one of these must fill the list before MostrarParticipantes
 * draws it. Changing a role or deleting a participant pushes a fresh instance of this page built
 * with "B", and the text handlers at the end copy editor text straight into the record's fields.
 */
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Pages.Busquedas;
using valrarex.Recursos;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Procesos
{
    public partial class pg_pro_iperccon_mnt : ContentPage
    {
        /// <summary>
        /// Opens the activity picker with module code "IC"; PushAsync is not awaited, so the
        /// handler returns before the page appears.
        /// </summary>
        private void btn_Actividad_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new pg_actividad("IC") { Title = "Seleccionar" });
        }

        /// <summary>
        /// Opens the personnel picker for this module; the three strings are passed unchanged to
        /// pg_personal.
        /// </summary>
        private void btParticipante_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new pg_personal("IC", "IC_Evaluado", "") { Title = "Seleccionar" });
        }

        /// <summary>
        /// Appends one card per checklist item to stLista and never clears it, so a caller that
        /// redraws must clear stLista first, as OnLabelClicked does. It also rewrites the display
        /// fields of each item in the shared list before reading them back for the controls.
        /// </summary>
        private void MostrarListaIper()
        {
            List<lc_pro_iperccon_listaiper> lista = VarGlobal.pro_iperccon.lst_lc_pro_iperccon_listaiper;
            // A null list hides both the list container and its separator slLnLista.
            if(lista != null)
            {
                for(int i=0;i < lista.Count;i++)
                {
                    // Card caption is "(group) - item", e.g. group "EPP " and item " Casco" give
                    // "(EPP) - Casco"; Trim throws if either name is null.
                    string s_des_listaiper = "(" + lista[i].nom_tblgrupolistaiper.Trim() + ") - " + lista[i].nom_listaiper.Trim();

                    // Comment visibility: a C answer hides the box, an NC answer shows it, and for
                    // any other combination the previous b_com_listaiper value is kept. Because NC
                    // is checked second, it wins if both flags are 1.
                    if(lista[i].cum_listaiper == 1)
                    {
                        lista[i].b_com_listaiper = false;
                    }
                    if(lista[i].noc_listaiper == 1)
                    {
                        lista[i].b_com_listaiper = true;
                    }
                    // Iconize glyph names: a checked square when the flag is 1, an empty square
                    // for any other value.
                    lista[i].s_cum_listaiper = lista[i].cum_listaiper == 1 ? "far-check-square" : "far-square";
                    lista[i].s_noc_listaiper = lista[i].noc_listaiper == 1 ? "far-check-square" : "far-square";
                    lista[i].s_noa_listaiper = lista[i].noa_listaiper == 1 ? "far-check-square" : "far-square";

                    // b_disabled feeds IsEnabled of the three icons below, so setting it true
                    // keeps them tappable.
                    lista[i].b_disabled = true;                   

                    // Hidden label holding the item code; the tap commands pass it to
                    // OnLabelClicked, which reads its Text to find the item again in the shared
                    // list.
                    Label lb_id = new Label
                    {
                        Text = Convert.ToString(lista[i].cod_listaiper),
                        TextColor = Color.Black,
                        IsVisible = false
                    };

                    StackLayout bd_iperccon_listaiper = new StackLayout()
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Margin = new Thickness(0, 0, 0, 1),
                        BackgroundColor = Color.White                        
                    };

                    StackLayout info_listaiper = new StackLayout
                    {
                        Orientation = StackOrientation.Vertical,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(10, 2, 10, 2),
                        BackgroundColor = Color.White,
                        Children =
                        {
                            new Label
                            {
                                Text = s_des_listaiper,
                                TextColor = Color.Black,
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.Center,
                                FontSize = VarGlobal.i_contenido,
                                FontFamily = "Asap-Regular.ttf#Asap-Regular"
                            }
                        }
                    };

                    // Both the caption and the entry follow b_com_listaiper, so they appear and
                    // disappear together.
                    Label etComentario = new Label()
                    {
                        Text = "Comentario :",
                        TextColor = Color.Gray,
                        HorizontalOptions = LayoutOptions.Start,
                        FontFamily = "Asap-Regular.ttf#Asap-Regular",
                        FontSize = VarGlobal.i_etiqueta,
                        IsVisible = lista[i].b_com_listaiper
                    };

                    // The Placeholder carries the item code in a transparent color, invisible to
                    // the user, so EdComentario_TextChanged can find the item from the sender
                    // alone.
                    Entry edComentario = new Entry()
                    {
                        Text = lista[i].com_listaiper,
                        TextColor = Color.Gray,
                        PlaceholderColor = Color.Transparent,
                        Placeholder = lb_id.Text,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        FontSize = VarGlobal.i_contenido,
                        FontFamily = "Asap-Regular.ttf#Asap-Regular",
                        IsVisible = lista[i].b_com_listaiper
                    };
                    // Typing writes straight into com_listaiper of the shared item; nothing on
                    // this page stores it anywhere else.
                    edComentario.TextChanged += EdComentario_TextChanged;

                    // Column captions; each is 30% of screen width, the same width as the icons
                    // below, so C, NC and NA line up over their icons.
                    StackLayout stlCabecera = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(0, 5, 0, 0),
                        BackgroundColor = Color.White,
                        Children =
                        {
                            new Label //C
                            {
                                Text="C",
                                TextColor = Color.Green,
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                WidthRequest = App.ScreenSize.Width * 0.3,
                                FontSize=10,
                                FontFamily = "Asap-Regular.ttf#Asap-Regular"
                            },

                            new Label //NC
                            {
                                Text="NC",
                                TextColor = Color.Red,
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                WidthRequest = App.ScreenSize.Width * 0.3,
                                FontSize=10,
                                FontFamily = "Asap-Regular.ttf#Asap-Regular"
                            },

                            new Label //NA
                            {
                                Text="NA",
                                TextColor = Color.OrangeRed,
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                WidthRequest = App.ScreenSize.Width * 0.3,
                                FontSize=10,
                                FontFamily = "Asap-Regular.ttf#Asap-Regular"
                            }
                        }
                    };

                    // Row that receives the three answer icons in C, NC, NA order.
                    StackLayout botonera_respuesta = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(0, 0, 0, 2),
                        BackgroundColor = Color.White
                    };

                    // Empty row added first in the card, giving top spacing at 80% of screen
                    // width.
                    StackLayout stlRespuestas = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(0, 5, 0, 2),
                        BackgroundColor = Color.White,
                        WidthRequest= App.ScreenSize.Width * 0.8
                    };

                    // Glyph comes from s_cum_listaiper set above; the font is 10 larger than the
                    // content size so the box is easy to tap.
                    Plugin.Iconize.IconLabel ilCum = new Plugin.Iconize.IconLabel
                    {
                        Text = lista[i].s_cum_listaiper,
                        BackgroundColor = Color.White,
                        TextColor = Color.Black,
                        FontSize = VarGlobal.i_contenido + 10,
                        WidthRequest = App.ScreenSize.Width * 0.3,
                        HorizontalOptions = LayoutOptions.Center,
                        IsEnabled = lista[i].b_disabled
                    };
                    // ilCum and lb_id are declared inside the loop body, so each command's closure
                    // refers to this card's own icon and code, not the last one built.
                    ilCum.GestureRecognizers.Add(new TapGestureRecognizer()
                    {
                        Command = new Command(() => { this.OnLabelClicked(ilCum, lb_id, "cum"); })
                    });

                    Plugin.Iconize.IconLabel ilNoc = new Plugin.Iconize.IconLabel
                    {
                        Text = lista[i].s_noc_listaiper,
                        BackgroundColor = Color.White,
                        TextColor = Color.Black,
                        FontSize = VarGlobal.i_contenido + 10,
                        WidthRequest = App.ScreenSize.Width * 0.3,
                        IsEnabled = lista[i].b_disabled
                    };
                    ilNoc.GestureRecognizers.Add(new TapGestureRecognizer()
                    {
                        Command = new Command(() => { this.OnLabelClicked(ilNoc, lb_id, "noc"); })
                    });

                    Plugin.Iconize.IconLabel ilNoa = new Plugin.Iconize.IconLabel
                    {
                        Text = lista[i].s_noa_listaiper,
                        BackgroundColor = Color.White,
                        TextColor = Color.Black,
                        FontSize = VarGlobal.i_contenido + 10,
                        WidthRequest = App.ScreenSize.Width * 0.3,
                        IsEnabled = lista[i].b_disabled
                    };
                    ilNoa.GestureRecognizers.Add(new TapGestureRecognizer()
                    {
                        Command = new Command(() => { this.OnLabelClicked(ilNoa, lb_id, "noa"); })
                    });

                    // Resulting order inside the card: spacer, captions, icons, comment caption,
                    // comment entry.
                    botonera_respuesta.Children.Add(ilCum);
                    botonera_respuesta.Children.Add(ilNoc);
                    botonera_respuesta.Children.Add(ilNoa);
                    info_listaiper.Children.Add(stlRespuestas);
                    info_listaiper.Children.Add(stlCabecera);
                    info_listaiper.Children.Add(botonera_respuesta);
                    info_listaiper.Children.Add(etComentario);
                    info_listaiper.Children.Add(edComentario);
                    bd_iperccon_listaiper.Children.Add(info_listaiper);

                    stLista.Children.Add(bd_iperccon_listaiper);
                }

                // A non-null but empty list hides the section the same way a null one does.
                if(lista.Count == 0)
                {
                    slLnLista.IsVisible = false;
                    stLista.IsVisible = false;
                }                
            }
            else
            {
                slLnLista.IsVisible = false;
                stLista.IsVisible = false;
            }            
        }

        /// <summary>
        /// Matches by the code stored in the Entry's Placeholder; every item with that code gets
        /// the text, so duplicate codes share one comment.
        /// </summary>
        private void EdComentario_TextChanged(object sender, TextChangedEventArgs e)
        {
            string txt_cod_listaiper = Convert.ToString(((Entry)sender).Placeholder);
            string txt_comentario = ((Entry)sender).Text;

            List<lc_pro_iperccon_listaiper> lista_iper = VarGlobal.pro_iperccon.lst_lc_pro_iperccon_listaiper;

            for (int i = 0; i < lista_iper.Count; i++)
            {
                if (txt_cod_listaiper == lista_iper[i].cod_listaiper)
                {
                    lista_iper[i].com_listaiper = txt_comentario;
                }                
            }           
        }

        /// <summary>
        /// Sets exactly one of the three flags on each item whose code equals id.Text, then
        /// rebuilds the list so icons and comment visibility reflect the new answer.
        /// </summary>
        private void OnLabelClicked(Plugin.Iconize.IconLabel btn, Label id, string s_nom)
        {
            string label = id.Text;
            string boton = btn.Text;

            // When ValidarIperccon returns true the tap is ignored and no flag changes.
            if(ValidarIperccon())
            {
                return;
            }

            List<lc_pro_iperccon_listaiper> lista_iper = VarGlobal.pro_iperccon.lst_lc_pro_iperccon_listaiper;

            for (int i = 0; i < lista_iper.Count; i++)
            {
                if (label == lista_iper[i].cod_listaiper)
                {
                    switch(s_nom)
                    {
                        // C and NA clear the comment because the box is only shown for NC; NC
                        // keeps any text already typed. Example: choosing "noc" sets flags 0,1,0
                        // and glyphs empty, checked, empty.
                        case "cum":
                            lista_iper[i].cum_listaiper = 1;
                            lista_iper[i].noc_listaiper = 0;
                            lista_iper[i].noa_listaiper = 0;
                            lista_iper[i].com_listaiper = "";

                            lista_iper[i].s_cum_listaiper = "far-check-square";
                            lista_iper[i].s_noc_listaiper = "far-square";
                            lista_iper[i].s_noa_listaiper = "far-square";
                            break;
                        case "noc":
                            lista_iper[i].cum_listaiper = 0;
                            lista_iper[i].noc_listaiper = 1;
                            lista_iper[i].noa_listaiper = 0;

                            lista_iper[i].s_cum_listaiper = "far-square";
                            lista_iper[i].s_noc_listaiper = "far-check-square";
                            lista_iper[i].s_noa_listaiper = "far-square";
                            break;
                        case "noa":
                            lista_iper[i].cum_listaiper = 0;
                            lista_iper[i].noc_listaiper = 0;
                            lista_iper[i].noa_listaiper = 1;
                            lista_iper[i].com_listaiper = "";

                            lista_iper[i].s_cum_listaiper = "far-square";
                            lista_iper[i].s_noc_listaiper = "far-square";
                            lista_iper[i].s_noa_listaiper = "far-check-square";
                            break;
                    }
                }
            }

            // Old cards must be removed because MostrarListaIper only appends; the rebuilt cards
            // read the updated flags, so an NC item now shows its comment box.
            stLista.Children.Clear();
            // lista_iper is the same list object the record already holds, so after these two
            // assignments the record points at the list just edited in place.
            VarGlobal.pro_iperccon.lst_lc_pro_iperccon_listaiper = new List<lc_pro_iperccon_listaiper>();
            VarGlobal.pro_iperccon.lst_lc_pro_iperccon_listaiper = lista_iper;
            MostrarListaIper();
        }        

        /// <summary>
        /// Reads every stored participant through Listar and keeps only those whose company and
        /// code match the current record, replacing the in-memory list.
        /// </summary>
        void CargarParticipantes()
        {
            lc_pro_iperccon_personal_Data db = new lc_pro_iperccon_personal_Data();
            List<lc_pro_iperccon_personal> lista_personal = db.Listar().Where(x => x.cod_empresa == VarGlobal.pro_iperccon.cod_empresa && x.cod_iperccon == VarGlobal.pro_iperccon.cod_iperccon).ToList();
            VarGlobal.pro_iperccon.lst_lc_pro_iperccon_personal = lista_personal;            
        }

        /// <summary>
        /// Discards any current participants and starts the list with the logged-in user as leader
        /// "L", state "A", unsigned and with command "INS".
        /// </summary>
        void PredeterminarParticipantes()
        {
            List<lc_pro_iperccon_personal> lista_personal = new List<lc_pro_iperccon_personal>();

            lista_personal.Add(new lc_pro_iperccon_personal()
            {
                cod_empresa = VarGlobal.pro_iperccon.cod_empresa,
                cod_iperccon = VarGlobal.pro_iperccon.cod_iperccon,
                cod_personal = VarGlobal.cod_personal,
                nom_personal = VarGlobal.nom_personal,
                cod_actor = "L",
                nom_actor = "Líder",
                usuario = VarGlobal.cod_usuario,
                ip = VarGlobal.ip,
                estado = "A",
                comando = "INS",
                firmado = false
            });

            VarGlobal.pro_iperccon.lst_lc_pro_iperccon_personal = lista_personal;
        }

        /// <summary>
        /// Appends one row per participant to stCue and does nothing when the list is null. Each
        /// button carries cod_personal in CommandParameter, which the click handlers use to find
        /// the participant.
        /// </summary>
        void MostrarParticipantes()
        {
            List<lc_pro_iperccon_personal> lista_personal = VarGlobal.pro_iperccon.lst_lc_pro_iperccon_personal;
            if (lista_personal != null)
            {
                for (int i = 0; i < lista_personal.Count; i++)
                {
                    Plugin.Iconize.IconButton ibBtnPar = new Plugin.Iconize.IconButton
                    {
                        WidthRequest = 50,
                        Text = "fas-user-circle",
                        BackgroundColor = Color.Transparent,
                        HorizontalOptions = LayoutOptions.Center,
                        FontSize = 20,
                        TextColor = Color.FromHex("#2A7435"),
                        CommandParameter = lista_personal[i].cod_personal
                    };
                    // The person icon opens the role chooser in btnIcoParticipanteClicked.
                    ibBtnPar.Clicked += btnIcoParticipanteClicked;

                    Plugin.Iconize.IconButton ibBtnEli = new Plugin.Iconize.IconButton
                    {
                        WidthRequest = 40,
                        Text = "far-trash-alt",
                        BackgroundColor = Color.Transparent,
                        HorizontalOptions = LayoutOptions.Center,
                        FontSize = 20,
                        TextColor = Color.FromHex("#B40404"),
                        CommandParameter = lista_personal[i].cod_personal
                    };
                    ibBtnEli.Clicked += btnEliParticipanteClicked;

                    // The signature button is only visible while the participant has not signed.
                    Plugin.Iconize.IconButton ibBtnFir = new Plugin.Iconize.IconButton
                    {
                        WidthRequest = 50,
                        Text = "fas-signature",
                        BackgroundColor = Color.Transparent,
                        HorizontalOptions = LayoutOptions.Center,
                        FontSize = 20,
                        IsVisible = !lista_personal[i].firmado,
                        TextColor = lista_personal[i].firmado == true ? Color.FromHex("#2A7435") : Color.FromHex("#B40404"),
                        CommandParameter = lista_personal[i].cod_personal
                    };
                    ibBtnFir.Clicked += btnFirmaParticipanteClicked;

                    StackLayout stl = new StackLayout()
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.Fill,
                        Margin = new Thickness(0, 0, 0, 1),
                        Padding = new Thickness(5, 0, 5, 0),
                        BackgroundColor = Color.White,
                        Spacing = 0,
                        Children =
                        {
                            ibBtnPar,
                            new Label
                            {
                                Text = "(" + lista_personal[i].nom_actor.Trim() + ") " + lista_personal[i].nom_personal,
                                TextColor = Color.Black,
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.Center,
                                FontSize = 12
                            },
                            ibBtnFir,
                            ibBtnEli
                        }
                    };
                    stCue.Children.Add(stl);
                }
            }
        }

        /// <summary>
        /// Offers the roles Líder, Supervisor and Trabajador in the pg_lista popup and awaits the
        /// choice; the result is the chosen code, or null when nothing is chosen.
        /// </summary>
        private async void btnIcoParticipanteClicked(object sender, EventArgs e)
        {            
            // CommandParameter is the participant's cod_personal as an object; it is compared
            // through ToString().Trim() below.
            object s_cod_personal = ((Button)sender).CommandParameter;
            List<lc_pro_iperccon_personal> lista = VarGlobal.pro_iperccon.lst_lc_pro_iperccon_personal;

            List<Pages.Popup.ent_mensaje> lst_actor = new List<Pages.Popup.ent_mensaje>();
            lst_actor.Add(new Pages.Popup.ent_mensaje { cod_mensaje = "L", tit_mensaje = "Líder" });
            lst_actor.Add(new Pages.Popup.ent_mensaje { cod_mensaje = "S", tit_mensaje = "Supervisor" });
            lst_actor.Add(new Pages.Popup.ent_mensaje { cod_mensaje = "T", tit_mensaje = "Trabajador" });

            List<Pages.Popup.ent_mensaje> lst_men = new List<Pages.Popup.ent_mensaje>();
            // The popup title is handed over through the global tit_mensaje before the popup is
            // built.
            VarGlobal.tit_mensaje = "ACTOR";
            for (int j = 0; j < lst_actor.Count; j++)
            {
                lst_men.Add(new Pages.Popup.ent_mensaje()
                {
                    cod_mensaje = lst_actor[j].cod_mensaje,
                    ico_mensaje = "fas-check",
                    tex_mensaje = lst_actor[j].tit_mensaje
                });
            }
            // Each option keeps its role code in cod_mensaje, which is what the popup returns, and
            // shows a check icon.
            Pages.Popup.pg_lista message_result = new Pages.Popup.pg_lista(lst_men);
            var result = await message_result.Show();
            // On null nothing changes and no page is pushed.
            if (result != null)
            {
                for (int j = 0; j < lista.Count; j++)
                {
                    // Every participant whose code equals the trimmed button code gets the
                    // returned role code and the matching title from lst_actor, e.g. "S" gives
                    // "Supervisor".
                    if (lista[j].cod_personal == s_cod_personal.ToString().Trim())
                    {
                        lista[j].cod_actor = result;
                        lista[j].nom_actor = lst_actor.Where(x => x.cod_mensaje == result).FirstOrDefault().tit_mensaje.ToString();
                    }
                }

                VarGlobal.pro_iperccon.lst_lc_pro_iperccon_personal = lista;   
                // The updated roles are shown by pushing a new page instance with "B" rather than
                // redrawing the current one.
                await Navigation.PushAsync(new pg_pro_iperccon_mnt("B") { Title = VarGlobal.pro_iperccon.titulo });
            }            
        }

        /// <summary>
        /// Records "IC" in cod_modulo_ret as the return module and opens the credential page with
        /// the participant's code.
        /// </summary>
        private void btnFirmaParticipanteClicked(object sender, EventArgs e)
        {            
            string cod = ((Button)sender).CommandParameter.ToString();
            VarGlobal.cod_modulo_ret = "IC";
            Navigation.PushAsync(new Pages.Popup.pg_credencial(cod) { Title = "Validar Credenciales" });
        }

        /// <summary>
        /// Removes every participant with the button's code; after RemoveAt the next element moves
        /// to index i, and i-- makes the loop check it, so two adjacent matches are both removed.
        /// </summary>
        private void btnEliParticipanteClicked(object sender, EventArgs e)
        {
            Object s_cod_personal = ((Button)sender).CommandParameter;
            List<lc_pro_iperccon_personal> lista_stl = VarGlobal.pro_iperccon.lst_lc_pro_iperccon_personal;

            for(int i = 0;i < lista_stl.Count;i++)
            {
                if (lista_stl[i].cod_personal == s_cod_personal.ToString())
                {
                    lista_stl.RemoveAt(i);
                    i--;
                }
            }

            VarGlobal.pro_iperccon.lst_lc_pro_iperccon_personal = lista_stl;
            stInf.Children.Remove(stInf);
            // As with role changes, the shortened list is shown by pushing a new page instance
            // with "B".
            Navigation.PushAsync(new pg_pro_iperccon_mnt("B") { Title = VarGlobal.pro_iperccon.titulo });
        }

        /*Campos Texto*/
        void Editor_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Each of these handlers copies the whole Editor text into one field of the shared
            // record on every change; the sender must be an Editor or the cast throws.
            string str_sNewValue = ((Editor)sender).Text;
            VarGlobal.pro_iperccon.des_actividad = str_sNewValue;
        }

        void et_DesUbi_TextChanged(object sender, TextChangedEventArgs e)
        {
            string str_sNewValue = ((Editor)sender).Text;
            VarGlobal.pro_iperccon.des_ubicacion = str_sNewValue;
        }

        void et_DesOrden_TextChanged(object sender, TextChangedEventArgs e)
        {
            string str_sNewValue = ((Editor)sender).Text;
            VarGlobal.pro_iperccon.des_orden = str_sNewValue;
        }

        void et_Pets_TextChanged(object sender, TextChangedEventArgs e)
        {
            string str_sNewValue = ((Editor)sender).Text;
            VarGlobal.pro_iperccon.des_pets = str_sNewValue;
        }

        void et_Elabora_TextChanged(object sender, TextChangedEventArgs e)
        {
            string str_sNewValue = ((Editor)sender).Text;
            VarGlobal.pro_iperccon.des_elaborar = str_sNewValue;
        }

        void ed_Equipo_TextChanged(object sender, TextChangedEventArgs e)
        {
            string str_sNewValue = ((Editor)sender).Text;
            VarGlobal.pro_iperccon.equ_iperccon = str_sNewValue;
        }

        void ed_Herramienta_TextChanged(object sender, TextChangedEventArgs e)
        {
            string s = ((Editor)sender).Text;
            VarGlobal.pro_iperccon.her_iperccon = s;
        }

        void ed_Material_TextChanged(object sender, TextChangedEventArgs e)
        {
            string s = ((Editor)sender).Text;
            VarGlobal.pro_iperccon.mat_iperccon = s;
        }
    }
}
