/*
 * Value/label pairs for a lower sale-price bound, built fresh on each read as 23 entries. A "Min"
 * entry of 0 leads, followed by the same 22 amounts as PriceMax, from 200,000 to 50,000,000.
 * Because the steps match, a chosen minimum can be set equal to a chosen maximum.
 */
using System.Collections.Generic;

namespace Core.App.Domain
{
    public class PriceMin
    {
        public int Value { get; set; }
        public string Text { get; set; }

        /// <summary>
        /// Leaves Value at 0, the same number as the "Min" entry, and Text null.
        /// </summary>
        public PriceMin()
        {

        }
        public PriceMin(int value, string text)
        {
            Value = value;
            Text = text;
        }
        /// <summary>
        /// Each get allocates a new list in the order shown, with "Min" at index 0.
        /// </summary>
        public static List<PriceMin> InitialObject
        {
            get
            {
                var lst = new List<PriceMin>();
                // With 0 as the bound, any non-negative price satisfies price >= Value.
                lst.Add(new PriceMin(0, "Min"));
                lst.Add(new PriceMin(200000, "S$ 200,000"));
                lst.Add(new PriceMin(300000, "S$ 300,000"));
                lst.Add(new PriceMin(400000, "S$ 400,000"));
                lst.Add(new PriceMin(500000, "S$ 500,000"));
                lst.Add(new PriceMin(600000, "S$ 600,000"));
                lst.Add(new PriceMin(700000, "S$ 700,000"));
                lst.Add(new PriceMin(800000, "S$ 800,000"));
                lst.Add(new PriceMin(900000, "S$ 900,000"));
                // Between 200,000 and 1,000,000 the steps are 100,000 apart; from here they widen.
                lst.Add(new PriceMin(1000000, "S$ 1,000,000"));
                lst.Add(new PriceMin(1250000, "S$ 1,250,000"));
                lst.Add(new PriceMin(1500000, "S$ 1,500,000"));
                lst.Add(new PriceMin(2000000, "S$ 2,000,000"));
                lst.Add(new PriceMin(2500000, "S$ 2,500,000"));
                lst.Add(new PriceMin(3000000, "S$ 3,000,000"));
                lst.Add(new PriceMin(4000000, "S$ 4,000,000"));
                lst.Add(new PriceMin(5000000, "S$ 5,000,000"));
                lst.Add(new PriceMin(6000000, "S$ 6,000,000"));
                lst.Add(new PriceMin(8000000, "S$ 8,000,000"));
                lst.Add(new PriceMin(10000000, "S$ 10,000,000"));
                lst.Add(new PriceMin(20000000, "S$ 20,000,000"));
                lst.Add(new PriceMin(30000000, "S$ 30,000,000"));
                lst.Add(new PriceMin(50000000, "S$ 50,000,000"));
                return lst;
            }
        }

    }
}
