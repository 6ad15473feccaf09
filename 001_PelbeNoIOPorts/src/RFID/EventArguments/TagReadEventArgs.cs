/*
 * Event data for one tag reading: the tag's identifier text and the number of the antenna that saw
 * it.
 */
using System;

namespace PelbeNo.IO.Ports.RFID.EventArguments
{

	public class TagReadEventArgs : EventArgs
	{
		public TagReadEventArgs(string tag, int antenna)
		{
			Tag = tag;
			Antenna = antenna;
		}

		public string Tag { get; private set; }

		public int Antenna { get; private set; }
	}

}
