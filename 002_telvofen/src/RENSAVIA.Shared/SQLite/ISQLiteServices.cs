using SQLite;

namespace RENSAVIA.Shared.SQLite
{
    /// <summary>
    ///     The app's SQLite database (SQLiteServices).
    /// </summary>
    public interface ISQLiteServices
    {
        /// <summary>
        /// The connection that the table classes query through db.Database.
        /// </summary>
        SQLiteConnection Database { get; }
    }
}
