/*
 * Hard-coded lookup tables, each exposed as a static InitialObject property that returns a list of
 * code and text pairs. Every getter builds a new list on each access, so a caller can sort or
 * change the result without affecting other callers, at the cost of rebuilding it every time.
 * DistrictGPS maps a two-digit code to a comma-separated group of codes. SortingSearchType lists
 * sort keys ordered by their label, and ListEstateName lists names whose code equals their text.
 * None of them reads external data, so changing a table means changing this code.
 */
using System.Collections.Generic;
using System.Linq;

namespace Core.App.Domain
{
    /// <summary>
    /// Pairs a two-digit Code with a Text that holds one or more two-digit values joined by commas,
    /// with no spaces.
    /// </summary>
    public class DistrictGPS
    {
        public string Code { get; set; }
        public string Text { get; set; }
        public DistrictGPS(string code, string text)
        {
            this.Code = code;
            this.Text = text;
        }
        /// <summary>
        /// Returns 28 entries with Codes "01" to "28" in ascending order. Text is one string, so
        /// testing whether a value belongs to a group needs a split on ','. For example, Code "03"
        /// yields 14, 15 and 16. A plain substring test on Text can match part of a value, such as
        /// "4" inside "14".
        /// </summary>
        public static List<DistrictGPS> InitialObject
        {
            get
            {
                List<DistrictGPS> list = new List<DistrictGPS>();
                // The groups are listed in Code order, but their values are not: "03" holds 14 to
                // 16 while "04" holds 09 and 10. No Code can be worked out from a value
                // arithmetically, so it has to be looked up in this table.
                list.Add(new DistrictGPS("01", "01,02,03,04,05,06"));
                list.Add(new DistrictGPS("02", "07,08"));
                list.Add(new DistrictGPS("03", "14,15,16"));
                list.Add(new DistrictGPS("04", "09,10"));

                list.Add(new DistrictGPS("05", "11,12,13"));
                // A single-value group has no comma, so splitting "17" on ',' yields one element.
                list.Add(new DistrictGPS("06", "17"));
                                            
                list.Add(new DistrictGPS("07", "18,19"));
                list.Add(new DistrictGPS("08", "20,21"));
                list.Add(new DistrictGPS("09", "22,23"));
                list.Add(new DistrictGPS("10", "24,25,26,27"));
                list.Add(new DistrictGPS("11", "28,29,30"));

                list.Add(new DistrictGPS("12", "31,32,33"));
                list.Add(new DistrictGPS("13", "34,35,36,37"));
                list.Add(new DistrictGPS("14", "38,39,40,41"));
                list.Add(new DistrictGPS("15", "42,43,44,45"));
                list.Add(new DistrictGPS("16", "46,47,48"));
                                            
                list.Add(new DistrictGPS("17", "49,50,81"));
                list.Add(new DistrictGPS("18", "51,52")); 
                list.Add(new DistrictGPS("19", "53,54,55,82"));
                list.Add(new DistrictGPS("20", "56,57"));
                list.Add(new DistrictGPS("21", "58,59"));


                list.Add(new DistrictGPS("22", "60,61,62,63,64"));
                list.Add(new DistrictGPS("23", "65,66,67,68"));
                list.Add(new DistrictGPS("24", "69,70,71"));
                list.Add(new DistrictGPS("25", "72,73"));
                list.Add(new DistrictGPS("26", "77,78"));

                list.Add(new DistrictGPS("27", "75,76"));
                list.Add(new DistrictGPS("28", "79,80"));
                return list;
            }
        }
    }
    /// <summary>
    /// Pairs a sort key Code with the label shown for it.
    /// </summary>
    public class SortingSearchType
    {
        public string Code { get; set; }
        public string Text { get; set; }
        public SortingSearchType(string code, string text)
        {
            this.Code = code;
            this.Text = text;
        }

