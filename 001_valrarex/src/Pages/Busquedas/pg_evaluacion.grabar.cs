/*
 * Saves the evaluation entered on this page into the in-memory list held by
 * VarGlobal.pro_iperccon, then opens the maintenance page. btn_grabar_Clicked first calls Validar,
 * which returns true when a required field is empty, so saving only proceeds on false. When
 * lbNroEvaluacion shows "0", a new entry is appended, numbered one past the highest number found.
 * Otherwise the entry with that number is overwritten in place. The local store is only read here,
 * to number new entries. btn_salir_Clicked opens the same page without saving.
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

namespace valrarex.Pages.Busquedas
{

    public partial class pg_evaluacion
    {

        private async void btn_grabar_Clicked(object sender, EventArgs e)
        {
            bool resultado = Validar();

            if (resultado == false)
            {
                // lst refers to the same list object as the global property, so edits made through
                // lst change the global state directly.
                List<lc_pro_iperccon_evalua> lst = VarGlobal.pro_iperccon.lst_lc_pro_iperccon_evalua;

                if (lbNroEvaluacion.Text == "0")
                {
                    lc_pro_iperccon_evalua_Data data = new lc_pro_iperccon_evalua_Data();
                    // Stored rows for this company and record are combined with the unsaved
                    // in-memory entries, so the new number exceeds both. For example, a stored
                    // maximum of 3 and an in-memory maximum of 5 give nro 5 and a new number of 6.
                    List<lc_pro_iperccon_evalua> lst2 = data.Listar().Where(x => x.cod_empresa == VarGlobal.pro_iperccon.cod_empresa && x.cod_iperccon == VarGlobal.pro_iperccon.cod_iperccon).Concat(lst).ToList();

                    int nro = 0;

                    // Max throws on an empty sequence, hence the count check. With no entries at
                    // all, nro stays 0 and the first evaluation gets number 1.
                    if (lst2.Count > 0)
                    {
                        nro = lst2.Select(x => x.num_evalua).Max();
                    }
                    else
                    {
                        nro = 0;
                    }

                    // Base values go to the _base fields and the pk_ or lb_ values go to the _fin
                    // fields. Convert.ToDecimal parses the risk-level label text with the current
                    // culture and throws if it is not numeric. The entry starts unsynchronized,
                    // with estado "A" and comando "INS".
                    VarGlobal.pro_iperccon.lst_lc_pro_iperccon_evalua.Add(
                        new lc_pro_iperccon_evalua()
                        {
                            cod_empresa = VarGlobal.cod_empresa,
                            cod_iperccon = VarGlobal.pro_iperccon.cod_iperccon,
                            num_evalua = nro + 1,
                            cod_peligro = lbl_cod_peligro.Text,
                            nom_peligro = pkPeligroLabel.Text,
                            cod_riesgo = lbl_cod_riesgo.Text,
                            nom_riesgo = pkRiesgoLabel.Text,
                            cod_tblseveridad_base = lbSeveridad.Text,
                            nom_tblseveridad_base = pkSeveridadLabel.Text,
                            cod_tblfrecuencia_base = lbFrecuencia.Text,
                            nom_tblfrecuencia_base = pkFrecuenciaLabel.Text,
                            val_nivelriesgo_base = Convert.ToDecimal(lbValorBase.Text),
                            col_nivelriesgo_base = lbColNrBase.Text,
                            cod_tblseveridad_fin = lb_Severidad.Text,
                            nom_tblseveridad_fin = pk_SeveridadLabel.Text,
                            cod_tblfrecuencia_fin = lb_Frecuencia.Text,
                            nom_tblfrecuencia_fin = pk_FrecuenciaLabel.Text,
                            val_nivelriesgo_fin = Convert.ToDecimal(lbValorFin.Text),
                            col_nivelriesgo_fin = lbColNrFin.Text,
                            des_control = edControl.Text,
                            ord_evalua = 0,
                            sincronizado = false,
                            usuario = VarGlobal.cod_usuario,
                            ip = VarGlobal.ip,
                            estado = "A",
                            comando = "INS"
                        });
                }
                else
                {
                    // The label number is parsed on each pass. Every entry matching company,
                    // record and number is overwritten. Its num_evalua, sincronizado, estado and
                    // comando keep their earlier values.
                    for (int i = 0; i < lst.Count; i++)
                    {
                        if (lst[i].cod_empresa == VarGlobal.pro_iperccon.cod_empresa
                            && lst[i].cod_iperccon == VarGlobal.pro_iperccon.cod_iperccon
                            && lst[i].num_evalua == Convert.ToInt32(lbNroEvaluacion.Text))
                        {
                            lst[i].cod_peligro = lbl_cod_peligro.Text;
                            lst[i].nom_peligro = pkPeligroLabel.Text;
                            lst[i].cod_riesgo = lbl_cod_riesgo.Text;
                            lst[i].nom_riesgo = pkRiesgoLabel.Text;
                            lst[i].cod_tblseveridad_base = lbSeveridad.Text;
                            lst[i].nom_tblseveridad_base = pkSeveridadLabel.Text;
                            lst[i].cod_tblfrecuencia_base = lbFrecuencia.Text;
                            lst[i].nom_tblfrecuencia_base = pkFrecuenciaLabel.Text;
                            lst[i].val_nivelriesgo_base = Convert.ToDecimal(lbValorBase.Text);
                            lst[i].col_nivelriesgo_base = lbColNrBase.Text;
                            lst[i].cod_tblseveridad_fin = lb_Severidad.Text;
                            lst[i].nom_tblseveridad_fin = pk_SeveridadLabel.Text;
                            lst[i].cod_tblfrecuencia_fin = lb_Frecuencia.Text;
                            lst[i].nom_tblfrecuencia_fin = pk_FrecuenciaLabel.Text;
                            lst[i].val_nivelriesgo_fin = Convert.ToDecimal(lbValorFin.Text);
                            lst[i].col_nivelriesgo_fin = lbColNrFin.Text;
                            lst[i].des_control = edControl.Text;
                            lst[i].ord_evalua = 0;
                        }
                    }

                    // lst already is the global list, so this assignment stores the same reference
                    // back.
                    VarGlobal.pro_iperccon.lst_lc_pro_iperccon_evalua = lst;
                }
              
                // Reached only after validation passes. A new page instance is pushed with the
                // argument "B" and the record's title.
                await Navigation.PushAsync(new Procesos.pg_pro_iperccon_mnt("B") { Title = VarGlobal.pro_iperccon.titulo });
            }
        }

        private bool Validar()
        {
            // true means a check failed, matching how the caller reads the return value.
            bool result = false;
            string mensaje = "";
            // The checks run in a fixed order. Once one fails, each later check is skipped through
            // the result == false test, so only the first empty field gets focus and its message.
            if (string.IsNullOrEmpty(pkPeligroLabel.Text))
            {
                result = true;
                pkPeligroLabel.Focus();
                mensaje = "Seleccionar Peligro.";
            }

            if (string.IsNullOrEmpty(pkRiesgoLabel.Text) && result == false)
            {
                result = true;
                pkRiesgoLabel.Focus();
                mensaje = "Seleccionar Riesgo.";
            }

            if (string.IsNullOrEmpty(pkSeveridadLabel.Text) && result == false)
            {
                result = true;
                pkSeveridadLabel.Focus();
                mensaje = "Seleccionar Severidad.";
            }

            if (string.IsNullOrEmpty(pkFrecuenciaLabel.Text) && result == false)
            {
                result = true;
                pkFrecuenciaLabel.Focus();
                mensaje = "Seleccionar Frecuencia.";
            }

            if (string.IsNullOrEmpty(edControl.Text) && result == false)
            {
                result = true;
                edControl.Focus();
                mensaje = "Ingresar Control.";
            }

            // The pk_ severity and frequency labels are the ones saved to the _fin fields. They
            // are checked after the control text, separately from the base pickers above.
            if (string.IsNullOrEmpty(pk_SeveridadLabel.Text) && result == false)
            {
                result = true;
                pk_SeveridadLabel.Focus();
                mensaje = "Seleccionar Severidad.";
            }

            if (string.IsNullOrEmpty(pk_FrecuenciaLabel.Text) && result == false)
            {
                result = true;
                pk_FrecuenciaLabel.Focus();
                mensaje = "Seleccionar Frecuencia.";
            }

            if (result)
            {
                
                // The popup page is kept in VarGlobal._mensaje before being shown.
                VarGlobal._mensaje =
                    new pg_mensaje(new ent_mensaje { tip_mensaje = "ERR", tit_mensaje  = "Error de validación", tex_mensaje = mensaje });
                // The push is not awaited, so Validar returns its result while the popup is still
                // opening.
                Rg.Plugins.Popup.Extensions.NavigationExtension.PushPopupAsync(this.Navigation, VarGlobal._mensaje, true);
            }

            return result;
        }
        private void btn_salir_Clicked(object sender, EventArgs e)
        {
           
            // Opens the maintenance page without touching the evaluation list. Any unsaved input
            // on this page is left behind, and the push is not awaited.
            Navigation.PushAsync(new Procesos.pg_pro_iperccon_mnt("B") { Title = VarGlobal.pro_iperccon.titulo });
        }
    }
}
