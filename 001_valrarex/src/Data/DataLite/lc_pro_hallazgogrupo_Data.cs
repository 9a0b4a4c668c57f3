/*
 * Stores finding groups and their participants in the local database, linking each participant to
 * its group by setting cod_referencia to cod_hgrupo. Modificar rewrites a group by deleting it and
 * adding it back. Actualizar moves a group and its participants from a local code to the generated
 * one, and EliminarUno removes both.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_pro_hallazgogrupo_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_pro_hallazgogrupo> Listar()
        {

            return DB.lc_pro_hallazgogrupo.ToList();
        }

        public void EliminarUno(lc_pro_hallazgogrupo entidad)
        {
            string v_cod_empresa = entidad.cod_empresa;
            string v_cod_unidad = entidad.cod_unidad;
            string v_cod_hgrupo = entidad.cod_hgrupo;
            DB.lc_pro_hallazgogrupo.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_hgrupo == v_cod_hgrupo);
            DB.lc_pro_participante.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_referencia == v_cod_hgrupo);
        }

        public void Modificar(lc_pro_hallazgogrupo entidad)
        {
            string v_cod_empresa = entidad.cod_empresa;
            string v_cod_unidad = entidad.cod_unidad;
            string v_cod_hgrupo = entidad.cod_hgrupo;
            DB.lc_pro_hallazgogrupo.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_hgrupo == v_cod_hgrupo);
            // Stored participants are replaced only when the incoming list has items; an empty
            // list leaves the existing participants in place.
            if (entidad.lst_lc_pro_participante.Count > 0)
            {
                DB.lc_pro_participante.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_referencia == v_cod_hgrupo);
                for (int i = 0; i < entidad.lst_lc_pro_participante.Count; i++)
                {
                    // Each participant gets the group code as its reference before it is added, so
                    // rows built without that code still attach to this group.
                    entidad.lst_lc_pro_participante[i].cod_referencia = v_cod_hgrupo;
                    DB.lc_pro_participante.Add(entidad.lst_lc_pro_participante[i]);
                }
            }
            DB.lc_pro_hallazgogrupo.Add(entidad);
            DB.SaveChanges();
        }

        public void Actualizar(lc_pro_hallazgogrupo entidad, string s_cod_original, string s_cod_generado)
        {
            string s_sql = "UPDATE lc_pro_hallazgogrupo " +
                "   SET cod_hgrupo = ?, sincronizado = 1, procesando = 0 " +
                " WHERE cod_empresa = ? " +
                "   And cod_unidad = ? " +
                "   And cod_hgrupo = ? ";
            // Sets the new code and marks the group synchronized and not processing. The next
            // statement handles the participants, which are still matched by the old code, so it
            // must keep using s_cod_original.
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, entidad.cod_unidad, s_cod_original);
            s_sql = "UPDATE lc_pro_participante " +
                "   SET cod_referencia = ? " +
                " WHERE cod_empresa = ? " +
                "   And cod_unidad = ? " +
                "   And cod_referencia = ? ";
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, entidad.cod_unidad, s_cod_original);
        }
    }
}
