/*
 * Lists what the notification store offers: lookup by id, the rows, unread count and latest row of
 * a user, bulk insert, single update, deleting all rows, and GetNewId. Only GetById and GetNewId
 * are synchronous.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RENSAVIA.Shared.SQLEntites;

namespace RENSAVIA.Shared.SQLite
{
    /// <summary>
    ///     The notifications kept on the phone (SQLiteNotification).
    /// </summary>
    public interface ISQLiteNotification
    {
        NotificationEntity GetById(int id);

        Task<IEnumerable<NotificationEntity>> GetAllAsync(string userName);

        Task<bool> InsertAllAsync(List<NotificationEntity> entities);

        Task<bool> UpdateAsync(NotificationEntity entity);

        Task<bool> DeleteAllAsync();

        int GetNewId();

        Task<int> GetItemNotReadAsync(string userName);

        Task<NotificationEntity> GetLastRow(string userName);
    }
}
