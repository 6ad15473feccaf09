/*
 * Event arguments that carry a whole number of seconds, set once in the constructor.
 */
using System;

namespace TalroDor.Desktop.ViewModels {
    public class CountDownSecondsEventArg : EventArgs {
        public CountDownSecondsEventArg(int seconds) {
            Seconds = seconds;
        }

        public int Seconds { get; private set; }
    }
}
