/*
 * Lets the user pick one person from the staff catalog and hands the choice back to the form that
 * opened the search. The constructor stores the calling module and role in static fields and loads
 * the list once. After that, the search button and pull-to-refresh only swap the ListView source
 * between that list and a filtered copy. Selecting a row writes the person's code and name into
 * the VarGlobal record of a recognized module and role, either as a header field or as a new child
 * row. Retornar then pushes a fresh instance of that module's form, which rebuilds from VarGlobal.
 */
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Recursos;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Busquedas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_personal : ContentPage
    {
        //variables de modulos
        public static string s_modulo;
        /// <summary>
        /// Both fields are static, so their values outlive any single page instance: each new
        /// search overwrites them, and ItemSelected and Retornar read them after the constructor
        /// returns. The module code picks the target record. The role picks which field of it is
        /// filled, for modules that have more than one.
        /// </summary>
        public static string s_rol;
        /// <summary>
        /// The full filtered catalog is kept in memory. Each search builds its subset from this
        /// list, so a search always starts over from all rows instead of narrowing the previous
        /// result.
        /// </summary>
        public List<lc_cat_personal> lista_cat_personal;

        // modulo: el formulario que llama; rol: el campo que se llena; filtro: loc_compania ("" = todos)
        public pg_personal(string s_cod_modulo, string s_cod_rol, string s_filtro)
        {
            InitializeComponent();
            NavigationPage.SetHasBackButton(this, false);
            s_modulo = s_cod_modulo;
            s_rol = s_cod_rol;
            CargarPersonal(s_filtro);
        }
        private void CargarPersonal(string s_filtro)
        {
            lc_cat_personal_Data cat_personal_Data = new lc_cat_personal_Data();
            // Only rows of the current company are kept. An empty filter keeps every location; any
            // other value must equal loc_compania exactly. A null filter is not treated as empty,
            // so it keeps only rows whose loc_compania is null. Rows are sorted by name, and
            // search results keep that order.
            lista_cat_personal = cat_personal_Data.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && (s_filtro == "" || x.loc_compania == s_filtro)).OrderBy(x2 => x2.nom_personal).ToList();
            for (int i = 0; i < lista_cat_personal.Count; i++)
            {
                // Each row carries its own copy of the current VarGlobal.i_contenido value.
                lista_cat_personal[i].int_contenido = VarGlobal.i_contenido;
            }
            PersonalListView.ItemsSource = lista_cat_personal;
        }

        private void btnPersonal_Clicked(object sender, EventArgs e)
        {
            // Matching is a case-insensitive substring test, done by upper-casing both sides. Null
            // search text becomes "" and is trimmed, so an empty box matches every row. Letters
            // typed match anywhere in the name, not only at its start.
            var lista_filtrada = lista_cat_personal.Where(x => x.nom_personal.ToUpper().Contains((edPersonal.Text ?? "").Trim().ToUpper())).ToList();
            PersonalListView.ItemsSource = lista_filtrada;
        }

        private void PersonalListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var lista = (ListView)sender;
            var personal_sel = lista.SelectedItem as lc_cat_personal;
            // SelectedItem is null when the selection is cleared; in that case nothing is written
            // and the page stays open.
            if (personal_sel == null)
            {
                return;
            }
            //verifica modulos
            switch (s_modulo)
            {
                // Each case copies cod_personal and nom_personal into the record the calling form
                // edits. A module code with no case here writes nothing. Retornar has no case for
                // it either, so the page stays where it is.
                case "PT":
                    VarGlobal.pro_opt.cod_evaluador = personal_sel.cod_personal;
                    VarGlobal.pro_opt.nom_evaluador = personal_sel.nom_personal;
                    break;
                // OPT-TR, VE-TR, TR and AS-TR all fill the same pro_tarea executor fields; they
                // differ only in which form Retornar opens afterwards.
                case "OPT-TR":
                    VarGlobal.pro_tarea.eje_personal = personal_sel.cod_personal;
                    VarGlobal.pro_tarea.nom_eje_personal = personal_sel.nom_personal;
                    break;
                case "OPT-PE":
                    VarGlobal.pro_opt_personal.cod_personal = personal_sel.cod_personal;
                    VarGlobal.pro_opt_personal.nom_personal = personal_sel.nom_personal;
                    break;
                case "IC":
                    switch (s_rol)
                    {
                        // In IC, the roles "Rep" and "Sup" each replace a single header field,
                        // while any other role appends a new participant.
                        case "Rep":
                            VarGlobal.pro_iperccon.cod_personal = personal_sel.cod_personal;
                            VarGlobal.pro_iperccon.nom_personal = personal_sel.nom_personal;
                            break;
                        case "Sup":
                            VarGlobal.pro_iperccon.cod_supervisor = personal_sel.cod_personal;
                            VarGlobal.pro_iperccon.nom_supervisor = personal_sel.nom_personal;
                            break;
                        default:
                            // The new participant gets actor "T", state "A" and command "INS". The
                            // list is not checked for the person first, so picking the same person
                            // twice adds two rows.
                            VarGlobal.pro_iperccon.lst_lc_pro_iperccon_personal.Add(new lc_pro_iperccon_personal
                            {
                                cod_empresa = VarGlobal.pro_iperccon.cod_empresa,
                                cod_iperccon = VarGlobal.pro_iperccon.cod_iperccon,
                                cod_personal = personal_sel.cod_personal,
                                nom_personal = personal_sel.nom_personal,
                                cod_actor = "T",
                                nom_actor = "Trabajador",
                                usuario = VarGlobal.cod_usuario,
                                ip = VarGlobal.ip,
                                estado = "A",
                                comando = "INS",
                                firmado = false
                            });
                            break;
                    }
                    break;
                case "VE":
                    // Only the exact role "VEO_Evaluador" sets the evaluator. Every other role,
                    // including an empty one, appends a participant of type "E" linked to the
                    // current veoregistro code, without checking for an existing entry.
                    if (s_rol == "VEO_Evaluador")
                    {
                        VarGlobal.pro_veoregistro.cod_evaluador = personal_sel.cod_personal;
                        VarGlobal.pro_veoregistro.nom_evaluador = personal_sel.nom_personal;
                    }
                    else
                    {
                        VarGlobal.pro_veoregistro.lst_lc_pro_participante.Add(new lc_pro_participante
                        {
                            cod_empresa = VarGlobal.cod_empresa,
                            cod_unidad = VarGlobal.cod_unidad,
                            cod_referencia = VarGlobal.pro_veoregistro.cod_veoregistro,
                            tip_participante = "E",
                            cod_personal = personal_sel.cod_personal,
                            nom_personal = personal_sel.nom_personal
                        });
                    }
                    break;
                case "VE-TR":
                    VarGlobal.pro_tarea.eje_personal = personal_sel.cod_personal;
                    VarGlobal.pro_tarea.nom_eje_personal = personal_sel.nom_personal;
                    break;
                case "VM":
                    VarGlobal.pro_chkregistro.cod_evaluador = personal_sel.cod_personal;
                    VarGlobal.pro_chkregistro.nom_evaluador = personal_sel.nom_personal;
                    break;
                case "SF":
                    VarGlobal.pro_saferegistro.cod_evaluador = personal_sel.cod_personal;
                    VarGlobal.pro_saferegistro.nom_evaluador = personal_sel.nom_personal;
                    break;
                case "TT":
                    VarGlobal.pro_temperatura.cod_personal = personal_sel.cod_personal;
                    VarGlobal.pro_temperatura.nom_personal = personal_sel.nom_personal;
                    break;
                case "CA":
                    // Role "Inst" sets the instructor. Any other role appends a staff row with
                    // apr_personal false and the person's num_personal copied over.
                    if (s_rol == "Inst")
                    {
                        VarGlobal.pro_capacitacion.cod_instructor = personal_sel.cod_personal;
                        VarGlobal.pro_capacitacion.nom_instructor = personal_sel.nom_personal;
                    }
                    else
                    {
                        VarGlobal.pro_capacitacion.lst_lc_pro_capacitacion_personal.Add(new lc_pro_capacitacion_personal
                        {
                            cod_empresa = VarGlobal.pro_capacitacion.cod_empresa,
                            cod_capacitacion = VarGlobal.pro_capacitacion.cod_capacitacion,
                            cod_personal = personal_sel.cod_personal,
                            nom_personal = personal_sel.nom_personal,
                            num_personal = personal_sel.num_personal,
                            apr_personal = false,
                            usuario = VarGlobal.cod_usuario,
                            ip = VarGlobal.ip,
                            estado = "A"
                        });
                    }
                    break;
                case "CT":
                    // CT ignores the role and always appends an evaluator row, copying
                    // eml_personal as well.
                    VarGlobal.pro_cuestionario.lst_lc_pro_cuestionario_evaluador.Add(new lc_pro_cuestionario_evaluador
                    {
                        cod_empresa = VarGlobal.pro_cuestionario.cod_empresa,
                        cod_cuestregistro = VarGlobal.pro_cuestionario.cod_cuestregistro,
                        cod_personal = personal_sel.cod_personal,
                        nom_personal = personal_sel.nom_personal,
                        eml_personal = personal_sel.eml_personal,
                        usuario = VarGlobal.cod_usuario,
                        ip = VarGlobal.ip,
                        estado = "A"
                    });
                    break;
                case "OB":
                    VarGlobal.pro_hallazgo.cod_personal = personal_sel.cod_personal;
                    VarGlobal.pro_hallazgo.nom_personal = personal_sel.nom_personal;
                    break;
                case "HG":
                    // Unlike VE, HG checks cod_personal before appending. Selecting someone
                    // already listed leaves the list unchanged but still returns to the form.
                    if (s_rol == "Rep")
                    {
                        VarGlobal.pro_hallazgogrupo.cod_personal = personal_sel.cod_personal;
                        VarGlobal.pro_hallazgogrupo.nom_personal = personal_sel.nom_personal;
                    }
                    else if (!VarGlobal.pro_hallazgogrupo.lst_lc_pro_participante.Any(x => x.cod_personal == personal_sel.cod_personal))
                    {
                        VarGlobal.pro_hallazgogrupo.lst_lc_pro_participante.Add(new lc_pro_participante
                        {
                            cod_empresa = VarGlobal.cod_empresa,
                            cod_unidad = VarGlobal.cod_unidad,
                            cod_referencia = VarGlobal.pro_hallazgogrupo.cod_hgrupo,
                            tip_participante = "E",
                            cod_personal = personal_sel.cod_personal,
                            nom_personal = personal_sel.nom_personal
                        });
                    }
                    break;
                case "TR":
                    VarGlobal.pro_tarea.eje_personal = personal_sel.cod_personal;
                    VarGlobal.pro_tarea.nom_eje_personal = personal_sel.nom_personal;
                    break;
                case "OT":
                    // Only "Colab" appends to the order's staff list; every other role overwrites
                    // the order's own cod_personal and nom_personal.
                    if (s_rol == "Colab")
                    {
                        VarGlobal.pro_orden.lst_lc_pro_orden_personal.Add(new lc_pro_orden_personal
                        {
                            cod_empresa = VarGlobal.pro_orden.cod_empresa,
                            cod_orden = VarGlobal.pro_orden.cod_orden,
                            cod_personal = personal_sel.cod_personal,
                            nom_personal = personal_sel.nom_personal,
                            eml_personal = personal_sel.eml_personal,
                            sincronizado = false,
                            usuario = VarGlobal.cod_usuario,
                            ip = VarGlobal.ip,
                            estado = "A",
                            comando = "INS"
                        });
                    }
                    else
                    {
                        VarGlobal.pro_orden.cod_personal = personal_sel.cod_personal;
                        VarGlobal.pro_orden.nom_personal = personal_sel.nom_personal;
                    }
                    break;
                case "JR":
                    VarGlobal.pro_jornada.cod_personal = personal_sel.cod_personal;
                    VarGlobal.pro_jornada.nom_personal = personal_sel.nom_personal;
                    break;
                case "OC":
                    // OC handles two roles; any role other than "Obs" or "Sup" writes nothing but
                    // still returns to the form.
                    if (s_rol == "Obs")
                    {
                        VarGlobal.pro_roc.cod_evaluador = personal_sel.cod_personal;
                        VarGlobal.pro_roc.nom_evaluador = personal_sel.nom_personal;
                    }
                    else if (s_rol == "Sup")
                    {
                        VarGlobal.pro_roc.cod_supervisor = personal_sel.cod_personal;
                        VarGlobal.pro_roc.nom_supervisor = personal_sel.nom_personal;
                    }
                    break;
                case "AS":
                    // AS handles only "Resp", "PriA" and "SegA"; any other role makes no change.
                    switch (s_rol)
                    {
                        case "Resp":
                            VarGlobal.pro_ias.res_personal = personal_sel.cod_personal;
                            VarGlobal.pro_ias.nom_res_personal = personal_sel.nom_personal;
                            break;
                        case "PriA":
                            VarGlobal.pro_ias.aud_personal = personal_sel.cod_personal;
                            VarGlobal.pro_ias.nom_aud_personal = personal_sel.nom_personal;
                            break;
                        case "SegA":
                            VarGlobal.pro_ias.par_personal = personal_sel.cod_personal;
                            VarGlobal.pro_ias.nom_par_personal = personal_sel.nom_personal;
                            break;
                    }
                    break;
                case "AS-TR":
                    VarGlobal.pro_tarea.eje_personal = personal_sel.cod_personal;
                    VarGlobal.pro_tarea.nom_eje_personal = personal_sel.nom_personal;
                    break;
                case "GR":
                    // Role "Cli" fills the client fields from the staff row; any other role fills
                    // the personal fields.
                    if (s_rol == "Cli")
                    {
                        VarGlobal.pro_recoleccion.cod_cliente = personal_sel.cod_personal;
                        VarGlobal.pro_recoleccion.nom_cliente = personal_sel.nom_personal;
                    }
                    else
                    {
                        VarGlobal.pro_recoleccion.cod_personal = personal_sel.cod_personal;
                        VarGlobal.pro_recoleccion.nom_personal = personal_sel.nom_personal;
                    }
                    break;
            }
            // Runs for every non-null selection, including cases that wrote nothing.
            Retornar();
        }

        private void btnSalir_Clicked(object sender, EventArgs e)
        {
            // VarGlobal is left untouched, so the form reopens with whatever values it already
            // held.
            Retornar();
        }

        // vuelve al formulario que abrió la búsqueda, con lo elegido en VarGlobal
        private void Retornar()
        {
            // Each case pushes a new form instance instead of popping back, so the form rebuilds
            // its screen from VarGlobal. Where the mode varies, it is "N" when the record has no
            // code yet and "B" otherwise.
            switch (s_modulo)
            {
                case "PT":
                    // Only the exact empty string selects "N" here, so a null cod_opt goes to "B".
                    // CT and OB below use IsNullOrEmpty and send null to "N".
                    if (VarGlobal.pro_opt.cod_opt == "")
                    {
                        Navigation.PushAsync(new Procesos.pg_pro_opt_mnt("N") { Title = VarGlobal.pro_opt.titulo });
                    }
                    else
                    {
                        Navigation.PushAsync(new Procesos.pg_pro_opt_mnt("B") { Title = VarGlobal.pro_opt.titulo });
                    }
                    break;
                case "OPT-TR":
                    Navigation.PushAsync(new Procesos.pg_pro_opt_tarea() { Title = VarGlobal.pro_tarea.titulo });
                    break;
                case "OPT-PE":
                    Navigation.PushAsync(new Procesos.pg_pro_opt_personal() { Title = VarGlobal.pro_opt_personal.titulo });
                    break;
                case "IC":
                    Navigation.PushAsync(new Procesos.pg_pro_iperccon_mnt("B") { Title = VarGlobal.pro_iperccon.titulo });
                    break;
                case "VE":
                    // The return form depends on the record's class: "PT" opens the veopets form,
                    // and any other class opens the veoregistro form.
                    if (VarGlobal.pro_veoregistro.cod_veoclase == "PT")
                    {
                        Navigation.PushAsync(new Procesos.pg_pro_veopets_mnt("B") { Title = VarGlobal.pro_veoregistro.titulo });
                    }
                    else
                    {
                        Navigation.PushAsync(new Procesos.pg_pro_veoregistro_mnt("B") { Title = VarGlobal.pro_veoregistro.titulo });
                    }
                    break;
                case "VE-TR":
                    Navigation.PushAsync(new Procesos.pg_pro_veoregistro_tarea() { Title = VarGlobal.pro_tarea.titulo });
                    break;
                case "VM":
                    Navigation.PushAsync(new Procesos.pg_pro_chkregistro_mnt("B") { Title = VarGlobal.pro_chkregistro.titulo });
                    break;
                case "SF":
                    Navigation.PushAsync(new Procesos.pg_pro_saferegistro_mnt("B") { Title = VarGlobal.pro_saferegistro.titulo });
                    break;
                case "TT":
                    Navigation.PushAsync(new Procesos.pg_pro_temperatura_mnt("B") { Title = VarGlobal.pro_temperatura.titulo });
                    break;
                case "CA":
                    Navigation.PushAsync(new Procesos.pg_pro_capacitacion_mnt("B") { Title = VarGlobal.pro_capacitacion.titulo });
                    break;
                case "CT":
                    Navigation.PushAsync(new Procesos.pg_pro_cuestionario_mnt(string.IsNullOrEmpty(VarGlobal.pro_cuestionario.cod_cuestregistro) ? "N" : "B") { Title = VarGlobal.pro_cuestionario.titulo });
                    break;
                case "OB":
                    Navigation.PushAsync(new Procesos.pg_pro_hallazgo_mnt(string.IsNullOrEmpty(VarGlobal.pro_hallazgo.cod_hallazgo) ? "N" : "B") { Title = VarGlobal.pro_hallazgo.titulo });
                    break;
                case "HG":
                    Navigation.PushAsync(new Procesos.pg_pro_hallazgogrupo_mnt("B") { Title = VarGlobal.pro_hallazgogrupo.titulo });
                    break;
                case "TR":
                    Navigation.PushAsync(new Procesos.pg_pro_tarea_mnt("B") { Title = VarGlobal.pro_tarea.ret_titulo });
                    break;
                case "OT":
                    Navigation.PushAsync(new Procesos.pg_pro_orden_mnt("B") { Title = VarGlobal.pro_orden.titulo });
                    break;
                case "JR":
                    // The jornada form is pushed without a title.
                    Navigation.PushAsync(new Procesos.pg_pro_jornada_mnt("B"));
                    break;
                case "OC":
                    if (VarGlobal.pro_roc.cod_roc == "")
                    {
                        Navigation.PushAsync(new Procesos.pg_pro_roc_mnt("N") { Title = VarGlobal.pro_roc.titulo });
                    }
                    else
                    {
                        Navigation.PushAsync(new Procesos.pg_pro_roc_mnt("B") { Title = VarGlobal.pro_roc.titulo });
                    }
                    break;
                case "AS":
                    Navigation.PushAsync(new Procesos.pg_pro_ias_mnt("B") { Title = VarGlobal.pro_ias.titulo });
                    break;
                case "AS-TR":
                    Navigation.PushAsync(new Procesos.pg_pro_ias_tarea("B") { Title = VarGlobal.pro_tarea.titulo });
                    break;
                case "GR":
                    // This branch tests for the role "Rep"; any other role opens the internamiento
                    // form. That includes "Cli", the role tested in the selection step.
                    if (s_rol == "Rep")
                    {
                        Navigation.PushAsync(new Procesos.pg_pro_recoleccion_mnt("B") { Title = VarGlobal.pro_recoleccion.titulo });
                    }
                    else
                    {
                        Navigation.PushAsync(new Procesos.pg_pro_internamiento_mnt("B") { Title = VarGlobal.pro_recoleccion.titulo });
                    }
                    break;
            }
        }

        private void PersonalListView_Refreshing(object sender, EventArgs e)
        {
            // Restores the full list loaded at construction, clearing any search result. The
            // catalog is not reread, and IsRefreshing is reset at once so the refresh indicator
            // stops.
            PersonalListView.ItemsSource = lista_cat_personal;
            PersonalListView.IsRefreshing = false;
        }
    }
}
