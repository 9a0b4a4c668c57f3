/*
 * Shows and edits one risk evaluation: a hazard (peligro), a risk (riesgo), a base and a residual
 * pair of severity and frequency, the risk level value and color for each pair, and a control
 * text. When opened for an existing evaluation number, the constructor fills every control from
 * the shared pro_iperccon evaluation list. Each tap handler loads a local catalog, turns it into
 * ent_mensaje rows, sets the shared tit_mensaje and awaits a pg_lista picker that returns the
 * chosen code or null. Once a pair has both a severity and a frequency code, the severity and
 * frequency handlers look up the combined code among the group "I03" rows to get the level value
 * and text.
 */
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Pages.Busquedas;
using valrarex.Pages.Popup;
using valrarex.Recursos;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static valrarex.Recursos.VarGlobal;

namespace valrarex.Pages.Busquedas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_evaluacion : ContentPage
    {
        public pg_Loading loadingPage = new pg_Loading();

        /// <summary>
        /// A positive number loads that evaluation. Zero or a negative number shows "0" and leaves
        /// the rest of the controls as the XAML defines them. CargarFontSize has to run after
        /// InitializeComponent, because the labels it sizes exist only from then on.
        /// </summary>
        public pg_evaluacion(int i_numevalua)
        {
            InitializeComponent();
            CargarFontSize();
            if (i_numevalua > 0)
            {
                MostrarEvalua(i_numevalua);
            }
            else
            {
                lbNroEvaluacion.Text = "0";
            }
        }


        private void MostrarEvalua(int i_numevalua)
        {
            lbNroEvaluacion.Text = i_numevalua.ToString();
            // Matches on the company and iperccon code of the shared pro_iperccon plus the
            // evaluation number. If several rows match, FirstOrDefault takes the first one in list
            // order.
            lc_pro_iperccon_evalua e = pro_iperccon.lst_lc_pro_iperccon_evalua.Where(x => x.cod_empresa == pro_iperccon.cod_empresa && x.cod_iperccon == pro_iperccon.cod_iperccon && x.num_evalua == i_numevalua).FirstOrDefault();
            lbl_cod_peligro.Text = e.cod_peligro;
            pkPeligroLabel.Text = e.nom_peligro;
            lbl_cod_riesgo.Text = e.cod_riesgo;
            pkRiesgoLabel.Text = e.nom_riesgo;

            // The base pair uses the lb/pk controls without an underscore. The residual pair below
            // uses the "_fin" fields and the lb_/pk_ controls, the same naming the tap handlers
            // use for "Base" and "Resi".
            lbSeveridad.Text = e.cod_tblseveridad_base;
            pkSeveridadLabel.Text = e.nom_tblseveridad_base;
            lbFrecuencia.Text = e.cod_tblfrecuencia_base;
            pkFrecuenciaLabel.Text = e.nom_tblfrecuencia_base;
            lbValorBase.Text = e.val_nivelriesgo_base.ToString();
            lbColNrBase.Text = e.col_nivelriesgo_base;

            lb_Severidad.Text = e.cod_tblseveridad_fin;
            pk_SeveridadLabel.Text = e.nom_tblseveridad_fin;
            lb_Frecuencia.Text = e.cod_tblfrecuencia_fin;
            pk_FrecuenciaLabel.Text = e.nom_tblfrecuencia_fin;
            lbValorFin.Text = e.val_nivelriesgo_fin.ToString();
            lbColNrFin.Text = e.col_nivelriesgo_fin;

            edControl.Text = e.des_control;

            // The stored color text is not passed whole: Substring(2, 7) takes the seven
            // characters starting at index 2. For example, if those characters read "#C82B0A",
            // FromHex gets exactly that value. The button text shows the numeric level next to the
            // color.
            btnBase.BackgroundColor = Xamarin.Forms.Color.FromHex(e.col_nivelriesgo_base.Substring(2, 7));
            btnBase.Text = e.val_nivelriesgo_base.ToString();
            btnFin.BackgroundColor = Xamarin.Forms.Color.FromHex(e.col_nivelriesgo_fin.Substring(2, 7));
            btnFin.Text = e.val_nivelriesgo_fin.ToString();


        }

        /// <summary>
        /// Caption labels take the shared i_etiqueta size and value controls take i_contenido, so
        /// each caption/value pair stays consistent. lMensaje also uses the content size.
        /// </summary>
        private void CargarFontSize()
        {
            lbControl.FontSize = VarGlobal.i_etiqueta;
            edControl.FontSize = VarGlobal.i_contenido;
            lMensaje.FontSize = VarGlobal.i_contenido;

            lbPeligroLabel.FontSize = VarGlobal.i_etiqueta;
            pkPeligroLabel.FontSize = VarGlobal.i_contenido;

            lbRiesgoLabel.FontSize = VarGlobal.i_etiqueta;
            pkRiesgoLabel.FontSize = VarGlobal.i_contenido;

            lbSeveridadLabel.FontSize = VarGlobal.i_etiqueta;
            pkSeveridadLabel.FontSize = VarGlobal.i_contenido;

            lbFrecuenciaLabel.FontSize = VarGlobal.i_etiqueta;
            pkFrecuenciaLabel.FontSize = VarGlobal.i_contenido;

            lb_SeveridadLabel.FontSize = VarGlobal.i_etiqueta;
            pk_SeveridadLabel.FontSize = VarGlobal.i_contenido;

            lb_FrecuenciaLabel.FontSize = VarGlobal.i_etiqueta;
            pk_FrecuenciaLabel.FontSize = VarGlobal.i_contenido;
        }

        /// <summary>
        /// Offers every hazard from the local catalog. On a choice, it stores the code in
        /// lbl_cod_peligro and shows the matching name. Cancelling leaves both unchanged.
        /// </summary>
        private async void pkPeligroLabel_Tapped(object sender, EventArgs e)
        {
            var lc_cat_peligro_Data = new lc_cat_peligro_Data();
            List<lc_cat_peligro> lst_peligro = lc_cat_peligro_Data.Listar();
            List<ent_mensaje> list = new List<ent_mensaje> { };
            // tit_mensaje is shared state set just before the picker is built, so the "PELIGRO"
            // title belongs to this particular pick.
            tit_mensaje = "PELIGRO";
            for (var i = 0; i < lst_peligro.Count(); i++)
            {
                list.Add(new ent_mensaje() { cod_mensaje = lst_peligro[i].cod_peligro, ico_mensaje = "fas-check", tex_mensaje = lst_peligro[i].nom_peligro });
            }

            var lista = new pg_lista(list);
            // The handler suspends here until the picker closes. A null result skips every update
            // below.
            var result = await lista.Show();

            if (result != null)
            {
                lbl_cod_peligro.Text = result;
                // The name is read from the same lst_peligro the picker rows came from, so the
                // selected code comes from that list. If codes repeat, the first entry's name
                // wins.
                pkPeligroLabel.Text = lst_peligro.Where(x => x.cod_peligro == result).FirstOrDefault().nom_peligro.ToString();               
            }
        }
        /// <summary>
        /// Same flow as the hazard picker, using the risk catalog and writing lbl_cod_riesgo and
        /// pkRiesgoLabel.
        /// </summary>
        private async void pkRiesgoLabel_Tapped(object sender, EventArgs e)
        {
            var lc_cat_riesgo_Data = new lc_cat_riesgo_Data();
            List<lc_cat_riesgo> lst_riesgo = lc_cat_riesgo_Data.Listar();
            List<ent_mensaje> list = new List<ent_mensaje> { };
            tit_mensaje = "RIESGO";
            for (var i = 0; i < lst_riesgo.Count(); i++)
            {
                list.Add(new ent_mensaje() { cod_mensaje = lst_riesgo[i].cod_riesgo, ico_mensaje = "fas-check", tex_mensaje = lst_riesgo[i].nom_riesgo });
            }

            var lista = new pg_lista(list);
            var result = await lista.Show();

            if (result != null)
            {
                lbl_cod_riesgo.Text = result;
                pkRiesgoLabel.Text = lst_riesgo.Where(x => x.cod_riesgo == result).FirstOrDefault().nom_riesgo.ToString();
            }
        }

        /// <summary>
        /// Serves both severity buttons. The sender's CommandParameter decides which pair is
        /// updated: "Base" or "Resi". Any other value still shows the picker, but no case in the
        /// switch matches, so nothing changes.
        /// </summary>
        private async void pkSeveridadLabel_Tapped(object sender, EventArgs e)
        {
            var btn = ((Button)sender).CommandParameter;

            var lc_aux_tbldetalle_Data = new lc_aux_tbldetalle_Data();
            // The whole table-detail list is kept because the options (group "I01") and the level
            // lookup (group "I03") both come from it.
            List<lc_aux_tbldetalle> lst_tbllista = lc_aux_tbldetalle_Data.Listar();
            List<lc_aux_tbldetalle> lst_tbldetalle = lst_tbllista.Where(x => x.cod_tblgrupo == "I01").ToList();
            List<ent_mensaje> list = new List<ent_mensaje> { };
            tit_mensaje = "SEVERIDAD";
            for (var i = 0; i < lst_tbldetalle.Count(); i++)
            {
                list.Add(new ent_mensaje() { cod_mensaje = lst_tbldetalle[i].cod_tbldetalle, ico_mensaje = "fas-check", tex_mensaje = lst_tbldetalle[i].nom_tbldetalle });
            }

            var lista = new pg_lista(list);
            var result = await lista.Show();

            if (result != null)
            {
                switch (btn)
                {
                    #region Base
                    case "Base":
                        lbSeveridad.Text = result;
                        pkSeveridadLabel.Text = lst_tbldetalle.Where(x => x.cod_tbldetalle == result).FirstOrDefault().nom_tbldetalle.ToString();
                        // The level is computed only when both codes of the pair are set. Picking
                        // a severity before any frequency only shows the severity.
                        if (!string.IsNullOrEmpty(lbSeveridad.Text) && !string.IsNullOrEmpty(lbFrecuencia.Text))
                        {
                            // The key joins the severity and frequency codes with a hyphen. For
                            // example, codes "2" and "3" give "2-3", which must equal
                            // des_tbldetalle of a group "I03" row. That row's val_tbldetalle
                            // becomes the level value.
                            string s_codigos = lbSeveridad.Text + "-" + lbFrecuencia.Text;
                            var intermedio = lst_tbllista.Where(x => x.cod_tblgrupo == "I03").ToList();
                            lc_aux_tbldetalle tbldetalle = intermedio.Where(x => x.des_tbldetalle == s_codigos).FirstOrDefault();
                            lbValorBase.Text = tbldetalle.val_tbldetalle.ToString();
                            // Only the first character of the level text picks the color: "A", "M"
                            // and "B" each map to a fixed hex value. Any other first character
                            // leaves the button's previous background in place.
                            switch (tbldetalle.tex_tbldetalle.Substring(0, 1))
                            {
                                case "A":
                                    btnBase.BackgroundColor = Xamarin.Forms.Color.FromHex("#C82B0A");
                                    break;
                                case "M":
                                    btnBase.BackgroundColor = Xamarin.Forms.Color.FromHex("#E8F20C");
                                    break;
                                case "B":
                                    btnBase.BackgroundColor = Xamarin.Forms.Color.FromHex("#63EA0B");
                                    break;
                            }

                            btnBase.Text = tbldetalle.val_tbldetalle.ToString();
                            // The full level text goes into lbColNrBase, next to the value in
                            // lbValorBase and on btnBase.
                            lbColNrBase.Text = tbldetalle.tex_tbldetalle;
                        }
                        break;
                    #endregion
                    #region Residual
                    // Residual branch: the same steps as "Base", but it reads and writes
                    // lb_Severidad and lb_Frecuencia and fills lbValorFin, btnFin and lbColNrFin.
                    case "Resi":
                        lb_Severidad.Text = result;
                        pk_SeveridadLabel.Text = lst_tbldetalle.Where(x => x.cod_tbldetalle == result).FirstOrDefault().nom_tbldetalle.ToString();
                        if (!string.IsNullOrEmpty(lb_Severidad.Text) && !string.IsNullOrEmpty(lb_Frecuencia.Text))
                        {
                            // The residual key uses only the residual codes, so the base and
                            // residual levels are computed independently of each other.
                            string s_codigos = lb_Severidad.Text + "-" + lb_Frecuencia.Text;
                            var intermedio = lst_tbllista.Where(x => x.cod_tblgrupo == "I03").ToList();
                            lc_aux_tbldetalle tbldetalle = intermedio.Where(x => x.des_tbldetalle == s_codigos).FirstOrDefault();
                            lbValorFin.Text = tbldetalle.val_tbldetalle.ToString();
                            switch (tbldetalle.tex_tbldetalle.Substring(0, 1))
                            {
                                case "A":
                                    btnFin.BackgroundColor = Xamarin.Forms.Color.FromHex("#C82B0A");
                                    break;
                                case "M":
                                    btnFin.BackgroundColor = Xamarin.Forms.Color.FromHex("#E8F20C");
                                    break;
                                case "B":
                                    btnFin.BackgroundColor = Xamarin.Forms.Color.FromHex("#63EA0B");
                                    break;
                            }

                            btnFin.Text = tbldetalle.val_tbldetalle.ToString();
                            lbColNrFin.Text = tbldetalle.tex_tbldetalle;
                        }
                        break;
                        #endregion
                }
            }
        }

        /// <summary>
        /// Mirrors the severity handler, with group "I02" rows as the options. After storing the
        /// frequency, it recomputes with the severity already on the same side. Whichever of the
        /// two is picked last therefore triggers the level lookup, so the order of picking does not
        /// matter.
        /// </summary>
        private async void pkFrecuenciaLabel_Tapped(object sender, EventArgs e)
        {
            var btn = ((Button)sender).CommandParameter;

            var lc_aux_tbldetalle_Data = new lc_aux_tbldetalle_Data();
            List<lc_aux_tbldetalle> lst_tbllista = lc_aux_tbldetalle_Data.Listar();
            // Group "I02" holds the frequency options. The level lookup below still uses group
            // "I03" from the full list.
            List<lc_aux_tbldetalle> lst_tbldetalle = lst_tbllista.Where(x => x.cod_tblgrupo == "I02").ToList();
            List<ent_mensaje> list = new List<ent_mensaje> { };
            tit_mensaje = "FRECUENCIA";
            for (var i = 0; i < lst_tbldetalle.Count(); i++)
            {
                list.Add(new ent_mensaje() { cod_mensaje = lst_tbldetalle[i].cod_tbldetalle, ico_mensaje = "fas-check", tex_mensaje = lst_tbldetalle[i].nom_tbldetalle });
            }

            var lista = new pg_lista(list);
            var result = await lista.Show();

            if (result != null)
            {
                switch (btn)
                {
                    #region Base
                    case "Base":
                        lbFrecuencia.Text = result;
                        pkFrecuenciaLabel.Text = lst_tbldetalle.Where(x => x.cod_tbldetalle == result).FirstOrDefault().nom_tbldetalle.ToString();
                        if (!string.IsNullOrEmpty(lbSeveridad.Text) && !string.IsNullOrEmpty(lbFrecuencia.Text))
                        {
                            // Same key as in the severity handler: the base severity code, a
                            // hyphen, and the base frequency code just chosen.
                            string s_codigos = lbSeveridad.Text + "-" + lbFrecuencia.Text;
                            var intermedio = lst_tbllista.Where(x => x.cod_tblgrupo == "I03").ToList();
                            lc_aux_tbldetalle tbldetalle = intermedio.Where(x => x.des_tbldetalle == s_codigos).FirstOrDefault();
                            lbValorBase.Text = tbldetalle.val_tbldetalle.ToString();
                            // Same letter-to-color mapping as the severity handler. Both handlers
                            // must stay in step, or a pair's color would depend on which of the
                            // two was picked last.
                            switch (tbldetalle.tex_tbldetalle.Substring(0, 1))
                            {
                                case "A":
                                    btnBase.BackgroundColor = Xamarin.Forms.Color.FromHex("#C82B0A");
                                    break;
                                case "M":
                                    btnBase.BackgroundColor = Xamarin.Forms.Color.FromHex("#E8F20C");
                                    break;
                                case "B":
                                    btnBase.BackgroundColor = Xamarin.Forms.Color.FromHex("#63EA0B");
                                    break;
                            }

                            btnBase.Text = tbldetalle.val_tbldetalle.ToString();
                            lbColNrBase.Text = tbldetalle.tex_tbldetalle;
                        }
                        break;
                    #endregion
                    #region Residual
                    case "Resi":
                        lb_Frecuencia.Text = result;
                        pk_FrecuenciaLabel.Text = lst_tbldetalle.Where(x => x.cod_tbldetalle == result).FirstOrDefault().nom_tbldetalle.ToString();
                        if (!string.IsNullOrEmpty(lb_Severidad.Text) && !string.IsNullOrEmpty(lb_Frecuencia.Text))
                        {
                            // The residual key is built the same way as the base key, from
                            // lb_Severidad and lb_Frecuencia.
                            string s_codigos = lb_Severidad.Text + "-" + lb_Frecuencia.Text;
                            var intermedio = lst_tbllista.Where(x => x.cod_tblgrupo == "I03").ToList();
                            lc_aux_tbldetalle tbldetalle = intermedio.Where(x => x.des_tbldetalle == s_codigos).FirstOrDefault();
                            lbValorFin.Text = tbldetalle.val_tbldetalle.ToString();
                            switch (tbldetalle.tex_tbldetalle.Substring(0, 1))
                            {
                                case "A":
                                    btnFin.BackgroundColor = Xamarin.Forms.Color.FromHex("#C82B0A");
                                    break;
                                case "M":
                                    btnFin.BackgroundColor = Xamarin.Forms.Color.FromHex("#E8F20C");
                                    break;
                                case "B":
                                    btnFin.BackgroundColor = Xamarin.Forms.Color.FromHex("#63EA0B");
                                    break;
                            }

                            btnFin.Text = tbldetalle.val_tbldetalle.ToString();
                            lbColNrFin.Text = tbldetalle.tex_tbldetalle;
                        }
                        break;
                        #endregion
                }
            }
        }

        /// <summary>
        /// Copies the sending editor's text into edControl. When the sender is edControl itself,
        /// this assigns the text it already holds.
        /// </summary>
        private void edControl_TextChanged(object sender, TextChangedEventArgs e)
        {
            string s_control = ((Editor)sender).Text;
            edControl.Text = s_control;
        }
    }
}
