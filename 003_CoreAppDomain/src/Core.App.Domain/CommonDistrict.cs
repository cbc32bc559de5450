/*
 * Supplies a fixed lookup of 28 numbered districts, each pairing an integer code with a display
 * label. Callers read the static InitialObject property, which builds and returns a new list on
 * every access. No state is shared between calls, so edits to one returned list never show up in
 * another. Entries are added in ascending code order from 1 to 28, so a code maps to list index
 * code minus one.
 */
using System.Collections.Generic;

namespace Core.App.Domain
{
    public class DistrictsSnapOfPost
    {
        public int Code { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Stores both arguments as given, with no range or null check, and the properties stay
        /// publicly settable afterward.
        /// </summary>
        public DistrictsSnapOfPost(int code,string name)
        {
            Code = code;
            Name = name;
        }

        /// <summary>
        /// Each read allocates 28 new objects, so code that does repeated lookups can keep one
        /// returned list rather than reading the property inside a loop.
        /// </summary>
        public static List<DistrictsSnapOfPost> InitialObject
        {
            get
            {
                List<DistrictsSnapOfPost> snapOfPost = new List<DistrictsSnapOfPost>();
                // Every label starts with its code as two digits. For example, code 5 sits at
                // index 4 with the label "05 Buona Vista, Pasir Panjang, Clementi", so the prefix
                // and the code must change together when editing.
                snapOfPost.Add(new DistrictsSnapOfPost(1, "01 Raffles Place, Marina, Cecil"));
                snapOfPost.Add(new DistrictsSnapOfPost(2, "02 Tangjong Pagar, Chinatown"));
                snapOfPost.Add(new DistrictsSnapOfPost(3, "03 Tiong Bahru, Alexandra, Queenstown"));
                snapOfPost.Add(new DistrictsSnapOfPost(4, "04 Mount Faber, Telok Blangah, Harbourfront"));
                snapOfPost.Add(new DistrictsSnapOfPost(5, "05 Buona Vista, Pasir Panjang, Clementi"));
                snapOfPost.Add(new DistrictsSnapOfPost(6, "06 Clarke, Quay, City Hall"));
                snapOfPost.Add(new DistrictsSnapOfPost(7, "07 Bugis, Beach Road, Golden Mile"));
                snapOfPost.Add(new DistrictsSnapOfPost(8, "08 Little India, Farrer Park"));
                snapOfPost.Add(new DistrictsSnapOfPost(9, "09 Orchard Road, River Valley"));

                snapOfPost.Add(new DistrictsSnapOfPost(10, "10 Bukit Timah, Holland, Balmoral"));
                snapOfPost.Add(new DistrictsSnapOfPost(11, "11 Novena, Newton"));
                snapOfPost.Add(new DistrictsSnapOfPost(12, "12 Toa Payoh, Serangoon, Balestier"));
                snapOfPost.Add(new DistrictsSnapOfPost(13, "13 Macpherson, Braddell"));
                snapOfPost.Add(new DistrictsSnapOfPost(14, "14 Geylang, Paya Lebar, Sims Ave"));
                snapOfPost.Add(new DistrictsSnapOfPost(15, "15 Joo Chiat, Katong, Marine Parade"));
                snapOfPost.Add(new DistrictsSnapOfPost(16, "16 Siglap, East Coast, Bedok"));
                snapOfPost.Add(new DistrictsSnapOfPost(17, "17 Changi, Loyang, Simei"));
                snapOfPost.Add(new DistrictsSnapOfPost(18, "18 Tampinese, Pasir Ris"));
                snapOfPost.Add(new DistrictsSnapOfPost(19, "19 Serangoon, Hougang, Sengkang, Punggol"));

                snapOfPost.Add(new DistrictsSnapOfPost(20, "20 Ang Mo Kio, Bishan, Thomson"));
                snapOfPost.Add(new DistrictsSnapOfPost(21, "21 Bukit Timah, Ulu Pandan, Clementi"));
                snapOfPost.Add(new DistrictsSnapOfPost(22, "22 Jurong, Boon Lay, Tuas"));
                snapOfPost.Add(new DistrictsSnapOfPost(23, "23 Choa Chu Kang, BT Panjang, BT Batok"));
                snapOfPost.Add(new DistrictsSnapOfPost(24, "24 Lim Chu Kang, Kranji, Tengah"));
                snapOfPost.Add(new DistrictsSnapOfPost(25, "25 Admiralty, Woodlands"));
                snapOfPost.Add(new DistrictsSnapOfPost(26, "26 Upper Thomson, Mandai"));
                snapOfPost.Add(new DistrictsSnapOfPost(27, "27 Yishun, Sembawang"));
                snapOfPost.Add(new DistrictsSnapOfPost(28, "28 Yio Chu Kang, Seletar"));

                return snapOfPost;
            }
        }
    }
}
