namespace Shared.Commons
{
    /// <summary>
    ///     An item of a spinner whose value is a number.
    /// </summary>
    public class SelectListItem
    {
        public int Value { get; set; }

        public string Text { get; set; }
    }

    /// <summary>
    ///     An item of a spinner whose value is a key.
    /// </summary>
    public class SelectListItem2
    {
        /// <summary>
        /// Key and Text stay null.
        /// </summary>
        public SelectListItem2()
        {
        }

        public SelectListItem2(string key, string text)
        {
            Key = key;
            Text = text;
        }

        public string Key { get; set; }

        public string Text { get; set; }
    }
}
