/*
 * Holds the single locally saved user: App reads it at startup, and Insertar or Actualizar store
 * it, each ending with SaveChanges.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_acc_usuario_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public lc_acc_usuario ListarUno()
        {

            // Returns null on an empty table, which App takes as no saved session and opens the
            // login page.
            return DB.lc_acc_usuario.ToList().FirstOrDefault();
        }

        public void Insertar(lc_acc_usuario entidad)
        {

            DB.lc_acc_usuario.Add(entidad);
            DB.SaveChanges();
        }

        public void Actualizar(lc_acc_usuario entidad)
        {
            // Replace by delete-then-add keyed on cod_usuario, so a second user with the same code
            // does not pile up.
            string v_cod_usuario = entidad.cod_usuario;
            DB.lc_acc_usuario.Delete(x => x.cod_usuario == v_cod_usuario);
            DB.lc_acc_usuario.Add(entidad);
            DB.SaveChanges();
        }
    }
}
