/*
 * Templated control with a single SettingStatus dependency property, Status, registered through
 * the shared factory. The class has no logic, so how each status appears is set by its style.
 */
using System.Linq.Expressions;
using System.Windows;
using PelbeNo.Windows.Enums;

namespace PelbeNo.Windows.Controls
{
    public class SettingStatusDisplay : StyledControl<SettingStatusDisplay>
    {
        public static readonly DependencyProperty StatusProperty = Factory.CreateProperty<SettingStatus>(c => c.Status);
        public SettingStatus Status
        {
            get => (SettingStatus)GetValue(StatusProperty);
            set => SetValue(StatusProperty, value);
        }
    }
}
