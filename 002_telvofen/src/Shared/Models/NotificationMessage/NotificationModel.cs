/*
 * Builds a display model from a stored notification entity. It keeps the entity itself and turns
 * its creation-date text into a local DateTime and a relative-time label through
 * Commons.RelativeTime.
 */
using RENSAVIA.Shared.SQLEntites;
using Core.App.Domain;
using Shared.Helper;
using System;

namespace Shared.Models.NotificationMessage
{
    using Commons = Shared.Helper.Commons;
    public class NotificationModel
    {
        public NotificationModel()
        {

        }
        /// <summary>
        /// Expects a non-null item. Every value is copied at construction, so later changes to
        /// Entity are not reflected in the other properties.
        /// </summary>
        public NotificationModel(NotificationEntity item)
        {
            Entity = item;
            Id = item.Id;
            MessageText = item.Text;
            MessageTitle = item.Title;
            IsRead = item.IsRead;
            TimeRequest = ParseDateTime(item.CreateDate);
            TimeRequestString = Commons.RelativeTime(TimeRequest);
            UserName = item.UserName;
        }
        public int Id { get; set; }
        public string MessageText { get; set; }
        public string MessageTitle { get; set; }
        public DateTime TimeRequest { get; set; }
        public string TimeRequestString { get; set; }
        public Boolean IsRead { get; set; }
        public string UserName { get; set; }
        public NotificationEntity Entity { get; set; }

        /// <summary>
        /// The text must match "dd-MM-yyyy HH:mm:ss" under Commons.CultureInfo, and on failure
        /// DateTime.MinValue is returned unchanged. A parsed value has unspecified kind, which
        /// ToLocalTime treats as UTC. Subtracting 8 hours first therefore reads the text as UTC+8,
        /// so 14:00 in the text becomes 06:00 UTC before local conversion.
        /// </summary>
        private DateTime ParseDateTime(string dateString)
        {
            DateTime datetime;
            DateTime.TryParseExact(dateString, "dd-MM-yyyy HH:mm:ss", Commons.CultureInfo, System.Globalization.DateTimeStyles.None, out datetime);
            return datetime == DateTime.MinValue ? datetime : datetime.AddHours(-8).ToLocalTime();
        }

    }
}
