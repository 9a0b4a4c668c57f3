/*
 * Keeps the local SQLite copy of orders and their activity, personnel and location child rows.
 * Headers are found by company, unit and order code, and children by company and order code.
 * Modificar and InsertarSinc replace a header by deleting it and adding it again, then call
 * SaveChanges. Actualizar uses raw UPDATE statements to move a header and all its children from
 * one order code to another.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_pro_orden_Data
    {

        /// <summary>
        /// Static, so every instance shares the one LocalDB.Instance read when the type is first
        /// used.
        /// </summary>
        private static LocalDB DB = LocalDB.Instance;

        public List<lc_pro_orden> Listar()
        {

            return DB.lc_pro_orden.ToList();
        }

        /// <summary>
        /// Deletes each stored header one at a time by its own company, unit and code. Activity,
        /// personnel and location rows are left as they are.
        /// </summary>
        public void Eliminar()
        {
            List<lc_pro_orden> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_unidad = l_datos[i].cod_unidad;
                string v_cod_orden = l_datos[i].cod_orden;
                DB.lc_pro_orden.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_orden == v_cod_orden);
            }
        }

        public void EliminarUno(lc_pro_orden entidad)
        {
            // The keys are copied into locals, so each delete filter compares fixed strings rather
            // than reading the entity again.
            string v_cod_empresa = entidad.cod_empresa;
            string v_cod_unidad = entidad.cod_unidad;
            string v_cod_orden = entidad.cod_orden;
            DB.lc_pro_orden.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_orden == v_cod_orden);
            // Child rows are matched by company and order code only, so the unit takes no part in
            // their filter.
            DB.lc_pro_orden_actividad.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_orden == v_cod_orden);
            DB.lc_pro_orden_personal.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_orden == v_cod_orden);
            DB.lc_pro_orden_ubicacion.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_orden == v_cod_orden);
        }

        /// <summary>
        /// Upserts the header alone: any stored row with the same key is removed and this entity is
        /// added, flagged as synchronized. Its child lists are not written.
        /// </summary>
        public void InsertarSinc(lc_pro_orden entidad)
        {
            string v_cod_empresa = entidad.cod_empresa;
            string v_cod_unidad = entidad.cod_unidad;
            string v_cod_orden = entidad.cod_orden;
            DB.lc_pro_orden.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_orden == v_cod_orden);
            entidad.sincronizado = true;
            DB.lc_pro_orden.Add(entidad);
            DB.SaveChanges();
        }

        public void Modificar(lc_pro_orden entidad)
        {
            string v_cod_empresa = entidad.cod_empresa;
            string v_cod_unidad = entidad.cod_unidad;
            string v_cod_orden = entidad.cod_orden;
            DB.lc_pro_orden.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_orden == v_cod_orden);
            // A child list replaces the stored children only when it has items. An empty list
            // leaves the order's stored children untouched, and a null list throws on Count.
            if (entidad.lst_lc_pro_orden_actividad.Count > 0)
            {
                DB.lc_pro_orden_actividad.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_orden == v_cod_orden);
                for (int i = 0; i < entidad.lst_lc_pro_orden_actividad.Count; i++)
                {
                    // Stamping the order code makes the added children match the delete filters
                    // used for this order later.
                    entidad.lst_lc_pro_orden_actividad[i].cod_orden = v_cod_orden;
                    DB.lc_pro_orden_actividad.Add(entidad.lst_lc_pro_orden_actividad[i]);
                }
            }
            if (entidad.lst_lc_pro_orden_personal.Count > 0)
            {
                DB.lc_pro_orden_personal.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_orden == v_cod_orden);
                for (int i = 0; i < entidad.lst_lc_pro_orden_personal.Count; i++)
                {
                    entidad.lst_lc_pro_orden_personal[i].cod_orden = v_cod_orden;
                    DB.lc_pro_orden_personal.Add(entidad.lst_lc_pro_orden_personal[i]);
                }
            }
            if (entidad.lst_lc_pro_orden_ubicacion.Count > 0)
            {
                DB.lc_pro_orden_ubicacion.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_orden == v_cod_orden);
                for (int i = 0; i < entidad.lst_lc_pro_orden_ubicacion.Count; i++)
                {
                    entidad.lst_lc_pro_orden_ubicacion[i].cod_orden = v_cod_orden;
                    DB.lc_pro_orden_ubicacion.Add(entidad.lst_lc_pro_orden_ubicacion[i]);
                }
            }
            DB.lc_pro_orden.Add(entidad);
            DB.SaveChanges();
        }

        /// <summary>
        /// Example: with s_cod_original "A" and s_cod_generado "B", the header and every activity,
        /// personnel and location row of order "A" in that company move to "B". Each UPDATE filters
        /// on the original code, so one statement does not change the rows another will match.
        /// </summary>
        public void Actualizar(lc_pro_orden entidad, string s_cod_original, string s_cod_generado)
        {
            string s_sql = "UPDATE lc_pro_orden " +
                "   SET cod_orden = ?, sincronizado = 1, procesando = 0, adj_orden = ? " +
                " WHERE cod_empresa = ? " +
                "   And cod_unidad = ? " +
                "   And cod_orden = ? ";
            // Besides the new code, the header takes adj_orden from the entity, sincronizado 1 and
            // procesando 0.
            DB.Execute(s_sql, s_cod_generado, entidad.adj_orden, entidad.cod_empresa, entidad.cod_unidad, s_cod_original);
            s_sql = "UPDATE lc_pro_orden_actividad " +
                "   SET cod_orden = ? " +
                " WHERE cod_empresa = ? " +
                "   And cod_orden = ? ";
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, s_cod_original);
            s_sql = "UPDATE lc_pro_orden_personal " +
                "   SET cod_orden = ? " +
                " WHERE cod_empresa = ? " +
                "   And cod_orden = ? ";
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, s_cod_original);
            s_sql = "UPDATE lc_pro_orden_ubicacion " +
                "   SET cod_orden = ? " +
                " WHERE cod_empresa = ? " +
                "   And cod_orden = ? ";
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, s_cod_original);
        }
    }
}
