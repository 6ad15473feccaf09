/*
 * Upper-cases a string using the current culture's casing rules.
 */
namespace PelbeNo.Windows.Converters
{
    public class StringToUpper : AbstractConverter<string, string>
    {
        protected override string Convert(string value)
        {
            return value?.ToUpper();
        }
    }
}
