/*
 * Shows the int as text, except that InfinityValue, which is -1 unless set, displays as the
 * infinity sign.
 */
using System.Windows.Markup;

namespace PelbeNo.Windows.Converters
{
    public class IntToInfinityConverter : AbstractConverter<int, string>
    {
        protected override string Convert(int value)
        {
            return value != InfinityValue ? value.ToString() : "∞";
        }

        public int InfinityValue { get; set; } = -1;
    }
}
