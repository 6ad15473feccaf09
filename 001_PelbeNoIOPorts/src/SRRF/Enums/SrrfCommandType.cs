/*
 * Request codes sent to an SRRF device; several replies take the next value, for example
 * SyncRequest 3 and SyncResponse 4.
 */
namespace PelbeNo.IO.Ports.SRRF.Enums
{
	public enum SrrfCommandType : byte
	{
		Ping = 0,
		DataRequest = 1,
		SyncRequest = 3,
		StressXRemoteShockRequest = 7,
		StartSessionRequest = 9,
		StopPlayerSessionRequest = 10,
		SetModeRequest = 12,
		SetShockLevelRequest = 14
	}
}
