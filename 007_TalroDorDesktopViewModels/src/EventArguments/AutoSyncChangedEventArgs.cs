/*
 * Immutable payload holding the new auto-sync state and the raising object, both fixed at
 * construction.
 */
using System;

namespace TalroDor.Desktop.ViewModels.EventArguments
{
    public class AutoSyncChangedEventArgs : EventArgs
    {
        public AutoSyncChangedEventArgs(object sender, bool isEnabled)
        {
            Sender = sender;
            IsEnabled = isEnabled;
        }

        public bool IsEnabled { get; private set; }
        public object Sender { get; private set; }
    }    
}
