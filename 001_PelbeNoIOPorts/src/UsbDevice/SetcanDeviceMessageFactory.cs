/*
 * Recognises info replies from a serial device in the text buffer and turns them into published
 * ClientInfoResponse messages.
 */
namespace PelbeNo.IO.Ports.UsbDevice
{
	using System;
	using System.Linq;
	using Common.Enums;
	using Messages;

	public class SetcanDeviceMessageFactory : DeviceMessageFactory
	{
		private readonly DeviceType _deviceType;

		internal enum MessageType
		{
			Info
		}

		MessageType _messageType;

		public SetcanDeviceMessageFactory(string comPort, DeviceType deviceType)
		: base(comPort)
		{
			_deviceType = deviceType;
		}

		/// <summary>
		/// Needs one of the two info headers and also the Uptime line. The type recorded here is
		/// what CreateMessage switches on, so this check must run first.
		/// </summary>
		protected override bool BufferContainsValidMessage(string messageBuffer)
		{
			if (messageBuffer.Contains("Vest Adapter Info:") || messageBuffer.Contains("StressX Info:"))
			{
				if (messageBuffer.Contains("Uptime:"))
				{
					_messageType = MessageType.Info;
					return true;
				}
			}

			return false;
		}

		protected override ISerialMessage CreateMessage()
		{
			switch (_messageType)
			{
				case MessageType.Info:
					return Send(new ClientInfoResponse(ComPort, DataToProcess.Take(MessageIndex), _deviceType));
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		ISerialMessage Send<TEntity>(TEntity messageEntity)
			where TEntity : class, ISerialMessage
		{
			// Subscribers receive the message before it is returned to the caller.
			EventHub.Publish(messageEntity);

			return messageEntity;
		}
	}
}
