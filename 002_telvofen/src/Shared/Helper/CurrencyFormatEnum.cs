/*
 * Two ways a currency amount can be written: no decimals, or two.
 */
namespace Shared.Helper
{
    public enum CurrencyFormatEnum
    {
        NoneDecimal,
        TwoDecimal
    }
}
