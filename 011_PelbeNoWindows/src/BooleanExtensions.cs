using System.Windows;

namespace PelbeNo.Windows
{
    public static class BooleanExtensions
    {
        /// <summary>
        /// True gives Visible, false Collapsed.
        /// </summary>
        public static Visibility ToVisibility(this bool visible)
        {
            return visible ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
