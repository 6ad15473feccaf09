/*
 * A splash-style path control with one IsLocked flag, registered through its own Factory for the
 * style to read. Its static constructor keys the default style to Lock.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class Lock : SplashPathControl
    {
        protected static readonly DependencyPropertyFactory<Lock> Factory = new DependencyPropertyFactory<Lock>();

        public static readonly DependencyProperty IsLockedProperty = Factory.CreateProperty<bool>(c => c.IsLocked, true);

        public bool IsLocked
        {
            get => (bool)GetValue(IsLockedProperty);
            set => SetValue(IsLockedProperty, value);
        }

        static Lock()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Lock), new FrameworkPropertyMetadata(typeof(Lock)));
        }
    }
}
