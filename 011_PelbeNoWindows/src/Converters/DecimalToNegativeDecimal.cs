/*
 * Negates a decimal and formats it with at most two decimals, e.g. 4.1 gives "-4.1".
 */
namespace PelbeNo.Windows.Converters
{
    public class DecimalToNegativeDecimal : AbstractConverter<decimal, string>
    {
        protected override string Convert(decimal value)
        {
            return (value * -1).ToString("0.##");
        }
    }
}
