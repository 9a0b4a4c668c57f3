/*
 * Manages locally recorded checklist entries with their control rows and coordinates: Insertar and
 * Modificar write the group, Eliminar and EliminarUno remove rows, and Actualizar renames a local
 * code to a generated one. Control rows share the entry's company and cod_chkregistro, and
 * coordinates point at it through cod_referencia.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_pro_chkregistro_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_pro_chkregistro> Listar()
        {

            return DB.lc_pro_chkregistro.ToList();
        }

        public void Eliminar()
        {
            List<lc_pro_chkregistro> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                // Eliminar deletes only parent rows; control and coordinate rows are left in
                // place.
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_unidad = l_datos[i].cod_unidad;
                string v_cod_chkregistro = l_datos[i].cod_chkregistro;
                DB.lc_pro_chkregistro.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_chkregistro == v_cod_chkregistro);
            }
        }

        public void EliminarUno(lc_pro_chkregistro entidad)
        {
            string v_cod_empresa = entidad.cod_empresa;
            string v_cod_unidad = entidad.cod_unidad;
            string v_cod_chkregistro = entidad.cod_chkregistro;
            // Parent by full key, controls by company and code without unit, coordinates by
            // company, unit and cod_referencia.
            DB.lc_pro_chkregistro.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_chkregistro == v_cod_chkregistro);
            DB.lc_pro_chkregistro_chkcontrol.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_chkregistro == v_cod_chkregistro);
            DB.lc_pro_coordenada.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_referencia == v_cod_chkregistro);
        }

        public void Insertar(lc_pro_chkregistro entidad)
        {
            // A null cer_chkregistro is stored as "N"; any other value is kept.
            entidad.cer_chkregistro = entidad.cer_chkregistro ?? "N";

            for (int i = 0; i < entidad.lst_lc_pro_chkregistro_chkcontrol.Count; i++)
            {
                // Each control row is stamped with the parent's code so it links to this entry
                // whatever code it carried; coordinates are added unchanged.
                entidad.lst_lc_pro_chkregistro_chkcontrol[i].cod_chkregistro = entidad.cod_chkregistro;
                DB.lc_pro_chkregistro_chkcontrol.Add(entidad.lst_lc_pro_chkregistro_chkcontrol[i]);
            }
            for (int i = 0; i < entidad.lst_lc_pro_coordenada.Count; i++)
            {
                DB.lc_pro_coordenada.Add(entidad.lst_lc_pro_coordenada[i]);
            }
            DB.lc_pro_chkregistro.Add(entidad);
            DB.SaveChanges();
        }

        public void Modificar(lc_pro_chkregistro entidad)
        {
            string v_cod_empresa = entidad.cod_empresa;
            string v_cod_unidad = entidad.cod_unidad;
            string v_cod_chkregistro = entidad.cod_chkregistro;
            // Modificar is delete-and-add: the parent is removed here and re-added at the end.
            DB.lc_pro_chkregistro.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_chkregistro == v_cod_chkregistro);
            // An empty control list keeps the stored controls; only a non-empty list replaces
            // them, and these rows are not restamped with the parent code.
            if (entidad.lst_lc_pro_chkregistro_chkcontrol.Count > 0)
            {
                DB.lc_pro_chkregistro_chkcontrol.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_chkregistro == v_cod_chkregistro);
                for (int i = 0; i < entidad.lst_lc_pro_chkregistro_chkcontrol.Count; i++)
                {
                    DB.lc_pro_chkregistro_chkcontrol.Add(entidad.lst_lc_pro_chkregistro_chkcontrol[i]);
                }
            }
            // Same rule for coordinates: with none supplied, the entry's existing coordinates
            // stay.
            if (entidad.lst_lc_pro_coordenada.Count > 0)
            {
                DB.lc_pro_coordenada.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_referencia == v_cod_chkregistro);
                for (int i = 0; i < entidad.lst_lc_pro_coordenada.Count; i++)
                {
                    DB.lc_pro_coordenada.Add(entidad.lst_lc_pro_coordenada[i]);
                }
            }
            DB.lc_pro_chkregistro.Add(entidad);
            DB.SaveChanges();
        }

        public void Actualizar(lc_pro_chkregistro entidad, string s_cod_original, string s_cod_generado)
        {
            // Three updates move one entry from s_cod_original to s_cod_generado: the parent also
            // gets sincronizado 1 and procesando 0, controls match without unit, coordinates by
            // cod_referencia. E.g. "A1" to "B7" relinks every child of A1.
            string s_sql = "UPDATE lc_pro_chkregistro " +
                "   SET cod_chkregistro = ?, sincronizado = 1, procesando = 0 " +
                " WHERE cod_empresa = ? " +
                "   And cod_unidad = ? " +
                "   And cod_chkregistro = ? ";
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, entidad.cod_unidad, s_cod_original);
            s_sql = "UPDATE lc_pro_chkregistro_chkcontrol " +
                "   SET cod_chkregistro = ? " +
                " WHERE cod_empresa = ? " +
                "   And cod_chkregistro = ? ";
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, s_cod_original);
            s_sql = "UPDATE lc_pro_coordenada " +
                "   SET cod_referencia = ? " +
                " WHERE cod_empresa = ? " +
                "   And cod_unidad = ? " +
                "   And cod_referencia = ? ";
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, entidad.cod_unidad, s_cod_original);
        }
    }
}
