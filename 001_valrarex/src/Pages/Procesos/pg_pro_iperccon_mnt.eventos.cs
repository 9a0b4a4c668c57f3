/*
 * Event handlers and display helpers for a record's edit page, with nearly all state kept in the
 * shared VarGlobal.pro_iperccon object rather than in page fields. Each picker tap builds an
 * ent_mensaje list, shows it through pg_lista, and writes the chosen code, its display name and a
 * label back to the shared record. Location has two paths: MostrarUbicacionQr resolves names from
 * local catalogs given a scanned code, while MostrarUbicacion shows an already chosen name and
 * blanks the other two location kinds. CargarEvalua loads the evaluation list into the record, and
 * MostrarEvalua then draws one row per entry with edit and delete buttons keyed by num_evalua.
 * Saving assigns a new code when the record has none, marks it unsynchronized, persists it and
 * navigates back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Iconize;
using Plugin.Media;
using SignaturePad.Forms;
using Plugin.Permissions;
using Xamarin.Essentials;
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Recursos;
using valrarex.Pages.Popup;
using valrarex.Pages.Busquedas;
using valrarex.Pages.Procesos;
using valrarex.Pages.MasterMenu;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Animations;

namespace valrarex.Pages.Procesos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_iperccon_mnt : ContentPage
    {
        /// <summary>
        /// Treats pro_iperccon.ubicacion as the code of an equipo, labor or lugar, chosen by
        /// cod_tipoubicacion ("E", "I" or "S"). It looks up the name in that catalog, filtered by
        /// the current company and unit, and copies both code and name into the matching fields.
        /// The code must exist in the catalog, because the name is read straight from the first
        /// match.
        /// </summary>
        private void MostrarUbicacionQr()
        {
            switch (VarGlobal.pro_iperccon.cod_tipoubicacion)
            {
                // For example, type "E" with ubicacion X fills cod_equipo with X and nom_equipo
                // with X's catalog name; the labor and lugar fields are not touched here.
                case "E":
                    lc_cat_equipo_Data _lc_cat_equipo_Data = new lc_cat_equipo_Data();
                    lbNomUbicacion.Text = _lc_cat_equipo_Data.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad && x.cod_equipo == VarGlobal.pro_iperccon.ubicacion).FirstOrDefault().nom_equipo;
                    VarGlobal.pro_iperccon.cod_equipo = VarGlobal.pro_iperccon.ubicacion;
                    VarGlobal.pro_iperccon.nom_equipo = lbNomUbicacion.Text;
                    break;
                case "I":
                    lc_cat_labor_Data _lc_cat_labor_Data = new lc_cat_labor_Data();
                    lbNomUbicacion.Text = _lc_cat_labor_Data.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad && x.cod_labor == VarGlobal.pro_iperccon.ubicacion).FirstOrDefault().nom_labor;
                    VarGlobal.pro_iperccon.cod_labor = VarGlobal.pro_iperccon.ubicacion;
                    VarGlobal.pro_iperccon.nom_labor = lbNomUbicacion.Text;
                    break;
                case "S":
                    lc_cat_lugar_Data _lc_cat_lugar_Data = new lc_cat_lugar_Data();
                    lbNomUbicacion.Text = _lc_cat_lugar_Data.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad && x.cod_lugar == VarGlobal.pro_iperccon.ubicacion).FirstOrDefault().nom_lugar;
                    VarGlobal.pro_iperccon.cod_lugar = VarGlobal.pro_iperccon.ubicacion;
                    VarGlobal.pro_iperccon.nom_lugar = lbNomUbicacion.Text;
                    break;
            }

            // Runs after the switch for any type code, including one outside the three cases, so
            // the type name is always refreshed from the unit's configured location types.
            lc_acc_unidad_tipoubicacion_Data _lc_acc_unidad_tipoubicacion_Data = new lc_acc_unidad_tipoubicacion_Data();
            VarGlobal.pro_iperccon.nom_tipoubicacion = _lc_acc_unidad_tipoubicacion_Data.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad && x.cod_tipoubicacion == VarGlobal.pro_iperccon.cod_tipoubicacion).FirstOrDefault().nom_tipoubicacion;
            pkTipoUbicacion.Text = VarGlobal.pro_iperccon.nom_tipoubicacion;
        }
        /// <summary>
        /// Copies the record's type into the page field ubicacion, so btn_ubicacion_Clicked later
        /// opens the matching search page. It shows the stored name and empties the code/name pairs
        /// of the other two kinds, so only one location kind stays filled. For example, type "I"
        /// shows nom_labor and clears the lugar and equipo fields. An unknown type leaves the label
        /// and every field unchanged.
        /// </summary>
        private void MostrarUbicacion()
        {
            ubicacion = VarGlobal.pro_iperccon.cod_tipoubicacion;
            switch (VarGlobal.pro_iperccon.cod_tipoubicacion)
            {
                case "E":
                    lbNomUbicacion.Text = VarGlobal.pro_iperccon.nom_equipo;
                    VarGlobal.pro_iperccon.cod_labor = "";
                    VarGlobal.pro_iperccon.nom_labor = "";
                    VarGlobal.pro_iperccon.cod_lugar = "";
                    VarGlobal.pro_iperccon.nom_lugar = "";
                    break;
                case "I":
                    lbNomUbicacion.Text = VarGlobal.pro_iperccon.nom_labor;
                    VarGlobal.pro_iperccon.cod_lugar = "";
                    VarGlobal.pro_iperccon.nom_lugar = "";
                    VarGlobal.pro_iperccon.cod_equipo = "";
                    VarGlobal.pro_iperccon.nom_equipo = "";
                    break;
                case "S":
                    lbNomUbicacion.Text = VarGlobal.pro_iperccon.nom_lugar;
                    VarGlobal.pro_iperccon.cod_labor = "";
                    VarGlobal.pro_iperccon.nom_labor = "";
                    VarGlobal.pro_iperccon.cod_equipo = "";
                    VarGlobal.pro_iperccon.nom_equipo = "";
                    break;
            }
        }
        /// <summary>
        /// Stamps the session's company and unit onto the record; CargarEvalua filters on the
        /// record's cod_empresa, so this has to run first.
        /// </summary>
        private void CargarVariables()
        {
            VarGlobal.pro_iperccon.cod_empresa = VarGlobal.cod_empresa; VarGlobal.pro_iperccon.cod_unidad = VarGlobal.cod_unidad;
        }
        /// <summary>
        /// Replaces the record's in-memory evaluation list with the stored rows that match its
        /// company and code, so any unsaved changes to that list are discarded.
        /// </summary>
        private void CargarEvalua()
        {
            lc_pro_iperccon_evalua_Data _lc_pro_iperccon_evalua_Data = new lc_pro_iperccon_evalua_Data();
            List<lc_pro_iperccon_evalua> lst_lc_pro_iperccon_evalua = _lc_pro_iperccon_evalua_Data.Listar().Where(x => x.cod_empresa == VarGlobal.pro_iperccon.cod_empresa && x.cod_iperccon == VarGlobal.pro_iperccon.cod_iperccon).ToList();
            VarGlobal.pro_iperccon.lst_lc_pro_iperccon_evalua = lst_lc_pro_iperccon_evalua;
        }
        /// <summary>
        /// Appends rows to stInf without clearing it first, so calling this twice on the same page
        /// shows every row twice. A null list leaves both the header and the panel unchanged.
        /// </summary>
        private void MostrarEvalua()
        {
            List<lc_pro_iperccon_evalua> lst_lc_pro_iperccon_evalua = VarGlobal.pro_iperccon.lst_lc_pro_iperccon_evalua;
            if (lst_lc_pro_iperccon_evalua != null)
            {
                // For example, four entries give the header "Evaluaciones (4)".
                lbl_report.Text = "Evaluaciones ("+ lst_lc_pro_iperccon_evalua.Count.ToString().Trim() + ")";
                for (int i = 0; i < lst_lc_pro_iperccon_evalua.Count; i++)
                {
                    // Both buttons carry the row's num_evalua as CommandParameter; the delete and
                    // edit handlers read it back to identify the entry.
                    IconButton btn_elimevalua = new IconButton
                    {
                        WidthRequest = 40,
                        Text = @"fas-times",
                        BackgroundColor = Color.Transparent,
                        HorizontalOptions = LayoutOptions.Center,
                        FontSize = 20,
                        TextColor = Color.FromHex("#B40404"),
                        CommandParameter = lst_lc_pro_iperccon_evalua[i].num_evalua
                    };
                    btn_elimevalua.Clicked += btnEliEvaluacionClicked;

                    IconButton btn_modievalua = new IconButton
                    {
                        WidthRequest = 40,
                        Text = @"fas-pen-square",
                        BackgroundColor = Color.Transparent,
                        HorizontalOptions = LayoutOptions.Center,
                        FontSize = 20,
                        TextColor = Color.FromHex("#0199DC"),
                        CommandParameter = lst_lc_pro_iperccon_evalua[i].num_evalua
                    };
                    btn_modievalua.Clicked += btnModiEvaluacion_Clicked;

                    // Each row holds a clipboard icon, a label in the form "num.- peligro" (entry
                    // 3 with hazard X reads "3.- X"), then the edit and delete buttons.
                    StackLayout stEvalua = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.Fill,
                        Margin = new Thickness(0, 0, 0, 1),
                        Padding = new Thickness(10, 0, 10, 0),
                        BackgroundColor = Color.White,
                        Children = {
                            new Plugin.Iconize.IconImage()
                            {
                                Icon = "fas-clipboard",
                                IconColor = Color.Gray,
                                VerticalOptions = LayoutOptions.Center,
                                IconSize = 20,
                                WidthRequest = 30,
                                HeightRequest = 30
                            },
                            new Label {
                                Text = lst_lc_pro_iperccon_evalua[i].num_evalua.ToString() + ".- " + lst_lc_pro_iperccon_evalua[i].nom_peligro,

                                TextColor = Color.Black,
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.Center,
                                FontSize = 12,
                            },
                            btn_modievalua,
                            btn_elimevalua,
                        }
                    };
                    stInf.Children.Add(stEvalua);
                }
            }
        }
        /// <summary>
        /// Turn picker with the fixed choices D/DIA and N/NOCHE. The popup result is the chosen
        /// cod_mensaje; null, when nothing is picked, leaves the record and label as they were.
        /// </summary>
        private async void pkTurnoLabel_Tapped(object sender, EventArgs e)
        {
            List<ent_mensaje> lst_tipo = new List<ent_mensaje>
            {
                new ent_mensaje{ cod_mensaje = "D", tit_mensaje = "DIA" },

                new ent_mensaje{ cod_mensaje = "N", tit_mensaje = "NOCHE" },
            };

            // pg_lista gets a separate list with the check icon and the display text; the original
            // list is kept to map the returned code back to its name.
            List<ent_mensaje> lst_popup_tipo = new List<ent_mensaje>();

            // Shared global title text, set before pg_lista is created; each picker overwrites it
            // with its own caption.
            VarGlobal.tit_mensaje = "TURNO";
            for (int i = 0; i < lst_tipo.Count; i++)
            {
                lst_popup_tipo.Add(new ent_mensaje()
                {
                    cod_mensaje = lst_tipo[i].cod_mensaje,
                    ico_mensaje = "fas-check",
                    tex_mensaje = lst_tipo[i].tit_mensaje
                });
            }

            pg_lista popup = new pg_lista(lst_popup_tipo);
            var result = await popup.Show();
            if (result != null)
            {
                VarGlobal.pro_iperccon.cod_turno = result.ToString();
                // The name is found by matching the returned code against the original list; for
                // example, "N" yields "NOCHE".
                VarGlobal.pro_iperccon.nom_turno = lst_tipo.Where(x => x.cod_mensaje == result).FirstOrDefault().tit_mensaje.ToString();
                pk_TurnoLabel.Text = VarGlobal.pro_iperccon.nom_turno;
            }
        }
        /// <summary>
        /// Location-type picker whose options are the types configured for the current company and
        /// unit. After a choice it stores the type code and name, sets cod_modulo_ret to "IC" for
        /// the search page, remembers the type in ubicacion and opens the equipo, labor or lugar
        /// search page.
        /// </summary>
        private async void pkUbicacionLabel_Tapped(object sender, EventArgs e)
        {
            lc_acc_unidad_tipoubicacion_Data _lc_acc_unidad_tipoubicacion_Data = new lc_acc_unidad_tipoubicacion_Data();
            List<lc_acc_unidad_tipoubicacion> lst_ubicacion = _lc_acc_unidad_tipoubicacion_Data.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_unidad == VarGlobal.cod_unidad).ToList();

            List<ent_mensaje> lst_popup_tipo = new List<ent_mensaje>();

            VarGlobal.tit_mensaje = "UBICACIÓN";
            for (int i = 0; i < lst_ubicacion.Count; i++)
            {
                lst_popup_tipo.Add(new ent_mensaje()
                {
                    cod_mensaje = lst_ubicacion[i].cod_tipoubicacion,
                    ico_mensaje = "fas-check",
                    tex_mensaje = lst_ubicacion[i].nom_tipoubicacion
                });
            }
            pg_lista popup = new pg_lista(lst_popup_tipo);
            var result = await popup.Show();
            if (result != null)
            {
                VarGlobal.pro_iperccon.cod_tipoubicacion = result.ToString();
                VarGlobal.pro_iperccon.nom_tipoubicacion = lst_ubicacion.Where(x => x.cod_tipoubicacion == result).FirstOrDefault().nom_tipoubicacion.ToString();

                VarGlobal.cod_modulo_ret = "IC";
                switch (result)
                {
                    case "E":
                        ubicacion = "E";
                        await Navigation.PushAsync(new pg_equipo
                        {
                            Title = "Seleccionar",
                        });
                        break;
                    case "I":
                        ubicacion = "I";
                        await Navigation.PushAsync(new pg_labor
                        {
                            Title = "Seleccionar",
                        });
                        break;
                    case "S":
                        ubicacion = "S";
                        await Navigation.PushAsync(new pg_lugar
                        {
                            Title = "Seleccionar",
                        });
                        break;
                    default:
                        break;
                }
                // PushAsync completes once the search page is shown, not when the user returns, so
                // only the type name is shown here; the chosen location's own name is filled in by
                // other code.
                pkTipoUbicacion.Text = VarGlobal.pro_iperccon.nom_tipoubicacion;
            }
        }
        /// <summary>
        /// Task classification picker: the choices RU, NR and CR are stored in cla_tarea, with the
        /// display name in nom_cla_tarea.
        /// </summary>
        private async void pk_ClaTareaLabel_Tapped(object sender, EventArgs e)
        {
            List<ent_mensaje> lst_tipo = new List<ent_mensaje>
            {
                new ent_mensaje{ cod_mensaje = "RU", tit_mensaje = "Rutinaria" },
                new ent_mensaje{ cod_mensaje = "NR", tit_mensaje = "No Rutinaria" },
                new ent_mensaje{ cod_mensaje = "CR", tit_mensaje = "Crítica" },
            };

            List<ent_mensaje> lst_popup_tipo = new List<ent_mensaje>();

            VarGlobal.tit_mensaje = "CLASIFICACIÓN";
            for (int i = 0; i < lst_tipo.Count; i++)
            {
                lst_popup_tipo.Add(new ent_mensaje()
                {
                    cod_mensaje = lst_tipo[i].cod_mensaje,
                    ico_mensaje = "fas-check",
                    tex_mensaje = lst_tipo[i].tit_mensaje
                });
            }

            pg_lista popup = new pg_lista(lst_popup_tipo);
            var result = await popup.Show();
            if (result != null)
            {
                VarGlobal.pro_iperccon.cla_tarea = result.ToString();
                VarGlobal.pro_iperccon.nom_cla_tarea = lst_tipo.Where(x => x.cod_mensaje == result).FirstOrDefault().tit_mensaje.ToString();
                pk_ClaTarea.Text = VarGlobal.pro_iperccon.nom_cla_tarea;
            }
        }
        /// <summary>
        /// Yes/no picker ("S" or "N") for whether a PETAR is required, stored in sel_requiere and
        /// nom_sel_requiere.
        /// </summary>
        private async void pk_ReqPetarLabel_Tapped(object sender, EventArgs e)
        {
            List<ent_mensaje> lst_tipo = new List<ent_mensaje>
            {
                new ent_mensaje{ cod_mensaje = "S", tit_mensaje = "SI" },
                new ent_mensaje{ cod_mensaje = "N", tit_mensaje = "NO" },
            };

            List<ent_mensaje> lst_popup_tipo = new List<ent_mensaje>();

            VarGlobal.tit_mensaje = "REQUIERE PETAR";
            for (int i = 0; i < lst_tipo.Count; i++)
            {
                lst_popup_tipo.Add(new ent_mensaje()
                {
                    cod_mensaje = lst_tipo[i].cod_mensaje,
                    ico_mensaje = "fas-check",
                    tex_mensaje = lst_tipo[i].tit_mensaje
                });
            }

            pg_lista popup = new pg_lista(lst_popup_tipo);
            var result = await popup.Show();
            if (result != null)
            {
                VarGlobal.pro_iperccon.sel_requiere = result.ToString();
                VarGlobal.pro_iperccon.nom_sel_requiere = lst_tipo.Where(x => x.cod_mensaje == result).FirstOrDefault().tit_mensaje.ToString();
                pk_ReqPetar.Text = VarGlobal.pro_iperccon.nom_sel_requiere;
            }
        }
        /// <summary>
        /// Yes/no picker ("S" or "N") for whether the matrix was reviewed, stored in sel_revision
        /// and nom_sel_revision.
        /// </summary>
        private async void pk_RevMatrizLabel_Tapped(object sender, EventArgs e)
        {
            List<ent_mensaje> lst_tipo = new List<ent_mensaje>
            {
                new ent_mensaje{ cod_mensaje = "S", tit_mensaje = "SI" },
                new ent_mensaje{ cod_mensaje = "N", tit_mensaje = "NO" },
            };

            List<ent_mensaje> lst_popup_tipo = new List<ent_mensaje>();

            VarGlobal.tit_mensaje = "REVISÓ MATRIZ IPERC";
            for (int i = 0; i < lst_tipo.Count; i++)
            {
                lst_popup_tipo.Add(new ent_mensaje()
                {
                    cod_mensaje = lst_tipo[i].cod_mensaje,
                    ico_mensaje = "fas-check",
                    tex_mensaje = lst_tipo[i].tit_mensaje
                });
            }

            pg_lista popup = new pg_lista(lst_popup_tipo);
            var result = await popup.Show();
            if (result != null)
            {
                VarGlobal.pro_iperccon.sel_revision = result.ToString();
                VarGlobal.pro_iperccon.nom_sel_revision = lst_tipo.Where(x => x.cod_mensaje == result).FirstOrDefault().tit_mensaje.ToString();
                pk_RevMatriz.Text = VarGlobal.pro_iperccon.nom_sel_revision;
            }
        }
        /// <summary>
        /// Asks for confirmation, then shows the loading popup whether or not the user agreed, and
        /// calls Retornar only on a yes.
        /// </summary>
        private async void btn_salir_Clicked(object sender, EventArgs e)
        {
            pg_confirmacion popup = new pg_confirmacion(new ent_mensaje { tip_mensaje = "WAR", tit_mensaje = @"Iperccones", tex_mensaje = "¿Seguro que deseas salir?" });
            var result = await popup.Show();
            await Navigation.PushPopupAsync(this.loadingPage);
            if (result == true)
            {
                Retornar();
            }
            // Retornar is async void and is not awaited, so the loading popup can be removed
            // before the modal navigation has finished.
            await Navigation.RemovePopupPageAsync(this.loadingPage);
        }
        /// <summary>
        /// Opens MasterDetailPage1 modally on "pg_gridmenu" when VarGlobal.retorno holds that
        /// value, and on the query page otherwise. After btn_reportado_Clicked has run, retorno is
        /// "pg_pro_iperccon_mnt", which leads to the query page unless it is changed again in
        /// between.
        /// </summary>
        private async void Retornar()
        {
            string pagina = "";
            if(VarGlobal.retorno == "pg_gridmenu")
            {
                pagina = "pg_gridmenu";
            }else { 
                pagina = "pg_pro_iperccon_qry";
            }
            await Navigation.PushModalAsync(new MasterDetailPage1(pagina, null));
        }
        private async void btn_grabar_Clicked(object sender, EventArgs e)
        {
            // Saving goes ahead only when ValidarIperccon() returns false; otherwise nothing
            // further happens here.
            if(ValidarIperccon() == false)
            {
                pg_confirmacion popup = new pg_confirmacion(new ent_mensaje { tip_mensaje = "INF", tit_mensaje = @"Iperccon", tex_mensaje = "¿Desea Grabar Registro?" });
                var result = await popup.Show();

                await Navigation.PushPopupAsync(this.loadingPage);
                if (result == true)
                {
                    lc_pro_iperccon_Data _lc_pro_iperccon_Data = new lc_pro_iperccon_Data();
                    // Only a record with no code gets one; existing records keep their code,
                    // responsible person and state.
                    if (String.IsNullOrEmpty(VarGlobal.pro_iperccon.cod_iperccon))
                    {
                        // The counter starts at the number of all stored records, whatever their
                        // company or month, plus one, and is raised until the code is unused.
                        var lst_iperccon = _lc_pro_iperccon_Data.Listar();
                        int codigo = lst_iperccon.Count();
                        int codigointerno = codigo + 1;
                        // fec_iperccon must be at least 10 characters long in dd/MM/yyyy form:
                        // characters 8–9 give the last two digits of the year and 3–4 the month.
                        // With module M, year digits YY, month MM and 7 stored records, the first
                        // candidate is "MYYMM-8", or "MYYMM-9" if "-8" is already taken.
                        string anio = VarGlobal.pro_iperccon.fec_iperccon.Substring(8, 2);
                        string mes = VarGlobal.pro_iperccon.fec_iperccon.Substring(3, 2);
                        string serie = VarGlobal.cod_modulo + anio +  mes  + "-" + codigointerno.ToString();
                        while (lst_iperccon.Any(x => x.cod_iperccon == serie))
                        {
                            codigointerno++;
                            serie = VarGlobal.cod_modulo + anio + mes + "-" + codigointerno.ToString();
                        }
                        // New records take the responsible person from the page labels, start in
                        // state "01" PENDIENTE, and get all three permission flags set to true.
                        VarGlobal.pro_iperccon.cod_iperccon = serie; VarGlobal.pro_iperccon.cod_personal = lb_cod_personal.Text; VarGlobal.pro_iperccon.nom_personal = lb_Responsable.Text;
                        VarGlobal.pro_iperccon.cod_estado = "01"; VarGlobal.pro_iperccon.nom_estado = "PENDIENTE";
                        VarGlobal.pro_iperccon.ver_modificar = true; VarGlobal.pro_iperccon.ver_eliminar = true; VarGlobal.pro_iperccon.ver_firmar = true;
                    }

                    // Every save, new or existing, clears sincronizado; Modificar is called the
                    // same way in both cases.
                    VarGlobal.pro_iperccon.sincronizado = false;
                    _lc_pro_iperccon_Data.Modificar(VarGlobal.pro_iperccon);

                    Retornar();
                }
                await Navigation.RemovePopupPageAsync(this.loadingPage);
            }
        }
        /// <summary>
        /// Passes 0 to pg_evaluacion, whereas the edit button passes the row's num_evalua.
        /// </summary>
        private void btn_Evalua_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new pg_evaluacion(0)
            {
                Title = "Registrando Evaluación",
            });
        }
        /// <summary>
        /// Sets retorno to this page, then opens the personnel search with module "IC" and the
        /// button's CommandParameter, "Rep" or "Sup"; any other parameter opens nothing.
        /// </summary>
        private void btn_reportado_Clicked(object sender, EventArgs e)
        {
            VarGlobal.retorno = "";
            VarGlobal.retorno = "pg_pro_iperccon_mnt";
            switch (((Button)sender).CommandParameter as string)
            {
                case "Rep":
                    Navigation.PushAsync(new pg_personal("IC", "Rep", "")
                    {
                        Title = "Seleccionar",
                    });
                    break;
                case "Sup":
                    Navigation.PushAsync(new pg_personal("IC", "Sup", "")
                    {
                        Title = "Seleccionar",
                    });
                    break;
            }
        }
        /// <summary>
        /// Removes every entry whose num_evalua equals the button's parameter. It edits the shared
        /// list in place, then pushes a fresh instance of this page with "B" so the list is drawn
        /// again.
        /// </summary>
        private void btnEliEvaluacionClicked(object sender, EventArgs e)
        {
            object item = ((Button)sender).CommandParameter;
            List<lc_pro_iperccon_evalua> lst_lc_pro_iperccon_evalua = VarGlobal.pro_iperccon.lst_lc_pro_iperccon_evalua;
            for (int i = 0; i < lst_lc_pro_iperccon_evalua.Count; i++)
            {
                if (lst_lc_pro_iperccon_evalua[i].num_evalua == Convert.ToInt32(item))
                {
                    lst_lc_pro_iperccon_evalua.RemoveAt(i);
                    // Steps the index back so the element that shifts into the removed slot is
                    // checked too; without this, two adjacent matches would leave the second one
                    // in the list.
                    i--;
                }
            }
            VarGlobal.pro_iperccon.lst_lc_pro_iperccon_evalua = lst_lc_pro_iperccon_evalua;
            stInf.Children.Remove(stInf);
            Navigation.PushAsync(new pg_pro_iperccon_mnt("B")
            {
                Title = VarGlobal.pro_iperccon.titulo
            });
        }
        /// <summary>
        /// Opens the evaluation editor with the num_evalua carried by the row's edit button.
        /// </summary>
        private void btnModiEvaluacion_Clicked(object sender, EventArgs e)
        {
            object item = ((Button)sender).CommandParameter;
            Navigation.PushAsync(new pg_evaluacion(Convert.ToInt32(item))
            {
                Title = "Modificar Evaluación"
            });
        }
        /// <summary>
        /// Reopens the search page for the location type held in ubicacion, set by MostrarUbicacion
        /// or the type picker; an empty or unknown type opens nothing.
        /// </summary>
        private void btn_ubicacion_Clicked(object sender, EventArgs e)
        {
            VarGlobal.cod_modulo_ret = "IC";
            switch (ubicacion)
            {
                case "E":
                    Navigation.PushAsync(new pg_equipo
                    {
                    });
                    break;
                case "I":
                    Navigation.PushAsync(new pg_labor
                    {
                    });
                    break;
                case "S":
                    Navigation.PushAsync(new pg_lugar
                    {
                    });
                    break;
                default:
                    break;
            }
        }
    }
}
