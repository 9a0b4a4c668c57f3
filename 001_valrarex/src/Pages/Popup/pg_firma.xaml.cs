/*
 * A signature capture page: the user draws on PadView, and saving turns the drawing into PNG
 * bytes. When the global module code is "IC", those bytes are stored on the matching personnel
 * entry of the shared iperccon record, and the maintenance page then opens. An empty pad shows an
 * error popup instead, and the back button is blocked.
 */
using SignaturePad.Forms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin;
using Plugin.Iconize;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;


namespace valrarex.Pages.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_firma : ContentPage
    {
        public pg_firma(string s_codigo)
        {
            InitializeComponent();
            OnBackButtonPressed();
            lbCom.FontSize = Recursos.VarGlobal.i_etiqueta;
            etCom.FontSize = Recursos.VarGlobal.i_contenido;
            // The label holds the personnel code that is later trimmed and matched against
            // cod_personal.
            lbCodigo.Text = s_codigo;
        }
        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the back press, so the page is left only through the save
            // handler's navigation.
            return true;
        }
        private async void btnGrabar_Clicked(object sender, EventArgs e)
        {
            // A null stream is treated as an unsigned pad and leads to the error branch.
            var stream = await PadView.GetImageStreamAsync(SignatureImageFormat.Png);

            if (stream != null)
            {
                var streamToReadFrom = new System.IO.MemoryStream();
                // Copying into a MemoryStream lets ToArray return the whole PNG as one byte array.
                stream.CopyTo(streamToReadFrom);
                byte[] dat_archivo = streamToReadFrom.ToArray();

                #region PERSONAS IPERCON
                if (Recursos.VarGlobal.cod_modulo_ret == "IC")
                {
                    List<Data.ORM.lc_pro_iperccon_personal> observacionLST = Recursos.VarGlobal.pro_iperccon.lst_lc_pro_iperccon_personal;
                    for (int i = 0; i < observacionLST.Count; i++)
                    {
                        // Every entry with a matching code receives the signature, so duplicate
                        // codes are all updated.
                        if (observacionLST[i].cod_personal == lbCodigo.Text.Trim())
                        {
                            observacionLST[i].firmado = (stream != null);
                            observacionLST[i].dat_firma = dat_archivo;
                            observacionLST[i].tip_firma = "image/png";
                            observacionLST[i].tam_firma = stream.Length;
                            observacionLST[i].obs_personal = etCom.Text.Trim();

                        }


                    }
                    Recursos.VarGlobal.pro_iperccon.lst_lc_pro_iperccon_personal = observacionLST;



                }
                #endregion

                // This runs after the "IC" block for any module code, passing "B" to the
                // maintenance page.
                await Navigation.PushAsync(new valrarex.Pages.Procesos.pg_pro_iperccon_mnt("B") { Title = Recursos.VarGlobal.pro_iperccon.titulo });

            }
            else
            {
                Recursos.VarGlobal._mensaje = new pg_mensaje(new ent_mensaje
                {
                    tip_mensaje = "ERR",
                    tit_mensaje = "Error de validación",
                    tex_mensaje = "Falta Firmar"
                });

                await Navigation.PushPopupAsync
                    (Recursos.VarGlobal._mensaje);
            }

        }


        private void btnBorrar_Clicked(object sender, EventArgs e)
        {
            PadView.Clear();
        }
    }
}
