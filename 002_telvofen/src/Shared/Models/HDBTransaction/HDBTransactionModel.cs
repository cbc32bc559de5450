/*
 * Flattens an HDB transaction record into eight generic text columns for a table view. Two
 * constructors take two response shapes, and their columns carry different fields.
 */
using Core.App.Domain;

namespace Shared.Models.HDBTransaction
{
    public class HDBTransactionModel
    {
        public HDBTransactionModel()
        {
        }
        public HDBTransactionModel(HDBTransactionResponse item)
        {
            // This shape fills, in order, block, street, model, floor area, lease year, price and
            // registration month, and Column8 stays null.
            Column1 = item.BLK;
            Column2 = item.ST;
            Column3 = item.MODEL_TYPE;
            // A missing area counts as 0, and the "#,#" pattern renders 0 as an empty string,
            // while 1234 becomes "1,234".
            Column4 = (item.FLR_AREA ?? 0).ToString("#,#");
            Column5 = item.LCD_DATE == null ? "" : item.LCD_DATE.Value.ToString("yyyy");
            Column6 = GetPrice(item.TRANSPRICE);
            Column7 = item.REG_DATE == null ? "" : item.REG_DATE.Value.ToString("MMM-yyyy");
        }
        public HDBTransactionModel(HDBResponseUpdate item)
        {
            // This shape moves the stack number to Column4, the storey range to Column6 and the
            // price to Column8.
            Column1 = item.BLK;
            Column2 = item.ST;
            Column3 = item.MODEL_TYPE;
            Column4 = item.StackNo;
            Column5 = item.LCD_DATE == null ? "" : item.LCD_DATE.Value.ToString("yyyy");
            Column6 = item.StoreyRange;
            Column7 = item.REG_DATE == null ? "" : item.REG_DATE.Value.ToString("MMM-yyyy ");
            Column8 = GetPrice(item.TRANSPRICE);
        }
        public string Column1 { get; set; }
        public string Column2 { get; set; }
        public string Column3 { get; set; }
        public string Column4 { get; set; }
        public string Column5 { get; set; }
        public string Column6 { get; set; }
        public string Column7 { get; set; }
        public string Column8 { get; set; }
        /// <summary>
        /// A null price counts as 0. N2 uses the current culture, so 1234.5 gives "$1,234.50" under
        /// an English culture.
        /// </summary>
        private string GetPrice(double? price)
        {
            return string.Format("${0}", (price ?? 0).ToString("N2"));
        }
    }
}
