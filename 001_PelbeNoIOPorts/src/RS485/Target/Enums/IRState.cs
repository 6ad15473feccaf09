namespace PelbeNo.IO.Ports.RS485.Target.Enums
{
	/// <summary>
	/// IR command byte; 0 leaves the state as it is.
	/// </summary>
	public enum IRState : byte
	{
		NoChange = 0,
		Off = 2,
		On = 3
	}
}
