/*
 * Keeps finding rows and their dependants in the local database. Participants, coordinates and
 * evidence link to a finding when cod_referencia equals cod_hallazgo. Deletion can cascade to
 * those children, and ModificarEstado sets only the processing and synchronized flags. Actualizar
 * swaps a locally assigned code for the generated one, rewriting the header and its participant
 * and coordinate links so they keep pointing at the same finding.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_pro_hallazgo_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_pro_hallazgo> Listar()
        {

            return DB.lc_pro_hallazgo.ToList();
        }

        public void Eliminar()
        {
            // Every row is listed first and then each one is deleted by its three-part key, so the
            // table ends empty while child rows stay.
            List<lc_pro_hallazgo> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_unidad = l_datos[i].cod_unidad;
                string v_cod_hallazgo = l_datos[i].cod_hallazgo;
                DB.lc_pro_hallazgo.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_hallazgo == v_cod_hallazgo);
            }
        }

        public void EliminarUno(lc_pro_hallazgo entidad, bool b_detalle)
        {
            string v_cod_empresa = entidad.cod_empresa;
            string v_cod_unidad = entidad.cod_unidad;
            string v_cod_hallazgo = entidad.cod_hallazgo;
            DB.lc_pro_hallazgo.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_hallazgo == v_cod_hallazgo);
            // When b_detalle is false, only the finding row is deleted, and its participants,
            // coordinates and evidence remain under the old reference.
            if (b_detalle)
            {
                DB.lc_pro_participante.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_referencia == v_cod_hallazgo);
                DB.lc_pro_coordenada.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_referencia == v_cod_hallazgo);
                DB.lc_pro_evidencia.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_referencia == v_cod_hallazgo);
            }
        }

        public void ModificarEstado(lc_pro_hallazgo entidad)
        {
            string s_sql = "UPDATE lc_pro_hallazgo " +
                "   SET procesando = ?, sincronizado = ? " +
                " WHERE cod_empresa = ? " +
                "   And cod_unidad = ? " +
                "   And cod_hallazgo = ? ";
            // Arguments bind to the ? marks in order: the two flags first, then company, unit and
            // code.
            DB.Execute(s_sql, entidad.procesando, entidad.sincronizado, entidad.cod_empresa, entidad.cod_unidad, entidad.cod_hallazgo);
        }

        public void Actualizar(lc_pro_hallazgo entidad, string s_cod_original, string s_cod_generado)
        {
            string s_sql = "UPDATE lc_pro_hallazgo " +
                "   SET cod_hallazgo = ?, sincronizado = 1, procesando = 0 " +
                " WHERE cod_empresa = ? " +
                "   And cod_unidad = ? " +
                "   And cod_hallazgo = ? ";
            // Renaming the header also marks the row synchronized and not processing. For example,
            // with original "A" and generated "B", the finding keyed A becomes B, and the two
            // updates below move the participant and coordinate rows that reference A over to B.
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, entidad.cod_unidad, s_cod_original);
            s_sql = "UPDATE lc_pro_participante " +
                "   SET cod_referencia = ? " +
                " WHERE cod_empresa = ? " +
                "   And cod_unidad = ? " +
                "   And cod_referencia = ? ";
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, entidad.cod_unidad, s_cod_original);
            s_sql = "UPDATE lc_pro_coordenada " +
                "   SET cod_referencia = ? " +
                " WHERE cod_empresa = ? " +
                "   And cod_unidad = ? " +
                "   And cod_referencia = ? ";
            DB.Execute(s_sql, s_cod_generado, entidad.cod_empresa, entidad.cod_unidad, s_cod_original);
        }
    }
}
