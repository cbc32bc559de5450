// Stand-in for Mono.Android's Android.Database namespace: the observer adapters tell of changes, and the cursor
// interface content queries answer with.
namespace Android.Database
{
    /// <summary>
    /// Internal here; public in Mono.Android.
    /// </summary>
    abstract class DataSetObserver : Java.Lang.Object
    {
        public virtual void OnChanged()
        {
        }

        public virtual void OnInvalidated()
        {
        }
    }

    public interface ICursor : Java.Lang.IJavaObject
    {
        bool MoveToFirst();
        int GetColumnIndexOrThrow(string columnName);
        string GetString(int columnIndex);
        void Close();
    }
}
