/*
 * Keeps the local copy of collections, their residue rows, and their evidence rows tagged with
 * module "GR". Headers are keyed by company, unit and collection code. Residues are keyed by
 * company and collection code, and evidence by company, unit, cod_referencia and the "GR" module.
 * Modificar rewrites a header and any non-empty child list. Actualizar moves a header and its
 * residues from an original code to a generated one.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_pro_recoleccion_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_pro_recoleccion> Listar()
        {

            return DB.lc_pro_recoleccion.ToList();
        }

        /// <summary>
        /// Removes each stored header by its own key. Residue and evidence rows stay.
        /// </summary>
        public void Eliminar()
        {
            List<lc_pro_recoleccion> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_unidad = l_datos[i].cod_unidad;
                string v_cod_recoleccion = l_datos[i].cod_recoleccion;
                DB.lc_pro_recoleccion.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_recoleccion == v_cod_recoleccion);
            }
        }

        public void EliminarUno(lc_pro_recoleccion entidad)
        {
            string v_cod_empresa = entidad.cod_empresa;
            string v_cod_unidad = entidad.cod_unidad;
            string v_cod_recoleccion = entidad.cod_recoleccion;
            DB.lc_pro_recoleccion.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_recoleccion == v_cod_recoleccion);
            // Residues are matched by company and collection code only, without the unit.
            DB.lc_pro_recoleccion_residuo.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_recoleccion == v_cod_recoleccion);
            // The same evidence table also holds "TR" and "VE" rows, so the "GR" filter limits the
            // delete to this collection's evidence.
            DB.lc_pro_evidencia.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_referencia == v_cod_recoleccion && x.cod_modulo == "GR");
        }

        /// <summary>
        /// Delete-then-add upsert of the header alone, stored as synchronized.
        /// </summary>
        public void InsertarSinc(lc_pro_recoleccion entidad)
        {
            string v_cod_empresa = entidad.cod_empresa;
            string v_cod_unidad = entidad.cod_unidad;
            string v_cod_recoleccion = entidad.cod_recoleccion;
            DB.lc_pro_recoleccion.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_recoleccion == v_cod_recoleccion);
            entidad.sincronizado = true;
            DB.lc_pro_recoleccion.Add(entidad);
            DB.SaveChanges();
        }

        public void Modificar(lc_pro_recoleccion entidad)
        {
            string v_cod_empresa = entidad.cod_empresa;
            string v_cod_unidad = entidad.cod_unidad;
            string v_cod_recoleccion = entidad.cod_recoleccion;
            DB.lc_pro_recoleccion.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_recoleccion == v_cod_recoleccion);
            // A non-empty list replaces the stored children. An empty list leaves them in place,
            // and a null list throws on Count.
            if (entidad.lst_lc_pro_recoleccion_residuo.Count > 0)
            {
                DB.lc_pro_recoleccion_residuo.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_recoleccion == v_cod_recoleccion);
                for (int i = 0; i < entidad.lst_lc_pro_recoleccion_residuo.Count; i++)
                {
                    entidad.lst_lc_pro_recoleccion_residuo[i].cod_recoleccion = v_cod_recoleccion;
                    DB.lc_pro_recoleccion_residuo.Add(entidad.lst_lc_pro_recoleccion_residuo[i]);
                }
            }
            if (entidad.lst_lc_pro_evidencia.Count > 0)
            {
                DB.lc_pro_evidencia.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_referencia == v_cod_recoleccion && x.cod_modulo == "GR");
                for (int i = 0; i < entidad.lst_lc_pro_evidencia.Count; i++)
                {
                    // Only cod_referencia is stamped. Each evidence item must already carry
                    // company, unit and module "GR" to be matched by later deletes.
                    entidad.lst_lc_pro_evidencia[i].cod_referencia = v_cod_recoleccion;
                    DB.lc_pro_evidencia.Add(entidad.lst_lc_pro_evidencia[i]);
                }
            }
            DB.lc_pro_recoleccion.Add(entidad);
            DB.SaveChanges();
        }

        /// <summary>
        /// Renames only header and residue rows, and sets the header to sincronizado 1 and
        /// procesando 0. Example: renaming collection "A" to "B" also moves that company's residues
        /// from "A" to "B".
        /// </summary>
        public void Actualizar(lc_pro_recoleccion entidad, string s_cod_original, string s_cod_generado)
        {
            string s_sql = "UPDATE lc_pro_recoleccion " +
                "   SET cod_recoleccion = ?, sincronizado = 1, procesando = 0 " +
                " WHERE cod_empresa = ? " +
                "   And cod_unidad = ? " +
                "   And cod_recoleccion = ? ";
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, entidad.cod_unidad, s_cod_original);
            s_sql = "UPDATE lc_pro_recoleccion_residuo " +
                "   SET cod_recoleccion = ? " +
                " WHERE cod_empresa = ? " +
                "   And cod_recoleccion = ? ";
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, s_cod_original);
        }
    }
}
