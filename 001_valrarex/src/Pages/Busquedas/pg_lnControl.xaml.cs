/*
 * Steps through the lines of the checklist record kept in VarGlobal for the current module, one
 * page per line. On each page the user ticks one of three boxes, enters a comment and sees running
 * totals. Going forward or back always pushes a new pg_lnControl; the position one past the last
 * line shows a totals page, and leaving from either end pushes the module's form. The static
 * s_comando, i_orden and i_tot_orden are shared by every instance, so each page keeps private
 * copies and restores them in OnAppearing. Marks and comments go straight into the line objects of
 * the VarGlobal record.
 */
using valrarex.Data.ORM;
using valrarex.Pages.Popup;
using valrarex.Pages.Procesos;
using valrarex.Recursos;
using ZALREVIA.Infraestructura.Parametros;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Busquedas
{
    //... Una línea de control por pantalla, sobre la lista del módulo en VarGlobal.cod_modulo
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_lnControl : ContentPage
    {
        /// <summary>
        /// Static, so the most recently constructed page overwrites these for all pages. The
        /// handlers read them, which is why OnAppearing puts this page's values back.
        /// </summary>
        public static string s_comando;
        public static int i_orden;
        /// <summary>
        /// Number of lines in the current module's list, recomputed on every Carga_Campos call. A
        /// single line shows only while 1 &lt;= i_orden &lt;= i_tot_orden.
        /// </summary>
        public static int i_tot_orden;
        /// <summary>
        /// True when the current line needs a comment. It controls both the editor's visibility and
        /// the check in ValidarLinea.
        /// </summary>
        private bool b_comentario;
        /// <summary>
        /// Per-instance copies of the constructor arguments, needed because any newer page
        /// overwrites the statics above.
        /// </summary>
        private readonly int i_orden_pagina;
        private readonly string s_comando_pagina;

        /// <summary>
        /// orden counts from 1: 1 shows the first line and i_tot_orden + 1 shows the totals page.
        /// Carga_Campos runs first so that i_tot_orden is set before the end check below.
        /// </summary>
        public pg_lnControl(string comando, int orden)
        {
            InitializeComponent();
            NavigationPage.SetHasBackButton(this, false);

            s_comando = comando;
            i_orden = orden;
            i_orden_pagina = orden;
            s_comando_pagina = comando;

            Carga_Campos();

            // Past the last line the single-line panel is hidden and the totals panel shown. For
            // example, 5 lines with orden 6 give the "Fin" page.
            if (i_orden > i_tot_orden)
            {
                slLinea.IsVisible = false;
                slTotal.IsVisible = true;
                lbl_linea.Text = "Fin";
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Restores this page's position so that clicks act on its own line, even after another
            // pg_lnControl has been constructed and changed the statics.
            s_comando = s_comando_pagina;
            i_orden = i_orden_pagina;
        }

        /// <summary>
        /// Reads the module's record from VarGlobal, orders its lines and shows the line at
        /// i_orden. It recomputes the totals on screen and, for every module except SF, stores them
        /// back on the record. cum, noc and noa stay 0 where a case does not sum them, so for SF or
        /// an unlisted code the totals read 0 and "0 %".
        /// </summary>
        private void Carga_Campos()
        {
            int cum = 0, noc = 0, noa = 0;
            switch (VarGlobal.cod_modulo)
            {
                case "VE":
                case "PT":
                    var veo = VarGlobal.pro_veoregistro;
                    // The lines are ordered by ord_lncontrol here, in Marcar and in
                    // edComentario_TextChanged, so position i_orden names the same line in all
                    // three.
                    var lst_veo = veo.lst_lc_pro_veoregistro_lncontrol.OrderBy(x => x.ord_lncontrol).ToList();
                    i_tot_orden = lst_veo.Count;
                    lbl_fecha.Text = veo.fec_veoregistro;
                    lbl_plantilla.Text = veo.nom_veoplantilla;
                    MostrarTitulos(veo.tit_cumple, veo.tit_nocumple, veo.tit_noaplica);
                    if (i_orden <= i_tot_orden)
                    {
                        var ln = lst_veo[i_orden - 1];
                        // No comment is needed when the line is marked no aplica, or when its mark
                        // matches cod_mejorsi (cum 1 with "C", or noc 1 with "N"). An unmarked
                        // line needs one, and so does cum 1 with "N".
                        b_comentario = !((ln.cum_lncontrol == 1 && ln.cod_mejorsi == "C") || (ln.noc_lncontrol == 1 && ln.cod_mejorsi == "N")) && ln.noa_lncontrol != 1;
                        MostrarLinea(ln.nom_lncontrol, ln.cum_lncontrol, ln.noc_lncontrol, ln.noa_lncontrol, ln.com_lncontrol);
                    }
                    // The totals are written back to the record on every load, so the record
                    // follows the latest marks.
                    cum = veo.cum_veoregistro = lst_veo.Sum(x => x.cum_lncontrol);
                    noc = veo.noc_veoregistro = lst_veo.Sum(x => x.noc_lncontrol);
                    noa = veo.noa_veoregistro = lst_veo.Sum(x => x.noa_lncontrol);
                    // Stored as a fraction that leaves out no aplica lines and guards against
                    // zero. cum 3 and noc 1 give 0.75; cum 0 and noc 0 divide by 1 and give 0.
                    veo.por_veoregistro = Convert.ToDecimal(cum) / Convert.ToDecimal(cum + noc == 0 ? 1 : cum + noc);
                    break;
                case "VM":
                    var chk = VarGlobal.pro_chkregistro;
                    // Same steps as the VE/PT case, on the lines ordered by ord_chkcontrol.
                    var lst_chk = chk.lst_lc_pro_chkregistro_chkcontrol.OrderBy(x => x.ord_chkcontrol).ToList();
                    i_tot_orden = lst_chk.Count;
                    lbl_fecha.Text = chk.fec_chkregistro;
                    lbl_plantilla.Text = chk.nom_chkplantilla;
                    MostrarTitulos(chk.tit_cumple, chk.tit_nocumple, chk.tit_noaplica);
                    if (i_orden <= i_tot_orden)
                    {
                        var ln = lst_chk[i_orden - 1];
                        b_comentario = !((ln.cum_chkcontrol == 1 && ln.cod_mejorsi == "C") || (ln.noc_chkcontrol == 1 && ln.cod_mejorsi == "N")) && ln.noa_chkcontrol != 1;
                        MostrarLinea(ln.nom_chkcontrol, ln.cum_chkcontrol, ln.noc_chkcontrol, ln.noa_chkcontrol, ln.com_chkcontrol);
                    }
                    cum = chk.cum_chkregistro = lst_chk.Sum(x => x.cum_chkcontrol);
                    noc = chk.noc_chkregistro = lst_chk.Sum(x => x.noc_chkcontrol);
                    noa = chk.noa_chkregistro = lst_chk.Sum(x => x.noa_chkcontrol);
                    chk.por_chkregistro = Convert.ToDecimal(cum) / Convert.ToDecimal(cum + noc == 0 ? 1 : cum + noc);
                    break;
                case "SF":
                    var safe = VarGlobal.pro_saferegistro;
                    // SF shows no captions or totals, and the boxes always appear unchecked.
                    // b_com_lndetalle alone decides whether a comment is required.
                    var lst_safe = safe.lst_lc_pro_saferegistro_lndetalle.OrderBy(x => x.ord_lndetalle).ToList();
                    i_tot_orden = lst_safe.Count;
                    lbl_fecha.Text = safe.fec_saferegistro;
                    lbl_plantilla.Text = safe.nom_safeplantilla;
                    if (i_orden <= i_tot_orden)
                    {
                        var ln = lst_safe[i_orden - 1];
                        b_comentario = ln.b_com_lndetalle;
                        MostrarLinea(ln.nom_lndetalle, 0, 0, 0, ln.com_lndetalle);
                    }
                    break;
                case "OC":
                    var roc = VarGlobal.pro_roc;
                    // This list is used in its stored order, not sorted. Marcar and
                    // edComentario_TextChanged index it the same way.
                    var lst_roc = roc.lst_lc_pro_roc_comportamiento;
                    i_tot_orden = lst_roc.Count;
                    lbl_fecha.Text = roc.fec_roc;
                    MostrarTitulos("COMPORTAMIENTO SEGURO", "PREOC. BAJO", "NO APLICA");
                    if (i_orden <= i_tot_orden)
                    {
                        var ln = lst_roc[i_orden - 1];
                        lbl_plantilla.Text = ln.nom_tbltipo;
                        // A comment is required whenever num_bajo is positive, and any count above
                        // 0 shows as a ticked box.
                        b_comentario = ln.num_bajo > 0;
                        MostrarLinea(ln.nom_comportamiento, ln.num_compseguro > 0 ? 1 : 0, ln.num_bajo > 0 ? 1 : 0, ln.num_noaplica > 0 ? 1 : 0, ln.com_comportamiento);
                    }
                    // The totals add up the raw counts, so a line with num_bajo 2 adds 2 to noc.
                    // No percentage is stored on the record.
                    cum = roc.tot_compseguro = lst_roc.Sum(x => x.num_compseguro);
                    noc = roc.tot_bajo = lst_roc.Sum(x => x.num_bajo);
                    noa = roc.tot_noaplica = lst_roc.Sum(x => x.num_noaplica);
                    break;
            }

            lbl_cum.Text = Convert.ToString(cum);
            lbl_noc.Text = Convert.ToString(noc);
            lbl_noa.Text = Convert.ToString(noa);
            // Integer percentage, truncated, with no aplica left out. cum 1 and noc 2 give 100 / 3
            // = 33 %; cum 0 and noc 0 give 0 %.
            lbl_por.Text = Convert.ToString(cum * 100 / (cum + noc == 0 ? 1 : cum + noc)) + " %";
        }

        private void MostrarTitulos(string tit_cumple, string tit_nocumple, string tit_noaplica)
        {
            // The same caption fills the per-line checkbox label and the matching totals label.
            lbl_tit_cumple.Text = lbl_tot_cumple.Text = tit_cumple;
            lbl_tit_nocumple.Text = lbl_tot_nocumple.Text = tit_nocumple;
            lbl_tit_noaplica.Text = lbl_tot_noaplica.Text = tit_noaplica;
        }

        private void MostrarLinea(string nom_linea, int cum, int noc, int noa, string comentario)
        {
            // Shows the position, for example 3/10.
            lbl_linea.Text = Convert.ToString(i_orden) + "/" + Convert.ToString(i_tot_orden);
            lbl_nom_linea.Text = nom_linea;
            btnCumple.Text = cum == 1 ? "far-check-square" : "far-square";
            btnNoCumple.Text = noc == 1 ? "far-check-square" : "far-square";
            btnNoAplica.Text = noa == 1 ? "far-check-square" : "far-square";
            // b_comentario must already be set for the current line, because it decides whether
            // the comment controls show.
            lblComentario.IsVisible = b_comentario;
            edComentario.IsVisible = b_comentario;
            edComentario.Text = comentario;
        }

        // Cumple y No aplica borran el comentario, como en el formulario
        private void Marcar(int cum, int noc, int noa)
        {
            switch (VarGlobal.cod_modulo)
            {
                case "VE":
                case "PT":
                    var ln = VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol.OrderBy(x => x.ord_lncontrol).ElementAt(i_orden - 1);
                    ln.cum_lncontrol = cum;
                    ln.noc_lncontrol = noc;
                    ln.noa_lncontrol = noa;
                    // The comment is kept only when the line is marked no cumple.
                    if (noc == 0) { ln.com_lncontrol = ""; }
                    Carga_Campos();
                    // Runs after the reload, and only when the no cumple box was ticked and the
                    // company parameter returns true.
                    if (noc == 1 && Param_pro_veoregistro.bCrearTarea(VarGlobal.cod_empresa))
                    {
                        CrearTareaVEO(ln);
                    }
                    break;
                case "VM":
                    var ln_chk = VarGlobal.pro_chkregistro.lst_lc_pro_chkregistro_chkcontrol.OrderBy(x => x.ord_chkcontrol).ElementAt(i_orden - 1);
                    ln_chk.cum_chkcontrol = cum;
                    ln_chk.noc_chkcontrol = noc;
                    ln_chk.noa_chkcontrol = noa;
                    if (noc == 0) { ln_chk.com_chkcontrol = ""; }
                    Carga_Campos();
                    break;
                case "OC":
                    // Indexed in stored order, matching Carga_Campos.
                    var ln_roc = VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento.ElementAt(i_orden - 1);
                    ln_roc.num_compseguro = cum;
                    ln_roc.num_bajo = noc;
                    ln_roc.num_noaplica = noa;
                    if (noc == 0) { ln_roc.com_comportamiento = ""; }
                    Carga_Campos();
                    break;
            }
        }

        /// <summary>
        /// Replaces VarGlobal.pro_tarea with a new task tied to this record and line, then opens
        /// the task page. ret_hijo names the form to return to: cod_veoclase "PT" gives
        /// pg_pro_veopets_mnt.
        /// </summary>
        private async void CrearTareaVEO(lc_pro_veoregistro_lncontrol ln)
        {
            VarGlobal.pro_tarea = new lc_pro_tarea();
            VarGlobal.pro_tarea.cod_modulo = "VE";
            VarGlobal.pro_tarea.cod_modulo_2do = "";
            VarGlobal.pro_tarea.cod_referencia = VarGlobal.pro_veoregistro.cod_veoregistro;
            VarGlobal.pro_tarea.cod_lncontrol = ln.cod_lncontrol;
            VarGlobal.pro_tarea.nom_lncontrol = ln.nom_lncontrol;
            VarGlobal.pro_tarea.cod_riesgo = ln.cod_riesgo;
            VarGlobal.pro_tarea.nom_riesgo = ln.nom_riesgo;
            VarGlobal.pro_tarea.sincronizado = false;
            VarGlobal.pro_tarea.procesando = false;
            VarGlobal.pro_tarea.titulo = "Creando " + Param_pro_tarea.sTitSingular(VarGlobal.cod_empresa);
            VarGlobal.pro_tarea.ret_hijo = VarGlobal.pro_veoregistro.cod_veoclase == "PT" ? "pg_pro_veopets_mnt" : "pg_pro_veoregistro_mnt";

            await Navigation.PushAsync(new pg_pro_veoregistro_tarea { Title = VarGlobal.pro_tarea.titulo });
        }

        private void btnCumple_Clicked(object sender, EventArgs e)
        {
            Marcar(1, 0, 0);
        }

        private void btnNoCumple_Clicked(object sender, EventArgs e)
        {
            Marcar(0, 1, 0);
        }

        private void btnNoAplica_Clicked(object sender, EventArgs e)
        {
            // Moves on without ValidarLinea. For VE/PT, VM and OC a no aplica mark sets
            // b_comentario to false, so the check would not block anyway.
            Marcar(0, 0, 1);
            Navigation.PushAsync(new pg_lnControl(s_comando, i_orden + 1) { Title = "Lineas de Control" });
        }

        private void edComentario_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The totals page has no current line, and ElementAt(i_orden - 1) there would run past
            // the end of the list.
            if (i_orden > i_tot_orden) { return; }
            string comentario = ((Editor)sender).Text;
            switch (VarGlobal.cod_modulo)
            {
                case "VE":
                case "PT":
                    VarGlobal.pro_veoregistro.lst_lc_pro_veoregistro_lncontrol.OrderBy(x => x.ord_lncontrol).ElementAt(i_orden - 1).com_lncontrol = comentario;
                    break;
                case "VM":
                    VarGlobal.pro_chkregistro.lst_lc_pro_chkregistro_chkcontrol.OrderBy(x => x.ord_chkcontrol).ElementAt(i_orden - 1).com_chkcontrol = comentario;
                    break;
                case "SF":
                    VarGlobal.pro_saferegistro.lst_lc_pro_saferegistro_lndetalle.OrderBy(x => x.ord_lndetalle).ElementAt(i_orden - 1).com_lndetalle = comentario;
                    break;
                case "OC":
                    VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento.ElementAt(i_orden - 1).com_comportamiento = comentario;
                    break;
            }
        }

        private void btnNext_Clicked(object sender, EventArgs e)
        {
            // From the totals page this returns to the form. Otherwise it advances only when
            // ValidarLinea returns false, which means the line passed.
            if (i_orden > i_tot_orden)
            {
                Retornar();
            }
            else if (!ValidarLinea())
            {
                Navigation.PushAsync(new pg_lnControl(s_comando, i_orden + 1) { Title = "Lineas de Control" });
            }
        }

        private void btnSalir_Clicked(object sender, EventArgs e)
        {
            // From the first line it returns to the form. Otherwise it pushes a new page for the
            // previous line instead of popping back.
            if (i_orden - 1 == 0)
            {
                Retornar();
            }
            else
            {
                Navigation.PushAsync(new pg_lnControl(s_comando, i_orden - 1) { Title = "Lineas de Control" });
            }
        }

        // Vuelve al formulario del módulo con "B": conserva lo marcado
        private void Retornar()
        {
            switch (VarGlobal.cod_modulo)
            {
                case "VE":
                case "PT":
                    if (VarGlobal.pro_veoregistro.cod_veoclase == "PT")
                    {
                        Navigation.PushAsync(new pg_pro_veopets_mnt("B") { Title = VarGlobal.pro_veoregistro.titulo });
                    }
                    else
                    {
                        Navigation.PushAsync(new pg_pro_veoregistro_mnt("B") { Title = VarGlobal.pro_veoregistro.titulo });
                    }
                    break;
                case "VM":
                    Navigation.PushAsync(new pg_pro_chkregistro_mnt("B") { Title = VarGlobal.pro_chkregistro.titulo });
                    break;
                case "SF":
                    Navigation.PushAsync(new pg_pro_saferegistro_mnt("B") { Title = VarGlobal.pro_saferegistro.titulo });
                    break;
                case "OC":
                    // An empty cod_roc opens the form with "N" instead of "B".
                    if (VarGlobal.pro_roc.cod_roc == "")
                    {
                        Navigation.PushAsync(new pg_pro_roc_mnt("N") { Title = VarGlobal.pro_roc.titulo });
                    }
                    else
                    {
                        Navigation.PushAsync(new pg_pro_roc_mnt("B") { Title = VarGlobal.pro_roc.titulo });
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns true when the line fails, that is when a comment is required and the editor is
        /// empty, and it first shows an error popup kept in VarGlobal._mensaje.
        /// </summary>
        private bool ValidarLinea()
        {
            bool valida = false;
            if (b_comentario && string.IsNullOrEmpty(edComentario.Text))
            {
                valida = true;
                VarGlobal._mensaje = new pg_mensaje(
                    new ent_mensaje
                    {
                        tip_mensaje = "ERR",
                        tit_mensaje = "Error de validación",
                        tex_mensaje = "Ingresar Comentario..."
                    });
                Navigation.PushPopupAsync(VarGlobal._mensaje, true);
            }
            return valida;
        }
    }
}
