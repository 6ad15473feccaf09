namespace PelbeNo.IO.Ports.RS485.Target.Enums
{
	/// <summary>
	/// Command codes sent to targets; several share values with the TargetMessageType and
	/// InformationType codes.
	/// </summary>
	public enum TargetCommandType : byte
	{
		ServerNegativeAcknowledge = 0,
		ServerAcknowledge = 1,
		ServerChangeSerialNumber = 10,
		ServerGetHitInformation = 14,
		ServerPing = 16,
		ServerRequestInformation = 17,
		ServerWritePageRequest = 21,
		ServerLoadApplication = 24,
		ServerReset = 25,

		// The adjust command's "LED off" and "speaker off" codes: 12 and 13 are the change-mode
		// commands (TargetMode.Normal, Discover), so these follow the mode codes in use (45).
		TurnOffUnconditionally = 46,
		MakeSilent = 47
	}
}
