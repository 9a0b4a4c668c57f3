/*
 * Keeps lc_pro_iperccon headers in the local database together with four child tables: evalua,
 * safestart, personal and listaiper. Each child table links by company and cod_iperccon, without
 * unit. Modificar rebuilds the header and every non-empty child list, and ModificarCabecera
 * rewrites the header alone. InsertarSinc stores a header marked synchronized, and ModificarEstado
 * changes only the processing and synchronized flags. After upload, Actualizar renames the header
 * and all four child tables from the local code to the generated one and records the attachment
 * value.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_pro_iperccon_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_pro_iperccon> Listar()
        {

            return DB.lc_pro_iperccon.ToList();
        }

        public void Eliminar()
        {
            // Deletes every header by its full key, one at a time; child tables are not emptied.
            List<lc_pro_iperccon> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_unidad = l_datos[i].cod_unidad;
                string v_cod_iperccon = l_datos[i].cod_iperccon;
                DB.lc_pro_iperccon.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_iperccon == v_cod_iperccon);
            }
        }

        public void EliminarUno(lc_pro_iperccon entidad)
        {
            string v_cod_empresa = entidad.cod_empresa;
            string v_cod_unidad = entidad.cod_unidad;
            string v_cod_iperccon = entidad.cod_iperccon;
            DB.lc_pro_iperccon.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_iperccon == v_cod_iperccon);
            // Children are matched by company and code only, so rows with this code in another
            // unit of the same company are deleted too.
            DB.lc_pro_iperccon_evalua.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_iperccon == v_cod_iperccon);
            DB.lc_pro_iperccon_safestart.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_iperccon == v_cod_iperccon);
            DB.lc_pro_iperccon_personal.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_iperccon == v_cod_iperccon);
            DB.lc_pro_iperccon_listaiper.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_iperccon == v_cod_iperccon);
        }

        public void InsertarSinc(lc_pro_iperccon entidad)
        {
            string v_cod_empresa = entidad.cod_empresa;
            string v_cod_unidad = entidad.cod_unidad;
            string v_cod_iperccon = entidad.cod_iperccon;
            DB.lc_pro_iperccon.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_iperccon == v_cod_iperccon);
            // The caller's flag is overwritten so the stored row always reads as synchronized;
            // existing children are left as they are.
            entidad.sincronizado = true;
            DB.lc_pro_iperccon.Add(entidad);
            DB.SaveChanges();
        }

        // Graba la cabecera y reemplaza las listas cargadas; los hijos toman la clave de la cabecera
        public void Modificar(lc_pro_iperccon entidad)
        {
            string v_cod_empresa = entidad.cod_empresa;
            string v_cod_unidad = entidad.cod_unidad;
            string v_cod_iperccon = entidad.cod_iperccon;
            DB.lc_pro_iperccon.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_iperccon == v_cod_iperccon);
            // Each child list is handled on its own. When it has items, all stored rows for that
            // company and code are deleted and the list is added with the header's company and
            // code; when it is empty, the stored rows remain. For example, 2 evalua items and 0
            // personal items replace the evalua rows and keep the personal ones.
            if (entidad.lst_lc_pro_iperccon_evalua.Count > 0)
            {
                DB.lc_pro_iperccon_evalua.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_iperccon == v_cod_iperccon);
                for (int i = 0; i < entidad.lst_lc_pro_iperccon_evalua.Count; i++)
                {
                    // Company and code are written onto each item so that the bulk delete above
                    // and a later Actualizar find it by those keys.
                    entidad.lst_lc_pro_iperccon_evalua[i].cod_empresa = v_cod_empresa;
                    entidad.lst_lc_pro_iperccon_evalua[i].cod_iperccon = v_cod_iperccon;
                    DB.lc_pro_iperccon_evalua.Add(entidad.lst_lc_pro_iperccon_evalua[i]);
                }
            }
            if (entidad.lst_lc_pro_iperccon_safestart.Count > 0)
            {
                DB.lc_pro_iperccon_safestart.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_iperccon == v_cod_iperccon);
                for (int i = 0; i < entidad.lst_lc_pro_iperccon_safestart.Count; i++)
                {
                    entidad.lst_lc_pro_iperccon_safestart[i].cod_empresa = v_cod_empresa;
                    entidad.lst_lc_pro_iperccon_safestart[i].cod_iperccon = v_cod_iperccon;
                    DB.lc_pro_iperccon_safestart.Add(entidad.lst_lc_pro_iperccon_safestart[i]);
                }
            }
            if (entidad.lst_lc_pro_iperccon_personal.Count > 0)
            {
                DB.lc_pro_iperccon_personal.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_iperccon == v_cod_iperccon);
                for (int i = 0; i < entidad.lst_lc_pro_iperccon_personal.Count; i++)
                {
                    entidad.lst_lc_pro_iperccon_personal[i].cod_empresa = v_cod_empresa;
                    entidad.lst_lc_pro_iperccon_personal[i].cod_iperccon = v_cod_iperccon;
                    DB.lc_pro_iperccon_personal.Add(entidad.lst_lc_pro_iperccon_personal[i]);
                }
            }
            if (entidad.lst_lc_pro_iperccon_listaiper.Count > 0)
            {
                DB.lc_pro_iperccon_listaiper.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_iperccon == v_cod_iperccon);
                for (int i = 0; i < entidad.lst_lc_pro_iperccon_listaiper.Count; i++)
                {
                    entidad.lst_lc_pro_iperccon_listaiper[i].cod_empresa = v_cod_empresa;
                    entidad.lst_lc_pro_iperccon_listaiper[i].cod_iperccon = v_cod_iperccon;
                    DB.lc_pro_iperccon_listaiper.Add(entidad.lst_lc_pro_iperccon_listaiper[i]);
                }
            }
            // The header goes in last, after the children, with one SaveChanges call at the end.
            DB.lc_pro_iperccon.Add(entidad);
            DB.SaveChanges();
        }

        public void ModificarEstado(lc_pro_iperccon entidad)
        {
            string s_sql = "UPDATE lc_pro_iperccon " +
                "   SET procesando = ?, sincronizado = ? " +
                " WHERE cod_empresa = ? " +
                "   And cod_unidad = ? " +
                "   And cod_iperccon = ? ";
            // Parameters follow the ? marks in order: procesando and sincronizado, then company,
            // unit and code. Nothing else in the row changes.
            DB.Execute(s_sql, entidad.procesando, entidad.sincronizado, entidad.cod_empresa, entidad.cod_unidad, entidad.cod_iperccon);
        }

        public void ModificarCabecera(lc_pro_iperccon entidad)
        {
            string v_cod_empresa = entidad.cod_empresa;
            string v_cod_unidad = entidad.cod_unidad;
            string v_cod_iperccon = entidad.cod_iperccon;
            // Rewrites only the header; no child table is touched, so the children stay stored as
            // they are.
            DB.lc_pro_iperccon.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_iperccon == v_cod_iperccon);
            DB.lc_pro_iperccon.Add(entidad);
            DB.SaveChanges();
        }

        public void Actualizar(lc_pro_iperccon entidad, string s_cod_original, string s_cod_generado)
        {
            string s_sql = "UPDATE lc_pro_iperccon " +
                "   SET cod_iperccon = ?, sincronizado = 1, procesando = 0, adj_iperccon = ? " +
                " WHERE cod_empresa = ? " +
                "   And cod_unidad = ? " +
                "   And cod_iperccon = ? ";
            // Besides the new code and the flags, adj_iperccon is taken from the entity, so the
            // caller must set it beforehand. It binds as the second parameter, ahead of the key
            // values.
            DB.Execute(s_sql, s_cod_generado, entidad.adj_iperccon, entidad.cod_empresa, entidad.cod_unidad, s_cod_original);
            s_sql = "UPDATE lc_pro_iperccon_evalua " +
                "   SET cod_iperccon = ? " +
                " WHERE cod_empresa = ? " +
                "   And cod_iperccon = ? ";
            // Each child update matches company and the old code. For example, with old "A" and
            // new "B", every evalua, safestart, personal and listaiper row of that company moves
            // from A to B, across all units.
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, s_cod_original);
            s_sql = "UPDATE lc_pro_iperccon_safestart " +
                "   SET cod_iperccon = ? " +
                " WHERE cod_empresa = ? " +
                "   And cod_iperccon = ? ";
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, s_cod_original);
            s_sql = "UPDATE lc_pro_iperccon_personal " +
                "   SET cod_iperccon = ? " +
                " WHERE cod_empresa = ? " +
                "   And cod_iperccon = ? ";
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, s_cod_original);
            s_sql = "UPDATE lc_pro_iperccon_listaiper " +
                "   SET cod_iperccon = ? " +
                " WHERE cod_empresa = ? " +
                "   And cod_iperccon = ? ";
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, s_cod_original);
        }
    }
}
