/*
 * Holds the SQLite database file name as a shared constant.
 */
namespace valrarex.Data.LiteConnection
{
    public static class Keys
    {
        public const string DataBaseName = "valrarex.db3";
    }
}
