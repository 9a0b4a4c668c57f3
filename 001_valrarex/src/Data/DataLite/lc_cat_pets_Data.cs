/*
 * Keeps the local lc_cat_pets table through the shared LocalDB reference, with a full read, a
 * clear and a single-row insert. It also has a lookup by the three key fields of a sample entity.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_cat_pets_Data
    {
        private static LocalDB DB = LocalDB.Instance;

        public List<lc_cat_pets> Listar()
        {

            return DB.lc_cat_pets.ToList();
        }

        /// <summary>
        /// Returns the rows whose cod_empresa, cod_unidad and cod_pets equal those of entidad. The
        /// result is a list: empty when there is no match, and longer than one if the key repeats.
        /// </summary>
        public List<lc_cat_pets> ListarUno(lc_cat_pets entidad)
        {

            return DB.lc_cat_pets
                    .Where(x => x.cod_empresa == entidad.cod_empresa
                               && x.cod_unidad == entidad.cod_unidad
                               && x.cod_pets == entidad.cod_pets)
                               .ToList();
        }

        /// <summary>
        /// Loads every row, then deletes each by the same three key fields that ListarUno matches
        /// on.
        /// </summary>
        public void Eliminar()
        {
            List<lc_cat_pets> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_unidad = l_datos[i].cod_unidad;
                string v_cod_pets = l_datos[i].cod_pets;
                DB.lc_cat_pets.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_pets == v_cod_pets);
            }
        }

        public void Insertar(lc_cat_pets entidad)
        {

            DB.lc_cat_pets.Add(entidad);
            DB.SaveChanges();
        }

    }
}
