/*
 * Reads, inserts and deletes evidence rows in the shared local database. EliminarOrigen clears
 * every evidence row attached to one parent, matched by company, unit and reference code.
 * EliminarTodo empties the table through raw SQL.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_pro_evidencia_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_pro_evidencia> Listar()
        {

            return DB.lc_pro_evidencia.ToList();
        }

        public void EliminarTodo()
        {
            string s_sql = "DELETE FROM lc_pro_evidencia ";
            DB.Execute(s_sql);
        }

        public void EliminarOrigen(lc_pro_evidencia entidad)
        {
            string v_cod_empresa = entidad.cod_empresa;
            string v_cod_unidad = entidad.cod_unidad;
            string v_cod_referencia = entidad.cod_referencia;
            // Matching uses the reference only, not the module, so evidence from any module whose
            // reference code equals this one is removed.
            DB.lc_pro_evidencia.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_referencia == v_cod_referencia);
        }

        public void Insertar(lc_pro_evidencia entidad)
        {

            DB.lc_pro_evidencia.Add(entidad);
            DB.SaveChanges();
        }
    }
}
