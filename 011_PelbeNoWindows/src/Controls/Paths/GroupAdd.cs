using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class GroupAdd : PathControl
{
    static GroupAdd()
    {
        // Points the default style key here so this type's theme style applies.
        FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(GroupAdd), new FrameworkPropertyMetadata(typeof(GroupAdd)));
    }
}
