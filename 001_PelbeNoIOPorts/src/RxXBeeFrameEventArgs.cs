/*
 * Event data that carries one parsed incoming XBee frame, either passed in directly or built from
 * a raw frame's data bytes.
 */
using System;
using System.Linq;

namespace PelbeNo.IO.Ports
{
    public class RxXBeeFrameEventArgs : EventArgs
    {
        /// <summary>
        /// This can end up null, and XBeeFrameParser checks for that before it raises its event.
        /// </summary>
        public BaseRxXBeeFrame BaseRxXBeeFrame { get; private set; }

        public RxXBeeFrameEventArgs(BaseRxXBeeFrame baseRxXBeeFrame)
        {
            BaseRxXBeeFrame = baseRxXBeeFrame;
        }

        public RxXBeeFrameEventArgs(XBeeFrame xBeeFrame)
            : this(BaseRxXBeeFrame.Factory(xBeeFrame.DataBytes.ToArray()))
        {
        }
    }
}
