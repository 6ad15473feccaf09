namespace PelbeNo.IO.Ports.RS485.Target.Enums
{
	/// <summary>
	/// Target operating mode codes.
	/// </summary>
	public enum TargetMode : byte
	{
		Normal = 12,
		Discover = 13,

		/// <summary>
		/// A target synced to the host runs in normal mode.
		/// </summary>
		Synced = Normal,
		Ready = Normal
	}
}
