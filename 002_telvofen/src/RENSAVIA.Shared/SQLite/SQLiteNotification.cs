/*
 * Stores notifications through the sqlite-net connection in db.Database and filters them per user
 * by UserName. Most methods turn exceptions into null, false or 0, so failure shows only in the
 * return value. The Async variants queue the sync call as a task.
 */
using RENSAVIA.Shared.SQLEntites;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SQLite;

namespace RENSAVIA.Shared.SQLite
{
    public class SQLiteNotification : SQLiteEntity<NotificationEntity>, ISQLiteNotification
    {
        public SQLiteNotification(string AppName) : base(AppName)
        {
        }

        /// <summary>
        /// Get throws when no row has this key, so a missing id and a database error both give
        /// null.
        /// </summary>
        public NotificationEntity GetById(int id)
        {
            try
            {
                return db.Database.Get<NotificationEntity>(id);
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// This is an overload, not an override of the parameterless GetAll, so the inherited
        /// GetAllAsync() and ToPageList do not use it. Only SQLiteException is caught here.
        /// </summary>
        public IEnumerable<NotificationEntity> GetAll(string userName)
        {
            try
            {
                return db.Database.Table<NotificationEntity>().Where(x => x.UserName == userName).ToList();
            }
            catch (SQLiteException ex)
            {
                return null;
            }
        }

        public Task<IEnumerable<NotificationEntity>> GetAllAsync(string userName)
        {
            return Task.Factory.StartNew(() => GetAll(userName));
        }

        public override bool Insert(NotificationEntity entity)
        {
            try
            {
                db.Database.Insert(entity);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// sqlite-net wraps InsertAll in one transaction by default, so on failure none of the list
        /// is kept.
        /// </summary>
        public bool InsertAll(List<NotificationEntity> entities)
        {
            try
            {
                db.Database.InsertAll(entities);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        public Task<bool> InsertAllAsync(List<NotificationEntity> entities)
        {
            return Task.Factory.StartNew(() => InsertAll(entities));
        }

        /// <summary>
        /// Matches the row by primary key and discards the affected-row count, so true also comes
        /// back when no row has that Id.
        /// </summary>
        public override bool Update(NotificationEntity entity)
        {
            try
            {
                db.Database.Update(entity);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        public override bool Delete(NotificationEntity entity)
        {
            try
            {
                db.Database.Delete(entity);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Empties the table for every user, not just one.
        /// </summary>
        public bool DeleteAll()
        {
            try
            {
                db.Database.DeleteAll<NotificationEntity>();
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        public Task<bool> DeleteAllAsync()
        {
            return Task.Factory.StartNew(() => DeleteAll());
        }

        /// <summary>
        /// Returns the row count of the notification table, or -1 if counting fails: with 5 rows it
        /// returns 5.
        /// </summary>
        public int GetNewId()
        {
            return db.CountNotification();
        }

        /// <summary>
        /// sqlite-net stores IsRead as an integer, and SQLite applies the column's numeric affinity
        /// to the quoted '0', so unread rows match. nameof yields sqlite-net's default table name.
        /// An error returns 0, the same as having no unread items.
        /// </summary>
        public int GetItemNotRead(string userName)
        {
            try
            {
                string sql = @"SELECT Count(*) FROM {0} WHERE IsRead = '0' AND UserName=?";
                return db.Database.ExecuteScalar<int>(string.Format(sql, nameof(NotificationEntity)), userName);
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        public Task<int> GetItemNotReadAsync(string userName)
        {
            return Task.Factory.StartNew(() => GetItemNotRead(userName));
        }

        /// <summary>
        /// Returns the user's row with the highest Id, or null if there is none. There is no try
        /// here, so a database error faults the returned task.
        /// </summary>
        public Task<NotificationEntity> GetLastRow(string userName)
        {
            return Task.Factory.StartNew(() => db.Database.Table<NotificationEntity>().Where(x => x.UserName == userName).OrderByDescending(y => y.Id).FirstOrDefault());
        }
    }
}
