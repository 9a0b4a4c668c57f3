/*
 * Builds a read-only detail view of the observation held in VarGlobal.pro_hallazgo. Each field
 * becomes a caption label and a value label appended to stDet. The tasks in the same company and
 * unit whose cod_referencia equals the observation's code are listed below, with their count in
 * the list header. Leaving pushes a new MasterDetailPage1 modally, passing "pg_pro_hallazgo_qry",
 * rather than popping this page.
 */
using System;
using System.Linq;
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Recursos;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Procesos
{
    // detalle de una observación (VarGlobal.pro_hallazgo) con sus tareas
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_hallazgo_det : ContentPage
    {
        public pg_pro_hallazgo_det()
        {
            InitializeComponent();
            // The navigation bar's back button is hidden, which leaves btn_salir as the exit this
            // page provides.
            NavigationPage.SetHasBackButton(this, false);
            lc_pro_hallazgo hallazgo = VarGlobal.pro_hallazgo;
            Agregar("Fecha", hallazgo.fec_hallazgo);
            Agregar("Tipo", hallazgo.nom_hallazgoclase);
            Agregar("Sistema", hallazgo.nom_sisgestion);
            Agregar("Descripción", hallazgo.des_hallazgo);
            // Type and place are shown as "type: place"; a null on either side just leaves that
            // side empty in the concatenation.
            Agregar("Ubicación", hallazgo.nom_tipoubicacion + ": " + hallazgo.nom_ubicacion);
            Agregar("Nivel de Riesgo", hallazgo.nom_tblnivelriesgo);
            Agregar("Riesgo", hallazgo.nom_riesgo);
            Agregar("Reportado por", hallazgo.nom_personal);
            Agregar("Sincronizado", hallazgo.sincronizado ? "Sí" : "No");

            // All tasks are read from local storage and filtered in memory by company, unit and a
            // cod_referencia equal to the observation code.
            var tareas = new lc_pro_tarea_Data().Listar().Where(x => x.cod_empresa == hallazgo.cod_empresa && x.cod_unidad == hallazgo.cod_unidad && x.cod_referencia == hallazgo.cod_hallazgo).ToList();
            foreach (var tarea in tareas)
            {
                tarea.titulo = tarea.des_tarea;
                // The second line of each row reads as task code, a dash, the executor's name, and
                // fin_tarea in brackets.
                tarea.nom_modulo = tarea.cod_tarea + " - " + tarea.nom_eje_personal + " (" + tarea.fin_tarea + ")";
                tarea.int_etiqueta = VarGlobal.i_etiqueta;
                tarea.int_contenido = VarGlobal.i_contenido;
            }
            lbTitLista.Text = "Tareas (" + tareas.Count + ")";
            lvDetalle.ItemsSource = tareas;
        }

        private void Agregar(string titulo, string valor)
        {
            // Each call adds a pair: a grey caption with a top margin of 5 that separates it from
            // the previous pair, then the black value, sized from the global label and content
            // sizes.
            stDet.Children.Add(new Label { Text = titulo, TextColor = Color.FromHex("#5F6A6A"), FontSize = VarGlobal.i_etiqueta, Margin = new Thickness(0, 5, 0, 0) });
            stDet.Children.Add(new Label { Text = valor, TextColor = Color.Black, FontSize = VarGlobal.i_contenido });
        }

        private async void btn_salir_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushModalAsync(new MasterMenu.MasterDetailPage1("pg_pro_hallazgo_qry"));
        }
    }
}
