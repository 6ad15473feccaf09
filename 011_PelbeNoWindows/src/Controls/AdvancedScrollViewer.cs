/*
 * This override is empty and does not call the base method, so ScrollViewer's own handling of a
 * left button press is skipped.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace PelbeNo.Windows.Controls
{
    public class AdvancedScrollViewer : ScrollViewer
    {
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
        }
    }
}
