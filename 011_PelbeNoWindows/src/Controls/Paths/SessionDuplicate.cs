/*
 * A PathControl subtype whose static constructor points the default style lookup at
 * SessionDuplicate.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class SessionDuplicate : PathControl
    {
        static SessionDuplicate()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SessionDuplicate), new FrameworkPropertyMetadata(typeof(SessionDuplicate)));
        }
    }
}
