/*
 * Converts a TeamColor to a brush and back. Convert prefers the brush set from XAML for that
 * colour and falls back to the ToBrush extension when the property is null or the value is
 * unhandled. ConvertBack recovers the colour by comparing the incoming brush's Color with the
 * configured solid brushes, and defaults to Blue.
 */
using System.Windows.Media;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.Extensions;

namespace PelbeNo.Windows.Converters
{
    public class TeamColorToBrush : AbstractConverter<TeamColor, Brush>
    {
        public Brush BlueBrush { get; set; }
        public Brush GreenBrush { get; set; }
        public Brush RedBrush { get; set; }
        public Brush YellowBrush { get; set; }
        public Brush PurpleBrush { get; set; }
        public Brush OrangeBrush { get; set; }
        public Brush GrayBrush { get; set; }
        public Brush WhiteBrush { get; set; }

        protected override Brush Convert(TeamColor value)
        {
            // None shares WhiteBrush. A null property leaves overridenValue null, so the ?? below
            // falls through to ToBrush.
            Brush overridenValue;
            switch (value)
            {
                case TeamColor.Blue: overridenValue = BlueBrush; break;
                case TeamColor.Green: overridenValue = GreenBrush; break;
                case TeamColor.Red: overridenValue = RedBrush; break;
                case TeamColor.Yellow: overridenValue = YellowBrush; break;
                case TeamColor.Purple: overridenValue = PurpleBrush; break;
                case TeamColor.Orange: overridenValue = OrangeBrush; break;
                case TeamColor.Gray: overridenValue = GrayBrush; break;
                case TeamColor.None:
                case TeamColor.White: overridenValue = WhiteBrush; break;
                default: overridenValue = null; break;
            }

            return overridenValue ?? value.ToBrush();
        }

        /// <summary>
        /// Brushes are matched by Color, not by reference, so an equal SolidColorBrush from
        /// elsewhere still maps back. BlueBrush is never compared: Blue is returned for non-solid
        /// brushes, for no match, and for blue itself. The checks run from Green to White, so if
        /// two properties share a colour the earlier one wins. None is never returned.
        /// </summary>
        protected override TeamColor ConvertBack(Brush value)
        {
            if (value is not SolidColorBrush)
            {
                return TeamColor.Blue;
            }

            if(CompareSolidColorBrushes((SolidColorBrush) value, GreenBrush as SolidColorBrush))
            {
                return TeamColor.Green;
            }

            if (CompareSolidColorBrushes((SolidColorBrush)value, RedBrush as SolidColorBrush))
            {
                return TeamColor.Red;
            }

            if (CompareSolidColorBrushes((SolidColorBrush)value, YellowBrush as SolidColorBrush))
            {
                return TeamColor.Yellow;
            }

            if (CompareSolidColorBrushes((SolidColorBrush)value, PurpleBrush as SolidColorBrush))
            {
                return TeamColor.Purple;
            }

            if (CompareSolidColorBrushes((SolidColorBrush)value, OrangeBrush as SolidColorBrush))
            {
                return TeamColor.Orange;
            }

            if (CompareSolidColorBrushes((SolidColorBrush)value, GrayBrush as SolidColorBrush))
            {
                return TeamColor.Gray;
            }

            if (CompareSolidColorBrushes((SolidColorBrush)value, WhiteBrush as SolidColorBrush))
            {
                return TeamColor.White;
            }

            return TeamColor.Blue;
        }

        /// <summary>
        /// A null on either side, such as an unset property or a non-solid brush that the as cast
        /// turned into null, counts as no match.
        /// </summary>
        private bool CompareSolidColorBrushes(SolidColorBrush solidColorBrushOne, SolidColorBrush solidColorBrushTwo)
        {
            return solidColorBrushOne != null && solidColorBrushTwo != null && solidColorBrushOne.Color == solidColorBrushTwo.Color;
        }
    }
}
