/*
 * Event data carrying an object in its own Sender property when target scores are cleared.
 */
using System;

namespace TalroDor.Windows.ViewModels.EventArguments
{
    public class TargetScoresClearedEventArgs : EventArgs
    {
        public TargetScoresClearedEventArgs(object sender)
        {
            Sender = sender;
        }

        public object Sender { get; set; }
    }
}
