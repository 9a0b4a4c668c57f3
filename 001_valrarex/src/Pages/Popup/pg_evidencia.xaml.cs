/*
 * Manages the photo evidence of the record being edited, chosen by VarGlobal.cod_modulo_ret ("CA"
 * or "GR"). The constructor points lst_evidencia at that record's own evidence list, so adding or
 * deleting here changes the record directly, with no separate save. Photos come from the gallery
 * or camera through GrabarEvidencia, and each deletion is confirmed through pg_confirmacion. Every
 * change rebuilds the whole list view with MostrarEvidencias, and Salir pushes the module's form
 * back in "B" mode.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Plugin.Iconize;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using valrarex.Data.ORM;
using valrarex.Pages.Procesos;
using valrarex.Recursos;

namespace valrarex.Pages.Popup
{
    // Evidencias (fotos) del registro que se edita: VarGlobal.cod_modulo_ret dice cuál ("CA" capacitación)
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_evidencia : ContentPage
    {
        /// <summary>
        /// The constructor replaces this with the module's list. For an unrecognized module it
        /// stays this empty local list, and cod_referencia stays null.
        /// </summary>
        public List<lc_pro_evidencia> lst_evidencia = new List<lc_pro_evidencia>();
        public string cod_referencia;

        public pg_evidencia()
        {
            InitializeComponent();
            NavigationPage.SetHasBackButton(this, false);

            switch (VarGlobal.cod_modulo_ret)
            {
                case "CA":
                    lst_evidencia = VarGlobal.pro_capacitacion.lst_lc_pro_evidencia;
                    cod_referencia = VarGlobal.pro_capacitacion.cod_capacitacion;
                    break;
                case "GR":
                    lst_evidencia = VarGlobal.pro_recoleccion.lst_lc_pro_evidencia;
                    cod_referencia = VarGlobal.pro_recoleccion.cod_recoleccion;
                    break;
            }

            MostrarEvidencias();
        }

        private void MostrarEvidencias()
        {
            // Every row is rebuilt from scratch, so the view mirrors lst_evidencia after any add
            // or delete.
            stDet.Children.Clear();
            lbl_evidencia.Text = "Evidencias (" + lst_evidencia.Count.ToString().Trim() + ")";

            for (int i = 0; i < lst_evidencia.Count; i++)
            {
                IconButton btnEliminar = new IconButton
                {
                    WidthRequest = 40,
                    Text = "fas-times",
                    BackgroundColor = Color.Transparent,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    FontSize = 20,
                    TextColor = Color.FromHex("#B40404"),
                    CommandParameter = lst_evidencia[i].num_evidencia
                };
                // The delete button carries num_evidencia as its CommandParameter, which tells
                // btnEliImagenClicked which entry to remove.
                btnEliminar.Clicked += btnEliImagenClicked;

                // The bytes are copied into a variable declared inside the loop so each image's
                // lambda keeps its own array. Capturing lst_evidencia[i] would read i after the
                // loop ends, when it equals Count.
                byte[] dat_evidencia = lst_evidencia[i].dat_evidencia;
                // FromStream receives a factory, so each load opens a new MemoryStream over the
                // same bytes.
                Image img = new Image
                {
                    Source = ImageSource.FromStream(() => { return new MemoryStream(dat_evidencia); }),
                    WidthRequest = 150,
                    HeightRequest = 150
                };
                // The bytes ride on the recognizer's CommandParameter. img_Tapped reads them back
                // from index 0, which holds the only recognizer added.
                img.GestureRecognizers.Add(new TapGestureRecognizer { CommandParameter = dat_evidencia });
                ((TapGestureRecognizer)img.GestureRecognizers[0]).Tapped += img_Tapped;

                stDet.Children.Add(new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.Fill,
                    Margin = new Thickness(0, 0, 0, 1),
                    Padding = new Thickness(10, 10, 10, 10),
                    BackgroundColor = Color.White,
                    Children =
                    {
                        img,
                        new StackLayout
                        {
                            Orientation = StackOrientation.Vertical,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            Spacing = 0,
                            Children =
                            {
                                btnEliminar,
                                new Label { Text = lst_evidencia[i].com_evidencia, TextColor = Color.Black, FontSize = VarGlobal.i_etiqueta, FontFamily = "Asap-Regular.ttf#Asap-Regular" }
                            }
                        }
                    }
                });
            }
        }

        private async void img_Tapped(object sender, EventArgs e)
        {
            byte[] dat_foto = ((TapGestureRecognizer)((Image)sender).GestureRecognizers[0]).CommandParameter as byte[];
            VarGlobal._imagen = new pg_foto(new ent_mensaje { dat_foto = dat_foto });
            await Navigation.PushPopupAsync(VarGlobal._imagen);
        }

        async void btnGal_Clicked(object sender, EventArgs e)
        {
            // PickPhotoAsync returns null when the user cancels, and the check below then adds
            // nothing.
            var imagen = await Plugin.Media.CrossMedia.Current.PickPhotoAsync(new Plugin.Media.Abstractions.PickMediaOptions
            {
                PhotoSize = Plugin.Media.Abstractions.PhotoSize.Small
            });

            if (imagen != null)
            {
                GrabarEvidencia(imagen);
            }
        }

        async void btnCam_Clicked(object sender, EventArgs e)
        {
            // Without a usable camera, the page shows an alert and adds nothing.
            if (!Plugin.Media.CrossMedia.Current.IsCameraAvailable || !Plugin.Media.CrossMedia.Current.IsTakePhotoSupported)
            {
                await DisplayAlert("No Existe Camara", ":( No camera avaialble.", "OK");
                return;
            }

            var foto = await Plugin.Media.CrossMedia.Current.TakePhotoAsync(new Plugin.Media.Abstractions.StoreCameraMediaOptions
            {
                Directory = "Test",
                SaveToAlbum = true,
                Name = "MiFotoEvidencia.jpg",
                PhotoSize = Plugin.Media.Abstractions.PhotoSize.Small
            });

            if (foto != null)
            {
                GrabarEvidencia(foto);
            }
        }

        private void GrabarEvidencia(Plugin.Media.Abstractions.MediaFile foto)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // The whole photo is copied into memory. The VarGlobal fields hold the latest
                // photo's bytes, size and type and are then copied into the new entry.
                foto.GetStream().CopyTo(ms);
                VarGlobal.dat_evidencia = ms.ToArray();
                VarGlobal.tam_evidencia = ms.Length;
                VarGlobal.tip_evidencia = "image/jpeg";
            }
            // The file is disposed after its stream has been copied, since only the byte array is
            // kept.
            foto.Dispose();

            // num_evidencia is one more than the current maximum, or 1 for an empty list via
            // DefaultIfEmpty(0). For example, numbers 1, 2, 5 give 6; after deleting 5 from that
            // list, the next photo gets 3. The date is stored as a dd/MM/yyyy string, and an empty
            // comment falls back to a fixed text.
            lst_evidencia.Add(new lc_pro_evidencia
            {
                cod_empresa = VarGlobal.cod_empresa,
                cod_unidad = VarGlobal.cod_unidad,
                cod_modulo = VarGlobal.cod_modulo_ret,
                cod_referencia = cod_referencia,
                num_evidencia = lst_evidencia.Select(x => x.num_evidencia).DefaultIfEmpty(0).Max() + 1,
                fec_evidencia = DateTime.Now.ToString("dd/MM/yyyy"),
                dat_evidencia = VarGlobal.dat_evidencia,
                nom_evidencia = "evidencia.jpg",
                tip_evidencia = VarGlobal.tip_evidencia,
                tam_evidencia = VarGlobal.tam_evidencia,
                com_evidencia = string.IsNullOrEmpty(edComentario.Text) ? "Generado desde el App" : edComentario.Text,
                tip_etapa = "",
                num_etapa = 0,
                sincronizado = false,
                usuario = VarGlobal.cod_usuario,
                ip = VarGlobal.ip,
                estado = "A",
                comando = "INS"
            });

            // The comment box is cleared so the next photo does not reuse its text.
            edComentario.Text = "";
            MostrarEvidencias();
        }

        async void btnEliImagenClicked(object sender, EventArgs e)
        {
            pg_confirmacion _popup = new pg_confirmacion(new ent_mensaje
            {
                tip_mensaje = "INF",
                tit_mensaje = "Evidencias",
                tex_mensaje = "¿Desea Eliminar Evidencia?"
            });

            // Show resolves false for No or the back button, and then nothing is removed.
            if (await _popup.Show())
            {
                int num_evidencia = Convert.ToInt32(((Button)sender).CommandParameter);
                // RemoveAll drops every entry with that number, and then the view is redrawn.
                lst_evidencia.RemoveAll(x => x.num_evidencia == num_evidencia);
                MostrarEvidencias();
            }
        }

        private void btnSalir_Clicked(object sender, EventArgs e)
        {
            switch (VarGlobal.cod_modulo_ret)
            {
                case "CA":
                    Navigation.PushAsync(new pg_pro_capacitacion_mnt("B") { Title = VarGlobal.pro_capacitacion.titulo });
                    break;
                case "GR":
                    // For "GR" the return form depends on tip_recoleccion: "I" opens the
                    // internamiento form, anything else opens the recoleccion form. Modules other
                    // than "CA" and "GR" do nothing.
                    if (VarGlobal.pro_recoleccion.tip_recoleccion == "I")
                    {
                        Navigation.PushAsync(new pg_pro_internamiento_mnt("B") { Title = VarGlobal.pro_recoleccion.titulo });
                    }
                    else
                    {
                        Navigation.PushAsync(new pg_pro_recoleccion_mnt("B") { Title = VarGlobal.pro_recoleccion.titulo });
                    }
                    break;
            }
        }
    }
}
