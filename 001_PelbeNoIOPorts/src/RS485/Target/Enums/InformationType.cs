/*
 * Codes for target information requests; the last two names are aliases for ApplicationVersion
 * (19).
 */
namespace PelbeNo.IO.Ports.RS485.Target.Enums
{
	public enum InformationType : byte
	{
		BootloaderVersion = 18,
		ApplicationVersion = 19,
		Checksum = 20,
		OperationMode = 23,
		ClientApplicationVersion = ApplicationVersion,
		AppVersion = ApplicationVersion
	}
}
