/*
 * Keeps only the digit characters of a string. For example, "ab12c3" becomes "123".
 */
using System.Linq;

namespace PelbeNo.Windows.Converters
{
    public class StringToNumbers : AbstractConverter<string, string>
    {
        public bool ReturnStartingStringIfNoNumbers { get; set; }

        protected override string Convert(string value)
        {
            if (value == null)
            {
                return null;
            }
            char[] number = value.Where(char.IsDigit).ToArray();
            // When no digits are found, the result is an empty string unless
            // ReturnStartingStringIfNoNumbers asks for the original input.
            return number.Length == 0 && ReturnStartingStringIfNoNumbers ? value : new string(number);
        }
    }
}
