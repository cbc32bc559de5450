/*
 * Plain row type for the notification table; sqlite-net maps each property to a column, and Id is
 * the primary key.
 */
namespace RENSAVIA.Shared.SQLEntites
{
    public class NotificationEntity
    {
        public int Id { get; set; }

        public string Text { get; set; }

        public bool IsRead { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// The creation date is kept as text, not as a DateTime.
        /// </summary>
        public string CreateDate { get; set; }

        public string UserName { get; set; }
    }
}
