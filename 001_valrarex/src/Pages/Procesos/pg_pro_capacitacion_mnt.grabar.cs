/*
 * Edits one training record held in the shared VarGlobal.pro_capacitacion object. The page builds
 * rows for evidence photos and participants from that object's lists, and its handlers remove
 * photos, toggle participant approval and update the time amount on the same object. Saving
 * validates the required fields, copies the record's time values onto every participant, flags the
 * record as not synchronized and stores it through lc_pro_capacitacion_Data before going back to
 * MasterDetailPage1. Delete, save and exit each ask for confirmation first, then show loadingPage
 * after the answer and remove it at the end of the handler.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using valrarex.Pages.Popup;
using valrarex.Recursos;
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Pages.MasterMenu;
using Rg.Plugins.Popup.Extensions;

namespace valrarex.Pages.Procesos
{
    public partial class pg_pro_capacitacion_mnt : ContentPage
    {
        /// <summary>
        /// Builds one white row per evidence: a 150x150 image on the left and, on the right, a
        /// column with a delete button above the evidence comment. When the evidence list is null,
        /// no rows are built and the header label keeps its current text.
        /// </summary>
        private void MostrarEvidencias()

        {
            List<lc_pro_evidencia> _listado_item = VarGlobal.pro_capacitacion.lst_lc_pro_evidencia;

            if (_listado_item != null)
            {
                lbl_evidencia.Text = "Evidencias (" + _listado_item.Count.ToString().Trim() + ")";

                for (int i = 0; i < _listado_item.Count; i++)
                {
                    // The button's CommandParameter holds num_evidencia, which btnEliImagenClicked
                    // uses to find the entries to remove.
                    var btnImag = new Plugin.Iconize.IconButton
                    {
                        WidthRequest = 40,
                        Text = "fas-times",
                        BackgroundColor = Color.Transparent,
                        HorizontalOptions = LayoutOptions.EndAndExpand,
                        FontSize = 20,
                        TextColor = Color.FromHex("#B40404"),
                        CommandParameter = _listado_item[i].num_evidencia
                    };

                    btnImag.Clicked += btnEliImagenClicked;


                    // The stream is declared inside the loop, so each image's lambda captures its
                    // own stream over that evidence's bytes.
                    Stream stream = new MemoryStream(_listado_item[i].dat_evidencia);

                    var img = new Image
                    {
                        Source = ImageSource.FromStream(() => stream),
                        WidthRequest = 150,
                        HeightRequest = 150,
                    };

                    var lblInfoImag = new Label
                    {
                        Text = _listado_item[i].com_evidencia,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        TextColor = Color.Black,
                        FontSize = VarGlobal.i_etiqueta,
                        FontFamily = "Asap-Regular.ttf#Asap-Regular"
                    };

                    var stInfImage = new StackLayout()
                    {
                        HorizontalOptions = LayoutOptions.Fill,
                        Orientation = StackOrientation.Horizontal,
                        Margin = new Thickness(0, 0, 0, 1),
                        Padding = new Thickness(10, 10, 10, 10),
                        BackgroundColor = Color.White
                    };

                    var stBtnDet = new StackLayout()
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Orientation = StackOrientation.Vertical,
                        Margin = new Thickness(0, 0, 0, 1),
                        BackgroundColor = Color.White,
                        Spacing = 0
                    };

                    stBtnDet.Children.Add(btnImag);
                    stBtnDet.Children.Add(lblInfoImag);

                    stInfImage.Children.Add(img);
                    stInfImage.Children.Add(stBtnDet);                    
                    
                    stDet.Children.Add(stInfImage);
                }
            }
        }

        /// <summary>
        /// Asks for confirmation, then removes the clicked photo from the shared record. It then
        /// pushes a new instance of this page so the rows are rebuilt from the updated list.
        /// </summary>
        async void btnEliImagenClicked(object sender, EventArgs e)
        {
            pg_confirmacion _popup = new pg_confirmacion(new ent_mensaje
            {
                tip_mensaje = "INF",
                tit_mensaje = "Capacitación",
                tex_mensaje = "¿Desea Eliminar Foto?"
            });

            var result = await _popup.Show();

            // The loading popup is shown whether or not the user confirmed, and it is removed at
            // the end of the handler in both cases.
            await Navigation.PushPopupAsync(loadingPage);

            if (result)
            {
                object cod_imagen = ((Button)sender).CommandParameter;

                List<lc_pro_evidencia> _listado_item = VarGlobal.pro_capacitacion.lst_lc_pro_evidencia;

                for (int i = 0; i < _listado_item.Count; i++)
                {
                    // Removes every entry whose num_evidencia equals the button's parameter, not
                    // only the first. The i-- step makes the loop re-check the element that
                    // RemoveAt shifted into index i. For example, with ids [5,7,7] and target 7,
                    // index 1 is removed, giving [5,7]; i goes back to 0 and then to 1, so the
                    // second 7 is also removed.
                    if (_listado_item[i].num_evidencia == Convert.ToInt32(cod_imagen))
                    {
                         _listado_item.RemoveAt(i);
                         i--;
                    }
                }

                // The list was already changed in place, so this assigns the same list back to the
                // record.
                VarGlobal.pro_capacitacion.lst_lc_pro_evidencia = _listado_item;

                stDet.Children.Remove(stDet);

                // The new page instance gets the record's titulo as its title.
                await Navigation.PushAsync(new pg_pro_capacitacion_mnt("B") { Title = VarGlobal.pro_capacitacion.titulo });
            }

            await Navigation.RemovePopupPageAsync(loadingPage);

        }


        async void btGrabar_Clicked(object sender, EventArgs e)
        {

            // Validar returns true when a required field is missing, so the save only continues
            // when it returns false.
            if (!Validar())
            {
                pg_confirmacion _popup = new pg_confirmacion(new ent_mensaje
                {
                    tip_mensaje = "INF",
                    tit_mensaje = "Capacitación.",
                    tex_mensaje = "¿Desea Grabar Registro?"
                });

                var result = await _popup.Show();

                await Navigation.PushPopupAsync(loadingPage);

                if (result)
                {
                    List<lc_pro_capacitacion_personal> _listado_item = VarGlobal.pro_capacitacion.lst_lc_pro_capacitacion_personal;

                    // Each participant receives the record-level can_tiempo and cod_tiempo, so
                    // participants always carry the time that is on screen at save time.
                    for (int i = 0; i < _listado_item.Count; i++)
                    {
                        _listado_item[i].can_tiempo = VarGlobal.pro_capacitacion.can_tiempo;
                        _listado_item[i].cod_tiempo = VarGlobal.pro_capacitacion.cod_tiempo;
                    }
                    
                    VarGlobal.pro_capacitacion.lst_lc_pro_capacitacion_personal = _listado_item;

                    lc_pro_capacitacion_Data data = new lc_pro_capacitacion_Data();

                    VarGlobal.pro_capacitacion.sincronizado = false; 

                    // The stored copy is deleted first and the in-memory record is inserted
                    // afterwards, so the stored row is replaced by the current state.
                    data.EliminarUno(VarGlobal.pro_capacitacion);
                    data.Insertar(VarGlobal.pro_capacitacion);

                    // Retornar is async void and is not awaited, so the loading popup may be
                    // removed before the modal navigation finishes.
                    Retornar();
                }

                await Navigation.RemovePopupPageAsync(loadingPage);
            }
        }

        /// <summary>
        /// Checks course, type and time in that order. The !_error guards keep the first missing
        /// field's message: if both course and time are empty, the user sees "Seleccionar
        /// Curso...". The result is true on error, and the error popup is kept in
        /// VarGlobal._mensaje.
        /// </summary>
        private Boolean Validar()

        {
            Boolean _error = false;
            string _mensaje = "";

            if (string.IsNullOrEmpty(lbNomCurso.Text))
            {
                _error = true;
                _mensaje = "Seleccionar Curso...";
            }

            if ((string.IsNullOrEmpty(pkTipo.Text)) && (!_error))
            {
                _error = true;
                _mensaje = "Seleccionar Tipo...";
            }

            if ((string.IsNullOrEmpty(pkTiempo.Text)) && (!_error))
            {
                _error = true;
                _mensaje = "Seleccionar Tiempo...";
            }

            if (_error)
            {
                VarGlobal._mensaje = new pg_mensaje(new ent_mensaje
                {
                    tip_mensaje = "ERR",
                    tit_mensaje = "Error de validación",
                    tex_mensaje = _mensaje
                });

                Navigation.PushPopupAsync(VarGlobal._mensaje);
            }

            return _error;

        }

        /// <summary>
        /// On confirmation, the participant list is replaced with an empty list before leaving, so
        /// unsaved participants are not kept on the shared record. The page then returns to
        /// MasterDetailPage1 using the record's retorno value.
        /// </summary>
        async void btSalir_Clicked(object sender, EventArgs e)
        {
            pg_confirmacion _popup = new pg_confirmacion(new ent_mensaje
            {
                tip_mensaje = "WAR",
                tit_mensaje = "Capacitación",
                tex_mensaje = "¿Seguro que deseas salir?"
            });

            var result = await _popup.Show();

            await Navigation.PushPopupAsync(loadingPage);

            if (result)
            {
                VarGlobal.pro_capacitacion.lst_lc_pro_capacitacion_personal = new List<lc_pro_capacitacion_personal>();

                string _retorno = VarGlobal.pro_capacitacion.retorno;

                await Navigation.PushModalAsync(new MasterDetailPage1(_retorno, null));
            }

            await Navigation.RemovePopupPageAsync(loadingPage);
        }

        /// <summary>
        /// Uses the same return target as btSalir_Clicked, but navigates without asking for
        /// confirmation or clearing any lists.
        /// </summary>
        async void Retornar()

        {
            string _retorno = VarGlobal.pro_capacitacion.retorno;

            await Navigation.PushModalAsync(new MasterDetailPage1(_retorno, null));
        }

        /// <summary>
        /// For each participant, adds two rows to stItem: a name row with a delete button wired to
        /// btnEliParticipanteClicked, and an approval row with a checkbox. The header shows the
        /// count, for example "Participantes (3)". A null list builds nothing.
        /// </summary>
        private void MostrarPersonal()

        {
            List<lc_pro_capacitacion_personal> _listado_item = VarGlobal.pro_capacitacion.lst_lc_pro_capacitacion_personal;

            if (_listado_item != null)
            {

                lbPersonal.Text = "Participantes (" + _listado_item.Count.ToString().Trim() + ")";

                for (int i = 0; i < _listado_item.Count; i++)
                {
                    var btnDelItem = new Plugin.Iconize.IconButton
                    {
                        WidthRequest = 40,
                        Text = "fas-times",
                        BackgroundColor = Color.Transparent,
                        HorizontalOptions = LayoutOptions.Center,
                        FontSize = 20,
                        TextColor = Color.FromHex("#B40404"),
                        CommandParameter = _listado_item[i].cod_personal
                    };

                    btnDelItem.Clicked += btnEliParticipanteClicked;

                    var st1 = new StackLayout()
                    {
                        HorizontalOptions = LayoutOptions.Fill,
                        Orientation = StackOrientation.Horizontal,
                        Margin = new Thickness(0, 0, 0, 0),
                        Padding = new Thickness(10, 0, 10, 0),
                        BackgroundColor = Color.White,
                        Children = {
                            new Plugin.Iconize.IconImage(){ Icon = "fas-user-circle", IconColor = Color.Black, VerticalOptions = LayoutOptions.Center, IconSize = 20, WidthRequest = 30, HeightRequest = 30 },
                            new Label(){ Text = _listado_item[i].nom_personal, HorizontalOptions = LayoutOptions.FillAndExpand, TextColor = Color.Black, VerticalOptions = LayoutOptions.Center, FontSize =  VarGlobal.i_etiqueta,FontFamily = "Asap-Regular.ttf#Asap-Regular" },
                            btnDelItem
                        }
                    };

                    var st2 = new StackLayout()
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Orientation = StackOrientation.Horizontal,
                        Padding = new Thickness(30, 0, 0, 5),
                        Margin = new Thickness(0, 0, 0, 1),
                        BackgroundColor = Color.White,
                        WidthRequest =  App.ScreenSize.Width * 0.80,
                        Children = {
                            new CheckBox {
                                // The checkbox's StyleId carries cod_personal so
                                // OnChkAprCheckedChanged can find the participant. The label next
                                // to it gets its "Aprobado"/"Desaprobado" text only when the row
                                // is built.
                                IsChecked = _listado_item[i].apr_personal,
                                BackgroundColor = Color.White,
                                StyleId = _listado_item[i].cod_personal,
                                HorizontalOptions = LayoutOptions.Center
                            },
                            new Label(){ Text = _listado_item[i].apr_personal ? "Aprobado" : "Desaprobado", TextColor = Color.DarkBlue, HorizontalOptions = LayoutOptions.FillAndExpand, WidthRequest =  App.ScreenSize.Width * 0.50, FontFamily = "Asap-Regular.ttf#Asap-Regular", FontSize = 10, Padding = new Thickness(0,9,0,0) },
                        }
                    };

                    ((CheckBox)st2.Children[0]).CheckedChanged += OnChkAprCheckedChanged;                    

                    stItem.Children.Add(st1);
                    stItem.Children.Add(st2);

                }

            }
        }

        /// <summary>
        /// Copies the checkbox state into apr_personal for every participant whose cod_personal
        /// matches the checkbox's StyleId. The change is stored immediately on the shared record,
        /// before any save.
        /// </summary>
        private void OnChkAprCheckedChanged(Object sender, CheckedChangedEventArgs e)

        {
            string cod_personal = ((CheckBox)sender).StyleId;

            Boolean checkBox1Status = ((CheckBox)sender).IsChecked;

            List<lc_pro_capacitacion_personal> _listado_item = VarGlobal.pro_capacitacion.lst_lc_pro_capacitacion_personal;

            for (int i = 0; i < _listado_item.Count; i++)
            {
                if (cod_personal == _listado_item[i].cod_personal)
                {
                    _listado_item[i].apr_personal = checkBox1Status;
                }
            }

            // The list is reset and then set again to _listado_item, so the record ends up holding
            // the updated list.
            VarGlobal.pro_capacitacion.lst_lc_pro_capacitacion_personal = new List<lc_pro_capacitacion_personal>();

            VarGlobal.pro_capacitacion.lst_lc_pro_capacitacion_personal = _listado_item;

        }

        /// <summary>
        /// Keeps can_tiempo in step with each keystroke. Empty or non-numeric text stores 0; for
        /// example, "12" gives 12 and "1a" gives 0.
        /// </summary>
        private void lbDesCantidad_TextChanged(object sender, TextChangedEventArgs e)
        {
            string _valor = ((Entry)sender).Text;

            VarGlobal.pro_capacitacion.can_tiempo = int.TryParse(_valor, out int _cantidad) ? _cantidad : 0;
        }
    }
}
