/*
 * A form page creates or edits one activity of the order held in VarGlobal.pro_orden. The
 * constructor picks the mode: a positive number loads that activity from the order's in-memory
 * list, and any other number opens a blank form. The text of lbNroActividad carries the mode to
 * the save handler, with "0" meaning a new activity. Saving validates the editors, then either
 * appends a new activity with the next free number or updates the matching one in place, and then
 * pushes the order maintenance page. Tapping the hour and minute labels opens their pickers, and
 * each selection is written back into its label, which is what gets saved.
 */
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Pages.Popup;
using valrarex.Pages.Procesos;
using valrarex.Recursos;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_actividad_det : ContentPage
    {
        public pg_Loading loadingPage = new pg_Loading();
        //------------------------------------------------------------------------
        public pg_actividad_det(int i_numactividad)
        {
            InitializeComponent();
            CargarFontSize();
            // Zero or a negative number gives a new activity, and the "0" in lbNroActividad tells
            // btn_grabar_Clicked to insert instead of update.
            if (i_numactividad > 0)
            {
                MostrarActividad(i_numactividad);
            }
            else
            {
                lbNroActividad.Text = "0";
                // The "00" format pads single digits, so 9:05 shows "09" and "05".
                pkHoraLabel.Text = DateTime.Now.Hour.ToString("00").Trim();
                pkMinutoLabel.Text = DateTime.Now.Minute.ToString("00").Trim();
            };
        }
        //------------------------------------------------------------------------
        private void MostrarActividad(int i_numactividad)
        {
            // Searches only the order's in-memory activity list, not the local database, matching
            // company, order and activity number.
            lc_pro_orden_actividad ent_orden_actividad = VarGlobal.pro_orden.lst_lc_pro_orden_actividad
                                                        .Where(x => x.cod_empresa == VarGlobal.pro_orden.cod_empresa
                                                               && x.cod_orden == VarGlobal.pro_orden.cod_orden
                                                               && x.num_actividad == i_numactividad)
                                                        .FirstOrDefault();

            lMensaje.Text = "Modificar Actividad";

            lbNroActividad.Text = ent_orden_actividad.num_actividad.ToString();
            edLabor.Text = ent_orden_actividad.des_labor;
            edActividad.Text = ent_orden_actividad.des_actividad;

            // The save code stores hor_actividad as "HH:mm", so the first two characters are the
            // hour, e.g. "09:05" gives "09"; the minute comes from min_actividad.
            pkHoraLabel.Text = ent_orden_actividad.hor_actividad.Substring(0, 2);
            pkMinutoLabel.Text = ent_orden_actividad.min_actividad;

        }
        //------------------------------------------------------------------------
        private void CargarFontSize()
        {
            // Labels take the global label size and editors take the global content size.
            lbLabor.FontSize = VarGlobal.i_etiqueta;
            edLabor.FontSize = VarGlobal.i_contenido;
            lbAtividad.FontSize = VarGlobal.i_etiqueta;
            edActividad.FontSize = VarGlobal.i_contenido;
            lMensaje.FontSize = VarGlobal.i_contenido;
        }
        //------------------------------------------------------------------------
        private void edLabor_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Copies the sender editor's text into edLabor.
            var _Txt = ((Editor)sender).Text;
            edLabor.Text = _Txt;
        }
        //------------------------------------------------------------------------
        private void edActividad_TextChanged(object sender, TextChangedEventArgs e)
        {
            var _Txt = ((Editor)sender).Text;
            edActividad.Text = _Txt;
        }
        //------------------------------------------------------------------------
        private async void btn_grabar_Clicked(object sender, EventArgs e)
        {
            // Validar returns true when a field is missing, so saving only happens when it returns
            // false.
            if (Validar() == false)
            {
                List<lc_pro_orden_actividad> lst_orden_actividad = VarGlobal.pro_orden.lst_lc_pro_orden_actividad;

                if (lbNroActividad.Text == "0")
                {
                    lc_pro_orden_actividad_Data ent_orden_actividad_Data = new lc_pro_orden_actividad_Data();
                    // The new number has to be above both the rows already stored for this order
                    // and the unsaved ones in memory, so both are joined before taking the
                    // maximum. Example: stored 1 and 2 plus in-memory 3 gives 3, and the new
                    // activity gets 4. Duplicates do not matter because only the maximum is used.
                    List<lc_pro_orden_actividad> lst_orden_actividad_Data = ent_orden_actividad_Data.Listar()
                                                                                .Where(x => x.cod_empresa == VarGlobal.pro_orden.cod_empresa
                                                                                       && x.cod_orden == VarGlobal.pro_orden.cod_orden).Concat(lst_orden_actividad).ToList();

                    int i_num_actividad = 0;
                    // Max throws on an empty sequence, so with no activities the base stays 0 and
                    // the first activity gets number 1.
                    if (lst_orden_actividad_Data.Count > 0)
                        i_num_actividad = lst_orden_actividad_Data.Select(x => x.num_actividad).Max();
                    else
                        i_num_actividad = 0;

                    // The new record is marked as not synchronized, with state "A" and command
                    // "INS", and it is tagged with the current user and ip.
                    VarGlobal.pro_orden.lst_lc_pro_orden_actividad.Add(new lc_pro_orden_actividad
                    {
                        cod_empresa = VarGlobal.cod_empresa,
                        cod_orden = VarGlobal.pro_orden.cod_orden,
                        num_actividad = i_num_actividad + 1,
                        des_labor = edLabor.Text,
                        des_actividad = edActividad.Text,
                        hor_actividad = pkHoraLabel.Text.Trim() + ":" + pkMinutoLabel.Text.Trim(),
                        min_actividad = pkMinutoLabel.Text,
                        sincronizado = false,
                        usuario = VarGlobal.cod_usuario,
                        ip = VarGlobal.ip,
                        estado = "A",
                        comando = "INS"
                    });
                }
                else
                {
                    // Edits change the matching element in place and leave its comando,
                    // sincronizado and estado as they were.
                    for (int i = 0; i < lst_orden_actividad.Count; i++)
                    {
                        if (lst_orden_actividad[i].cod_empresa == VarGlobal.pro_orden.cod_empresa
                           && lst_orden_actividad[i].cod_orden == VarGlobal.pro_orden.cod_orden
                           && lst_orden_actividad[i].num_actividad == Convert.ToInt32(lbNroActividad.Text))
                        {
                            lst_orden_actividad[i].des_labor = edLabor.Text;
                            lst_orden_actividad[i].des_actividad = edActividad.Text;
                            lst_orden_actividad[i].hor_actividad = pkHoraLabel.Text.Trim() + ":" + pkMinutoLabel.Text.Trim();
                            lst_orden_actividad[i].min_actividad = pkMinutoLabel.Text;
                        }
                    }

                    // This assigns the same list reference back to the order.
                    VarGlobal.pro_orden.lst_lc_pro_orden_actividad = lst_orden_actividad;
                }

                // Both save branches end by pushing a fresh order maintenance page in mode "B"
                // with the order's title.
                await Navigation.PushAsync(new pg_pro_orden_mnt("B") { Title = VarGlobal.pro_orden.titulo });
            }
        }
        //------------------------------------------------------------------------
        private bool Validar()
        {
            bool bln_falta_dato = false;
            string str_detalle_error = "";

            // Checks run in order, and only the first missing field, Labor before Actividad, is
            // reported.
            if (string.IsNullOrEmpty(edLabor.Text))
            {
                bln_falta_dato = true;
                str_detalle_error = "Ingresar Labor.";
            }

            if (string.IsNullOrEmpty(edActividad.Text) && bln_falta_dato == false)
            {
                bln_falta_dato = true;
                str_detalle_error = "Ingresar Actividad.";
            }

            if (bln_falta_dato)
            {
                // The popup is kept in VarGlobal._mensaje and shown without awaiting, so Validar
                // returns right away.
                VarGlobal._mensaje = new pg_mensaje(new ent_mensaje
                {
                    tip_mensaje = "ERR",
                    tit_mensaje = "Error de validación",
                    tex_mensaje = str_detalle_error
                });

                Navigation.PushPopupAsync(VarGlobal._mensaje);
            }
            return bln_falta_dato;
        }
        //------------------------------------------------------------------------
        private void pkHora_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the label is read on save, so the chosen hour has to be copied into it here.
            var fecha = ((Picker)sender).SelectedItem;
            pkHoraLabel.Text = fecha.ToString();
        }

        private void pkHoraLabel_Tapped(object sender, EventArgs e)
        {
            // Focusing the picker opens its selector, so the label acts as the visible control.
            pkHora.Focus();
        }

        private void pkMinuto_SelectedIndexChanged(object sender, EventArgs e)
        {
            var fecha = ((Picker)sender).SelectedItem;
            pkMinutoLabel.Text = fecha.ToString();
        }

        private void pkMinutoLabel_Tapped(object sender, EventArgs e)
        {
            pkMinuto.Focus();
        }
        //------------------------------------------------------------------------
        private void btn_salir_Clicked(object sender, EventArgs e)
        {
            // Leaving pushes the same maintenance page as saving does, without changing the
            // activity list.
            Navigation.PushAsync(new pg_pro_orden_mnt("B") { Title = VarGlobal.pro_orden.titulo });
        }
    }
}
