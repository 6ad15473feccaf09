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
		// The adjust command's "LED off" and "speaker off" codes take the two free codes before
		// ServerGetHitInformation.
		TurnOffUnconditionally = 12,
		MakeSilent = 13,
		ServerGetHitInformation = 14,
		ServerPing = 16,
		ServerRequestInformation = 17,
		ServerWritePageRequest = 21,
		ServerLoadApplication = 24,
		ServerReset = 25
	}
}
