namespace Shared.Commons
{
    /// <summary>
    ///     A row of a loader: its model, and whether the list has not shown it yet (the adapter fades it in once).
    /// </summary>
    public class ItemViewCustom<T>
    {
        /// <summary>
        /// Every new wrapper counts as not yet shown.
        /// </summary>
        public ItemViewCustom(T obj)
        {
            Obj = obj;
            IsNew = true;
        }

        public T Obj { get; set; }

        public bool IsNew { get; set; }
    }
}
