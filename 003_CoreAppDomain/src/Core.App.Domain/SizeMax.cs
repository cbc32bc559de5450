/*
 * Value/label pairs for an upper floor-area bound, built fresh on each read as 13 entries. "Max"
 * with Single.MaxValue leads, followed by 12 square-foot steps from 500 to 10,000. Value is a
 * float here, while SizeMin uses an int.
 */
using System;
using System.Collections.Generic;

namespace Core.App.Domain
{
    public class SizeMax
    {
        public float Value { get; set; }
        public string Text { get; set; }

        /// <summary>
        /// Leaves Value at 0 and Text null.
        /// </summary>
        public SizeMax()
        {

        }

        public SizeMax(float value, string text)
        {
            Value = value;
            Text = text;
        }

        public static List<SizeMax> InitialObject
        {
            get
            {
                var lst = new List<SizeMax>();
                // Single.MaxValue is the largest float, so any finite area satisfies area <=
                // Value.
                lst.Add(new SizeMax(Single.MaxValue, "Max"));
                // Value is in square feet, and the label adds a rounded square-metre figure: 500 ×
                // 0.0929 ≈ 46.45, shown as 46.
                lst.Add(new SizeMax(500, "500 SQFT (46 SQM)"));
                lst.Add(new SizeMax(750, "750 SQFT (70 SQM)"));
                lst.Add(new SizeMax(1000, "1000 SQFT (93 SQM)"));
                lst.Add(new SizeMax(1200, "1200 SQFT (112 SQM)"));
                lst.Add(new SizeMax(1500, "1500 SQFT (139 SQM)"));
                lst.Add(new SizeMax(2000, "2000 SQFT (186 SQM)"));
                lst.Add(new SizeMax(2500, "2500 SQFT (232 SQM)"));
                lst.Add(new SizeMax(3000, "3000 SQFT (279 SQM)"));
                lst.Add(new SizeMax(4000, "4000 SQFT (372 SQM)"));
                lst.Add(new SizeMax(5000, "5000 SQFT (465 SQM)"));
                lst.Add(new SizeMax(7500, "7500 SQFT (697 SQM)"));
                lst.Add(new SizeMax(10000, "10000 SQFT (929 SQM)"));

                return lst;
            }
        }
    }
}
