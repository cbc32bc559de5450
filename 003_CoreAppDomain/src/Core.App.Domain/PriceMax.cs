/*
 * Value/label pairs for an upper sale-price bound, built fresh on each read as 23 entries. "Max"
 * with Int32.MaxValue leads, followed by 22 ascending amounts from 200,000 to 50,000,000. The
 * steps widen as prices rise: 100,000 apart up to 1,000,000, then 1,250,000 and 1,500,000, and
 * coarser jumps after that.
 */
using System;
using System.Collections.Generic;

namespace Core.App.Domain
{
    public class PriceMax
    {
        public int Value { get; set; }
        public string Text { get; set; }

        /// <summary>
        /// Leaves Value at 0 and Text null.
        /// </summary>
        public PriceMax()
        {

        }

        public PriceMax(int value, string text)
        {
            Value = value;
            Text = text;
        }
        /// <summary>
        /// Returns a new list per get, with the "Max" entry first and the amounts ascending after
        /// it.
        /// </summary>
        public static List<PriceMax> InitialObject
        {
            get
            {
                var lst = new List<PriceMax>();
                // No int price can exceed Int32.MaxValue (2,147,483,647), so choosing "Max" never
                // excludes a price.
                lst.Add(new PriceMax(Int32.MaxValue, "Max"));
                lst.Add(new PriceMax(200000, "S$ 200,000"));
                lst.Add(new PriceMax(300000, "S$ 300,000"));
                lst.Add(new PriceMax(400000, "S$ 400,000"));
                lst.Add(new PriceMax(500000, "S$ 500,000"));
                lst.Add(new PriceMax(600000, "S$ 600,000"));
                lst.Add(new PriceMax(700000, "S$ 700,000"));
                lst.Add(new PriceMax(800000, "S$ 800,000"));
                lst.Add(new PriceMax(900000, "S$ 900,000"));
                lst.Add(new PriceMax(1000000, "S$ 1,000,000"));
                lst.Add(new PriceMax(1250000, "S$ 1,250,000"));
                lst.Add(new PriceMax(1500000, "S$ 1,500,000"));
                lst.Add(new PriceMax(2000000, "S$ 2,000,000"));
                lst.Add(new PriceMax(2500000, "S$ 2,500,000"));
                lst.Add(new PriceMax(3000000, "S$ 3,000,000"));
                lst.Add(new PriceMax(4000000, "S$ 4,000,000"));
                lst.Add(new PriceMax(5000000, "S$ 5,000,000"));
                lst.Add(new PriceMax(6000000, "S$ 6,000,000"));
                lst.Add(new PriceMax(8000000, "S$ 8,000,000"));
                lst.Add(new PriceMax(10000000, "S$ 10,000,000"));
                lst.Add(new PriceMax(20000000, "S$ 20,000,000"));
                lst.Add(new PriceMax(30000000, "S$ 30,000,000"));
                // The top step, 50,000,000, is well within int range, so every value here fits in
                // the int Value.
                lst.Add(new PriceMax(50000000, "S$ 50,000,000"));

                return lst;
            }
        }

    }
}
