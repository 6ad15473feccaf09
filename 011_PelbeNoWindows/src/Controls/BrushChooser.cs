using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace PelbeNo.Windows.Controls
{
    /// <summary>
    /// Picks one of Brushes as SelectedBrush from a drop-down. Its template (see
    /// BrushChooserStyle) forwards presses on the closed control here, and a click opens or closes
    /// the drop-down.
    /// </summary>
    public class BrushChooser : StyledControl<BrushChooser>
    {
        public static readonly DependencyProperty BrushesProperty = Factory.CreateProperty(c => c.Brushes);
        public static readonly DependencyProperty SelectedBrushProperty = Factory.CreateProperty(c => c.SelectedBrush);
        public static readonly DependencyProperty IsDropDownOpenProperty = Factory.CreateProperty(c => c.IsDropDownOpen);

        private bool _isPressed;

        public IEnumerable<Brush> Brushes
        {
            get => (IEnumerable<Brush>)GetValue(BrushesProperty);
            set => SetValue(BrushesProperty, value);
        }

        public Brush SelectedBrush
        {
            get => (Brush)GetValue(SelectedBrushProperty);
            set => SetValue(SelectedBrushProperty, value);
        }

        public bool IsDropDownOpen
        {
            get => (bool)GetValue(IsDropDownOpenProperty);
            set => SetValue(IsDropDownOpenProperty, value);
        }

        public void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _isPressed = true;
        }

        /// <summary>
        /// A release that follows a press on the control toggles the drop-down.
        /// </summary>
        public void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_isPressed)
                IsDropDownOpen = !IsDropDownOpen;

            _isPressed = false;
        }
    }
}
