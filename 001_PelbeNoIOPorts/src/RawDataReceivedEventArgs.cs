/*
 * Event data carrying received raw bytes and the object that raised them. Data is held as the
 * given sequence, so a lazy enumerable is evaluated each time it is enumerated.
 */
using System;
using System.Collections.Generic;

namespace PelbeNo.IO.Ports
{
	public class RawDataReceivedEventArgs : System.EventArgs
    {
        public RawDataReceivedEventArgs(object sender, IEnumerable<Byte> data)
        {
            Sender = sender;
            Data = data;
        }

        public object Sender { get; private set; }
        public IEnumerable<Byte> Data { get; private set; }
    }
}
