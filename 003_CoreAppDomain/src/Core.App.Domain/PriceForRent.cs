/*
 * Value/label pairs for an upper rent bound, built fresh on each read of InitialObject as 21
 * entries. The first entry is "Max" with Int32.MaxValue, followed by 20 ascending amounts from 500
 * to 50,000. A comparison such as price <= Value holds for every int price when "Max" is chosen.
 */
using System;
using System.Collections.Generic;

namespace Core.App.Domain
{
    public class PriceForRent
    {
        public int Value { get; set; }
        public string Text { get; set; }

        /// <summary>
        /// Leaves Value at 0 and Text null until they are set.
        /// </summary>
        public PriceForRent()
        {

        }
        public PriceForRent(int value, string text)
        {
            Value = value;
            Text = text;
        }
        /// <summary>
        /// A new list is built per get, with "Max" first and the amounts ascending after it;
        /// callers that take the first entry get the unbounded choice.
        /// </summary>
        public static List<PriceForRent> InitialObject
        {
            get
            {
                var lst = new List<PriceForRent>();
                // Int32.MaxValue is the largest int, so no int rent can exceed this bound.
                lst.Add(new PriceForRent(Int32.MaxValue, "Max"));
                lst.Add(new PriceForRent(500, "S$ 500"));
                lst.Add(new PriceForRent(1000, "S$ 1000"));
                lst.Add(new PriceForRent(1500, "S$ 1500"));
                lst.Add(new PriceForRent(2000, "S$ 2000"));
                lst.Add(new PriceForRent(2500, "S$ 2500"));
                lst.Add(new PriceForRent(3000, "S$ 3000"));
                lst.Add(new PriceForRent(3500, "S$ 3500"));
                lst.Add(new PriceForRent(4000, "S$ 4000"));
                lst.Add(new PriceForRent(5000, "S$ 5000"));
                lst.Add(new PriceForRent(6000, "S$ 6000"));
                lst.Add(new PriceForRent(7000, "S$ 7000"));
                lst.Add(new PriceForRent(8000, "S$ 8000"));
                lst.Add(new PriceForRent(9000, "S$ 9000"));
                // Labels gain a thousands separator from 10,000 upward, while lower amounts show
                // none (for example "S$ 5000").
                lst.Add(new PriceForRent(10000, "S$ 10,000"));
                lst.Add(new PriceForRent(12000, "S$ 12,000"));
                lst.Add(new PriceForRent(15000, "S$ 15,000"));
                lst.Add(new PriceForRent(20000, "S$ 20,000"));
                lst.Add(new PriceForRent(30000, "S$ 30,000"));
                lst.Add(new PriceForRent(40000, "S$ 40,000"));
                lst.Add(new PriceForRent(50000, "S$ 50,000"));

                return lst;
            }
        }
    }
}
