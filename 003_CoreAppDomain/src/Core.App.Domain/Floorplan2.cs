/*
 * Plain data shapes for floor plan types, global project promotions and project links, plus
 * FlatType, which supplies a fixed list of flat type codes with their display text.
 */
using System.Collections.Generic;

namespace Core.App.Domain
{
    public class FloorplanType
    {
        public string Code { get; set; }
        public string Name { get; set; }
    }
    public class GlobalProject
    {
        public string ProjectName { get; set; }
        public string Photo { get; set; }
        public string Address { get; set; }
        public string Description { get; set; }
        public string Link { get; set; }
        public string Price { get; set; }
        public string AgentName { get; set; }
        public string AgentMobile { get; set; }
        public string AgentCeaNo { get; set; }
        public string AgentEmail { get; set; }
    }

    public class RALRARIOProject
    {
        public string Name { get; set; }
        public string Link { get; set; }
    }


    public class FlatType
    {
        public string Code { get; set; }
        public string Text { get; set; }

        /// <summary>
        /// This is the only constructor and it takes both values, so every FlatType is created with
        /// both a code and a text.
        /// </summary>
        public FlatType(string code, string text)
        {
            this.Code = code;
            this.Text = text;
        }
        /// <summary>
        /// Builds a new list on every read, so a caller that changes the returned list does not
        /// affect later reads. It holds six entries in this order: 1R through 5R, then EXEC.
        /// </summary>
        public static List<FlatType> InitialObject
        {
            get
            {
                List<FlatType> q = new List<FlatType>();
                q.Add(new FlatType("1R", "1 Room"));
                q.Add(new FlatType("2R", "2 Room"));
                q.Add(new FlatType("3R", "3 Room"));
                q.Add(new FlatType("4R", "4 Room"));
                q.Add(new FlatType("5R", "5 Room"));
                q.Add(new FlatType("EXEC", "Executive"));
                return q;
            }
        }
    }
}
