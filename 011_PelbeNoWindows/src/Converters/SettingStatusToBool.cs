/*
 * Yields false only while a setting is Processing, and true for every other status.
 */
using System;
using PelbeNo.Windows.Enums;

namespace PelbeNo.Windows.Converters
{
    public class SettingStatusToBool : AbstractConverter<SettingStatus, Boolean>
    {
        protected override bool Convert(SettingStatus value)
        {
            return value != SettingStatus.Processing;
        }
    }
}
