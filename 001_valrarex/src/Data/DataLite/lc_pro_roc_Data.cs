/*
 * Keeps local ROC records with their detail and behaviour rows, all keyed by company, unit and ROC
 * code. Insertar adds the children and header together before one SaveChanges, and ModificarEstado
 * rewrites only the two status flags. Actualizar renames the code across all three tables.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_pro_roc_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_pro_roc> Listar()
        {

            return DB.lc_pro_roc.ToList();
        }

        /// <summary>
        /// Deletes each stored header by its own key. Detail and behaviour rows are left in place.
        /// </summary>
        public void Eliminar()
        {
            List<lc_pro_roc> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_unidad = l_datos[i].cod_unidad;
                string v_cod_roc = l_datos[i].cod_roc;
                DB.lc_pro_roc.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_roc == v_cod_roc);
            }
        }

        public void EliminarUno(lc_pro_roc entidad)
        {
            string v_cod_empresa = entidad.cod_empresa;
            string v_cod_unidad = entidad.cod_unidad;
            string v_cod_roc = entidad.cod_roc;
            DB.lc_pro_roc.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_roc == v_cod_roc);
            // Details and behaviours share the header's full key, so only this ROC's children are
            // removed.
            DB.lc_pro_roc_detalle.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_roc == v_cod_roc);
            DB.lc_pro_roc_comportamiento.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_roc == v_cod_roc);
        }

        /// <summary>
        /// Children are added as given, so each must already carry the header's company, unit and
        /// code to be found by EliminarUno and Actualizar.
        /// </summary>
        public void Insertar(lc_pro_roc entidad)
        {

            for (int i = 0; i < entidad.lst_lc_pro_roc_detalle.Count; i++)
            {
                DB.lc_pro_roc_detalle.Add(entidad.lst_lc_pro_roc_detalle[i]);
            }
            for (int i = 0; i < entidad.lst_lc_pro_roc_comportamiento.Count; i++)
            {
                DB.lc_pro_roc_comportamiento.Add(entidad.lst_lc_pro_roc_comportamiento[i]);
            }
            DB.lc_pro_roc.Add(entidad);
            DB.SaveChanges();
        }

        /// <summary>
        /// Writes procesando and sincronizado exactly as they are set on the entity. Other columns
        /// keep their stored values.
        /// </summary>
        public void ModificarEstado(lc_pro_roc entidad)
        {
            string s_sql = "UPDATE lc_pro_roc " +
                "   SET procesando = ?, sincronizado = ? " +
                " WHERE cod_empresa = ? " +
                "   And cod_unidad = ? " +
                "   And cod_roc = ? ";
            DB.Execute(s_sql, entidad.procesando, entidad.sincronizado, entidad.cod_empresa, entidad.cod_unidad, entidad.cod_roc);
        }

        /// <summary>
        /// Example: renaming ROC "A" to "B" in one company and unit moves the header, details and
        /// behaviours, and sets the header to sincronizado 1, procesando 0.
        /// </summary>
        public void Actualizar(lc_pro_roc entidad, string s_cod_original, string s_cod_generado)
        {
            string s_sql = "UPDATE lc_pro_roc " +
                "   SET cod_roc = ?, sincronizado = 1, procesando = 0 " +
                " WHERE cod_empresa = ? " +
                "   And cod_unidad = ? " +
                "   And cod_roc = ? ";
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, entidad.cod_unidad, s_cod_original);
            s_sql = "UPDATE lc_pro_roc_detalle " +
                "   SET cod_roc = ? " +
                " WHERE cod_empresa = ? " +
                "   And cod_unidad = ? " +
                "   And cod_roc = ? ";
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, entidad.cod_unidad, s_cod_original);
            s_sql = "UPDATE lc_pro_roc_comportamiento " +
                "   SET cod_roc = ? " +
                " WHERE cod_empresa = ? " +
                "   And cod_unidad = ? " +
                "   And cod_roc = ? ";
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, entidad.cod_unidad, s_cod_original);
        }
    }
}
