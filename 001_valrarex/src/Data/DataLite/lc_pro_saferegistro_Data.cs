/*
 * Keeps local safety records and their detail lines, both keyed by company, unit and record code.
 * Insertar writes the lines and header before one SaveChanges, and ModificarEstado updates only
 * the status flags. Actualizar moves the header and lines from one code to another.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_pro_saferegistro_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_pro_saferegistro> Listar()
        {

            return DB.lc_pro_saferegistro.ToList();
        }

        public void EliminarUno(lc_pro_saferegistro entidad)
        {
            string v_cod_empresa = entidad.cod_empresa;
            string v_cod_unidad = entidad.cod_unidad;
            string v_cod_saferegistro = entidad.cod_saferegistro;
            DB.lc_pro_saferegistro.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_saferegistro == v_cod_saferegistro);
            // Lines are matched on the full key, so only this record's lines are removed.
            DB.lc_pro_saferegistro_lndetalle.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_saferegistro == v_cod_saferegistro);
        }

        public void Insertar(lc_pro_saferegistro entidad)
        {

            for (int i = 0; i < entidad.lst_lc_pro_saferegistro_lndetalle.Count; i++)
            {
                // Only the record code is stamped. Company and unit must already be set on each
                // line for EliminarUno and Actualizar to find it.
                entidad.lst_lc_pro_saferegistro_lndetalle[i].cod_saferegistro = entidad.cod_saferegistro;
                DB.lc_pro_saferegistro_lndetalle.Add(entidad.lst_lc_pro_saferegistro_lndetalle[i]);
            }
            DB.lc_pro_saferegistro.Add(entidad);
            DB.SaveChanges();
        }

        /// <summary>
        /// Takes procesando and sincronizado from the entity as they stand and changes no other
        /// column.
        /// </summary>
        public void ModificarEstado(lc_pro_saferegistro entidad)
        {
            string s_sql = "UPDATE lc_pro_saferegistro " +
                "   SET procesando = ?, sincronizado = ? " +
                " WHERE cod_empresa = ? " +
                "   And cod_unidad = ? " +
                "   And cod_saferegistro = ? ";
            DB.Execute(s_sql, entidad.procesando, entidad.sincronizado, entidad.cod_empresa, entidad.cod_unidad, entidad.cod_saferegistro);
        }

        /// <summary>
        /// Both UPDATEs filter on s_cod_original, so the lines follow the header to s_cod_generado.
        /// The header is also set to sincronizado 1 and procesando 0.
        /// </summary>
        public void Actualizar(lc_pro_saferegistro entidad, string s_cod_original, string s_cod_generado)
        {
            string s_sql = "UPDATE lc_pro_saferegistro " +
                "   SET cod_saferegistro = ?, sincronizado = 1, procesando = 0 " +
                " WHERE cod_empresa = ? " +
                "   And cod_unidad = ? " +
                "   And cod_saferegistro = ? ";
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, entidad.cod_unidad, s_cod_original);
            s_sql = "UPDATE lc_pro_saferegistro_lndetalle " +
                "   SET cod_saferegistro = ? " +
                " WHERE cod_empresa = ? " +
                "   And cod_unidad = ? " +
                "   And cod_saferegistro = ? ";
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, entidad.cod_unidad, s_cod_original);
        }
    }
}
