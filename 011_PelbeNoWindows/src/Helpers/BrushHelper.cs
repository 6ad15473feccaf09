using System.Windows.Media;

namespace PelbeNo.Windows.Helpers
{
    /// <summary>
    /// Shared frozen brushes for the rank tiers that difficulties and players are coloured by.
    /// </summary>
    public static class BrushHelper
    {
        public static readonly Brush VeteranBrush = Frozen(Color.FromRgb(0x3C, 0xB3, 0x71));
        public static readonly Brush EliteBrush = Frozen(Color.FromRgb(0x41, 0x69, 0xE1));
        public static readonly Brush LegendaryBrush = Frozen(Color.FromRgb(0xFF, 0x8C, 0x00));
        /// <summary>
        /// Half-transparent off-white, the plain tier.
        /// </summary>
        public static readonly Brush TransparentWhite = Frozen(Color.FromArgb(127, 230, 230, 230));

        private static Brush Frozen(Color color)
        {
            var brush = new SolidColorBrush(color);
            brush.Freeze();
            return brush;
        }
    }
}
