/*
 * Builds a read-only detail view of the inspection in VarGlobal.pro_hallazgogrupo as caption and
 * value label pairs, including its participants and progress. The findings in the same company and
 * unit whose cod_referencia equals its cod_hgrupo are listed below, with their count in the
 * header. The exit button pops this page off the navigation stack.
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
    // detalle de una inspección (VarGlobal.pro_hallazgogrupo): sus datos, participantes y hallazgos
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_pro_hallazgogrupo_det : ContentPage
    {
        public pg_pro_hallazgogrupo_det()
        {
            InitializeComponent();
            NavigationPage.SetHasBackButton(this, false);
            lc_pro_hallazgogrupo grupo = VarGlobal.pro_hallazgogrupo;
            Agregar("Fecha", grupo.fec_hgrupo);
            Agregar("Título", grupo.tit_hgrupo);
            Agregar("Tipo", grupo.nom_tbltipohgrupo);
            Agregar("Sistema", grupo.nom_sisgestion);
            // After the type, the place, labour and equipment names are joined with no separator,
            // and any null part adds nothing.
            Agregar("Ubicación", grupo.nom_tipoubicacion + ": " + grupo.nom_lugar + grupo.nom_labor + grupo.nom_equipo);
            Agregar("Responsable", grupo.nom_personal);
            // Only participants with tip_participante "E" for this group are joined with commas;
            // with none the value is empty.
            Agregar("Participantes", string.Join(", ", new lc_pro_participante_Data().Listar().Where(x => x.cod_empresa == grupo.cod_empresa && x.cod_unidad == grupo.cod_unidad && x.cod_referencia == grupo.cod_hgrupo && x.tip_participante == "E").Select(x => x.nom_personal)));
            // Progress is rounded to a whole number, so 37.5 shows as "38 %".
            Agregar("Avance", grupo.por_avance.ToString("0") + " %");

            var hallazgos = new lc_pro_hallazgo_Data().Listar().Where(x => x.cod_empresa == grupo.cod_empresa && x.cod_unidad == grupo.cod_unidad && x.cod_referencia == grupo.cod_hgrupo).ToList();
            foreach (var hallazgo in hallazgos)
            {
                hallazgo.titulo = hallazgo.des_hallazgo;
                // The second line of each row is the finding code followed by "NR: " and its risk
                // level.
                hallazgo.nom_modulo = hallazgo.cod_hallazgo + " - NR: " + hallazgo.nom_tblnivelriesgo;
                hallazgo.int_etiqueta = VarGlobal.i_etiqueta;
                hallazgo.int_contenido = VarGlobal.i_contenido;
            }
            lbTitLista.Text = "Hallazgos (" + hallazgos.Count + ")";
            lvDetalle.ItemsSource = hallazgos;
        }

        private void Agregar(string titulo, string valor)
        {
            stDet.Children.Add(new Label { Text = titulo, TextColor = Color.FromHex("#5F6A6A"), FontSize = VarGlobal.i_etiqueta, Margin = new Thickness(0, 5, 0, 0) });
            stDet.Children.Add(new Label { Text = valor, TextColor = Color.Black, FontSize = VarGlobal.i_contenido });
        }

        private async void btn_salir_Clicked(object sender, EventArgs e)
        {
            // This detail page returns by popping, while pg_pro_hallazgo_det opens a new menu
            // page.
            await Navigation.PopAsync();
        }
    }
}
