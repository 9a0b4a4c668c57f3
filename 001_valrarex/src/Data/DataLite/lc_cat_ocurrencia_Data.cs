/*
 * Keeps the local lc_cat_ocurrencia catalog table through the shared LocalDB object, with methods
 * to read all of it, clear it row by row, add one entry at a time, and run three filtered reads.
 * Each filtered read joins the catalog to its sisgestion link table and to one of the lugartipo,
 * labortipo or equipotipo link tables.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_cat_ocurrencia_Data
    {

        /// <summary>
        /// Static, so LocalDB.Instance is read once, when the class is first used, and every
        /// instance of this class works through that one reference.
        /// </summary>
        private static LocalDB DB = LocalDB.Instance;

        public List<lc_cat_ocurrencia> Listar()
        {

            return DB.lc_cat_ocurrencia.ToList();
        }

        /// <summary>
        /// Loads the whole table first and then issues one Delete per loaded row, matched on
        /// cod_empresa plus cod_ocurrencia. An empty table makes no calls, and a key pair that
        /// appears twice finds nothing on its second pass.
        /// </summary>
        public void Eliminar()
        {
            List<lc_cat_ocurrencia> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                // The keys are copied into locals, so each predicate captures plain strings for
                // this iteration.
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_ocurrencia = l_datos[i].cod_ocurrencia;
                DB.lc_cat_ocurrencia.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_ocurrencia == v_cod_ocurrencia);
            }
        }

        public void Insertar(lc_cat_ocurrencia entidad)
        {

            DB.lc_cat_ocurrencia.Add(entidad);
            DB.SaveChanges();
        }

        /// <summary>
        /// Returns catalog rows of company s_emp and type s_tip that are linked both to s_sis and
        /// to s_lug. DISTINCT returns one copy of a row even when a link table holds the same key
        /// twice and the join repeats it.
        /// </summary>
        public List<lc_cat_ocurrencia> ListarLugarTipo(string s_emp, string s_tip, string s_sis, string s_lug)
        {
            string s_sql = "SELECT DISTINCT C.* " +
                "FROM lc_cat_ocurrencia C " +
                "   INNER JOIN lc_cat_ocurrencia_sisgestion S " +
                "       ON C.cod_empresa = S.cod_empresa And C.cod_ocurrencia = S.cod_ocurrencia " +
                "   INNER JOIN lc_cat_ocurrencia_lugartipo T " +
                "       ON C.cod_empresa = T.cod_empresa And C.cod_ocurrencia = T.cod_ocurrencia" +
                " WHERE C.cod_empresa = ? " +
                "   And C.cod_tbltipo = ? " +
                "   And S.cod_sisgestion = ? " +
                "   And T.cod_lugartipo = ? ";
            // The four values bind to the ? placeholders in order; a null argument is sent as an
            // empty string.
            return DB.Query<lc_cat_ocurrencia>(s_sql, s_emp ?? "", s_tip ?? "", s_sis ?? "", s_lug ?? "").ToList();
        }

        /// <summary>
        /// Same joins and filters as ListarLugarTipo, with the labortipo link table and s_lab in
        /// place of lugartipo.
        /// </summary>
        public List<lc_cat_ocurrencia> ListarLaborTipo(string s_emp, string s_tip, string s_sis, string s_lab)
        {
            string s_sql = "SELECT DISTINCT C.* " +
                "FROM lc_cat_ocurrencia C " +
                "   INNER JOIN lc_cat_ocurrencia_sisgestion S " +
                "       ON C.cod_empresa = S.cod_empresa And C.cod_ocurrencia = S.cod_ocurrencia " +
                "   INNER JOIN lc_cat_ocurrencia_labortipo T " +
                "       ON C.cod_empresa = T.cod_empresa And C.cod_ocurrencia = T.cod_ocurrencia" +
                " WHERE C.cod_empresa = ? " +
                "   And C.cod_tbltipo = ? " +
                "   And S.cod_sisgestion = ? " +
                "   And T.cod_labortipo = ? ";
            return DB.Query<lc_cat_ocurrencia>(s_sql, s_emp ?? "", s_tip ?? "", s_sis ?? "", s_lab ?? "").ToList();
        }

        /// <summary>
        /// Same again, filtering through the equipotipo link table on s_equ.
        /// </summary>
        public List<lc_cat_ocurrencia> ListarEquipoTipo(string s_emp, string s_tip, string s_sis, string s_equ)
        {
            string s_sql = "SELECT DISTINCT C.* " +
                "FROM lc_cat_ocurrencia C " +
                "   INNER JOIN lc_cat_ocurrencia_sisgestion S " +
                "       ON C.cod_empresa = S.cod_empresa And C.cod_ocurrencia = S.cod_ocurrencia " +
                "   INNER JOIN lc_cat_ocurrencia_equipotipo T " +
                "       ON C.cod_empresa = T.cod_empresa And C.cod_ocurrencia = T.cod_ocurrencia" +
                " WHERE C.cod_empresa = ? " +
                "   And C.cod_tbltipo = ? " +
                "   And S.cod_sisgestion = ? " +
                "   And T.cod_equipotipo = ? ";
            return DB.Query<lc_cat_ocurrencia>(s_sql, s_emp ?? "", s_tip ?? "", s_sis ?? "", s_equ ?? "").ToList();
        }

    }
}
