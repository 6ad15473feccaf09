namespace PelbeNo.IO.Ports
{
	/// <summary>
	/// Generic interface for serial commands
	/// </summary>
	public interface ISerialCommand
	{
		// properties
		string DestinationAddress { get; }

		/// <summary>
		/// Generates command bytes to send
		/// </summary>
		byte[] ToByteArray();

		/// <summary>
		/// Time in milliseconds a caller may wait for a matching reply.
		/// </summary>
		int MaximumWaitForResponseMessageMilliseconds { get; }

		byte FrameId { get; }

		bool IsResponseRequired { get; }

		/// <summary>
		/// Decides whether a received message answers this command.
		/// </summary>
		bool IsValidResponse(ISerialMessage message);

		SendCommandCompletedArgs Send();
	}
}
