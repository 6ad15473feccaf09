/*
 * Turns a count into a bool: zero yields Empty and any other count yields NotEmpty, including
 * negatives; they default to true and false.
 */
namespace PelbeNo.Windows.Converters
{
    public class CollectionCountToBool : AbstractConverter<int, bool>
    {
        public bool Empty { get; set; }
        public bool NotEmpty { get; set; }

        public CollectionCountToBool()
        {
            Empty = true;
            NotEmpty = false;
        }

        protected override bool Convert(int value)
        {
            return value == 0 ? Empty : NotEmpty;
        }
    }
}
