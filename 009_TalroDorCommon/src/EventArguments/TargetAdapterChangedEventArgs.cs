/*
 * Reports whether a target adapter is connected, with its serial port communicator. Both values
 * are set only in the constructor.
 */
using System;
using PelbeNo.IO.Ports;

namespace TalroDor.Common.EventArguments
{
    public class TargetAdapterChangedEventArgs : EventArgs
    {
        public TargetAdapterChangedEventArgs(bool isConnected, ISerialPortCommunicator serialPortCommunicator)
        {
            IsConnected = isConnected;
            SerialPortCommunicator = serialPortCommunicator;
        }

        public bool IsConnected { get; private set; }
        public ISerialPortCommunicator SerialPortCommunicator { get; private set; }
    }
}
