using System.Linq;

namespace Shared.Commons
{
    /// <summary>
    ///     The address of a property (a listing, or the one being posted), and the address written out to find it on the map.
    /// </summary>
    public class InfoProperty
    {
        public string ProjectName { get; set; }

        public string StreetName { get; set; }

        public string District { get; set; }

        public string BlockNo { get; set; }

        public string PostalCode { get; set; }

        /// <summary>
        /// The address returned by the previous AddressIsChange read.
        /// </summary>
        private string lastAddress;

        /// <summary>
        ///     Whether the address differs from the one the last asker saw (the Snap &amp; Post map places its marker again only then).
        /// </summary>
        public bool AddressIsChange
        {
            // Reading this updates lastAddress, so a second read right after gives false. The
            // first read is true even for an empty address, because "" differs from null.
            get
            {
                var address = GetStringAddress();
                var isChange = address != lastAddress;
                lastAddress = address;
                return isChange;
            }
        }

        public string GetStringAddress()
        {
            // Blank parts are skipped and the rest trimmed. BlockNo " 12 ", no StreetName,
            // ProjectName "Park View" and PostalCode "123456" give "12 Park View 123456".
            var street = string.IsNullOrWhiteSpace(StreetName) ? ProjectName : StreetName;
            return string.Join(" ", new[] { BlockNo, street, PostalCode }.Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => x.Trim()));
        }
    }
}
