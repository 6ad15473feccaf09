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

		// The host's names; new codes are numbered after the known ones (30) and apart from the
		// IRState and other mode codes, as all share one command byte space.
		DisableForCommand = Off,
		Tone = Constant,
		On = 35,
		OneSecondBeep = 40,
		BellPatternOne = 41,
		Sound_200ms_Alarm = 42,
		Siren = 43,
		Knock = 44,
		Disabled = Off,
		Sound = Constant,
		RepeatingBeep = Beep,
		InActive = NoChange,

		// The other version's names, after the same cases in the wireless target's mapping.
		UpdateIRState = NoChange,
		None = Off,
		Set = Beep,
		DynamicLock = Constant,
		// The other version's match screens, paired by the same calls in both versions.
		End = Beep,
		Goodguy1 = OneSecondBeep,
		Attack1 = BellPatternOne,
		Blip = 45
	}
}
