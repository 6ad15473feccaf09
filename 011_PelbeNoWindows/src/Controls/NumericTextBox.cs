/*
 * Limits typed input to characters that are numbers, '-' or '%', by marking other input handled
 * before the base class sees it.
 */
using System.Linq;
using System.Windows.Input;

namespace PelbeNo.Windows.Controls
{
    public class NumericTextBox : AdvancedTextBox
    {
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            e.Handled = !AreAllValidNumericChars(e.Text);
            base.OnPreviewTextInput(e);
        }


        private bool AreAllValidNumericChars(string str)
        {
            return str.All(c => char.IsNumber(c) || c == '-' || c == '%');
        }
    }
}
