/*
 * Edits the task held in VarGlobal.pro_tarea, which belongs to one control line of the record in
 * VarGlobal.pro_veoregistro. The constructor sizes the fonts, shows or hides the flow selector,
 * fills the labels from the shared task and then resets its flow to the order-1 entry. Tap
 * handlers open pg_lista catalogs and write the chosen code and name back into the shared task.
 * The photo handlers leave bytes, size and type in VarGlobal for GrabarEvidencia. Saving
 * validates, builds a code, sets a due date from the risk level and stores the task locally.
 * Saving and leaving both end in Retornar, which copies the description into the parent record and
 * pushes the page named by ret_hijo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Pages.Popup;
using valrarex.Recursos;

namespace valrarex.Pages.Procesos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_veoregistro_tarea : ContentPage
    {
        /// <summary>
        /// Order matters: CargarCabecera shows the task's own flow name, then IniciarFlujo
        /// overwrites both the label and cod_tareaflujo with the order-1 flow. So every task opened
        /// here starts at that flow.
        /// </summary>
        public pg_pro_veoregistro_tarea()
        {
            loadingPage = new pg_Loading();

            InitializeComponent();
            OnBackButtonPressed();

            // With the title-bar back button hidden and OnBackButtonPressed returning true, the
            // user can leave only through Salir or Grabar, and both go through Retornar.
            NavigationPage.SetHasBackButton(this, false);
            CargarFontSize();
            VerParametro();
            CargarCabecera();
            IniciarFlujo();
        }
        /// <summary>
        /// One loading popup, created once and reused by each save, which pushes it before storing
        /// and removes it after navigating.
        /// </summary>
        public pg_Loading loadingPage;


        private void VerParametro()
        {
            // The flow section is shown or hidden by a per-company parameter. When it is hidden,
            // IniciarFlujo still sets the default flow.
            slFlujo.IsVisible = ZALREVIA.Infraestructura.Parametros.Param_pro_tarea.bVerNivelAprobacion(VarGlobal.cod_empresa);
        }

        /// <summary>
        /// Captions take the global label size and values the global content size.
        /// </summary>
        private void CargarFontSize()
        {
            lbTitLncontrol.FontSize = VarGlobal.i_etiqueta;
            lbNomLncontrol.FontSize = VarGlobal.i_contenido;
            lbTitNivelRiesgo.FontSize = VarGlobal.i_etiqueta;
            pkNivelRiesgo.FontSize = VarGlobal.i_contenido;
            lbTitResponsable.FontSize = VarGlobal.i_etiqueta;
            pkResponsable.FontSize = VarGlobal.i_contenido;
            lbTitQuehacer.FontSize = VarGlobal.i_etiqueta;
            lbDesQuehacer.FontSize = VarGlobal.i_contenido;
            lbTitFlujoLabel.FontSize = VarGlobal.i_etiqueta;
            pkFlujoLabel.FontSize = VarGlobal.i_contenido;
            lbEvidencia.FontSize = VarGlobal.i_etiqueta;
        }

        /// <summary>
        /// Nothing is loaded from storage here. The caller must fill VarGlobal.pro_tarea before
        /// creating the page.
        /// </summary>
        private void CargarCabecera()
        {
            lbNomLncontrol.Text = VarGlobal.pro_tarea.nom_lncontrol;

            pkNivelRiesgo.Text = VarGlobal.pro_tarea.nom_tblnivelriesgo;
            pkResponsable.Text = VarGlobal.pro_tarea.nom_eje_personal;
            lbDesQuehacer.Text = VarGlobal.pro_tarea.des_tarea;
            pkFlujoLabel.Text = VarGlobal.pro_tarea.nom_tareaflujo;
        }

        private async void pkNivelRiesgo_Tapped(object sender, EventArgs e)
        {
            lc_aux_tbldetalle_Data dataCampo = new lc_aux_tbldetalle_Data();
            // The catalog holds the company's detail rows of group "003". The selected code is
            // later looked up again in the same list.
            List<lc_aux_tbldetalle> lst_tbldetalle = dataCampo.Listar()
                .Where(x => x.cod_empresa == VarGlobal.cod_empresa)
                .Where(x => x.cod_tblgrupo == "003")
                .ToList();

            // Each row's cod_mensaje is the detail code, so the value Show returns is that code,
            // or null when nothing is picked.
            var ln_catalogo = new List<ent_mensaje>();
            // The popup title goes through the shared VarGlobal.tit_mensaje instead of being
            // passed to pg_lista.
            VarGlobal.tit_mensaje = "NIVEL";
            for (int i = 0; i < lst_tbldetalle.Count; i++)
            {
                ln_catalogo.Add(new ent_mensaje { cod_mensaje = lst_tbldetalle[i].cod_tbldetalle, ico_mensaje = "fas-check", tex_mensaje = lst_tbldetalle[i].nom_tbldetalle });
            }

            var pg_catalogo = new pg_lista(ln_catalogo);
            var result = await pg_catalogo.Show();

            // A null result leaves the task and label unchanged.
            if (result != null)
            {
                VarGlobal.pro_tarea.cod_tblnivelriesgo = result;
                VarGlobal.pro_tarea.nom_tblnivelriesgo = lst_tbldetalle.Where(x => x.cod_tbldetalle == result).FirstOrDefault().nom_tbldetalle.ToString();
                pkNivelRiesgo.Text = VarGlobal.pro_tarea.nom_tblnivelriesgo;
            }
        }

        private async void pkFlujoLabel_Tapped(object sender, EventArgs e)
        {
            lc_glb_tareaflujo_Data dataCampo = new lc_glb_tareaflujo_Data();
            // Flows are read for all companies and ordered by code. The returned code is matched
            // back against this list to get its name.
            List<lc_glb_tareaflujo> lst_tareaflujo = dataCampo.Listar().OrderBy(x => x.cod_tareaflujo).ToList();

            var ln_catalogo = new List<ent_mensaje>();
            VarGlobal.tit_mensaje = "TIPO VERIFICACIÓN";
            for (int i = 0; i < lst_tareaflujo.Count; i++)
            {
                ln_catalogo.Add(new ent_mensaje { cod_mensaje = lst_tareaflujo[i].cod_tareaflujo, ico_mensaje = "fas-check", tex_mensaje = lst_tareaflujo[i].nom_tareaflujo });
            }

            var pg_catalogo = new pg_lista(ln_catalogo);
            var result = await pg_catalogo.Show();

            if (result != null)
            {
                VarGlobal.pro_tarea.cod_tareaflujo = result;
                VarGlobal.pro_tarea.nom_tareaflujo = lst_tareaflujo.Where(x => x.cod_tareaflujo == result).FirstOrDefault().nom_tareaflujo.ToString();
                pkFlujoLabel.Text = VarGlobal.pro_tarea.nom_tareaflujo;
            }
        }

        private void btnSelPersona_Clicked(object sender, EventArgs e)
        {
            // Only a button whose CommandParameter is "Ejec" opens the personnel search. The
            // choice is made on that page, which receives the arguments exactly as written.
            var parameter = (sender as Button)?.CommandParameter as string;
            if (parameter == "Ejec")
            {
                Navigation.PushAsync(new Busquedas.pg_personal("VE-TR", "RespTareaVEO", "") { Title = "Seleccionar" });
            }
        }

        private void lbDesQuehacer_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Each edit copies the editor text into des_tarea, so the shared task always holds the
            // current text that Retornar later copies out.
            var entry = (Editor)sender;
            string Correcion = entry.Text;
            VarGlobal.pro_tarea.des_tarea = Correcion;
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the hardware back press.
            return true;
        }

        async void btnGrabar_Clicked(object sender, EventArgs e)
        {
            // ValidarTarea returns true on error, so the body runs only for a valid form.
            if (!ValidarTarea())
            {
                await this.Navigation.PushPopupAsync(loadingPage);

                lc_pro_tarea_Data dataCampo = new lc_pro_tarea_Data();
                VarGlobal.pro_tarea.sincronizado = false;

                DateTime dt_fecha = DateTime.Now;
                                
                // Default due period of 4 days, used when the risk code has no matching detail
                // row.
                int v_diasolu = 4;

                lc_aux_tbldetalle_Data dataLookup = new lc_aux_tbldetalle_Data();
                // Matched by company and code only, not by group. val_tbldetalle becomes the
                // number of days: a value of 7 sets fin_tarea seven days after today.
                lc_aux_tbldetalle dat_lookup = dataLookup.Listar()
                    .Where(x => x.cod_empresa == VarGlobal.cod_empresa)
                    .Where(x => x.cod_tbldetalle == VarGlobal.pro_tarea.cod_tblnivelriesgo)
                    .FirstOrDefault();

                if (dat_lookup != null)
                    v_diasolu = Convert.ToInt32(dat_lookup.val_tbldetalle);


                // The number starts at stored count plus one and rises until no stored code
                // matches. With 12 stored tasks and "-13" already used for this month's prefix,
                // the new code ends in "-14".
                var lst_tarea = dataCampo.Listar();
                int cnt_numero = lst_tarea.Count + 1;

                string vn_DiaAct = System.DateTime.Now.ToString("dd/MM/yyyy");
                // In "dd/MM/yyyy", characters 8–9 are the last two digits of the year and 3–4 are
                // the month. The prefix is "TR" plus year plus month. This string comes from a
                // second DateTime.Now call, not from dt_fecha.
                string vn_Anio = vn_DiaAct.Substring(8, 2); string vn_Mes = vn_DiaAct.Substring(3, 2);
                while (lst_tarea.Any(x => x.cod_tarea == "TR" + vn_Anio + vn_Mes + "-" + cnt_numero)) cnt_numero++;
                string v_id = "TR" + vn_Anio + vn_Mes + "-" + cnt_numero;

                VarGlobal.pro_tarea.cod_empresa = VarGlobal.cod_empresa;
                VarGlobal.pro_tarea.cod_unidad = VarGlobal.cod_unidad;
                VarGlobal.pro_tarea.cod_tarea = v_id;
                VarGlobal.pro_tarea.ini_tarea = dt_fecha.ToString("dd/MM/yyyy");
                VarGlobal.pro_tarea.fin_tarea = dt_fecha.AddDays(v_diasolu).ToString("dd/MM/yyyy");
                // The task inherits the requester (the record's evaluator) and its location, work,
                // place and equipment from the parent record.
                VarGlobal.pro_tarea.sol_personal = VarGlobal.pro_veoregistro.cod_evaluador;
                VarGlobal.pro_tarea.cod_tipoubicacion = VarGlobal.pro_veoregistro.cod_tipoubicacion;
                VarGlobal.pro_tarea.nom_tipoubicacion = VarGlobal.pro_veoregistro.nom_tipoubicacion;
                VarGlobal.pro_tarea.cod_labor = VarGlobal.pro_veoregistro.cod_labor;
                VarGlobal.pro_tarea.nom_labor = VarGlobal.pro_veoregistro.nom_labor;
                VarGlobal.pro_tarea.cod_lugar = VarGlobal.pro_veoregistro.cod_lugar;
                VarGlobal.pro_tarea.nom_lugar = VarGlobal.pro_veoregistro.nom_lugar;
                VarGlobal.pro_tarea.cod_equipo = VarGlobal.pro_veoregistro.cod_equipo;
                VarGlobal.pro_tarea.nom_equipo = VarGlobal.pro_veoregistro.nom_equipo;
                VarGlobal.pro_tarea.cod_tareatipo = "";
                VarGlobal.pro_tarea.usuario = VarGlobal.cod_usuario;
                VarGlobal.pro_tarea.usu_crea = VarGlobal.cod_usuario;
                VarGlobal.pro_tarea.ip = VarGlobal.ip;
                VarGlobal.pro_tarea.estado = "A";
                // The row is flagged as an unsynchronized insert, since sincronizado was set to
                // false above.
                VarGlobal.pro_tarea.comando = "INS";

                dataCampo.EliminarUno(VarGlobal.pro_tarea, true);
                dataCampo.Insertar(VarGlobal.pro_tarea);

                // Evidence is attached only when the preview shows an image. Borrar clears the
                // preview but not VarGlobal.dat_evidencia, so this check is what keeps a removed
                // photo out.
                if (img_foto.Source != null)
                {
                    GrabarEvidencia();
                }

                // Retornar pushes the next page before the loading popup is removed.
                Retornar();

                await this.Navigation.RemovePopupPageAsync(loadingPage);
            }
        }
        
        /// <summary>
        /// The checks run in order, and the !v_error guard keeps the first failure's message. For
        /// example, an empty risk level and an empty description report only the risk level. The
        /// error popup is pushed without awaiting, and true means invalid.
        /// </summary>
        private bool ValidarTarea()
        {
            bool v_error = false;
            string v_message = "";

            if (string.IsNullOrEmpty(lbNomLncontrol.Text) && !v_error)
            {
                v_error = true;
                v_message = "Error de Aplicativo, comuníquese con el Administrador...";
            }

            if (string.IsNullOrEmpty(pkNivelRiesgo.Text) && !v_error)
            {
                v_error = true;
                v_message = "Seleccionar Nivel de Riesgo...";
            }

            if (string.IsNullOrEmpty(pkResponsable.Text) && !v_error)
            {
                v_error = true;
                v_message = "Seleccionar Responsable...";
            }

            if (string.IsNullOrEmpty(lbDesQuehacer.Text) && !v_error)
            {
                v_error = true;
                v_message = "Ingresar Que Hacer...";
            }

            if (v_error)
            {
                VarGlobal._mensaje = new pg_mensaje(new ent_mensaje { tip_mensaje = "ERR", tit_mensaje = "Error de validación", tex_mensaje = v_message });
                this.Navigation.PushPopupAsync(VarGlobal._mensaje);
            }

            return v_error;
        }

        private void btnSalir_Clicked(object sender, EventArgs e)
        {
            Retornar();
        }

        private void Retornar()
        {
            // An empty description leaves the control lines untouched. Otherwise it becomes
            // com_lncontrol of every line whose code equals the task's cod_lncontrol.
            string v_des = VarGlobal.pro_tarea.des_tarea;

            if (!string.IsNullOrEmpty(v_des))
            {
                List<lc_pro_veoregistro_lncontrol> lst_cont = VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol;

                for (int i = 0; i < lst_cont.Count; i++)
                {
                    if (lst_cont[i].cod_lncontrol == VarGlobal.pro_tarea.cod_lncontrol)
                    {
                        lst_cont[i].com_lncontrol = v_des;
                    }
                }
                VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol = lst_cont;
            }


            // Both targets open in mode "B" with the record's title. Any other ret_hijo value
            // pushes nothing, and the page stays open.
            switch (VarGlobal.pro_tarea.ret_hijo)
            {
                case "pg_pro_veoregistro_mnt":
                    {
                        this.Navigation.PushAsync(new pg_pro_veoregistro_mnt("B") { Title = VarGlobal.pro_veoregistro.titulo });
                    }
                    break;

                case "pg_pro_veopets_mnt":
                    {
                        this.Navigation.PushAsync(new pg_pro_veopets_mnt("B") { Title = VarGlobal.pro_veoregistro.titulo });
                    }
                    break;
            }
        }

        /// <summary>
        /// Picks the flow whose ord_tareaflujo is 1, then finds its name by code in the same list.
        /// </summary>
        private void IniciarFlujo()
        {
            lc_glb_tareaflujo_Data dataCampo = new lc_glb_tareaflujo_Data();
            List<lc_glb_tareaflujo> lst_tareaflujo = dataCampo.Listar();

            int s_ord = 1;
            string s_cod = lst_tareaflujo.Where(x => x.ord_tareaflujo == s_ord).FirstOrDefault().cod_tareaflujo.ToString();

            VarGlobal.pro_tarea.cod_tareaflujo = s_cod;
            VarGlobal.pro_tarea.nom_tareaflujo = lst_tareaflujo.Where(x => x.cod_tareaflujo == s_cod).FirstOrDefault().nom_tareaflujo.ToString();
            pkFlujoLabel.Text = VarGlobal.pro_tarea.nom_tareaflujo;
        }

        async void btnGal_Clicked(object sender, EventArgs e)
        {
            // The gallery path checks take-photo support, not gallery support.
            if (Plugin.Media.CrossMedia.Current.IsTakePhotoSupported)
            {
                var imagen = await Plugin.Media.CrossMedia.Current.PickPhotoAsync(new Plugin.Media.Abstractions.PickMediaOptions
                {
                    PhotoSize = Plugin.Media.Abstractions.PhotoSize.Small
                });

                if (imagen != null)
                {
                    // The size comes from one stream and the bytes from a second GetStream call
                    // copied into memory. The type is always recorded as JPEG.
                    var stream = imagen.GetStream();

                    using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                    {
                        imagen.GetStream().CopyTo(ms);
                        VarGlobal.dat_evidencia = ms.ToArray();
                        VarGlobal.tam_evidencia = stream.Length;
                        VarGlobal.tip_evidencia = "image/jpeg";
                    }
                    // The image source opens a fresh stream each time it is read and disposes the
                    // media file after opening it.
                    img_foto.Source = ImageSource.FromStream(() =>
                    {
                        var imgStream = imagen.GetStream();
                        imagen.Dispose();
                        return imgStream;
                    });

                    btnBorrar.IsVisible = true;
                }
            }
        }

        async void btnCam_Clicked(object sender, EventArgs e)
        {
            // Without a camera or take-photo support, the handler only shows an alert.
            if (!Plugin.Media.CrossMedia.Current.IsCameraAvailable || !Plugin.Media.CrossMedia.Current.IsTakePhotoSupported)
            {
                await DisplayAlert("No Existe Camara", ":( No camera avaialble.", "OK");
                return;
            }
            try
            {
                // A small photo is taken and also saved to the device album under the given name.
                var foto = await Plugin.Media.CrossMedia.Current.TakePhotoAsync(new Plugin.Media.Abstractions.StoreCameraMediaOptions
                {
                    Directory = "Test",
                    SaveToAlbum = true,
                    Name = "MiFotoVEO.jpg",
                    PhotoSize = Plugin.Media.Abstractions.PhotoSize.Small
                });

                if (foto != null)
                {
                    using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                    {
                        foto.GetStream().CopyTo(ms);
                        VarGlobal.dat_evidencia = ms.ToArray();
                        VarGlobal.tip_evidencia = "image/jpeg";
                    }
                    btnBorrar.IsVisible = true;

                    img_foto.Source = ImageSource.FromStream(() =>
                    {
                        var stream = foto.GetStream();
                        // tam_evidencia is set only when the Image control reads this stream,
                        // unlike the gallery path, which sets it immediately.
                        VarGlobal.tam_evidencia = stream.Length;
                        foto.Dispose();

                        return stream;
                    });
                }
            }
            catch (Exception)
            {
                VarGlobal._mensaje = new pg_mensaje(new ent_mensaje { tip_mensaje = "ERR", tit_mensaje = "Error de PERMISOS", tex_mensaje = "Activar Permiso de la Cámara " });
                await this.Navigation.PushPopupAsync(VarGlobal._mensaje);
            }

        }

        /// <summary>
        /// Only the preview is cleared. The evidence bytes stay in VarGlobal until the next photo
        /// replaces them.
        /// </summary>
        private void btnBorrar_Clicked(object sender, EventArgs e)
        {
            img_foto.Source = null;
            btnBorrar.IsVisible = false;
        }

        /// <summary>
        /// Appends one evidence entry to the parent record's list, linked by cod_veoregistro and
        /// the task's control line, with bytes, type and size from the globals set by the photo
        /// handlers. Each save with a photo adds another entry.
        /// </summary>
        private void GrabarEvidencia()
        {
            VarGlobal.pro_veoregistro.lst_lc_pro_evidencia.Add(new lc_pro_evidencia
            {
                cod_empresa = VarGlobal.cod_empresa,
                cod_unidad = VarGlobal.cod_unidad,
                cod_referencia = VarGlobal.pro_veoregistro.cod_veoregistro,
                cod_modulo = "VE",
                fec_evidencia = DateTime.Now.ToString("dd/MM/yyyy"),
                dat_evidencia = VarGlobal.dat_evidencia,
                nom_evidencia = "evidencia.jpg",
                tip_evidencia = VarGlobal.tip_evidencia,
                tam_evidencia = VarGlobal.tam_evidencia,
                com_evidencia = "Generado desde el App",
                cod_lncontrol = VarGlobal.pro_tarea.cod_lncontrol,
                tip_etapa = "",
                num_etapa = 0,
                sincronizado = false,
                usuario = VarGlobal.cod_usuario,
                ip = VarGlobal.ip,
                estado = "A",
                comando = "INS"
            });
        }

    }

}
