using System.Linq;

namespace App.Droid.Modules.SnapAndPost
{
    /// <summary>
    ///     The address of the listing as the Info step gives it, which the Map step places on the map.
    /// </summary>
    public class InfoProperty
    {
        private string lastAddress;

        public string ProjectName { get; set; }

        public string StreetName { get; set; }

        public string District { get; set; }

        public string BlockNo { get; set; }

        public string PostalCode { get; set; }

        /// <summary>
        ///     Whether the address differs from the one the last asker saw (the map places its marker again only then).
        /// </summary>
        public bool AddressIsChange
        {
            get
            {
                var address = GetStringAddress();
                var isChange = address != lastAddress;
                lastAddress = address;
                return isChange;
            }
        }

        /// <summary>
        ///     The address in one line, e.g. "12 MARINE PARADE RD SEASIDE RESIDENCES Singapore 449290"; empty when nothing is known.
        /// </summary>
        public string GetStringAddress()
        {
            var address = string.Join(" ", new[] { BlockNo, StreetName, ProjectName }.Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => x.Trim()));
            if (!string.IsNullOrWhiteSpace(PostalCode))
            {
                address = (address + " Singapore " + PostalCode.Trim()).Trim();
            }
            return address;
        }
    }
}
