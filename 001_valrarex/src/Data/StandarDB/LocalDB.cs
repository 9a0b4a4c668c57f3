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
        private static LocalDB instancia;
        private static readonly object o_instancia = new object();

        private readonly List<object> l_pendientes = new List<object>();
        private readonly HashSet<Type> l_creadas = new HashSet<Type>();

        public static LocalDB Instance
        {
            get
            {
                lock (o_instancia)
                {
                    if (instancia == null)
                        instancia = DependencyService.Get<IDataBase>().GetDataBase();
                    return instancia;
                }
            }
        }

        public LocalDB(string path) : base(path)
        {
        }

        public void SaveChanges()
        {
            lock (l_pendientes)
            {
                RunInTransaction(() =>
                {
                    foreach (var entidad in l_pendientes)
                        Insert(entidad, "OR REPLACE");
                });
                l_pendientes.Clear();
            }
        }

        private LocalTable<T> Tabla<T>() where T : new()
        {
            lock (l_creadas)
            {
                if (l_creadas.Add(typeof(T)))
                    Crear<T>();
            }
            return new LocalTable<T>(this);
        }

        // sqlite-net declares one primary key a table: a class with several [PrimaryKey] gets a composite one
        private void Crear<T>()
        {
            var l_claves = typeof(T).GetProperties().Where(p => p.IsDefined(typeof(PrimaryKeyAttribute), true)).Select(p => p.Name).ToList();
            if (l_claves.Count < 2)
            {
                CreateTable<T>();
                return;
            }
            var mapa = GetMapping<T>();
            string s_columnas = string.Join(", ", mapa.Columns.Select(c => "\"" + c.Name + "\" " + Orm.SqlType(c, StoreDateTimeAsTicks, StoreTimeSpanAsTicks)));
            string s_claves = string.Join(", ", l_claves.Select(c => "\"" + c + "\""));
            Execute("CREATE TABLE IF NOT EXISTS \"" + mapa.TableName + "\" (" + s_columnas + ", PRIMARY KEY (" + s_claves + "))");
        }

        public class LocalTable<T> : TableQuery<T> where T : new()
        {
            private readonly LocalDB db;

            public LocalTable(LocalDB db) : base(db)
            {
                this.db = db;
            }

            public void Add(T entidad)
            {
                lock (db.l_pendientes)
                    db.l_pendientes.Add(entidad);
            }
        }

        //... Tablas
        public LocalTable<lc_cat_ocurrencia> lc_cat_ocurrencia => Tabla<lc_cat_ocurrencia>();
    }
}
