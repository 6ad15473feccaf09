/*
 * Pairs a serial command with a callback that takes SendCommandCompletedArgs. Both are fixed at
 * construction and cannot be reassigned from outside the class.
 */
using System;

namespace PelbeNo.IO.Ports
{
    internal class CommandItem
    {
        public ISerialCommand Command { get; private set; }
        public Action<SendCommandCompletedArgs> Callback { get; private set; }
        public CommandItem(ISerialCommand command, Action<SendCommandCompletedArgs> callback)
        {
            Command = command;
            Callback = callback;
        }
    }
}
