using System;
using System.IO;
using Xamarin.Forms;
using Xunit;
using valrarex.Android.SQLite.LiteConnection;

namespace valrarex.Tests.Data
{
    // una sola base local para todas las pruebas: LocalDB.Instance es un singleton que abre $HOME/Documents/valrarex.db3
    public class BaseLocal
    {
        public BaseLocal()
        {
            // en .NET, SpecialFolder.Personal es $HOME/Documents y sólo se devuelve si existe
            string s_carpeta = Path.Combine(Path.GetTempPath(), "valrarex-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(s_carpeta, "Documents"));
            // Pointing HOME at a new temp folder gives each run an empty database instead of the
            // user's own file.
            Environment.SetEnvironmentVariable("HOME", s_carpeta);
            DependencyService.Register<Connection>();
        }
    }

    /// <summary>
    /// xUnit creates one BaseLocal for the whole collection and runs its tests one at a time.
    /// </summary>
    [CollectionDefinition("BaseLocal")]
    public class BaseLocalColeccion : ICollectionFixture<BaseLocal>
    {
    }
}
