/*
 * Stores OPT headers in the local database with three child tables: paso, personal and
 * tblpregunta. Insertar handles a new OPT: it defaults cer_opt, stamps the OPT code on every child
 * and adds all of them. Modificar replaces the header and every non-empty child list without
 * changing child codes, and EliminarUno removes all four tables' rows. Actualizar renames the
 * header and children from the local code to the generated one. paso rows are keyed by company,
 * unit and code; the other two child tables by company and code only.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_pro_opt_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_pro_opt> Listar()
        {

            return DB.lc_pro_opt.ToList();
        }

        public void Eliminar()
        {
            // Deletes all headers row by row; children are left in place.
            List<lc_pro_opt> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_unidad = l_datos[i].cod_unidad;
                string v_cod_opt = l_datos[i].cod_opt;
                DB.lc_pro_opt.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_opt == v_cod_opt);
            }
        }

        public void EliminarUno(lc_pro_opt entidad)
        {
            string v_cod_empresa = entidad.cod_empresa;
            string v_cod_unidad = entidad.cod_unidad;
            string v_cod_opt = entidad.cod_opt;
            // Children are removed along with the header. Matching on personal and tblpregunta
            // ignores unit, so same-code rows in other units of the company are deleted too.
            DB.lc_pro_opt.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_opt == v_cod_opt);
            DB.lc_pro_opt_paso.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_opt == v_cod_opt);
            DB.lc_pro_opt_personal.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_opt == v_cod_opt);
            DB.lc_pro_opt_tblpregunta.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_opt == v_cod_opt);
        }

        // los pasos, evaluados y preguntas se arman en memoria sin código: quedan con el del OPT; un OPT nuevo queda abierto
        public void Insertar(lc_pro_opt entidad)
        {
            // Null and empty both become "N"; any other value passed in is kept.
            if (string.IsNullOrEmpty(entidad.cer_opt))
            {
                entidad.cer_opt = "N";
            }
            // No delete comes before these adds, so inserting an OPT whose code already has stored
            // children adds to them. Only cod_opt is set here; company and unit come from each
            // child as built.
            for (int i = 0; i < entidad.lst_lc_pro_opt_paso.Count; i++)
            {
                entidad.lst_lc_pro_opt_paso[i].cod_opt = entidad.cod_opt;
                DB.lc_pro_opt_paso.Add(entidad.lst_lc_pro_opt_paso[i]);
            }
            for (int i = 0; i < entidad.lst_lc_pro_opt_personal.Count; i++)
            {
                entidad.lst_lc_pro_opt_personal[i].cod_opt = entidad.cod_opt;
                DB.lc_pro_opt_personal.Add(entidad.lst_lc_pro_opt_personal[i]);
            }
            for (int i = 0; i < entidad.lst_lc_pro_opt_tblpregunta.Count; i++)
            {
                entidad.lst_lc_pro_opt_tblpregunta[i].cod_opt = entidad.cod_opt;
                DB.lc_pro_opt_tblpregunta.Add(entidad.lst_lc_pro_opt_tblpregunta[i]);
            }
            // The header is added after its children, and all of them are saved with one
            // SaveChanges call.
            DB.lc_pro_opt.Add(entidad);
            DB.SaveChanges();
        }

        public void Modificar(lc_pro_opt entidad)
        {
            string v_cod_empresa = entidad.cod_empresa;
            string v_cod_unidad = entidad.cod_unidad;
            string v_cod_opt = entidad.cod_opt;
            DB.lc_pro_opt.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_opt == v_cod_opt);
            // Unlike Insertar, this method adds children with their codes as given, so they must
            // already carry the OPT's company, unit and code. An empty list keeps the stored rows.
            if (entidad.lst_lc_pro_opt_paso.Count > 0)
            {
                DB.lc_pro_opt_paso.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_opt == v_cod_opt);
                for (int i = 0; i < entidad.lst_lc_pro_opt_paso.Count; i++)
                {
                    DB.lc_pro_opt_paso.Add(entidad.lst_lc_pro_opt_paso[i]);
                }
            }
            if (entidad.lst_lc_pro_opt_personal.Count > 0)
            {
                DB.lc_pro_opt_personal.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_opt == v_cod_opt);
                for (int i = 0; i < entidad.lst_lc_pro_opt_personal.Count; i++)
                {
                    DB.lc_pro_opt_personal.Add(entidad.lst_lc_pro_opt_personal[i]);
                }
            }
            if (entidad.lst_lc_pro_opt_tblpregunta.Count > 0)
            {
                DB.lc_pro_opt_tblpregunta.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_opt == v_cod_opt);
                for (int i = 0; i < entidad.lst_lc_pro_opt_tblpregunta.Count; i++)
                {
                    DB.lc_pro_opt_tblpregunta.Add(entidad.lst_lc_pro_opt_tblpregunta[i]);
                }
            }
            DB.lc_pro_opt.Add(entidad);
            DB.SaveChanges();
        }

        public void Actualizar(lc_pro_opt entidad, string s_cod_original, string s_cod_generado)
        {
            string s_sql = "UPDATE lc_pro_opt " +
                "   SET cod_opt = ?, sincronizado = 1, procesando = 0 " +
                " WHERE cod_empresa = ? " +
                "   And cod_unidad = ? " +
                "   And cod_opt = ? ";
            // The header gets the new code and is marked synchronized and not processing.
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, entidad.cod_unidad, s_cod_original);
            s_sql = "UPDATE lc_pro_opt_paso " +
                "   SET cod_opt = ? " +
                " WHERE cod_empresa = ? " +
                "   And cod_unidad = ? " +
                "   And cod_opt = ? ";
            // paso rows match by company, unit and the old code; personal and tblpregunta below
            // match by company and old code only. For example, with old "A" and new "B", all three
            // child tables move from A to B.
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, entidad.cod_unidad, s_cod_original);
            s_sql = "UPDATE lc_pro_opt_personal " +
                "   SET cod_opt = ? " +
                " WHERE cod_empresa = ? " +
                "   And cod_opt = ? ";
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, s_cod_original);
            s_sql = "UPDATE lc_pro_opt_tblpregunta " +
                "   SET cod_opt = ? " +
                " WHERE cod_empresa = ? " +
                "   And cod_opt = ? ";
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, s_cod_original);
        }
    }
}
