/*
 * Generic storage base in which each instance opens its own SQLiteServices connection for the
 * given app name. Subclasses override the virtual CRUD methods. Every Async method queues its
 * synchronous counterpart with Task.Factory.StartNew, so overriding the sync method also changes
 * the async one.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace RENSAVIA.Shared.SQLite
{
    public abstract class SQLiteEntity<T>
    {
        protected SQLiteServices db;

        public SQLiteEntity(string appName)
        {
            db = new SQLiteServices(appName);
        }

        #region Method
        /// <summary>
        /// Returns null until a subclass overrides it; ToPageList pages whatever this returns.
        /// </summary>
        public virtual IEnumerable<T> GetAll()
        {
            return null;
        }

        public Task<IEnumerable<T>> GetAllAsync()
        {
            return Task.Factory.StartNew(() => GetAll());
        }

        public virtual bool Insert(T entity)
        {
            return false;
        }

        public Task<bool> InsertAsync(T entity)
        {
            return Task.Factory.StartNew(() => Insert(entity));
        }

        public virtual bool Update(T entity)
        {
            return false;
        }

        public Task<bool> UpdateAsync(T entity)
        {
            return Task.Factory.StartNew(() => Update(entity));
        }

        public virtual bool Delete(T entity)
        {
            return false;
        }

        public Task<bool> DeleteAsync(T entity)
        {
            return Task.Factory.StartNew(() => Delete(entity));
        }
        #endregion

        #region Query

        /// <summary>
        /// pageIndex is 1-based: pageIndex 3 with pageSize 10 skips 20 rows and takes rows 21 to
        /// 30. ToList materialises the page before returning it.
        /// </summary>
        public IEnumerable<T> ToPageList(int pageIndex, int pageSize)
        {
            return GetAll().Skip((pageIndex - 1) * pageSize).Take(pageSize).ToList();
        }

        public Task<IEnumerable<T>> ToPageListAsync(int pageIndex, int pageSize)
        {
            return Task.Factory.StartNew(() => ToPageList(pageIndex, pageSize));
        }
        #endregion
    }
}
