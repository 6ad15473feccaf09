/*
 * Payload holding only the raising object, which is fixed at construction.
 */
using System;

namespace TalroDor.Desktop.ViewModels.EventArguments
{
    public class BackgroundToggleEventArgs : EventArgs
    {
        public BackgroundToggleEventArgs(object sender)
        {
            Sender = sender;
        }

        public object Sender { get; }
    }
}
