/*
 * Codes for messages an SRRF device sends back. Ping shares 0 with the ping command, and the Sync,
 * SetMode and SetShockLevel responses each follow their request code by one.
 */
namespace PelbeNo.IO.Ports.SRRF.Enums
{
	public enum SrrfMessageType : byte
	{
		Ping = 0,
		DeviceTypeResponse = 2,
		SyncResponse = 4,
		StressXStatusResponse = 5,
		AmoutOfTimesHit = 6,
		StressXRemoteShockReponse = 8,
		SessionActiveResponse = 11,
		SetModeReponse = 13,
		SetShockLevelResponse = 15,
		SoftwareVersionMajorResponse = 16,
		SoftwareVersionMinorResponse = 17,
		SoftwareVersionModifierReponse = 18,
		HardwareVersionResponse = 19,
		StartSessionResponse = 22,
		SyncedToDeviceResponse = 23
	}
}
