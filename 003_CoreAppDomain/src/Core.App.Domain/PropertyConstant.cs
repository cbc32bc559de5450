/*
 * Hard-coded tables of property categories, property types and tenure options, each exposed
 * through a static InitialObject getter that builds a new list on every access. PropertyType links
 * to PropertyCat through CatId, which matches a category's int Code, and getPropertyType filters
 * the full type table by that id. The parameterless constructors let code such as deserializers
 * create an instance and fill in its properties afterwards.
 */
using System.Collections.Generic;
using System.Linq;

namespace Core.App.Domain
{
    public class PropertyCat
    {
        public int Code { get; set; }
        public string Name { get; set; }
        public PropertyCat() { }
        public PropertyCat(int code, string name)
        {
            this.Code = code;
            this.Name = name;
        }
        /// <summary>
        /// Returns six categories in insertion order rather than sorted by Code: 9, 13, 104, 79,
        /// 83, 88.
        /// </summary>
        public static List<PropertyCat> InitialObject
        {
            get
            {
                List<PropertyCat> list = new List<PropertyCat>();

                list.Add(new PropertyCat(9, "Condo"));
                list.Add(new PropertyCat(13, "Landed"));
                list.Add(new PropertyCat(104, "Land Sales"));
                list.Add(new PropertyCat(79, "Commercial"));
                list.Add(new PropertyCat(83, "Industrial"));
                list.Add(new PropertyCat(88, "Retail"));


                return list;
            }
        }
    }
    
    public class PropertyType
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public int CatId { get; set; }



        public PropertyType() { }
        public PropertyType(string code, string name, int id)
        {
            this.Code = code;
            this.Name = name;
            this.CatId = id;
        }
        /// <summary>
        /// Returns 45 types grouped by CatId in the order 9, 13, 104, 79, 83, 88 and 108. CatId 108
        /// has no entry in PropertyCat.InitialObject, so the category table alone does not lead to
        /// these nine types, though getPropertyType(108) still returns them.
        /// </summary>
        public static List<PropertyType> InitialObject
        {
            get
            {
                List<PropertyType> list = new List<PropertyType>();

                //CONDO	9
                list.Add(new PropertyType("Condo", "Condominium", 9));
                // Code and Name are not always the same string; for example, Code "Condo" has Name
                // "Condominium". Matching against one will therefore not find the other.
                list.Add(new PropertyType("Apartment", "Apartment", 9));
                list.Add(new PropertyType("Executive Condo", "Executive Condo", 9));
                list.Add(new PropertyType("Walk-up", "Walk-up", 9));
                list.Add(new PropertyType("Cluster House", "Cluster House", 9));
                list.Add(new PropertyType("Hi-Rise Apartment", "Hi-Rise-Apartment", 9));
                list.Add(new PropertyType("Low-Rise Apartment", "Low-Rise-Apartment", 9));
                list.Add(new PropertyType("Penthouse", "Penthouse", 9));

                //Landed	13
                list.Add(new PropertyType("Bungalow", "Bungalow", 13));
                list.Add(new PropertyType("Detached", "Detached House", 13));
                list.Add(new PropertyType("Semi-Detached", "Semi-Detached House", 13));
                list.Add(new PropertyType("Terraced", "Terraced House", 13));
                list.Add(new PropertyType("Conservation", "Conservation House", 13));
                list.Add(new PropertyType("Town", "Town House", 13));
                list.Add(new PropertyType("Good Class Bungalow", "Good Class Bungalow", 13));
                // Code "Landed" is also the Name of category 13, so a string lookup across both
                // tables can match either one.
                list.Add(new PropertyType("Landed", "Land", 13));
                list.Add(new PropertyType("Shophouse", "Shophouse", 13));
                list.Add(new PropertyType("Duplex", "Duplex", 13));

                list.Add(new PropertyType("Commercial Land", "Commercial Land", 104));
                list.Add(new PropertyType("Commercial-Land", "Industrial Land", 104));
                //Commercial	79
                list.Add(new PropertyType("Office - Office Space", "Office Space", 79));
                list.Add(new PropertyType("Office - Business Space", "Business Space", 79));

                //Industrial	83
                list.Add(new PropertyType("Industrial - Light Industrial B1", "Light Industrial (B1)", 83));
                list.Add(new PropertyType("Industrial - Factory / Workshop B2", "Factory / Workshop (B2)", 83));
                list.Add(new PropertyType("Industrial - Warehouse", "Warehouse", 83));
                list.Add(new PropertyType("Industrial - Dormitory", "Dormitory", 83));


                //Retail	88
                list.Add(new PropertyType("Retail - Mall Shop", "Mall shop", 88));
                list.Add(new PropertyType("Retail - Shop / Shophouse", "Shop/Shophouse", 88));
                list.Add(new PropertyType("Restaurants", "Restaurants", 88));
                list.Add(new PropertyType("Cafe", "Cafe", 88));
                list.Add(new PropertyType("Retail - Food & Beverage", "Retail - Food & Beverage", 88));
                list.Add(new PropertyType("Retail - Medical", "Medical", 88));
                list.Add(new PropertyType("Canteen", "Canteen", 88));
                list.Add(new PropertyType("Coffee-Shop", "Coffee Shop", 88));
                list.Add(new PropertyType("Hawker-Stall", "Hawker-Stall", 88));
                list.Add(new PropertyType("Retail - Other Retail", "Other", 88));


                //HDB	108
                list.Add(new PropertyType("1", "1-Room", 108));
                list.Add(new PropertyType("2", "2-Rooms", 108));
                list.Add(new PropertyType("3", "3-Rooms", 108));
                list.Add(new PropertyType("4", "4-Rooms", 108));
                list.Add(new PropertyType("5", "5-Rooms", 108));
                list.Add(new PropertyType("6", "6-Rooms", 108));
                list.Add(new PropertyType("Executive Apt", "Executive Apartment", 108));
                list.Add(new PropertyType("Executive Mans", "Executive Maisonette", 108));
                list.Add(new PropertyType("Jumbo", "Jumbo Flat", 108));
                
                return list;
            }
        }

        /// <summary>
        /// Filters a freshly built full table by CatId and keeps insertion order. An id with no
        /// types, such as 0, returns an empty list rather than null. For example,
        /// getPropertyType(104) returns the two entries with Codes "Commercial Land" and
        /// "Commercial-Land".
        /// </summary>
        public static List<PropertyType> getPropertyType(int CodeId)
        {            
            return InitialObject.Where(x => x.CatId == CodeId).ToList();
        }
    }
    public class Tenure
    {
        public string Value { get; set; }
        public string Text { get; set; }

        public Tenure() { }
        public Tenure(string value, string text)
        {
            this.Value = value;
            this.Text = text;
        }

        /// <summary>
        /// Returns seven options: six leaseholds from 30 to 9999 years, then Freehold. Value drops
        /// the word Leasehold that Text adds, so Freehold is the only entry where the two match.
        /// </summary>
        public static List<Tenure> InitialObject
        {
            get
            {
                List<Tenure> list = new List<Tenure>();

                list.Add(new Tenure("30 Years", "30 Years Leasehold"));
                list.Add(new Tenure("60 Years", "60 Years Leasehold"));
                list.Add(new Tenure("90 Years", "90 Years Leasehold"));
                list.Add(new Tenure("99 Years", "99 Years Leasehold"));
                list.Add(new Tenure("999 Years", "999 Years Leasehold"));
                list.Add(new Tenure("9999 Years", "9999 Years Leasehold"));
                list.Add(new Tenure("Freehold", "Freehold"));
                
                return list;
            }
        }
    }
}
