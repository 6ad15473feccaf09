/*
 * Treats Visibility as two-state: only Visible flips to Collapsed and maps to true, while Hidden
 * and Collapsed both flip to Visible and map to false.
 */
using System.Windows;

namespace PelbeNo.Windows.Extensions
{
    public static class VisibilityExtensions
    {
        public static Visibility ToOpposite(this Visibility visibility)
        {
            return visibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
        }

        public static bool ToBool (this Visibility visibility)
        {
            return visibility == Visibility.Visible;
        }
    }
}
