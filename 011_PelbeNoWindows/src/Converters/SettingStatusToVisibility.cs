/*
 * Maps each of the three setting states, Processing, Good and Error, to a Visibility set from
 * XAML. This lets one element appear only in the states chosen.
 */
using System;
using System.Windows;
using PelbeNo.Windows.Enums;

namespace PelbeNo.Windows.Converters
{
    public class SettingStatusToVisibility : AbstractConverter<SettingStatus, Visibility>
    {
        public Visibility ProcessingVisibility { get; set; }
        public Visibility GoodVisibility { get; set; }
        public Visibility ErrorVisibility { get; set; }

        protected override Visibility Convert(SettingStatus value)
        {
            switch (value)
            {
                case SettingStatus.Processing: return ProcessingVisibility;
                case SettingStatus.Good: return GoodVisibility;
                case SettingStatus.Error: return ErrorVisibility;
                // Other status values throw rather than picking a default visibility.
                default: throw new ArgumentOutOfRangeException("value", value, "Invalid Setting Status");
            }
        }
    }
}
