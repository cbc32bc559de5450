/*
 * Builds menu entries (id, title, two icon names, order number) for three variants, each returned
 * as a new list sorted by OrderNo. ListMenus has 12 items. ListMenusForRALRARIO has 11: it drops
 * Financial Calculator and moves Project FloorPlans to position 3. ListMenusForSLP has 13: it puts
 * Broadcast and Find Agent where Financial Calculator and Career were, and appends Global Project.
 * The same Id can name different screens depending on the list.
 */
using System.Collections.Generic;
using System.Linq;

namespace Core.App.Domain
{
    public class Menu
    {
        public decimal Id { get; set; }
        public string Title { get; set; }
        public string IconLeft { get; set; }
        public string IconHome { get; set; }
        /// <summary>
        /// Nullable, though the constructor always sets it; under OrderBy's default comparer a null
        /// OrderNo would sort before every numbered entry.
        /// </summary>
        public int? OrderNo { get; set; }

        /// <summary>
        /// Leaves every property at its default: Id 0 and OrderNo and all strings null.
        /// </summary>
        public Menu() { }

        /// <summary>
        /// The icon argument is stored in IconLeft and iconHome in IconHome.
        /// </summary>
        public Menu(decimal id, string title, string icon, string iconHome, int order) {
            Id = id;
            Title = title;
            IconLeft = icon;
            IconHome = iconHome;
            OrderNo = order;
        }

        /// <summary>
        /// Entries are added in ascending OrderNo already, so the sort keeps the insertion order
        /// here; it only changes the result if an order number is edited out of sequence.
        /// </summary>
        public static List<Menu> ListMenus
        {
            get {
                var lstMenu = new List<Menu>();
                // In every list OrderNo equals Id + 1. Ids are positions, not features: Id 2 is
                // Financial Calculator here, Project FloorPlans in ListMenusForRALRARIO and
                // Broadcast in ListMenusForSLP.
                lstMenu.Add(new Menu(0, "Home", "icon_home", "icon_home_left", 1));
                lstMenu.Add(new Menu(1, "Property Search", "icon_propertysearch", "icon_propertysearch_left", 2));
                lstMenu.Add(new Menu(2, "Financial Calculator", "icon_financialcalculator", "icon_financialcalculator_left", 3));
                lstMenu.Add(new Menu(3, "Caveat SG", "icon_caveatsg", "icon_caveatsg_left", 4));
                lstMenu.Add(new Menu(4, "Career", "icon_career", "icon_career_left", 5));
                lstMenu.Add(new Menu(5, "Snap & Post", "icon_snapandpost", "icon_snapandpost_left", 6));
                lstMenu.Add(new Menu(6, "HDB Transaction", "icon_hdbtransaction", "icon_hdbtransaction_left", 7));
                lstMenu.Add(new Menu(7, "Training", "icon_training", "icon_training_left", 8));
                lstMenu.Add(new Menu(8, "Event Calendar", "icon_eventcalendar", "icon_eventcalendar_left", 9));
                lstMenu.Add(new Menu(9, "Facebook", "icon_facebook", "icon_facebook_left", 10));
                lstMenu.Add(new Menu(10, "About Us", "icon_aboutus", "icon_aboutus_left", 11));
                lstMenu.Add(new Menu(11, "Project FloorPlans", "icon_floorlan", "icon_floorplan_left", 12));

                // OrderBy is a stable sort, so entries with equal OrderNo keep their insertion
                // order; ToList materialises a new list on each get.
                return lstMenu.OrderBy(x => x.OrderNo).ToList();
            }
        }

        /// <summary>
        /// Same pattern as ListMenus, but Project FloorPlans takes order 3, the later items keep
        /// their positions, and there is no Financial Calculator entry.
        /// </summary>
        public static List<Menu> ListMenusForRALRARIO
        {
            get
            {
                var lstMenu = new List<Menu>();
                lstMenu.Add(new Menu(0, "Home", "icon_home", "icon_home_left", 1));
                lstMenu.Add(new Menu(1, "Property Search", "icon_propertysearch", "icon_propertysearch_left", 2));
                lstMenu.Add(new Menu(2, "Project FloorPlans", "icon_floorlan", "icon_floorplan_left", 3));
                lstMenu.Add(new Menu(3, "Caveat SG", "icon_caveatsg", "icon_caveatsg_left", 4));
                lstMenu.Add(new Menu(4, "Career", "icon_career", "icon_career_left", 5));
                lstMenu.Add(new Menu(5, "Snap & Post", "icon_snapandpost", "icon_snapandpost_left", 6));
                lstMenu.Add(new Menu(6, "HDB Transaction", "icon_hdbtransaction", "icon_hdbtransaction_left", 7));
                lstMenu.Add(new Menu(7, "Training", "icon_training", "icon_training_left", 8));
                lstMenu.Add(new Menu(8, "Event Calendar", "icon_eventcalendar", "icon_eventcalendar_left", 9));
                lstMenu.Add(new Menu(9, "Facebook", "icon_facebook", "icon_facebook_left", 10));
                lstMenu.Add(new Menu(10, "About Us", "icon_aboutus", "icon_aboutus_left", 11));

                return lstMenu.OrderBy(x => x.OrderNo).ToList();
            }
        }

        public static List<Menu> ListMenusForSLP
        {
            get {
                var lstMenu = new List<Menu>();
                lstMenu.Add(new Menu(0, "Home", "icon_home", "icon_home_left", 1));
                lstMenu.Add(new Menu(1, "Property Search", "icon_propertysearch", "icon_propertysearch_left", 2));
                // Broadcast reuses the financial-calculator icons, Find Agent reuses the career
                // icons, and Global Project below reuses the floor-plan icons.
                lstMenu.Add(new Menu(2, "Broadcast", "icon_financialcalculator", "icon_financialcalculator_left", 3));
                lstMenu.Add(new Menu(3, "Caveat SG", "icon_caveatsg", "icon_caveatsg_left", 4));
                lstMenu.Add(new Menu(4, "Find Agent", "icon_career", "icon_career_left", 5));
                lstMenu.Add(new Menu(5, "Snap & Post", "icon_snapandpost", "icon_snapandpost_left", 6));
                lstMenu.Add(new Menu(6, "HDB Transaction", "icon_hdbtransaction", "icon_hdbtransaction_left", 7));
                lstMenu.Add(new Menu(7, "Training", "icon_training", "icon_training_left", 8));
                lstMenu.Add(new Menu(8, "Event Calendar", "icon_eventcalendar", "icon_eventcalendar_left", 9));
                lstMenu.Add(new Menu(9, "Facebook", "icon_facebook", "icon_facebook_left", 10));
                lstMenu.Add(new Menu(10, "About Us", "icon_aboutus", "icon_aboutus_left", 11));
                lstMenu.Add(new Menu(11, "Project FloorPlans", "icon_floorlan", "icon_floorplan_left", 12));
                lstMenu.Add(new Menu(12, "Global Project", "icon_floorlan", "icon_floorplan_left", 13));

                return lstMenu.OrderBy(x => x.OrderNo).ToList();
            }
        }
    }
}
