/*
 * Stores inspection rows in the local database together with their participants, which link
 * through cod_referencia equal to cod_inspeccion. Modificar replaces the inspection, and its
 * participants when the list has items, by deleting and adding. EliminarUno removes the inspection
 * with its participants. Actualizar moves the inspection to the generated code and repoints the
 * module "IP" findings that refer to it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_pro_inspeccion_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_pro_inspeccion> Listar()
        {

            return DB.lc_pro_inspeccion.ToList();
        }

        public void Eliminar()
        {
            // Deletes every inspection row by row; participants stay.
            List<lc_pro_inspeccion> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_unidad = l_datos[i].cod_unidad;
                string v_cod_inspeccion = l_datos[i].cod_inspeccion;
                DB.lc_pro_inspeccion.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_inspeccion == v_cod_inspeccion);
            }
        }

        public void EliminarUno(lc_pro_inspeccion entidad)
        {
            string v_cod_empresa = entidad.cod_empresa;
            string v_cod_unidad = entidad.cod_unidad;
            string v_cod_inspeccion = entidad.cod_inspeccion;
            DB.lc_pro_inspeccion.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_inspeccion == v_cod_inspeccion);
            DB.lc_pro_participante.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_referencia == v_cod_inspeccion);
        }

        public void Modificar(lc_pro_inspeccion entidad)
        {
            string v_cod_empresa = entidad.cod_empresa;
            string v_cod_unidad = entidad.cod_unidad;
            string v_cod_inspeccion = entidad.cod_inspeccion;
            DB.lc_pro_inspeccion.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_inspeccion == v_cod_inspeccion);
            if (entidad.lst_lc_pro_participante.Count > 0)
            {
                // Participants are added as given, without their reference being set, so each one
                // must already hold cod_inspeccion for later deletes to find it.
                DB.lc_pro_participante.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_referencia == v_cod_inspeccion);
                for (int i = 0; i < entidad.lst_lc_pro_participante.Count; i++)
                {
                    DB.lc_pro_participante.Add(entidad.lst_lc_pro_participante[i]);
                }
            }
            // The header is added last, after its children, and a single SaveChanges call follows.
            DB.lc_pro_inspeccion.Add(entidad);
            DB.SaveChanges();
        }

        // el código que da la subida pasa a la inspección y a sus hallazgos, que suben después
        public void Actualizar(lc_pro_inspeccion entidad, string s_cod_original, string s_cod_generado)
        {
            // Only the code changes here; unlike the other Actualizar methods, no synchronized or
            // processing flag is set. Findings are matched by company, unit, module "IP" and the
            // old code. For example, with old "A" and new "B", every IP finding that references A
            // moves to B.
            string s_sql = "UPDATE lc_pro_inspeccion " +
                "   SET cod_inspeccion = ? " +
                " WHERE cod_empresa = ? " +
                "   And cod_unidad = ? " +
                "   And cod_inspeccion = ? ";
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, entidad.cod_unidad, s_cod_original);
            s_sql = "UPDATE lc_pro_hallazgo " +
                "   SET cod_referencia = ? " +
                " WHERE cod_empresa = ? " +
                "   And cod_unidad = ? " +
                "   And cod_modulo = 'IP' " +
                "   And cod_referencia = ? ";
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, entidad.cod_unidad, s_cod_original);
        }
    }
}
