using System.Windows.Controls;

namespace PelbeNo.Windows.Controls
{
    /// <summary>
    /// The library's text box, base of NumericTextBox and the editor of text data grid cells.
    /// </summary>
    public class AdvancedTextBox : TextBox
    {
    }
}
