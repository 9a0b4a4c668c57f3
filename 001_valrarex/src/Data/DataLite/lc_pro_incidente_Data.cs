/*
 * Handles incident rows and their personnel and evidence in the local database. Evidence belongs
 * to an incident when cod_referencia equals cod_incidente and cod_modulo is "IN", so these methods
 * never touch evidence from other modules that shares the code. Modificar and InsertarSinc both
 * delete the incident by key and add it back; only InsertarSinc forces the synchronized flag.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using valrarex.Data.StandarDB;
using valrarex.Data.ORM;

namespace valrarex.Data.DataLite
{
    public class lc_pro_incidente_Data
    {

        private static LocalDB DB = LocalDB.Instance;

        public List<lc_pro_incidente> Listar()
        {

            return DB.lc_pro_incidente.ToList();
        }

        public void Eliminar()
        {
            // Removes every incident row one key at a time; personnel and evidence rows are kept.
            List<lc_pro_incidente> l_datos = Listar();
            for (int i = 0; i < l_datos.Count(); i++)
            {
                string v_cod_empresa = l_datos[i].cod_empresa;
                string v_cod_unidad = l_datos[i].cod_unidad;
                string v_cod_incidente = l_datos[i].cod_incidente;
                DB.lc_pro_incidente.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_incidente == v_cod_incidente);
            }
        }

        public void EliminarUno(lc_pro_incidente entidad, bool b_detalle)
        {
            string v_cod_empresa = entidad.cod_empresa;
            string v_cod_unidad = entidad.cod_unidad;
            string v_cod_incidente = entidad.cod_incidente;
            DB.lc_pro_incidente.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_incidente == v_cod_incidente);
            // When b_detalle is false, personnel and evidence rows stay under the deleted
            // incident's code.
            if (b_detalle)
            {
                DB.lc_pro_incidente_personal.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_incidente == v_cod_incidente);
                DB.lc_pro_evidencia.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_referencia == v_cod_incidente && x.cod_modulo == "IN");
            }
        }

        public void InsertarSinc(lc_pro_incidente entidad)
        {
            string v_cod_empresa = entidad.cod_empresa;
            string v_cod_unidad = entidad.cod_unidad;
            string v_cod_incidente = entidad.cod_incidente;
            DB.lc_pro_incidente.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_incidente == v_cod_incidente);
            // Whatever flag the caller passed, the stored copy is marked synchronized.
            entidad.sincronizado = true;
            DB.lc_pro_incidente.Add(entidad);
            DB.SaveChanges();
        }

        public void Modificar(lc_pro_incidente entidad)
        {
            string v_cod_empresa = entidad.cod_empresa;
            string v_cod_unidad = entidad.cod_unidad;
            string v_cod_incidente = entidad.cod_incidente;
            DB.lc_pro_incidente.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_incidente == v_cod_incidente);
            // Each child list replaces its stored rows only when it has items; an empty list keeps
            // what is already stored. The children's own keys are not overwritten, so they must
            // already carry this incident's company, unit and code.
            if (entidad.lst_lc_pro_incidente_personal.Count > 0)
            {
                DB.lc_pro_incidente_personal.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_incidente == v_cod_incidente);
                for (int i = 0; i < entidad.lst_lc_pro_incidente_personal.Count; i++)
                {
                    DB.lc_pro_incidente_personal.Add(entidad.lst_lc_pro_incidente_personal[i]);
                }
            }
            if (entidad.lst_lc_pro_evidencia.Count > 0)
            {
                DB.lc_pro_evidencia.Delete(x => x.cod_empresa == v_cod_empresa && x.cod_unidad == v_cod_unidad && x.cod_referencia == v_cod_incidente && x.cod_modulo == "IN");
                for (int i = 0; i < entidad.lst_lc_pro_evidencia.Count; i++)
                {
                    // The evidence delete above matched only module "IN", so items added here need
                    // that module to be replaced on the next save.
                    DB.lc_pro_evidencia.Add(entidad.lst_lc_pro_evidencia[i]);
                }
            }
            DB.lc_pro_incidente.Add(entidad);
            DB.SaveChanges();
        }
    }
}
