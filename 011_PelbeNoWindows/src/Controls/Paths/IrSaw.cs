/*
 * Path control whose default style is looked up by its own type.
 */
using System.Windows;


namespace PelbeNo.Windows.Controls.Paths
{
    public class IrSaw : PathControl
    {
        static IrSaw()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(IrSaw), new FrameworkPropertyMetadata(typeof(IrSaw)));
        }
    }
}
