/*
 * Event data carrying one parsed received frame; CCM_MessageReceived reads it and acts only on
 * 64-bit-address frames.
 */
using System;

namespace PelbeNo.IO.Ports
{
    public class XbeeEventArgs : EventArgs
    {
        public BaseRxXBeeFrame BaseRxXBeeFrame { get; set; }
    }
}
