/*
 * Turns text from the API port into messages. A buffer counts as complete once its trimmed text
 * ends in "$" or contains "OK", and CreateMessage then builds, publishes and returns the matching
 * reply.
 */
using System.IO;
using System.Linq;
using PelbeNo.IO.Ports.SRRF.Messages;
using PelbeNo.IO.Ports.UsbDevice;

namespace PelbeNo.IO.Ports.SRRF
{
	public class SrrfApiMessageFactory : DeviceMessageFactory
	{
		public SrrfApiMessageFactory() : base(string.Empty)
		{

		}

		protected override bool BufferContainsValidMessage(string messageBuffer)
		{
			return messageBuffer.Trim().EndsWith("$") || messageBuffer.Contains("OK");
		}

		protected override ISerialMessage CreateMessage()
		{
			var messageAsBytes = DataToProcess.Take(MessageIndex).ToList();
			var messageAsString = Message.Trim();

			// "OK" is checked first, so text that contains "OK" and also ends in "$" becomes a
			// ClientApiAcknowledge. Text that matches neither test throws InvalidDataException.
			if (messageAsString.Contains("OK"))
			{
				var apiAcknowledge = new ClientApiAcknowledge(ComPort, messageAsBytes);
				EventHub.Publish(apiAcknowledge);
				return apiAcknowledge;
			}

			if (messageAsString.EndsWith("$"))
			{
				var clientApiSerialNumberResponse = new ClientApiSerialNumberResponse(ComPort, messageAsBytes);

				EventHub.Publish(clientApiSerialNumberResponse);
				return clientApiSerialNumberResponse;
			}

			throw new InvalidDataException(nameof(SrrfApiMessageFactory) + "." + nameof(CreateMessage));
		}
	}
}
