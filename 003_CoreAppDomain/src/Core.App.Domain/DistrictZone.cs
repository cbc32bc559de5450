/*
 * Pairs a two-digit district code with a display name and builds the full district list on demand.
 * Each read of InitialObject creates a new list of 28 entries, codes "01" to "28" in ascending
 * order, so a caller can change the returned list without affecting later reads.
 */
using System.Collections.Generic;

namespace Core.App.Domain
{
    public class DistrictZone
    {
        public string Code { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Leaves Code and Name null until they are set through the properties.
        /// </summary>
        public DistrictZone()
        {

        }
        /// <summary>
        /// Stores both values exactly as given, with no check for null, padding or range.
        /// </summary>
        public DistrictZone(string code, string name)
        {
            Code = code;
            Name = name;
        }
        /// <summary>
        /// Builds a new list on every get rather than caching one, so repeated reads allocate again
        /// and return distinct but equal lists.
        /// </summary>
        public static List<DistrictZone> InitialObject
        {
            get
            {
                var lst = new List<DistrictZone>();
                // Code is zero-padded to two digits, so ordinal string sorting of codes matches
                // numeric order ("09" before "10"); Name repeats the number with a "D" prefix
                // ahead of the area labels.
                lst.Add(new DistrictZone("01", "D01 Boat Quay / Raffles Place / Marina"));
                lst.Add(new DistrictZone("02", "D02 Chinatown / Tanjong Pagar"));
                lst.Add(new DistrictZone("03", "D03 Alexandra / Commonwealth"));
                lst.Add(new DistrictZone("04", "D04 Harbourfront / Telok Blangah"));
                lst.Add(new DistrictZone("05", "D05 Buona Vista / West Coast / Clementi New Town"));
                lst.Add(new DistrictZone("06", "D06 City Hall / Clarke Quay"));
                lst.Add(new DistrictZone("07", "D07 Beach Road / Bugis / Rochor"));
                lst.Add(new DistrictZone("08", "D08 Farrer Park / Serangoon Rd"));
                lst.Add(new DistrictZone("09", "D09 Orchard / River Valley"));
                lst.Add(new DistrictZone("10", "D10 Tanglin / Holland"));
                lst.Add(new DistrictZone("11", "D11 Newton / Novena"));
                lst.Add(new DistrictZone("12", "D12 Balestier / Toa Payoh"));
                lst.Add(new DistrictZone("13", "D13 Macpherson / Potong Pasir"));
                lst.Add(new DistrictZone("14", "D14 Eunos / Geylang / Paya Lebar"));
                lst.Add(new DistrictZone("15", "D15 East Coast / Marine Parade"));
                lst.Add(new DistrictZone("16", "D16 Bedok / Upper East Coast"));
                lst.Add(new DistrictZone("17", "D17 Changi Airport / Changi Village"));
                lst.Add(new DistrictZone("18", "D18 Pasir Ris / Tampines"));
                lst.Add(new DistrictZone("19", "D19 Hougang / Punggol / Sengkang"));
                lst.Add(new DistrictZone("20", "D20 Ang Mo Kio / Bishan / Thomson"));
                lst.Add(new DistrictZone("21", "D21 Clementi Park / Upper Bukit Timah"));
                lst.Add(new DistrictZone("22", "D22 Boon Lay / Jurong / Tuas"));
                lst.Add(new DistrictZone("23", "D23 Bukit Batok / Bukit Panjang"));
                lst.Add(new DistrictZone("24", "D24 Choa Chu Kang / Tengah"));
                lst.Add(new DistrictZone("25", "D25 Admiralty / Woodlands"));
                lst.Add(new DistrictZone("26", "D26 Mandai / Upper Thomson"));
                lst.Add(new DistrictZone("27", "D27 Sembawang / Yishun"));
                lst.Add(new DistrictZone("28", "D28 Seletar / Yio Chu Kang"));

                return lst;
            }
        }
    }
}
