/*
 * Lets the user choose a course from the current company's catalog, filter it by title and pass
 * the choice back to the training-process screen. The catalog is read from local data when the
 * page is built and again on pull-to-refresh. Searching filters that list in memory. When the
 * return module code is "CA", choosing a course writes it into the shared training record and then
 * pushes the edit page in mode "B". Exit pushes the same page without changing the record.
 */
using valrarex.Data.DataLite;
using valrarex.Data.ORM;
using valrarex.Recursos;
using Plugin.Iconize;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages.Busquedas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_curso : ContentPage
    {
        /// <summary>
        /// Holds the company's courses sorted by title, so searches filter this list instead of
        /// reading the data again.
        /// </summary>
        public List<lc_cat_curso> lista_cat_curso;
        public pg_curso()
        {
            InitializeComponent();
            NavigationPage.SetHasBackButton(this, false);
            CargarCurso();
        }
        private void CargarCurso()
        {
            var db = new lc_cat_curso_Data();
            lista_cat_curso = db.Listar().Where(x => x.cod_empresa == VarGlobal.cod_empresa).OrderBy(x => x.tit_curso).ToList();
            for (int i = 0; i < lista_cat_curso.Count; i++)
            {
                // Each course takes the current global i_contenido value.
                lista_cat_curso[i].int_contenido = VarGlobal.i_contenido;
            }
            CursoListView.ItemsSource = lista_cat_curso;
        }
        private void btnCurso_Clicked(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(edCurso.Text))
            {
                // Matches a trimmed substring of the title, ignoring case, so "exc" matches
                // "Excel".
                List<lc_cat_curso> data = lista_cat_curso.Where(x => x.tit_curso.ToUpper().Contains(edCurso.Text.Trim().ToUpper())).ToList();
                CursoListView.ItemsSource = data;
            }
            else
            {
                // An empty search shows an error popup and leaves the current list as it is.
                VarGlobal._mensaje = new Popup.pg_mensaje(new Popup.ent_mensaje()
                {
                    tip_mensaje = "ERR",
                    tit_mensaje = "Error de Usuario",
                    tex_mensaje = "Ingrese lo que desea buscar "
                });
                this.Navigation.PushPopupAsync(VarGlobal._mensaje, true);
            }
        }
        private void CursoListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var curso = (sender as ListView).SelectedItem as lc_cat_curso;
            // SelectedItem is null when the selection is cleared.
            if (curso == null)
            {
                return;
            }
            // Only the "CA" return code acts on a choice; any other code ignores it.
            if (VarGlobal.cod_modulo_ret == "CA")
            {
                VarGlobal.pro_capacitacion.cod_curso = curso.cod_curso;
                VarGlobal.pro_capacitacion.tit_curso = curso.tit_curso;
                this.Navigation.PushAsync(new Procesos.pg_pro_capacitacion_mnt("B") { Title = VarGlobal.pro_capacitacion.titulo });
            }
        }

        private void btnSalir_Clicked(object sender, EventArgs e)
        {
            if (VarGlobal.cod_modulo_ret == "CA")
            {
                this.Navigation.PushAsync(new Procesos.pg_pro_capacitacion_mnt("B") { Title = VarGlobal.pro_capacitacion.titulo });
            }
        }

        private void CursoListView_Refreshing(object sender, EventArgs e)
        {
            CargarCurso();
            // The reload runs synchronously, so the refresh spinner stops once the list is
            // rebuilt.
            CursoListView.IsRefreshing = false;
        }
    }
}
