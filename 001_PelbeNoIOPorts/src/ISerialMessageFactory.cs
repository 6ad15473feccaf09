/*
 * Turns incoming raw bytes into messages, with a buffer that ClearBuffer empties.
 */
using System.Collections.Generic;

namespace PelbeNo.IO.Ports
{
	public interface ISerialMessageFactory
	{
		IEnumerable<ISerialMessage> ProcessData(IEnumerable<byte> newData);
		void ClearBuffer();
	}
}