        /// <summary>
        /// Builds 19 options and returns them ordered by Text, not in the order they were added.
        /// With the default string comparer and these labels, "All" comes first and "Title
        /// (A-&gt;Z)" then "Title (Z-&gt;A)" come last.
        /// </summary>
        public static  List<SortingSearchType> InitialObject
        {

            get
            {
                List<SortingSearchType> list = new List<SortingSearchType>();
                // This is the only entry with an empty Code. It sorts to the top because its label
                // begins with "All".
                list.Add(new SortingSearchType("", "All"));
                // Most keys come in pairs: the bare key is labelled ascending and the same key
                // with a DESC suffix is labelled descending. For example, Price is low to high and
                // PriceDESC is high to low. BLK and Model have no DESC partner.
                list.Add(new SortingSearchType("STName", "Title (A->Z)"));
                list.Add(new SortingSearchType("STNameDESC", "Title (Z->A)"));
                list.Add(new SortingSearchType("PriceDESC", "Price(high to low)"));
                list.Add(new SortingSearchType("Price", "Price(low to high)"));
                list.Add(new SortingSearchType("FloorPSFDESC", "Floor PSF(high to low)"));
                list.Add(new SortingSearchType("FloorPSF", "Floor PSF(low to high)"));
                list.Add(new SortingSearchType("LandPSFDESC", "Land PSF(high to low)"));
                list.Add(new SortingSearchType("LandPSF", "Land PSF(low to high)"));
                list.Add(new SortingSearchType("DateDESC", "Date(new to old)"));
                list.Add(new SortingSearchType("Date", "Date(old to new)"));

                list.Add(new SortingSearchType("SizeDESC", "Size(high to low)"));
                list.Add(new SortingSearchType("Size", "Size(low to high)"));
                list.Add(new SortingSearchType("BedRoomDESC", "Bedroom(high to low)"));
                list.Add(new SortingSearchType("BedRoom", "Bedroom(low to high)"));

                list.Add(new SortingSearchType("BathRoomDESC", "Bathroom(high to low)"));
                list.Add(new SortingSearchType("BathRoom", "Bathroom(low to high)"));

                list.Add(new SortingSearchType("BLK", "Block Number"));
                list.Add(new SortingSearchType("Model", "Model"));
                
                return list.OrderBy(x => x.Text).ToList();
            }

            
        }
    }
    /// <summary>
    /// Lists names where Code and Text are always the same string, so either one can be stored or
    /// shown.
    /// </summary>
    public class ListEstateName
    {
        public string Code { get; set; }
        public string Text { get; set; }
        public ListEstateName(string code, string text)
        {
            this.Code = code;
            this.Text = text;
        }

        /// <summary>
        /// Returns 30 entries in insertion order, not alphabetical order: SIMEI and PUNGGOL come
        /// after YISHUN. A caller that needs alphabetical order must sort the result.
        /// </summary>
        public static List<ListEstateName> InitialObject
        {
            get
            {
                List<ListEstateName> list = new List<ListEstateName>();
                list.Add(new ListEstateName("ANG MO KIO", "ANG MO KIO"));
                list.Add(new ListEstateName("BEDOK", "BEDOK"));
                list.Add(new ListEstateName("BISHAN", "BISHAN"));
                list.Add(new ListEstateName("BUKIT BATOK", "BUKIT BATOK"));
                list.Add(new ListEstateName("BUKIT MERAH", "BUKIT MERAH"));
                list.Add(new ListEstateName("BUKIT PANJANG", "BUKIT PANJANG"));
                list.Add(new ListEstateName("CENTRAL", "CENTRAL"));
                list.Add(new ListEstateName("CHOA CHU KANG", "CHOA CHU KANG"));
                list.Add(new ListEstateName("CLEMENTI", "CLEMENTI"));
                list.Add(new ListEstateName("EUNOS", "EUNOS"));
                list.Add(new ListEstateName("GEYLANG", "GEYLANG"));
                list.Add(new ListEstateName("HOLLAND", "HOLLAND"));
                list.Add(new ListEstateName("HOUGANG", "HOUGANG"));
                list.Add(new ListEstateName("JURONG EAST", "JURONG EAST"));
                list.Add(new ListEstateName("JURONG WEST", "JURONG WEST"));
                // Codes can contain spaces and a slash, as here, so they are not single words.
                list.Add(new ListEstateName("KALLANG/WHAMPOA", "KALLANG/WHAMPOA"));
                list.Add(new ListEstateName("MACPHERSON", "MACPHERSON"));
                list.Add(new ListEstateName("MARINE PARADE", "MARINE PARADE"));
                list.Add(new ListEstateName("PASIR RIS", "PASIR RIS"));
                list.Add(new ListEstateName("POTONG PASIR", "POTONG PASIR"));
                list.Add(new ListEstateName("QUEENSTOWN", "QUEENSTOWN"));
                list.Add(new ListEstateName("SEMBAWANG", "SEMBAWANG"));
                list.Add(new ListEstateName("SENGKANG", "SENGKANG"));
                list.Add(new ListEstateName("SERANGOON", "SERANGOON"));
                list.Add(new ListEstateName("TAMPINES", "TAMPINES"));
                list.Add(new ListEstateName("TOA PAYOH", "TOA PAYOH"));
                list.Add(new ListEstateName("WOODLANDS", "WOODLANDS"));
                list.Add(new ListEstateName("YISHUN", "YISHUN"));
                list.Add(new ListEstateName("SIMEI", "SIMEI"));
                list.Add(new ListEstateName("PUNGGOL", "PUNGGOL"));
                return list;
            }
        }
    }
}
