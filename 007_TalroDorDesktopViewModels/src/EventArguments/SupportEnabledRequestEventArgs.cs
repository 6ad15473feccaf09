/*
 * IsSupportEnabled is publicly settable while the sender is fixed, so handlers can set it on the
 * shared instance.
 */
using System;

namespace TalroDor.Desktop.ViewModels.EventArguments
{
    public class SupportEnabledRequestEventArgs : EventArgs
    {
        public SupportEnabledRequestEventArgs(object sender)
        {
            Sender = sender;
        }

        public bool IsSupportEnabled { get; set; }

        public object Sender { get; private set; }
    }
}
