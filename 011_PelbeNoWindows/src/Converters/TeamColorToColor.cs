/*
 * Maps a TeamColor to a Color configured in XAML for each team colour. Any value not listed, such
 * as TeamColor.None, returns Black.
 */
using System.Windows.Media;
using PelbeNo.Common.Enums;

namespace PelbeNo.Windows.Converters
{
    public class TeamColorToColor : AbstractConverter<TeamColor, Color>
    {
        /// <summary>
        /// Color is a struct, so an unset property holds default(Color) instead of null and is
        /// returned as it is, without any fallback to Black.
        /// </summary>
        public Color BlueColor { get; set; }
        public Color GreenColor { get; set; }
        public Color RedColor { get; set; }
        public Color YellowColor { get; set; }
        public Color PurpleColor { get; set; }
        public Color OrangeColor { get; set; }
        public Color GrayColor { get; set; }
        public Color WhiteColor { get; set; }

        protected override Color Convert(TeamColor value)
        {
            // The nullable type lets the default branch signal that there is no mapping. Every
            // handled case assigns a non-null value, so the ?? below reaches Black only from that
            // branch.
            Color? overridenValue;
            switch (value)
            {
                case TeamColor.Blue: overridenValue = BlueColor; break;
                case TeamColor.Green: overridenValue = GreenColor; break;
                case TeamColor.Red: overridenValue = RedColor; break;
                case TeamColor.Yellow: overridenValue = YellowColor; break;
                case TeamColor.Purple: overridenValue = PurpleColor; break;
                case TeamColor.Orange: overridenValue = OrangeColor; break;
                case TeamColor.Gray: overridenValue = GrayColor; break;
                case TeamColor.White: overridenValue = WhiteColor; break;
                default: overridenValue = null; break;
            }

            return overridenValue ?? Colors.Black;
        }
    }
}
