using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class GroupDuplicate : PathControl
{
    static GroupDuplicate()
    {
        // Points the default style key here so this type's theme style applies.
        FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(GroupDuplicate), new FrameworkPropertyMetadata(typeof(GroupDuplicate)));
    }
}
