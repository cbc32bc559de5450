/*
 * Turns one caveat transaction into display strings for a list row. The phone layout puts rates
 * and areas in separate columns. The other layout pairs them as "F area / $rate" for floor and "L
 * area / $rate" for land. The columns ending in 1 hold per-square-metre values, and their partners
 * hold per-square-foot values. A floor or land part appears when either its area or its rate is
 * present. A missing number formats as zero, which these patterns print as nothing.
 */
using Shared.Helper;

namespace Shared.Models.CaveatSG
{
    public class CaveatSGModel
    {
        /// <summary>
        /// "#,#" rounds to a whole number with grouping and prints nothing for 0. "#,##0.##" always
        /// keeps at least one digit and up to two decimals.
        /// </summary>
        const string areaFormatString = "#,#";
        const string amountFormatString = "#,##0.##";

        public CaveatSGModel() { }

        public CaveatSGModel(Core.App.Domain.CaveatResponse item, bool isPhone = true)
        {
            if (isPhone)
            {
            Column1 = item.PropertyType;
            // A District that is present is appended as "(D<district>)".
            Column2 = item.ProjectName + " " + (string.IsNullOrEmpty(item.District) ? "" : string.Format("(D{0})", item.District));
            // The unit number follows an HTML line break, so the view showing this column must
            // render HTML.
            Column3 = item.HseNo + " " + item.StreetName + string.Format("<br /> {0}", ("#" + item.UnitNo));

			// Floor rate then land rate per square foot, joined by a space even when one part is
			// empty. For example, FloorRate 1500.4 with no land data gives "$1,500 ".
			Column4 = (item.FloorArea != null || item.FloorRate != null ? string.Format("${0}", Helper.Commons.GetFormatCurrency(item.FloorRate != null ? (double)item.FloorRate : 0, CurrencyFormatEnum.NoneDecimal)) : "") + " " +
				(item.LandArea != null || item.LandRate != null ? string.Format("${0}", Helper.Commons.GetFormatCurrency(item.LandRate != null ? (double)item.LandRate : 0, CurrencyFormatEnum.NoneDecimal)) : "");

            // Per-square-metre rates with up to two decimals and no dollar sign.
            Column41 = (item.FloorAreaSM != null || item.FloorRatePSM != null ? string.Format("{0}", Helper.Commons.GetFormatCurrency(item.FloorRatePSM != null ? (double)item.FloorRatePSM : 0, CurrencyFormatEnum.TwoDecimal)) : "") + " " +
				(item.LandAreaSM != null || item.LandRatePSM != null ? string.Format("{0}", Helper.Commons.GetFormatCurrency(item.LandRatePSM != null ? (double)item.LandRatePSM : 0, CurrencyFormatEnum.TwoDecimal)) : "");

   			// Areas are prefixed F or L, e.g. FloorArea 1200 with no land data gives "F 1,200 ".
   			Column8 = (item.FloorArea != null || item.FloorRate != null ? string.Format("F {0}", (item.FloorArea != null ? (double)item.FloorArea : 0).ToString(areaFormatString)) : "") + " " +
					(item.LandArea != null || item.LandRate != null ? string.Format("L {0}", (item.LandArea != null ? (double)item.LandArea : 0).ToString(areaFormatString)) : "");

			Column81 = (item.FloorAreaSM != null || item.FloorRatePSM != null ? string.Format("F {0}", (item.FloorAreaSM != null? (double)item.FloorAreaSM : 0).ToString(areaFormatString)) : "") + " " +
                (item.LandAreaSM != null || item.LandRatePSM != null ? string.Format("L {0}", (item.LandAreaSM != null? (double)item.LandAreaSM : 0).ToString(areaFormatString)) : "");

			Column5 = GetColumn5(item.TransactedPrice);
			// Uses dd-MMM-yyyy with the current culture, so the month abbreviation follows the
			// device setting.
			Column6 = item.ContractDate == null ? "" : item.ContractDate.Value.ToString("dd-MMM-yyyy");

			// A Tenure of exactly "FH" wins. Otherwise a nonzero TenureSearch shows as years, e.g.
			// 99 → "99 yrs", and zero gives an empty string.
			Column7 = !string.IsNullOrEmpty(item.Tenure) && item.Tenure == "FH" ? "FH" : (item.TenureSearch != 0 ? string.Format("{0} yrs", item.TenureSearch.ToString()) : "");            
            } else
            {
				// Non-phone layout: the district leads the type, and the address columns carry no
				// HTML.
				Column1 = item.District + " " + item.PropertyType;
				Column2 = " " + item.ProjectName + " " + item.StreetName;
				Column3 = "#" + item.UnitNo + "  " + item.HseNo;

                // For example, FloorArea 1200 with FloorRate 1500 and no land data gives "F 1,200
                // / $1,500 ".
                Column4 = (item.FloorArea != null || item.FloorRate != null ? string.Format("F {0} / ${1}", (item.FloorArea != null ? (double)item.FloorArea : 0).ToString(areaFormatString), Helper.Commons.GetFormatCurrency(item.FloorRate != null ? (double)item.FloorRate : 0, CurrencyFormatEnum.NoneDecimal)): "") + " " +
                          (item.LandArea != null || item.LandRate != null ? string.Format("L {0} / ${1}", (item.LandArea != null ? (double)item.LandArea : 0).ToString(areaFormatString), Helper.Commons.GetFormatCurrency(item.LandRate != null ? (double)item.LandRate : 0, CurrencyFormatEnum.NoneDecimal)) : "");

				Column41 = (item.FloorAreaSM != null || item.FloorRatePSM != null ? string.Format("F {0} / {1}", (item.FloorAreaSM != null ? (double)item.FloorAreaSM : 0).ToString(areaFormatString), Helper.Commons.GetFormatCurrency(item.FloorRatePSM != null ? (double)item.FloorRatePSM : 0, CurrencyFormatEnum.TwoDecimal)) : "") + " " +
						  (item.LandAreaSM != null || item.LandRatePSM != null ? string.Format("L {0} / {1}", (item.LandAreaSM != null ? (double)item.LandAreaSM : 0).ToString(areaFormatString), Helper.Commons.GetFormatCurrency(item.LandRatePSM != null ? (double)item.LandRatePSM : 0, CurrencyFormatEnum.TwoDecimal)) : "");

                Column5 = GetColumn5(item.TransactedPrice);
                Column6 = item.ContractDate == null ? "" : item.ContractDate.Value.ToString("dd-MMM-yyyy");

                Column7 = !string.IsNullOrEmpty(item.Tenure) && item.Tenure == "FH" ? "FH" : (item.TenureSearch != 0 ? string.Format("{0} yrs", item.TenureSearch.ToString()) : "");   
            }
        }

        public string Column1 { get; set; }
        public string Column2 { get; set; }
        public string Column3 { get; set; }
        public string Column4 { get; set; }
        public string Column41 { get; set; }
        public string Column5 { get; set; }
        public string Column6 { get; set; }
        public string Column7 { get; set; }
        public string Column8 { get; set; }
        public string Column81 { get; set; }
        /// <summary>
        /// A null price gives an empty string. Otherwise, e.g. 1250000 → "$1,250,000" and 0 → "$0",
        /// formatted with the current culture.
        /// </summary>
        private string GetColumn5(double? transactedPrice)
        {
            if (!transactedPrice.HasValue)
            {
                return "";
            }

            return string.Format("${0}", transactedPrice.Value.ToString(amountFormatString)); 
        }
    }
}
