/*
 * Codes for the five page sections, numbered 26 through 30.
 */
namespace PelbeNo.IO.Ports.RS485.Target.Enums
{
	public enum PageSection : byte
	{
		PageSection1 = 26,
		PageSection2 = 27,
		PageSection3 = 28,
		PageSection4 = 29,
		PageSection5 = 30
	}
}
