/*
 * Maps each WindowState (Normal, Minimized or Maximized) to a configurable bool. All three values
 * are false until set, and any other state value throws ArgumentOutOfRangeException.
 */
using System;
using System.Windows;

namespace PelbeNo.Windows.Converters
{
    public class WindowStateToBool : AbstractConverter<WindowState, Boolean>
    {
        public Boolean NormalState { get; set; }
        public Boolean MinimizedState { get; set; }
        public Boolean MaximizedState { get; set; }

        protected override bool Convert(WindowState value)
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
