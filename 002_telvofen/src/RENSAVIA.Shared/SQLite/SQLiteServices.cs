/*
 * Opens one SQLite file per app name in the personal folder, creates the notification table, and
 * exposes the connection and per-table row counts. The per-table helpers all go through Count,
 * which reports failure as -1.
 */
using SQLite;
using System;
using System.IO;
using RENSAVIA.Shared.SQLEntites;

namespace RENSAVIA.Shared.SQLite
{
    public class SQLiteServices : ISQLiteServices
    {
        /// <summary>
        /// {0} takes the app name, so "Agent" gives dbsqlnet_Agent.db.
        /// </summary>
        private const string DATABASENAME_FOMAT = "dbsqlnet_{0}.db";

        public const string TABLE_MESSAGE_CHAT = "MessageEntity";
        public const string TABLE_CONTACT = "ContactEntity";
        public const string TABLE_MESSAGE_RECENT = "MessageRecentEntity";

        public const string TABLE_NOTIFICATION = nameof(NotificationEntity);

        private SQLiteConnection _db;
        private readonly string AppName;

        public SQLiteServices(string appName)
        {
            AppName = appName;
            if (_db == null)
            {
                CreateDatabase();
            }
        }

        private void CreateDatabase()
        {
            var documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            var fileName = string.Format(DATABASENAME_FOMAT, AppName);
            var path = Path.Combine(documentsPath, fileName);

            // The second argument makes sqlite-net store DateTime values as ticks.
            _db = new SQLiteConnection(path, true);

            // Table-creation errors are swallowed, so the connection stays open even if the table
            // could not be created.
            try
            {
                CreateDatabase(path);
            }
            catch (Exception)
            {

            }
        }

        private void CreateDatabase(string path)
        {
            // ImplicitPK makes the property named Id the primary key. CreateTable keeps an
            // existing table and adds any missing columns.
            _db.CreateTable<NotificationEntity>(CreateFlags.ImplicitPK);
        }

        public int Count(string tableName)
        {
            try
            {
                // Doubling embedded quotes keeps the name one quoted identifier, so a"b becomes
                // "a""b".
                string sql = string.Format("SELECT Count(1) FROM \"{0}\"", tableName.Replace("\"", "\"\""));
                return _db.ExecuteScalar<int>(sql);
            }
            catch (Exception ex)
            {
                // -1 marks a failed query, such as a missing table, and cannot be confused with an
                // empty table's 0.
                return -1;
            }
        }

        public int CountContact()
        {
            return Count(TABLE_CONTACT);
        }

        public int CountMessage()
        {
            return Count(TABLE_MESSAGE_CHAT);
        }

        public int CountMessageRecent()
        {
            return Count(TABLE_MESSAGE_RECENT);
        }

        public int CountNotification()
        {
            return Count(TABLE_NOTIFICATION);
        }

        /// <summary>
        /// Setting this replaces the connection for every caller sharing this instance.
        /// </summary>
        public SQLiteConnection Database
        {
            get
            {
                return _db;
            }
            set
            {
                _db = value;
            }
        }

    }
}
