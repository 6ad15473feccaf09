/*
 * Negates a boolean in both directions, since negation is its own inverse.
 */
namespace PelbeNo.Windows.Converters
{
    public class InvertBool : AbstractConverter<bool, bool>
    {
        protected override bool Convert(bool value) => !value;
        protected override bool ConvertBack(bool value) => Convert(value);
    }
}
