/*
 * Lists jornada rows and saves one by deleting any stored row with the same company, unit and
 * jornada code and then adding the given entity, so a save acts as either an insert or a replace.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_pro_jornada_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_pro_jornada> Listar()
        {

            return DB.lc_pro_jornada.ToList();
        }

        public void Modificar(lc_pro_jornada entidad)
        {
            string v_cod_empresa = entidad.cod_empresa;
            string v_cod_unidad = entidad.cod_unidad;
            string v_cod_jornada = entidad.cod_jornada;
            DB.lc_pro_jornada.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_jornada == v_cod_jornada);
            DB.lc_pro_jornada.Add(entidad);
            DB.SaveChanges();
        }
    }
}
