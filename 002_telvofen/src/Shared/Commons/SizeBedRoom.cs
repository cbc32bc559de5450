using System.Collections.Generic;

namespace Shared.Commons
{
    /// <summary>
    ///     The choices of a bedrooms spinner: the first item given (no minimum, or all), then 1 to 6 bedrooms.
    /// </summary>
    public class SizeBedRoom
    {
        /// <summary>
        /// first goes in as given, even null. Texts read "1 Bedroom", then "2 Bedrooms" up to "6
        /// Bedrooms".
        /// </summary>
        public List<SelectListItem> GetList(SelectListItem first)
        {
            var list = new List<SelectListItem> { first };
            for (int i = 1; i <= 6; i++)
            {
                list.Add(new SelectListItem { Value = i, Text = i == 1 ? "1 Bedroom" : i + " Bedrooms" });
            }
            return list;
        }
    }
}
