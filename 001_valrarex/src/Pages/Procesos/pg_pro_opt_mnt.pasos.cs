/*
 * Builds and maintains the step checklist of the record held in VarGlobal.pro_opt, whose step and
 * question lists are the shared state every method here reads and writes. MostrarPaso draws one
 * row per step into stItem, each with three tappable icons and a comment entry. A tap goes to
 * OnLabelClicked, which updates that step's flags and icon names in place, clears stItem and calls
 * MostrarPaso again, so the rows always match the list. Comment entries write back on every
 * keystroke, using the step number hidden in each Entry's Placeholder. CalcularCumplimiento turns
 * the flags into counts and a ratio, and a not-compliant mark can open a task page through
 * CrearTarea.
 */
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Pages.Busquedas;
using valrarex.Pages.Popup;
using valrarex.Recursos;
using ZALREVIA.Infraestructura.Parametros;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Procesos
{
	public partial class pg_pro_opt_mnt : ContentPage
    {
        /// <summary>
        /// Only appends rows and never clears, so a caller that redraws must clear stItem first, as
        /// OnLabelClicked does, or rows repeat; a null list draws nothing.
        /// </summary>
        private void MostrarPaso()
        {
            //Recuperar la lista de observaciones
            List<lc_pro_opt_paso> lst_lc = VarGlobal.pro_opt.lst_lc_pro_opt_paso;

            if (lst_lc != null)
            {
                //Pintar el contendio 
                for (int i = 0; i < lst_lc.Count; i++)
                {
                    // A compliant step hides its comment and a not-compliant one shows it; when
                    // neither flag is 1, b_obs_paso keeps whatever value it already had.
                    if (lst_lc[i].cum_paso == 1)
                    {
                        lst_lc[i].b_obs_paso = false;
                    }

                    if (lst_lc[i].noc_paso == 1)
                    {
                        lst_lc[i].b_obs_paso = true;
                    }

                    // b_disabled feeds IsEnabled of the three icons below, so it ends false only
                    // when the step is marked NA, and that row's icons are then drawn disabled.
                    if(lst_lc[i].noa_paso == 1)
                    {
                        lst_lc[i].b_disabled =false;
                    }
                    else
                    {
                        lst_lc[i].b_disabled =true;
                    }

                    // Icon names follow the flags: 1 gives a checked box and any other value an
                    // empty one.
                    lst_lc[i].s_cum_paso = lst_lc[i].cum_paso == 1 ? "far-check-square" : "far-square";
                    lst_lc[i].s_noc_paso = lst_lc[i].noc_paso == 1 ? "far-check-square" : "far-square";
                    lst_lc[i].s_noa_paso = lst_lc[i].noa_paso == 1 ? "far-check-square" : "far-square";

                    // Invisible label carrying the step number; the tap handlers pass it to
                    // OnLabelClicked, which parses it back with Convert.ToInt32.
                    Label lb_id = new Label
                    {
                        Text = Convert.ToString(lst_lc[i].num_paso),
                        TextColor = Color.Black,
                        IsVisible = false
                    };

                    StackLayout stHijo = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        BackgroundColor = Color.White,
                        Margin = new Thickness(0, 0, 0, 1)
                    };

                    StackLayout stNombre = new StackLayout
                    {
                        Orientation = StackOrientation.Vertical,
                        HorizontalOptions = LayoutOptions.FillAndExpand,


                        BackgroundColor = Color.White,
                        Padding = new Thickness(10, 2, 10, 2),
                        Children =
                            {
                                new Label
                                {
                                    Text = lst_lc[i].nom_paso,
                                    TextColor = Color.Black,

                                    HorizontalOptions = LayoutOptions.FillAndExpand,
                                    VerticalOptions = LayoutOptions.Center,
                                    FontFamily = "Asap-Regular.ttf#Asap-Regular",
                                    FontSize = VarGlobal.i_contenido
                                }
                            }
                    };

                    Label lb_comentario = new Label
                    {
                        Text ="Comentario :",
                        TextColor = Color.Gray,
                        HorizontalOptions = LayoutOptions.Start,

                        FontFamily = "Asap-Regular.ttf#Asap-Regular",
                        FontSize = VarGlobal.i_etiqueta,
                        IsVisible = lst_lc[i].b_obs_paso
                    };

                    // The step number goes into Placeholder with a transparent color, so it is
                    // never seen on an empty entry but lets EdComentario_TextChanged find the step
                    // the text belongs to.
                    Entry ed_comentario = new Entry
                    {
                        Text = lst_lc[i].obs_paso,
                        TextColor = Color.Gray,
                        HorizontalOptions = LayoutOptions.FillAndExpand,

                        Placeholder = lb_id.Text,
                        PlaceholderColor = Color.Transparent,
                        FontFamily = "Asap-Regular.ttf#Asap-Regular",
                        FontSize = VarGlobal.i_contenido,
                        IsVisible = lst_lc[i].b_obs_paso
                    };
                    // Each keystroke writes the text straight into the step's obs_paso, so
                    // comments need no separate save.
                    ed_comentario.TextChanged += EdComentario_TextChanged;

                    // Header row with C, NC and NA; each label takes 30% of the screen width so it
                    // sits over the matching icon in stAccion.
                    StackLayout stOpcion = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,


                        BackgroundColor = Color.White,
                        Padding = new Thickness(0, 5, 0, 0),
                        Children =
                        {
                            new Label
                            {
                                Text="C",
                                TextColor = Color.Green,
                                HorizontalOptions = LayoutOptions.FillAndExpand,

                                WidthRequest = App.ScreenSize.Width * 0.3,
                                FontFamily = "Asap-Regular.ttf#Asap-Regular",
                                FontSize = 10,
                            },
                            new Label
                            {
                                Text="NC",
                                TextColor = Color.Red,
                                HorizontalOptions = LayoutOptions.FillAndExpand,

                                WidthRequest = App.ScreenSize.Width * 0.3,
                                FontFamily = "Asap-Regular.ttf#Asap-Regular",
                                FontSize = 10,
                            },
                            new Label
                            {
                                Text="NA",
                                TextColor = Color.OrangeRed,
                                HorizontalOptions = LayoutOptions.FillAndExpand,

                                FontFamily = "Asap-Regular.ttf#Asap-Regular",
                                WidthRequest = App.ScreenSize.Width * 0.3,
                                FontSize = 10,
                            }
                        }
                    };

                    StackLayout stAccion = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,


                        BackgroundColor = Color.White,
                        Padding = new Thickness(0, 0, 0, 2)
                    };

                    Plugin.Iconize.IconLabel il_cum = new Plugin.Iconize.IconLabel
                    {
                        Text =lst_lc[i].s_cum_paso,
                        BackgroundColor = Color.White,
                        TextColor = Color.Black,
                        WidthRequest = App.ScreenSize.Width * 0.3,
                        HorizontalOptions = LayoutOptions.Center,

                        FontSize = VarGlobal.i_contenido + 10,
                        IsEnabled =lst_lc[i].b_disabled
                    };
                    // The lambda captures this row's own il_cum and lb_id, so a tap acts on its
                    // own step even though every row shares OnLabelClicked.
                    il_cum.GestureRecognizers.Add
                    (
                        new TapGestureRecognizer{
                            Command = new Command(() =>
                            {
                                OnLabelClicked(il_cum, lb_id, "cum");
                            })
                        }
                    );

                    // Not-compliant icon, sent to OnLabelClicked as "noc".
                    Plugin.Iconize.IconLabel il_noc = new Plugin.Iconize.IconLabel
                    {
                        Text =lst_lc[i].s_noc_paso,
                        BackgroundColor = Color.White,
                        TextColor = Color.Black,
                        WidthRequest = App.ScreenSize.Width * 0.3,

                        FontSize = VarGlobal.i_contenido + 10,
                        IsEnabled =lst_lc[i].b_disabled
                    };
                    il_noc.GestureRecognizers.Add
                    (
                        new TapGestureRecognizer{
                            Command = new Command(() =>
                            {
                                OnLabelClicked(il_noc, lb_id, "noc");
                            })
                        }
                    );

                    // Not-applicable icon, sent to OnLabelClicked as "noa".
                    Plugin.Iconize.IconLabel il_noa = new Plugin.Iconize.IconLabel
                    {
                        Text =lst_lc[i].s_noa_paso,
                        BackgroundColor = Color.White,
                        TextColor = Color.Black,
                        WidthRequest = App.ScreenSize.Width * 0.3,

                        FontSize = VarGlobal.i_contenido + 10,
                        IsEnabled =lst_lc[i].b_disabled
                    };
                    il_noa.GestureRecognizers.Add
                    (
                        new TapGestureRecognizer{
                            Command = new Command(() =>
                            {
                                OnLabelClicked(il_noa, lb_id, "noa");
                            })
                        }
                    );

                    // Icons are added in the same order as the C, NC, NA header labels, which
                    // keeps the columns aligned.
                    stAccion.Children.Add(il_cum);
                    stAccion.Children.Add(il_noc);
                    stAccion.Children.Add(il_noa);

                    // Row layout from top to bottom: headers, icons, comment caption, comment
                    // entry.
                    stNombre.Children.Add(stOpcion);
                    stNombre.Children.Add(stAccion);
                    stNombre.Children.Add(lb_comentario);
                    stNombre.Children.Add(ed_comentario);

                    stHijo.Children.Add(stNombre);

                    // Each step adds exactly one stHijo to stItem.
                    stItem.Children.Add(stHijo);
                }
            }
        }

        /// <summary>
        /// Finds the step by the number kept in Placeholder and stores the text; every step sharing
        /// that num_paso is updated, and a Placeholder that is not an integer makes Convert.ToInt32
        /// throw.
        /// </summary>
        private void EdComentario_TextChanged(object sender, TextChangedEventArgs e)
        {
            Int32 i_num = Convert.ToInt32(((Entry)sender).Placeholder);
            String s_texto = ((Entry)sender).Text;

            List<lc_pro_opt_paso> lst_paso = VarGlobal.pro_opt.lst_lc_pro_opt_paso;

            for (int i = 0; i < lst_paso.Count; i++)
            {
                if (i_num == lst_paso[i].num_paso)
                {
                    lst_paso[i].obs_paso = s_texto;
                }
            }
        }

        /// <summary>
        /// Same pattern for question rows, but the key is the string code cod_tblpregunta compared
        /// exactly, with no parsing.
        /// </summary>
        private void EdComentarioTbl_TextChanged(object sender, TextChangedEventArgs e)
        {
            String ls_num = ((Entry)sender).Placeholder;
            String s_texto = ((Entry)sender).Text;

            List<lc_pro_opt_tblpregunta> lst = VarGlobal.pro_opt.lst_lc_pro_opt_tblpregunta;

            for (int i = 0; i < lst.Count; i++)
            {
                if (ls_num == lst[i].cod_tblpregunta)
                {
                    lst[i].obs_tblpregunta = s_texto;
                }
            }
        }

        /// <summary>
        /// Applies a tap: s_nom picks which of the three flags becomes 1, the other two become 0
        /// and the icon names follow; an s_nom other than cum, noc or noa changes nothing but still
        /// redraws.
        /// </summary>
        private void OnLabelClicked(Plugin.Iconize.IconLabel btn, Label id, string s_nom)
        {
            int i = Convert.ToInt32(id.Text);
            string color = btn.Text;

            // When ValidarOPT returns true the tap is ignored: no flag changes and no redraw.
            if (ValidarOPT())
            {
                return;
            }


            List<lc_pro_opt_paso> lst = VarGlobal.pro_opt.lst_lc_pro_opt_paso;
            // Verificar que registro es el elegido
            for (int j = 0; j < lst.Count; j++)
            {
                if (i == lst[j].num_paso)
                {
                    switch (s_nom)
                    {
                        // Marking compliant clears obs_paso, and on redraw MostrarPaso hides this
                        // step's comment entry.
                        case "cum":
                            lst[j].cum_paso = 1;
                            lst[j].noc_paso = 0;
                            lst[j].noa_paso = 0;
                            lst[j].obs_paso = "";

                            lst[j].s_cum_paso = "far-check-square";
                            lst[j].s_noc_paso = "far-square";
                            lst[j].s_noa_paso = "far-square";
                            break;

                        // Not compliant keeps any comment already typed and shows the entry on
                        // redraw.
                        case "noc":
                            lst[j].cum_paso = 0;
                            lst[j].noc_paso = 1;
                            lst[j].noa_paso = 0;

                            lst[j].s_cum_paso = "far-square";
                            lst[j].s_noc_paso = "far-check-square";
                            lst[j].s_noa_paso = "far-square";

                            //Si la empresa permite crear tareas cada vez que un paso quede en NC
                            if (ZALREVIA.Infraestructura.Parametros.Param_pro_opt.bCrearTarea(VarGlobal.cod_empresa) == true)
                            {
                                // CrearTarea is async void and not awaited, so the redraw below
                                // runs while the task page is being opened.
                                CrearTarea(lst[j]);
                            }
                            break;

                        // Not applicable clears the comment and, on redraw, makes MostrarPaso draw
                        // this row's icons with IsEnabled false.
                        case "noa":
                            lst[j].cum_paso = 0;
                            lst[j].noc_paso = 0;
                            lst[j].noa_paso = 1;
                            lst[j].obs_paso = "";

                            lst[j].s_cum_paso = "far-square";
                            lst[j].s_noc_paso = "far-square";
                            lst[j].s_noa_paso = "far-check-square";
                            break;
                    }
                }
            }

            // Rebuild every row from the updated data; clearing first is needed because
            // MostrarPaso only appends.
            stItem.Children.Clear();
            VarGlobal.pro_opt.lst_lc_pro_opt_paso = new List<lc_pro_opt_paso>();
            VarGlobal.pro_opt.lst_lc_pro_opt_paso = lst;
            MostrarPaso();
        }

        /// <summary>
        /// Two-state version for question rows, cum or noc only, keyed by cod_tblpregunta; it
        /// redraws stTblPregunta through MostrarTblPregunta after the same ValidarOPT check.
        /// </summary>
        private void OnLabelTblClicked(Plugin.Iconize.IconLabel btn, Label id, string s_nom)
        {
            string s_id = id.Text;
            string color = btn.Text;

            if (ValidarOPT())
            {
                return;
            }


            List<lc_pro_opt_tblpregunta> lst = VarGlobal.pro_opt.lst_lc_pro_opt_tblpregunta;
            // Verificar que registro es el elegido
            for (int j = 0; j < lst.Count; j++)
            {
                if (s_id == lst[j].cod_tblpregunta)
                {
                    switch (s_nom)
                    {
                        // Compliant clears the question's comment, while noc below keeps it.
                        case "cum":
                            lst[j].cum_tblpregunta = 1;
                            lst[j].noc_tblpregunta = 0;
                            lst[j].obs_tblpregunta = "";

                            lst[j].s_cum_tblpregunta = "far-check-square";
                            lst[j].s_noc_tblpregunta = "far-square";
                            break;

                        case "noc":
                            lst[j].cum_tblpregunta = 0;
                            lst[j].noc_tblpregunta = 1;

                            lst[j].s_cum_tblpregunta = "far-square";
                            lst[j].s_noc_tblpregunta = "far-check-square";
                            break;
                    }
                }
            }

            stTblPregunta.Children.Clear();
            VarGlobal.pro_opt.lst_lc_pro_opt_tblpregunta = new List<lc_pro_opt_tblpregunta>();
            VarGlobal.pro_opt.lst_lc_pro_opt_tblpregunta = lst;
            MostrarTblPregunta();
        }

        /// <summary>
        /// Fills a new VarGlobal.pro_tarea from the step and the current record, then opens the
        /// task page; the page content stays disabled and a loading popup shows until the push
        /// finishes.
        /// </summary>
        private async void CrearTarea(lc_pro_opt_paso lc_paso)
        {
            Content.IsEnabled = false;

            var loadingPage = new pg_Loading();

            await Navigation.PushPopupAsync(loadingPage);
            // A fresh object on each call, so values from an earlier task are not carried over.
            VarGlobal.pro_tarea = new lc_pro_tarea();
            VarGlobal.pro_tarea.cod_modulo = "PT";
            VarGlobal.pro_tarea.cod_modulo_2do = "";
            VarGlobal.pro_tarea.cod_referencia = VarGlobal.pro_opt.cod_opt;
            // The step number as text links the task to the step, and cod_referencia above links
            // it to the record.
            VarGlobal.pro_tarea.cod_lncontrol = lc_paso.num_paso.ToString().Trim(); ;
            VarGlobal.pro_tarea.nom_lncontrol = lc_paso.nom_paso;
            VarGlobal.pro_tarea.cod_riesgo = "";
            VarGlobal.pro_tarea.nom_riesgo = "";
            // The task takes its risk level from the record, as last chosen in
            // btn_NivelRiesgo_Clicked.
            VarGlobal.pro_tarea.cod_tblnivelriesgo = VarGlobal.pro_opt.cod_tblnivelriesgo;
            VarGlobal.pro_tarea.nom_tblnivelriesgo = VarGlobal.pro_opt.nom_tblnivelriesgo;
            VarGlobal.pro_tarea.sincronizado = false;
            VarGlobal.pro_tarea.procesando = false;
            VarGlobal.pro_tarea.titulo = "Paso No Cumplido";
            VarGlobal.pro_tarea.ret_hijo = "pg_pro_opt_mnt";

            await Navigation.PushAsync(new pg_pro_opt_tarea{Title = VarGlobal.pro_tarea.titulo});
            // The popup is removed only after the push, so it covers the page transition.
            await Navigation.RemovePopupPageAsync(loadingPage);
            Content.IsEnabled = true;
        }

        /// <summary>
        /// Counts steps by flag and stores the counts and the compliance ratio on the record;
        /// i_sincomplir counts cum_paso, i_incomplir counts noc_paso and i_complir counts noa_paso,
        /// and a step with no flag set counts nowhere.
        /// </summary>
        private void CalcularCumplimiento()
        {
            List<lc_pro_opt_paso> lst = VarGlobal.pro_opt.lst_lc_pro_opt_paso;

            int i_sincomplir = 0, i_incomplir = 0, i_complir = 0;
            // A decimal 1 makes the division below decimal; with ints alone 3 / 4 would give 0.
            Decimal d_formula = Convert.ToDecimal(1);
            int i_divisor = 0;

            for (int i = 0; i < lst.Count; i++)
            {
                if (lst[i].cum_paso == 1)
                {
                    i_sincomplir++;
                }

                if (lst[i].noc_paso == 1)
                {
                    i_incomplir++;
                }

                if (lst[i].noa_paso == 1)
                {
                    i_complir++;
                }
            }


            VarGlobal.pro_opt.cum_opt = i_sincomplir;
            VarGlobal.pro_opt.noc_opt = i_incomplir;
            VarGlobal.pro_opt.noa_opt = i_complir;

            // NA steps are left out of the ratio: with 3 compliant, 1 not compliant and 2 NA the
            // divisor is 4 and por_opt is 0.75; when both counts are 0 the divisor becomes 1,
            // giving 0 instead of a divide-by-zero.
            i_divisor = (i_sincomplir + i_incomplir).ToString() == "0" ? 1 : i_sincomplir + i_incomplir;
            VarGlobal.pro_opt.por_opt = d_formula * i_sincomplir / i_divisor;
        }

        /// <summary>
        /// Lets the user pick a location type for the current company and unit, stores it on the
        /// record, then opens the matching selection page.
        /// </summary>
        private async void pkTipoUbicacion_Tapped(object sender, EventArgs e)
        {
            /* Variables para mensaje */
            var lc_ubicacion_Data = new lc_acc_unidad_tipoubicacion_Data();
            var lst_ubicacion = lc_ubicacion_Data.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad).ToList();

            List<ent_mensaje> lst_mensaje = new List<ent_mensaje>();

            VarGlobal.tit_mensaje = "UBICACIÓN";

            for (int elemento = 0; elemento < lst_ubicacion.Count; elemento++)
            {
                lst_mensaje.Add(new ent_mensaje()
                {
                    cod_mensaje = lst_ubicacion[elemento].cod_tipoubicacion,
                    ico_mensaje = "fas-check",
                    tex_mensaje = lst_ubicacion[elemento].nom_tipoubicacion
                });
            }

            var pg_popletra = new pg_lista(lst_mensaje);
            // A null result leaves the record, the static ubicacion and the label unchanged.
            var result = await pg_popletra.Show();

            if (result != null)
            {
                VarGlobal.pro_opt.cod_tipoubicacion = result;
                // The name is looked up in the same list the choices were built from.
                VarGlobal.pro_opt.nom_tipoubicacion = lst_ubicacion.Where(x => x.cod_tipoubicacion == result).FirstOrDefault().nom_tipoubicacion.ToString();
                VarGlobal.cod_modulo_ret = "OPT";

                switch (result)
                {
                    case "E":
                        ubicacion = "E";
                        await Navigation.PushAsync(new pg_equipo { Title = "Seleccionar" });
                        break;
                    case "I":
                        ubicacion = "I";
                        await Navigation.PushAsync(new pg_labor { Title = "Seleccionar" });
                        break;
                    case "S":
                        ubicacion = "S";
                        await Navigation.PushAsync(new pg_lugar { Title = "Seleccionar" });
                        break;
                }
                /* Actualizar Etiqueta */
                pkTipoUbicacion.Text = VarGlobal.pro_opt.nom_tipoubicacion;
            }

        }
    }
}
