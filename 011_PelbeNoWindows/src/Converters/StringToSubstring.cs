/*
 * Cuts a fixed slice out of a string. A zero Length or an empty string gives an empty string;
 * otherwise StartIndex plus Length must lie within the string.
 */
namespace PelbeNo.Windows.Converters
{
    public class StringToSubstring : AbstractConverter<string, string>
    {
        public int StartIndex { get; set; }
        public int Length { get; set; }

        protected override string Convert(string value)
        {
            if (Length == 0 || string.IsNullOrEmpty(value))
                return string.Empty;
            return value.Substring(StartIndex, Length);
        }
    }
}
