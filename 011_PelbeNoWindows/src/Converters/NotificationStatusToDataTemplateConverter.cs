/*
 * Selects a data template for a NotificationStatus so that error, add, success and warning
 * notifications can each render differently. The templates are set as properties, and an unset one
 * returns null.
 */
using System;
using System.Windows;
using PelbeNo.Common.Enums;

namespace PelbeNo.Windows.Converters
{
    public class NotificationStatusToDataTemplateConverter : AbstractConverter<NotificationStatus, DataTemplate>
    {
        public DataTemplate AddDataTemplate { get; set; }
        public DataTemplate ErrorDataTemplate { get; set; }
        public DataTemplate SuccessDataTemplate { get; set; }
        public DataTemplate WarningDataTemplate { get; set; }

        protected override DataTemplate Convert(NotificationStatus value)
        {
            switch (value)
            {
                case NotificationStatus.Error: return ErrorDataTemplate;
                case NotificationStatus.Add: return AddDataTemplate;
                case NotificationStatus.Success: return SuccessDataTemplate;
                case NotificationStatus.Warning: return WarningDataTemplate;
                // Any status outside the four handled values throws rather than falling back to
                // some template.
                default: throw new ArgumentOutOfRangeException("value", value, "Invalid Notification Status");
            }
        }
    }
}
