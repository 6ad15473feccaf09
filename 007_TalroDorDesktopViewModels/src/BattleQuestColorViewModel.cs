/*
 * Holds a color as hex text and keeps the Red, Green and Blue channels in step with it, allows the
 * channels to be scaled, and turns them into an LED color value.
 */
using System.Drawing;
using PelbeNo.Common.Utility;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class BattleQuestColorViewModel : BaseViewModel<BattleQuestColorViewModel>
    {
        /// <summary>
        /// Multiplying by 1 leaves each channel at its byte value of 0 to 255.
        /// </summary>
        const double ByteToUShortConversion = 1;

        public BattleQuestColorViewModel(string hexColor)
        {
            Hex = hexColor;
        }

        public string Hex 
        {
            get => GetValue<string>(c => c.Hex);
            set
            {
                SetValue(c => c.Hex, value);
                // Every hex change overwrites the channels, which discards any earlier intensity
                // scaling.
                UpdateRgb();
            }
        }

        public ushort Red
        {
            get => GetValue<ushort>(c => c.Red);
            private set => SetValue(c => c.Red, value);
        }

        public ushort Green
        {
            get => GetValue<ushort>(c => c.Green);
            private set => SetValue(c => c.Green, value);
        }

        public ushort Blue
        {
            get => GetValue<ushort>(c => c.Blue);
            private set => SetValue(c => c.Blue, value);
        }

        void UpdateRgb()
        {
            // ColorTranslator.FromHtml reads "#RRGGBB" text as well as HTML color names.
            Color rgb = ColorTranslator.FromHtml(Hex);

            Red = (ushort)(rgb.R * ByteToUShortConversion);
            Green = (ushort)(rgb.G * ByteToUShortConversion);
            Blue = (ushort)(rgb.B * ByteToUShortConversion);
        }

        /// <summary>
        /// Scales the channels in place, and repeated calls compound. The casts truncate: Red 255
        /// times 0.5 becomes 127.
        /// </summary>
        public void MultipleIntensity(double multiplier)
        {
            Red = (ushort)(Red * multiplier);
            Green = (ushort)(Green * multiplier);
            Blue = (ushort)(Blue * multiplier);
        }

        public LedColorShort ToLedColor()
        {
            return new LedColorShort(Red, Green, Blue);
        }
    }
}
