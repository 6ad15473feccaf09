/*
 * Maps a Visibility to one of the configured horizontal alignments, with Hidden optionally falling
 * back to the Collapsed choice.
 */
using System;
using System.Windows;

namespace PelbeNo.Windows.Converters
{
    public class VisibilityToHorizontalAlignment : AbstractConverter<Visibility, HorizontalAlignment>
    {
        public HorizontalAlignment Visible { get; set; }
        public HorizontalAlignment Collapsed { get; set; }
        /// <summary>
        /// Optional. When unset, Hidden is treated like Collapsed: with Collapsed = Left and no
        /// Hidden, a hidden value yields Left.
        /// </summary>
        public HorizontalAlignment? Hidden { get; set; }

        protected override HorizontalAlignment Convert(Visibility value)
        {
            switch (value)
            {
                case Visibility.Visible: return Visible;
                case Visibility.Hidden:return Hidden ?? Collapsed;
                case Visibility.Collapsed: return Collapsed;
                default: throw new ArgumentOutOfRangeException("value", value, "Invalid Visibility");
            }
        }
    }
}
