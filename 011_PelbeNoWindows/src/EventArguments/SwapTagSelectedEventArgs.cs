/*
 * Tells listeners which SwapTag was selected and which object raised the selection; both are set
 * once in the constructor.
 */
using System;
using PelbeNo.Windows.Controls;

namespace PelbeNo.Windows.EventArguments
{
    public class SwapTagSelectedEventArgs : EventArgs
    {
        public SwapTagSelectedEventArgs(object sender, SwapTag swapTag)
        {
            Sender = sender;
            SwapTag = swapTag;
        }

        public object Sender { get; private set; }
        public SwapTag SwapTag { get; private set; }
    }
}
