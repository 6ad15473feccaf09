/*
 * Message codes a target sends to the host, stored as short. Several share values with host
 * command codes, such as ping at 16 and acknowledgements at 0 and 1.
 */
namespace PelbeNo.IO.Ports.RS485.Target.Enums
{
	public enum TargetMessageType : short
	{
		ClientNegativeAcknowledge = 0,
		ClientAcknowledge = 1,
		ClientDiscoveryHit = 11,
		ClientHitInformationResponse = 15,
		ClientPing = 16,
		ClientBootloadVersionResponse = 18,
		ClientApplicationVersionResponse = 19,
		ClientChecksumResponse = 20,
		ClientWritePageRequestResponse = 22,
		ClientOperationalModeResponse = 23
	}
}
