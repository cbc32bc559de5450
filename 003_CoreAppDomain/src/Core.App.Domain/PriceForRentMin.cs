/*
 * Value/label pairs for a lower rent bound, built fresh on each read as 21 entries. A leading
 * "Min" entry of 0 comes first, followed by the same 20 ascending amounts, 500 to 50,000, that
 * PriceForRent lists after its "Max" entry. Because the steps match, a chosen minimum and maximum
 * can share identical values.
 */
using System.Collections.Generic;

namespace Core.App.Domain
{
    public class PriceForRentMin
    {
        public int Value { get; set; }
        public string Text { get; set; }

        /// <summary>
        /// Leaves Value at 0, the same number as the "Min" entry, and Text null.
        /// </summary>
        public PriceForRentMin()
        {

        }
        public PriceForRentMin(int value, string text)
        {
            Value = value;
            Text = text;
        }

        /// <summary>
        /// Each get allocates a new list in the order shown, with "Min" at index 0.
        /// </summary>
        public static List<PriceForRentMin> InitialObject
        {
            get
            {
                var lst = new List<PriceForRentMin>();

                // With 0 as the bound, any non-negative rent satisfies price >= Value.
                lst.Add(new PriceForRentMin(0, "Min"));
                lst.Add(new PriceForRentMin(500, "S$ 500"));
                lst.Add(new PriceForRentMin(1000, "S$ 1000"));
                lst.Add(new PriceForRentMin(1500, "S$ 1500"));
                lst.Add(new PriceForRentMin(2000, "S$ 2000"));
                lst.Add(new PriceForRentMin(2500, "S$ 2500"));
                lst.Add(new PriceForRentMin(3000, "S$ 3000"));
                lst.Add(new PriceForRentMin(3500, "S$ 3500"));
                lst.Add(new PriceForRentMin(4000, "S$ 4000"));
                lst.Add(new PriceForRentMin(5000, "S$ 5000"));
                lst.Add(new PriceForRentMin(6000, "S$ 6000"));
                lst.Add(new PriceForRentMin(7000, "S$ 7000"));
                lst.Add(new PriceForRentMin(8000, "S$ 8000"));
                lst.Add(new PriceForRentMin(9000, "S$ 9000"));
                // From here the labels use a thousands separator ("S$ 10,000"); below it they do
                // not.
                lst.Add(new PriceForRentMin(10000, "S$ 10,000"));
                lst.Add(new PriceForRentMin(12000, "S$ 12,000"));
                lst.Add(new PriceForRentMin(15000, "S$ 15,000"));
                lst.Add(new PriceForRentMin(20000, "S$ 20,000"));
                lst.Add(new PriceForRentMin(30000, "S$ 30,000"));
                lst.Add(new PriceForRentMin(40000, "S$ 40,000"));
                lst.Add(new PriceForRentMin(50000, "S$ 50,000"));

                return lst;
            }
        }
    }
}
