/*
 * Payload holding only the object that raised the event.
 */
using System;

namespace TalroDor.Desktop.ViewModels.EventArguments
{
    public class ShowPasswordEventArgs : EventArgs
    {
        public ShowPasswordEventArgs(object sender)
        {
            Sender = sender;
        }

        public object Sender { get; private set; }
    }
}
