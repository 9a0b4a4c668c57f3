/*
 * Contract that LocalDB.Instance resolves through DependencyService to obtain its one connection.
 */
using valrarex.Data.StandarDB;

namespace valrarex.Data.LiteConnection
{
    public interface IDataBase
    {
        LocalDB GetDataBase();
    }
}
