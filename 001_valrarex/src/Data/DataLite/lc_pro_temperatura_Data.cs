/*
 * Keeps local temperature readings keyed by company, unit and an integer number, with no child
 * rows. Readings are added, replaced by delete-then-add, deleted one at a time or all together,
 * and renumbered through one UPDATE that also marks them synchronized.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_pro_temperatura_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_pro_temperatura> Listar()
        {

            return DB.lc_pro_temperatura.ToList();
        }

        /// <summary>
        /// Deletes each stored reading by its own company, unit and number.
        /// </summary>
        public void Eliminar()
        {
            List<lc_pro_temperatura> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_unidad = l_datos[i].cod_unidad;
                int v_num_temperatura = l_datos[i].num_temperatura;
                DB.lc_pro_temperatura.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.num_temperatura == v_num_temperatura);
            }
        }

        public void EliminarUno(lc_pro_temperatura entidad)
        {
            string v_cod_empresa = entidad.cod_empresa;
            string v_cod_unidad = entidad.cod_unidad;
            int v_num_temperatura = entidad.num_temperatura;
            DB.lc_pro_temperatura.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.num_temperatura == v_num_temperatura);
        }

        public void Insertar(lc_pro_temperatura entidad)
        {

            DB.lc_pro_temperatura.Add(entidad);
            DB.SaveChanges();
        }

        /// <summary>
        /// Replaces the stored reading with the same key by this entity, which is then written by
        /// SaveChanges.
        /// </summary>
        public void Modificar(lc_pro_temperatura entidad)
        {
            string v_cod_empresa = entidad.cod_empresa;
            string v_cod_unidad = entidad.cod_unidad;
            int v_num_temperatura = entidad.num_temperatura;
            DB.lc_pro_temperatura.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.num_temperatura == v_num_temperatura);
            DB.lc_pro_temperatura.Add(entidad);
            DB.SaveChanges();
        }

        /// <summary>
        /// Example: reading 5 of a company and unit becomes reading 12, with sincronizado 1 and
        /// procesando 0. Only the temperature table is touched.
        /// </summary>
        public void Actualizar(lc_pro_temperatura entidad, int i_num_original, int i_num_generado)
        {
            string s_sql = "UPDATE lc_pro_temperatura " +
                "   SET num_temperatura = ?, sincronizado = 1, procesando = 0 " +
                " WHERE cod_empresa = ? " +
                "   And cod_unidad = ? " +
                "   And num_temperatura = ? ";
            DB.Execute(s_sql, i_num_generado, entidad.cod_empresa, entidad.cod_unidad, i_num_original);
        }
    }
}
