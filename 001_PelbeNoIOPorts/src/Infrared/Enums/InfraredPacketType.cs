/*
 * Byte codes for infrared packet kinds: announce, presence check, received and shoot.
 */
namespace PelbeNo.IO.Ports.Infrared.Enums
{
	public enum InfraredPacketType : byte
	{
		Announce = 0,
		AreYouThere = 1,
		ReceivedInfrared = 2,
		ShootInfrared = 3
	}
}
