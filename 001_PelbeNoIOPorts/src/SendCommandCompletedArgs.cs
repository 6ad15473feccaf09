/*
 * Carries the outcome of a queued serial command to its callback: whether it succeeded, the
 * matched response (null when none) and the command that was sent.
 */
using System;

namespace PelbeNo.IO.Ports
{
    public class SendCommandCompletedArgs : EventArgs
    {
        public SendCommandCompletedArgs(bool success, ISerialMessage message, ISerialCommand command)
        {
            Success = success;
            ResponseMessage = message;
            CommandSent = command;
        }

        public bool Success { get; private set; }

        public ISerialMessage ResponseMessage { get; private set; }

        public ISerialCommand CommandSent { get; private set; }
    }
}
