/*
 * Stores two pieces of content, one for the toggle and one for the popup, as dependency properties
 * with null defaults; the class adds no behaviour of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace PelbeNo.Windows.Controls
{
    
    public class TogglePopup: StyledControl<TogglePopup>
    {
        /// <summary>
        /// The cast gives the default value the type object rather than an untyped null.
        /// </summary>
        public static readonly DependencyProperty ToggleContentProperty = Factory.CreateProperty(c => c.ToggleContent, null as object);
        public static readonly DependencyProperty PopupContentProperty = Factory.CreateProperty(c => c.PopupContent, null as object);

        public object ToggleContent
        {
            get { return GetValue(ToggleContentProperty); }
            set { SetValue(ToggleContentProperty, value); }
        }

        public object PopupContent
        {
            get { return GetValue(PopupContentProperty); }
            set { SetValue(PopupContentProperty, value); }
        }
    }
}
