namespace PelbeNo.IO.Ports.RS485.Target.Enums
{
	/// <summary>
	/// Speaker command byte; 0 leaves the mode as it is.
	/// </summary>
	public enum SpeakerMode : byte
	{
		NoChange = 0,
		Off = 1,
		Beep = 4,
		Constant = 9,

		// The host's names; a new code follows LEDMode.FadeInOut in the shared command byte space.
		DisableForCommand = Off,
		Tone = Constant,
		On = 35
	}
}
