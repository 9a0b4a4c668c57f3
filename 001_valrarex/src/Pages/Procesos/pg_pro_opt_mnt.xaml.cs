/*
 * Sets up the record editing page and fills VarGlobal.pro_opt according to the command passed in:
 * N starts a new record, B resumes one already held, and M reloads its lists from local data. The
 * constructor then draws the header, evaluated people, location, steps and questions, and computes
 * compliance last, so the record and its lists must be ready before any drawing. The button
 * handlers open a pg_lista choice popup over a fixed list or a catalog group and write both the
 * chosen code and its name onto the record and the matching label.
 */
using valrarex.Pages.Busquedas;
using valrarex.Pages.Popup;
using valrarex.Recursos;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace valrarex.Pages.Procesos;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class pg_pro_opt_mnt : ContentPage
{
    /// <summary>
    /// Static, so the command is shared by every instance and outlives the page; LoadComando may
    /// rewrite it.
    /// </summary>
    public static string s_comando;
    public static string ubicacion;
    public pg_Loading loadingPage = new pg_Loading();

    /// <summary>
    /// LoadComando must run before CargarCabecera, which slices fec_opt, and before the Mostrar
    /// calls, which read the lists that case M loads; CalcularCumplimiento comes last so it counts
    /// the flags as they were set.
    /// </summary>
    public pg_pro_opt_mnt(string comando)
    {


        InitializeComponent();
        OnBackButtonPressed();
        // Hides the navigation bar back arrow for this page.
        NavigationPage.SetHasBackButton(this, false);

        s_comando = comando;
        CargarFontSize();
        LoadComando();
        CargarCabecera();
        MostrarEvaluados();
        MostrarUbicacion();
        MostrarPaso();
        MostrarTblPregunta();
        CalcularCumplimiento();
    }

    /// <summary>
    /// The case is chosen once on entry, so when B rewrites s_comando to M the M branch does not
    /// run in this call.
    /// </summary>
    private void LoadComando()
    {

        var _fecha = dpFecha.Date;
        var _hora = DateTime.Now.TimeOfDay;
        switch (s_comando)
        {
            case "N":

                // Date from dpFecha as dd/MM/yyyy plus the clock's time of day, cut to 19
                // characters: 10 date characters, a space and hh:mm:ss, dropping any fraction of a
                // second; CargarCabecera reads hours at index 11 and minutes at index 14 of this
                // string.
                VarGlobal.pro_opt.fec_opt = (_fecha.ToString("dd/MM/yyyy") + " " + _hora.ToString()).Substring(0, 19);
                VarGlobal.pro_opt.hora = _hora.ToString();
                VarGlobal.pro_opt.cod_empresa = VarGlobal.cod_empresa;
                VarGlobal.pro_opt.cod_unidad = VarGlobal.cod_unidad;
                lbNomEvaluador.Text = VarGlobal.nom_personal;
                lb_cod_personal.Text = VarGlobal.cod_personal;

                var pets = new valrarex.Data.DataLite.lc_cat_pets_Data();
                var lst_pets = pets.ListarUno(new Data.ORM.lc_cat_pets() { cod_empresa = VarGlobal.cod_empresa, cod_pets = VarGlobal.pro_opt.cod_pets.Trim() }).FirstOrDefault();


                var lst_paso = VarGlobal.pro_opt.lst_lc_pro_opt_paso;
                // A new record starts with every step compliant; noa_paso keeps its current value.
                for (int i = 0; i < VarGlobal.pro_opt.lst_lc_pro_opt_paso.Count; i++)
                {
                    lst_paso[i].cum_paso = 1;
                    lst_paso[i].noc_paso = 0;
                }

                break;

            case "B":


                // A 12-character cod_opt is treated as an existing record (M), any other length as
                // a new one (N).
                s_comando = VarGlobal.pro_opt.cod_opt.Length != 12 ? "N" : "M"; //N: Nuevo M: Modificar


                // Falls back to the logged-in person when the record has no evaluator name.
                if (string.IsNullOrEmpty(VarGlobal.pro_opt.nom_evaluador))
                {
                    lbNomEvaluador.Text = VarGlobal.nom_personal;
                    lb_cod_personal.Text = VarGlobal.cod_personal;
                }
                else
                {
                    lbNomEvaluador.Text = VarGlobal.pro_opt.nom_evaluador;
                    lb_cod_personal.Text = VarGlobal.pro_opt.cod_evaluador;
                }

                break;

            case "M": //Modificado - Solo si en un futuro se hace la busqueda desde local

                // Replaces the record's people, step and question lists with the rows stored
                // locally for this record.
                CargarEvaluados();
                CargarPaso();
                CargarTblPregunta();

                break;
        }




    }

    private void CargarFontSize()
    {
        lbFechaLabel.FontSize = VarGlobal.i_etiqueta;
        dpFechaLabel.FontSize = VarGlobal.i_contenido;
        lbHoraLabel.FontSize = VarGlobal.i_etiqueta;
        pkHoraLabel.FontSize = VarGlobal.i_contenido;
        lbMinutoLabel.FontSize = VarGlobal.i_contenido;
        pkMinutoLabel.FontSize = VarGlobal.i_contenido;
        lbTitPets.FontSize = VarGlobal.i_etiqueta;
        lbDesPets.FontSize = VarGlobal.i_contenido;
        lbTitTipoUbicacion.FontSize = VarGlobal.i_etiqueta;
        pkTipoUbicacion.FontSize = VarGlobal.i_contenido;
        lbNomUbicacion.FontSize = VarGlobal.i_contenido;
        lbTitTarObservada.FontSize = VarGlobal.i_etiqueta;
        lbDesTarObservada.FontSize = VarGlobal.i_contenido;
        lbTitTipoTarea.FontSize = VarGlobal.i_etiqueta;
        lbDesTipoTarea.FontSize = VarGlobal.i_contenido;
        lbTitAntecedente.FontSize = VarGlobal.i_etiqueta;
        lbDesAntecedente.FontSize = VarGlobal.i_contenido;
        lbTitNivelRiesgo.FontSize = VarGlobal.i_etiqueta;
        lbDesNivelRiesgo.FontSize = VarGlobal.i_contenido;
        lbTitEvaluador.FontSize = VarGlobal.i_etiqueta;
        lbNomEvaluador.FontSize = VarGlobal.i_contenido;
        lbTitEvaluados.FontSize = VarGlobal.i_etiqueta;
        lbTitTurno.FontSize = VarGlobal.i_etiqueta;
        lbDesTurno.FontSize = VarGlobal.i_contenido;
        lbLinea.FontSize = VarGlobal.i_etiqueta;
        lbTitTblPregunta.FontSize = VarGlobal.i_etiqueta;
    }


    /// <summary>
    /// Steps are filtered on company, unit and record code, while the question and people loaders
    /// below filter on company and record code only.
    /// </summary>
    private void CargarPaso()
    {
        var item = new Data.DataLite.lc_pro_opt_paso_Data();
        var _lst_busqueda = item.Listar().Where(x => x.cod_empresa == VarGlobal.pro_opt.cod_empresa && x.cod_unidad == VarGlobal.pro_opt.cod_unidad && x.cod_opt == VarGlobal.pro_opt.cod_opt).ToList();
        VarGlobal.pro_opt.lst_lc_pro_opt_paso = _lst_busqueda;
    }

    private void CargarTblPregunta()
    {
        var item = new Data.DataLite.lc_pro_opt_tblpregunta_Data();
        var _lst_busqueda = item.Listar().Where(x => x.cod_empresa == VarGlobal.pro_opt.cod_empresa && x.cod_opt == VarGlobal.pro_opt.cod_opt).ToList();
        VarGlobal.pro_opt.lst_lc_pro_opt_tblpregunta = _lst_busqueda;
    }

    private void CargarEvaluados()
    {
        var item = new Data.DataLite.lc_pro_opt_personal_Data();
        var _lst_busqueda = item.Listar().Where(x => x.cod_empresa == VarGlobal.pro_opt.cod_empresa && x.cod_opt == VarGlobal.pro_opt.cod_opt).ToList();
        VarGlobal.pro_opt.lst_lc_pro_opt_personal = _lst_busqueda;
    }

    /// <summary>
    /// Needs fec_opt of at least 16 characters in the layout LoadComando writes, or Substring
    /// throws.
    /// </summary>
    private void CargarCabecera()
    {
        dpFechaLabel.Text = VarGlobal.pro_opt.fec_opt.Substring(0, 10);
        pkHoraLabel.Text = VarGlobal.pro_opt.fec_opt.Substring(11, 2);
        pkMinutoLabel.Text = VarGlobal.pro_opt.fec_opt.Substring(14, 2);
        lbDesTurno.Text = VarGlobal.pro_opt.nom_turno;
        lbDesPets.Text = VarGlobal.pro_opt.nom_pets;
        lbDesTarObservada.Text = VarGlobal.pro_opt.tar_observada;
        lbNomEvaluador.Text = VarGlobal.pro_opt.nom_evaluador;
        lbDesTipoTarea.Text = VarGlobal.pro_opt.nom_tbltipotarea;
        lbDesAntecedente.Text = VarGlobal.pro_opt.nom_tblantecedente;
        lbDesNivelRiesgo.Text = VarGlobal.pro_opt.nom_tblnivelriesgo;
        pkTipoUbicacion.Text = VarGlobal.pro_opt.nom_tipoubicacion;
        lbNomUbicacion.Text = VarGlobal.pro_opt.nom_ubicacion;
    }

    #region

    /// <summary>
    /// Fixed two-choice list; the chosen code goes to cod_turno and its text to nom_turno.
    /// </summary>
    private async void btn_Turno_Clicked(object sender, EventArgs e)
    {
        var lst_mensaje = new List<ent_mensaje>();

        VarGlobal.tit_mensaje = "TURNO";
        lst_mensaje.Add(new ent_mensaje() { cod_mensaje = "D", ico_mensaje = "fas-check", tex_mensaje = "DIA" });
        lst_mensaje.Add(new ent_mensaje() { cod_mensaje = "N", ico_mensaje = "fas-check", tex_mensaje = "NOCHE" });

        pg_lista pg_lista = new pg_lista(lst_mensaje);
        var res = await pg_lista.Show();
        var pasoSelecionado = res;


        if (pasoSelecionado != null)
        {
            VarGlobal.pro_opt.cod_turno = pasoSelecionado;
            VarGlobal.pro_opt.nom_turno = lst_mensaje.Where(x => x.cod_mensaje == pasoSelecionado).FirstOrDefault().tex_mensaje.ToString();
            lbDesTurno.Text = VarGlobal.pro_opt.nom_turno;
        }
    }

    /// <summary>
    /// Choices come from the catalog rows of group PT6 for the current company; the antecedent and
    /// risk level handlers below follow the same pattern with groups PT7 and 003.
    /// </summary>
    private async void btn_TipoTarea_Clicked(object sender, EventArgs e)
    {
        var _lst_lc_aux_tbldetalle = new Data.DataLite.lc_aux_tbldetalle_Data();
        var lst_aux = _lst_lc_aux_tbldetalle.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_tblgrupo == "PT6").ToList();

        var lst_mensaje = new List<ent_mensaje>();
        VarGlobal.tit_mensaje = "TIPO DE TAREA";

        for (int i = 0; i < lst_aux.Count; i++)
        {
            lst_mensaje.Add(new ent_mensaje() { cod_mensaje = lst_aux[i].cod_tbldetalle, ico_mensaje = "fas-check", tex_mensaje = lst_aux[i].nom_tbldetalle });
        }


        pg_lista pg_lista = new pg_lista(lst_mensaje);
        var res = await pg_lista.Show();
        var pasoSelecionado = res;



        if (pasoSelecionado != null)
        {
            VarGlobal.pro_opt.cod_tbltipotarea = pasoSelecionado;
            // The name is looked up in the same catalog rows that built the choices.
            VarGlobal.pro_opt.nom_tbltipotarea = lst_aux.Where(x => x.cod_tbldetalle == pasoSelecionado).FirstOrDefault().nom_tbldetalle.ToString();
            lbDesTipoTarea.Text = VarGlobal.pro_opt.nom_tbltipotarea;
        }
    }

    private async void btn_Antecedente_Clicked(object sender, EventArgs e)
    {
        var _lst_lc_aux_tbldetalle = new Data.DataLite.lc_aux_tbldetalle_Data();
        var lst_aux = _lst_lc_aux_tbldetalle.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_tblgrupo == "PT7").ToList();

        var lst_mensaje = new List<ent_mensaje>();
        VarGlobal.tit_mensaje = "ANTECEDENTES";

        for (int i = 0; i < lst_aux.Count; i++)
        {
            lst_mensaje.Add(new ent_mensaje() { cod_mensaje = lst_aux[i].cod_tbldetalle, ico_mensaje = "fas-check", tex_mensaje = lst_aux[i].nom_tbldetalle });
        }


        pg_lista pg_lista = new pg_lista(lst_mensaje);
        var res = await pg_lista.Show();
        var pasoSelecionado = res;



        if (pasoSelecionado != null)
        {
            VarGlobal.pro_opt.cod_tblantecedente = pasoSelecionado;
            VarGlobal.pro_opt.nom_tblantecedente = lst_aux.Where(x => x.cod_tbldetalle == pasoSelecionado).FirstOrDefault().nom_tbldetalle.ToString();
            lbDesAntecedente.Text = VarGlobal.pro_opt.nom_tblantecedente;
        }


    }

    /// <summary>
    /// The risk level chosen here is also copied into any task CrearTarea builds.
    /// </summary>
    private async void btn_NivelRiesgo_Clicked(object sender, EventArgs e)
    {
        var _lst_lc_aux_tbldetalle = new Data.DataLite.lc_aux_tbldetalle_Data();
        var lst_aux = _lst_lc_aux_tbldetalle.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa && x.cod_tblgrupo == "003").ToList();

        var lst_mensaje = new List<ent_mensaje>();
        VarGlobal.tit_mensaje = "NIVEL DE RIESGO";

        for (int i = 0; i < lst_aux.Count; i++)
        {
            lst_mensaje.Add(new ent_mensaje() { cod_mensaje = lst_aux[i].cod_tbldetalle, ico_mensaje = "fas-check", tex_mensaje = lst_aux[i].nom_tbldetalle });
        }


        pg_lista pg_lista = new pg_lista(lst_mensaje);
        var res = await pg_lista.Show();
        var pasoSelecionado = res;



        if (pasoSelecionado != null)
        {
            VarGlobal.pro_opt.cod_tblnivelriesgo = pasoSelecionado;
            VarGlobal.pro_opt.nom_tblnivelriesgo = lst_aux.Where(x => x.cod_tbldetalle == pasoSelecionado).FirstOrDefault().nom_tbldetalle.ToString();
            lbDesNivelRiesgo.Text = VarGlobal.pro_opt.nom_tblnivelriesgo;
        }
    }

    private void btEvaluador_Clicked(object sender, EventArgs e)
    {
        // PushAsync is not awaited, so the handler returns while the person selection page is
        // still being pushed.
        Navigation.PushAsync(new pg_personal("PT", "OPT_Evaluador", "") { Title = "Seleccionar" });
    }

    #endregion
}
