/*
 * Value/label pairs for a lower floor-area bound, built fresh on each read as 13 entries. A "Min"
 * entry of 0 leads, followed by the same 12 square-foot steps as SizeMax. Value here is an int.
 */
using System.Collections.Generic;

namespace Core.App.Domain
{
    public class SizeMin
    {
        public int Value { get; set; }
        public string Text { get; set; }

        /// <summary>
        /// Leaves Value at 0, the same number as the "Min" entry, and Text null.
        /// </summary>
        public SizeMin()
        {

        }

        public SizeMin(int value, string text)
        {
            Value = value;
            Text = text;
        }

        public static List<SizeMin> InitialObject
        {
            get
            {
                var lst = new List<SizeMin>();
                // With 0 as the bound, any non-negative area satisfies area >= Value.
                lst.Add(new SizeMin(0, "Min"));
                // Only the square-foot number is stored in Value; the square-metre figure exists
                // only in the label text.
                lst.Add(new SizeMin(500, "500 SQFT (46 SQM)"));
                lst.Add(new SizeMin(750, "750 SQFT (70 SQM)"));
                lst.Add(new SizeMin(1000, "1000 SQFT (93 SQM)"));
                lst.Add(new SizeMin(1200, "1200 SQFT (112 SQM)"));
                lst.Add(new SizeMin(1500, "1500 SQFT (139 SQM)"));
                lst.Add(new SizeMin(2000, "2000 SQFT (186 SQM)"));
                lst.Add(new SizeMin(2500, "2500 SQFT (232 SQM)"));
                lst.Add(new SizeMin(3000, "3000 SQFT (279 SQM)"));
                lst.Add(new SizeMin(4000, "4000 SQFT (372 SQM)"));
                lst.Add(new SizeMin(5000, "5000 SQFT (465 SQM)"));
                lst.Add(new SizeMin(7500, "7500 SQFT (697 SQM)"));
                lst.Add(new SizeMin(10000, "10000 SQFT (929 SQM)"));

                return lst;
            }
        }
    }
}
