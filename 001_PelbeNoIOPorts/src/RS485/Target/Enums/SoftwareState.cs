/*
 * Which program a target is running: bootloader (0) or application (1).
 */
namespace PelbeNo.IO.Ports.RS485.Target.Enums
{
	public enum SoftwareState : byte
	{
		Bootloader = 0,
		Application = 1
	}
}
