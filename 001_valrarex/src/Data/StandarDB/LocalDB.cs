/*
 * A lazily created, process-wide SQLite connection that exposes one query property per mapped
 * table and buffers added rows until SaveChanges writes them. The first read of Instance gets the
 * connection from the IDataBase implementation registered with DependencyService. The constructor
 * then scans its own LocalTable<> properties and ensures each table exists, writing its own CREATE
 * TABLE when a class marks more than one primary key. Each table property returns a new
 * LocalTable<T>, which reads like a TableQuery<T> but whose Add only appends to a pending list
 * shared by all tables. SaveChanges flushes that list in one transaction with INSERT OR REPLACE
 * and then clears it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using Xamarin.Forms;
using valrarex.Data.LiteConnection;
using valrarex.Data.ORM;

namespace valrarex.Data.StandarDB
{
    public class LocalDB : SQLiteConnection
    {
        /// <summary>
        /// The one shared connection; it stays null until Instance is first read, and the lock in
        /// Instance keeps it to a single object.
        /// </summary>
        private static LocalDB instancia;
        /// <summary>
        /// Lock object used only by Instance; it is separate from l_pendientes, so creating the
        /// connection never waits on a flush.
        /// </summary>
        private static readonly object o_instancia = new object();

        /// <summary>
        /// Rows queued by LocalTable.Add from every table, in the order they were added. Add and
        /// SaveChanges both lock on this list, so queueing and flushing never interleave. The list
        /// mixes entity types; sqlite-net's Insert maps each object by its runtime type.
        /// </summary>
        private readonly List<object> l_pendientes = new List<object>();

        /// <summary>
        /// Every read takes the lock, not only the first, so the null check and the creation happen
        /// as one step across threads.
        /// </summary>
        public static LocalDB Instance
        {
            get
            {
                lock (o_instancia)
                {
                    // If GetDataBase throws, the field stays null and the next read of Instance
                    // tries again.
                    if (instancia == null)
                        instancia = DependencyService.Get<IDataBase>().GetDataBase();
                    return instancia;
                }
            }
        }

        // every table exists from the start: some Data classes delete with plain SQL ("DELETE FROM lc_x")
        public LocalDB(string path) : base(path)
        {
            // Reflection finds this class's public properties of type LocalTable<X> and ensures a
            // table for each X; only the property types are read, and no getter runs. Declaring a
            // property below is therefore what registers a table. GetType() also picks up such
            // properties declared in a subclass.
            foreach (var tabla in GetType().GetProperties().Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(LocalTable<>)))
                Crear(tabla.PropertyType.GetGenericArguments()[0]);
        }

        /// <summary>
        /// Writes every queued row in one transaction and then empties the queue. If any insert
        /// throws, RunInTransaction rolls back and rethrows before Clear runs, so all queued rows
        /// stay for another attempt. The lock is held for the whole flush, so an Add from another
        /// thread waits and lands in the next batch. An empty queue commits an empty transaction.
        /// </summary>
        public void SaveChanges()
        {
            lock (l_pendientes)
            {
                RunInTransaction(() =>
                {
                    foreach (var entidad in l_pendientes)
                        Insert(entidad, "OR REPLACE");
                });
                // The queue is cleared only after a commit succeeds, and still under the lock, so
                // no row added during the flush is dropped.
                l_pendientes.Clear();
            }
        }

        /// <summary>
        /// Each call builds a new wrapper and nothing is cached. Every read of a table property
        /// starts an unfiltered query, so filters chained on one read do not carry over to the
        /// next.
        /// </summary>
        private LocalTable<T> Tabla<T>() where T : new()
        {
            return new LocalTable<T>(this);
        }

        // sqlite-net declares one primary key a table: a class with several [PrimaryKey] gets a composite one
        private void Crear(Type tipo)
        {
            // Names of the properties marked [PrimaryKey], counting inherited markers. These
            // property names are used directly as key column names below.
            var l_claves = tipo.GetProperties().Where(p => p.IsDefined(typeof(PrimaryKeyAttribute), true)).Select(p => p.Name).ToList();
            // With zero or one key, sqlite-net's own CreateTable builds the table.
            if (l_claves.Count < 2)
            {
                CreateTable(tipo);
                return;
            }
            // The sqlite-net mapping supplies the table name and the column list.
            var mapa = GetMapping(tipo);
            // Each column is declared as its quoted name plus a type from Orm.SqlType. The
            // connection's tick settings are passed in, so date and time columns are typed to
            // match how this connection stores them.
            string s_columnas = string.Join(", ", mapa.Columns.Select(c => "\"" + c.Name + "\" " + Orm.SqlType(c, StoreDateTimeAsTicks, StoreTimeSpanAsTicks)));
            string s_claves = string.Join(", ", l_claves.Select(c => "\"" + c + "\""));
            // Example: keys on properties A and B end the statement with PRIMARY KEY ("A", "B"),
            // so only the pair must be unique. IF NOT EXISTS leaves an existing table as it is, so
            // columns added to the class later are not added by this path.
            Execute("CREATE TABLE IF NOT EXISTS \"" + mapa.TableName + "\" (" + s_columnas + ", PRIMARY KEY (" + s_claves + "))");
        }

        /// <summary>
        /// Reads go through the inherited TableQuery&lt;T&gt;. Writes go through Add, which only
        /// queues, so nothing added reaches the file until SaveChanges is called on the connection.
        /// </summary>
        public class LocalTable<T> : TableQuery<T> where T : new()
        {
            /// <summary>
            /// Kept so Add can reach the outer connection's private queue.
            /// </summary>
            private readonly LocalDB db;

            public LocalTable(LocalDB db) : base(db)
            {
                this.db = db;
            }

            /// <summary>
            /// Nothing here checks for duplicates. The same entity added twice is inserted twice,
            /// and OR REPLACE makes the later write win.
            /// </summary>
            public void Add(T entidad)
            {
                lock (db.l_pendientes)
                    db.l_pendientes.Add(entidad);
            }
        }

        //... Tablas
        public LocalTable<lc_acc_empresa> lc_acc_empresa => Tabla<lc_acc_empresa>();
        /// <summary>
        /// Every property in this list returns a fresh LocalTable for its class, and its type
        /// argument is what the constructor's scan uses to create that table.
        /// </summary>
        public LocalTable<lc_acc_menu> lc_acc_menu => Tabla<lc_acc_menu>();
        public LocalTable<lc_acc_parametro> lc_acc_parametro => Tabla<lc_acc_parametro>();
        public LocalTable<lc_acc_unidad> lc_acc_unidad => Tabla<lc_acc_unidad>();
        public LocalTable<lc_acc_unidad_severidadpot> lc_acc_unidad_severidadpot => Tabla<lc_acc_unidad_severidadpot>();
        public LocalTable<lc_acc_unidad_severidadreal> lc_acc_unidad_severidadreal => Tabla<lc_acc_unidad_severidadreal>();
        public LocalTable<lc_acc_unidad_sisgestion> lc_acc_unidad_sisgestion => Tabla<lc_acc_unidad_sisgestion>();
        public LocalTable<lc_acc_unidad_tipoubicacion> lc_acc_unidad_tipoubicacion => Tabla<lc_acc_unidad_tipoubicacion>();
        public LocalTable<lc_acc_usuario> lc_acc_usuario => Tabla<lc_acc_usuario>();
        public LocalTable<lc_aux_area> lc_aux_area => Tabla<lc_aux_area>();
        public LocalTable<lc_aux_capacitaciontipo> lc_aux_capacitaciontipo => Tabla<lc_aux_capacitaciontipo>();
        public LocalTable<lc_aux_cargo> lc_aux_cargo => Tabla<lc_aux_cargo>();
        public LocalTable<lc_aux_estado> lc_aux_estado => Tabla<lc_aux_estado>();
        public LocalTable<lc_aux_incidenteclase> lc_aux_incidenteclase => Tabla<lc_aux_incidenteclase>();
        public LocalTable<lc_aux_incidentetipo> lc_aux_incidentetipo => Tabla<lc_aux_incidentetipo>();
        public LocalTable<lc_aux_pertenencia> lc_aux_pertenencia => Tabla<lc_aux_pertenencia>();
        public LocalTable<lc_aux_tbldetalle> lc_aux_tbldetalle => Tabla<lc_aux_tbldetalle>();
        public LocalTable<lc_cat_actividad> lc_cat_actividad => Tabla<lc_cat_actividad>();
        public LocalTable<lc_cat_actividad_equipotipo> lc_cat_actividad_equipotipo => Tabla<lc_cat_actividad_equipotipo>();
        public LocalTable<lc_cat_actividad_riesgo> lc_cat_actividad_riesgo => Tabla<lc_cat_actividad_riesgo>();
        public LocalTable<lc_cat_chkplantilla> lc_cat_chkplantilla => Tabla<lc_cat_chkplantilla>();
        public LocalTable<lc_cat_chkplantilla_chkcontrol> lc_cat_chkplantilla_chkcontrol => Tabla<lc_cat_chkplantilla_chkcontrol>();
        public LocalTable<lc_cat_compania> lc_cat_compania => Tabla<lc_cat_compania>();
        public LocalTable<lc_cat_comportamiento> lc_cat_comportamiento => Tabla<lc_cat_comportamiento>();
        public LocalTable<lc_cat_cuestionario> lc_cat_cuestionario => Tabla<lc_cat_cuestionario>();
        public LocalTable<lc_cat_cuestionario_item> lc_cat_cuestionario_item => Tabla<lc_cat_cuestionario_item>();
        public LocalTable<lc_cat_curso> lc_cat_curso => Tabla<lc_cat_curso>();
        public LocalTable<lc_cat_equipo> lc_cat_equipo => Tabla<lc_cat_equipo>();
        public LocalTable<lc_cat_indacto> lc_cat_indacto => Tabla<lc_cat_indacto>();
        public LocalTable<lc_cat_inspeccionpre> lc_cat_inspeccionpre => Tabla<lc_cat_inspeccionpre>();
        public LocalTable<lc_cat_labor> lc_cat_labor => Tabla<lc_cat_labor>();
        public LocalTable<lc_cat_listaiper> lc_cat_listaiper => Tabla<lc_cat_listaiper>();
        public LocalTable<lc_cat_lugar> lc_cat_lugar => Tabla<lc_cat_lugar>();
        public LocalTable<lc_cat_misdatos> lc_cat_misdatos => Tabla<lc_cat_misdatos>();
        public LocalTable<lc_cat_ocurrencia> lc_cat_ocurrencia => Tabla<lc_cat_ocurrencia>();
        public LocalTable<lc_cat_ocurrencia_equipotipo> lc_cat_ocurrencia_equipotipo => Tabla<lc_cat_ocurrencia_equipotipo>();
        public LocalTable<lc_cat_ocurrencia_labortipo> lc_cat_ocurrencia_labortipo => Tabla<lc_cat_ocurrencia_labortipo>();
        public LocalTable<lc_cat_ocurrencia_lugartipo> lc_cat_ocurrencia_lugartipo => Tabla<lc_cat_ocurrencia_lugartipo>();
        public LocalTable<lc_cat_ocurrencia_sisgestion> lc_cat_ocurrencia_sisgestion => Tabla<lc_cat_ocurrencia_sisgestion>();
        public LocalTable<lc_cat_peligro> lc_cat_peligro => Tabla<lc_cat_peligro>();
        public LocalTable<lc_cat_personal> lc_cat_personal => Tabla<lc_cat_personal>();
        public LocalTable<lc_cat_pets> lc_cat_pets => Tabla<lc_cat_pets>();
        public LocalTable<lc_cat_pets_paso> lc_cat_pets_paso => Tabla<lc_cat_pets_paso>();
        public LocalTable<lc_cat_residuo> lc_cat_residuo => Tabla<lc_cat_residuo>();
        public LocalTable<lc_cat_riesgo> lc_cat_riesgo => Tabla<lc_cat_riesgo>();
        public LocalTable<lc_cat_ruta> lc_cat_ruta => Tabla<lc_cat_ruta>();
        public LocalTable<lc_cat_safeplantilla> lc_cat_safeplantilla => Tabla<lc_cat_safeplantilla>();
        public LocalTable<lc_cat_safeplantilla_lndetalle> lc_cat_safeplantilla_lndetalle => Tabla<lc_cat_safeplantilla_lndetalle>();
        public LocalTable<lc_cat_veoplantilla> lc_cat_veoplantilla => Tabla<lc_cat_veoplantilla>();
        public LocalTable<lc_cat_veoplantilla_lncontrol> lc_cat_veoplantilla_lncontrol => Tabla<lc_cat_veoplantilla_lncontrol>();
        public LocalTable<lc_cat_veoplantilla_unidad> lc_cat_veoplantilla_unidad => Tabla<lc_cat_veoplantilla_unidad>();
        public LocalTable<lc_glb_hallazgoclase> lc_glb_hallazgoclase => Tabla<lc_glb_hallazgoclase>();
        public LocalTable<lc_glb_inspecciontipo> lc_glb_inspecciontipo => Tabla<lc_glb_inspecciontipo>();
        public LocalTable<lc_glb_tareaflujo> lc_glb_tareaflujo => Tabla<lc_glb_tareaflujo>();
        public LocalTable<lc_glb_tiempo> lc_glb_tiempo => Tabla<lc_glb_tiempo>();
        public LocalTable<lc_pro_avance> lc_pro_avance => Tabla<lc_pro_avance>();
        public LocalTable<lc_pro_capacitacion> lc_pro_capacitacion => Tabla<lc_pro_capacitacion>();
        public LocalTable<lc_pro_capacitacion_personal> lc_pro_capacitacion_personal => Tabla<lc_pro_capacitacion_personal>();
        public LocalTable<lc_pro_chkregistro> lc_pro_chkregistro => Tabla<lc_pro_chkregistro>();
        public LocalTable<lc_pro_chkregistro_chkcontrol> lc_pro_chkregistro_chkcontrol => Tabla<lc_pro_chkregistro_chkcontrol>();
        public LocalTable<lc_pro_coordenada> lc_pro_coordenada => Tabla<lc_pro_coordenada>();
        public LocalTable<lc_pro_cuestionario> lc_pro_cuestionario => Tabla<lc_pro_cuestionario>();
        public LocalTable<lc_pro_cuestionario_evaluador> lc_pro_cuestionario_evaluador => Tabla<lc_pro_cuestionario_evaluador>();
        public LocalTable<lc_pro_cuestionario_item> lc_pro_cuestionario_item => Tabla<lc_pro_cuestionario_item>();
        public LocalTable<lc_pro_elimina> lc_pro_elimina => Tabla<lc_pro_elimina>();
        public LocalTable<lc_pro_estado> lc_pro_estado => Tabla<lc_pro_estado>();
        public LocalTable<lc_pro_evidencia> lc_pro_evidencia => Tabla<lc_pro_evidencia>();
        public LocalTable<lc_pro_hallazgo> lc_pro_hallazgo => Tabla<lc_pro_hallazgo>();
        public LocalTable<lc_pro_hallazgogrupo> lc_pro_hallazgogrupo => Tabla<lc_pro_hallazgogrupo>();
        public LocalTable<lc_pro_ias> lc_pro_ias => Tabla<lc_pro_ias>();
        public LocalTable<lc_pro_ias_acto> lc_pro_ias_acto => Tabla<lc_pro_ias_acto>();
        public LocalTable<lc_pro_ias_indacto> lc_pro_ias_indacto => Tabla<lc_pro_ias_indacto>();
        public LocalTable<lc_pro_incidente> lc_pro_incidente => Tabla<lc_pro_incidente>();
        public LocalTable<lc_pro_incidente_personal> lc_pro_incidente_personal => Tabla<lc_pro_incidente_personal>();
        public LocalTable<lc_pro_inspeccion> lc_pro_inspeccion => Tabla<lc_pro_inspeccion>();
        public LocalTable<lc_pro_iperccon> lc_pro_iperccon => Tabla<lc_pro_iperccon>();
        public LocalTable<lc_pro_iperccon_evalua> lc_pro_iperccon_evalua => Tabla<lc_pro_iperccon_evalua>();
        public LocalTable<lc_pro_iperccon_listaiper> lc_pro_iperccon_listaiper => Tabla<lc_pro_iperccon_listaiper>();
        public LocalTable<lc_pro_iperccon_personal> lc_pro_iperccon_personal => Tabla<lc_pro_iperccon_personal>();
        public LocalTable<lc_pro_iperccon_safestart> lc_pro_iperccon_safestart => Tabla<lc_pro_iperccon_safestart>();
        public LocalTable<lc_pro_jornada> lc_pro_jornada => Tabla<lc_pro_jornada>();
        public LocalTable<lc_pro_opt> lc_pro_opt => Tabla<lc_pro_opt>();
        public LocalTable<lc_pro_opt_paso> lc_pro_opt_paso => Tabla<lc_pro_opt_paso>();
        public LocalTable<lc_pro_opt_personal> lc_pro_opt_personal => Tabla<lc_pro_opt_personal>();
        public LocalTable<lc_pro_opt_tblpregunta> lc_pro_opt_tblpregunta => Tabla<lc_pro_opt_tblpregunta>();
        public LocalTable<lc_pro_orden> lc_pro_orden => Tabla<lc_pro_orden>();
        public LocalTable<lc_pro_orden_actividad> lc_pro_orden_actividad => Tabla<lc_pro_orden_actividad>();
        public LocalTable<lc_pro_orden_personal> lc_pro_orden_personal => Tabla<lc_pro_orden_personal>();
        public LocalTable<lc_pro_orden_ubicacion> lc_pro_orden_ubicacion => Tabla<lc_pro_orden_ubicacion>();
        public LocalTable<lc_pro_participante> lc_pro_participante => Tabla<lc_pro_participante>();
        public LocalTable<lc_pro_recoleccion> lc_pro_recoleccion => Tabla<lc_pro_recoleccion>();
        public LocalTable<lc_pro_recoleccion_residuo> lc_pro_recoleccion_residuo => Tabla<lc_pro_recoleccion_residuo>();
        public LocalTable<lc_pro_roc> lc_pro_roc => Tabla<lc_pro_roc>();
        public LocalTable<lc_pro_roc_comportamiento> lc_pro_roc_comportamiento => Tabla<lc_pro_roc_comportamiento>();
        public LocalTable<lc_pro_roc_detalle> lc_pro_roc_detalle => Tabla<lc_pro_roc_detalle>();
        public LocalTable<lc_pro_saferegistro> lc_pro_saferegistro => Tabla<lc_pro_saferegistro>();
        public LocalTable<lc_pro_saferegistro_lndetalle> lc_pro_saferegistro_lndetalle => Tabla<lc_pro_saferegistro_lndetalle>();
        public LocalTable<lc_pro_tarea> lc_pro_tarea => Tabla<lc_pro_tarea>();
        public LocalTable<lc_pro_temperatura> lc_pro_temperatura => Tabla<lc_pro_temperatura>();
        public LocalTable<lc_pro_veoregistro> lc_pro_veoregistro => Tabla<lc_pro_veoregistro>();
        /// <summary>
        /// Removing a property from this list also stops its table from being created at startup,
        /// and Data classes that delete from it with plain SQL would then find no table.
        /// </summary>
        public LocalTable<lc_pro_veoregistro_lncontrol> lc_pro_veoregistro_lncontrol => Tabla<lc_pro_veoregistro_lncontrol>();
    }
}
