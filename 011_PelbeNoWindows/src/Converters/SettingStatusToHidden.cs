/*
 * Hides the element, keeping its layout space, when the status equals the configured HiddenValue.
 * Any other status shows it.
 */
using System.Windows;
using PelbeNo.Windows.Enums;

namespace PelbeNo.Windows.Converters
{
    public class SettingStatusToHidden : AbstractConverter<SettingStatus, Visibility>
    {
        public SettingStatus HiddenValue { get; set; }

        protected override Visibility Convert(SettingStatus value)
        {
            return value == HiddenValue ? Visibility.Hidden : Visibility.Visible;
        }
    }
}
