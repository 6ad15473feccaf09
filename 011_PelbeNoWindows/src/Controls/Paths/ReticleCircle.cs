/*
 * Path control that overrides the default style key so its own type-keyed style applies.
 */
using System.Windows;


namespace PelbeNo.Windows.Controls.Paths
{
    public class ReticleCircle : PathControl
    {
        static ReticleCircle()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ReticleCircle), new FrameworkPropertyMetadata(typeof(ReticleCircle)));
        }
    }
}
