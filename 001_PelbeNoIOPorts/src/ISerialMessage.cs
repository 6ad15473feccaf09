/*
 * A received message: where it came from and its payload bytes.
 */
using System.Collections.Generic;

namespace PelbeNo.IO.Ports
{
	public interface ISerialMessage
	{
		string SourceAddress { get; }
		IEnumerable<byte> Data { get; }
	}
}
