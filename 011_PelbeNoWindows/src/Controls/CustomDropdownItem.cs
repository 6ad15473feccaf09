/*
 * Pairs a value of any type with the text shown for it in a dropdown.
 */
namespace PelbeNo.Windows.Controls
{
    public class CustomDropdownItem<T>
    {
        public CustomDropdownItem(T value, string display)
        {
            Value = value;
            Display = display;
        }

        public string Display { get; set; }
        public T Value { get; set; }
    }
}
