/*
 * Picks one of three configured Thickness values according to the window state. Any value other
 * than Normal, Minimized or Maximized throws ArgumentOutOfRangeException.
 */
using System;
using System.Windows;

namespace PelbeNo.Windows.Converters
{
    public class WindowStateToThickness : AbstractConverter<WindowState, Thickness>
    {
        public Thickness NormalState { get; set; }
        public Thickness MinimizedState { get; set; }
        public Thickness MaximizedState { get; set; }

        protected override Thickness Convert(WindowState value)
        {
            switch (value)
            {
                case WindowState.Normal: return NormalState;
                case WindowState.Minimized: return MinimizedState;
                case WindowState.Maximized: return MaximizedState;
                default: throw new ArgumentOutOfRangeException("value");
            }
        }
    }
}
