/*
 * Result codes a target returns for a page write; 0 is success.
 */
namespace PelbeNo.IO.Ports.RS485.Target.Enums
{
	public enum PageWriteResponse : byte
	{
		Success = 0,
		UndefinedFailure = 1,
		NotAllSectionsLoaded = 2,
		ImageCrcFailure = 3,
		BadAddress = 4,
		CommandCrcFailure = 5
	}
}
