/*
 * Zoom request with two independent flags, Increase and Reset, plus the raising object, all fixed
 * at construction.
 */
using System;

namespace TalroDor.Desktop.ViewModels.EventArguments
{
    public class ZoomChangedEventArgs : EventArgs
    {
        public ZoomChangedEventArgs(object sender, bool increase, bool reset)
        {
            Sender = sender;
            Increase = increase;
            Reset = reset;
        }

        public bool Increase { get; private set; }
        public bool Reset { get; private set; }
        public object Sender { get; private set; }
    }
}
