/*
 * Returns "Yes" when the count equals CountToMatch (0 unless set) and "No" otherwise.
 */
namespace PelbeNo.Windows.Converters
{
    public class CountToString : AbstractConverter<int, string>
    {
        public int CountToMatch { get; set; }

        protected override string Convert(int value)
        {
            return CountToMatch != value ? "No" : "Yes";
        }
    }
}
