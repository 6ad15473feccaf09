namespace PelbeNo.IO.Ports.RS485.Target.Enums
{
	/// <summary>
	/// LED command byte; 0 leaves the mode as it is.
	/// </summary>
	public enum LEDMode : byte
	{
		NoChange = 0,
		Off = 1,
		Blink = 5,
		Racetrack = 6,
		Alternate = 7,
		Solid = 8,

		// The host's names; new codes are numbered after the known ones (30) and apart from the
		// IRState and other mode codes, as all share one command byte space.
		Disable = Off,
		Lit = Solid,
		Flash = 32,
		Flicker = 33,
		FadeInOut = 34,
		Pulse = 36,
		DoubleFlash = 37,
		FlickerRed = 38,
		On = Solid,
		InActive = NoChange,

		// The other version's names: UpdateIRState keeps the current mode, and its flash modes
		// take the parameters of Flash, Blink and FadeInOut.
		UpdateIRState = NoChange,
		StaticFlash = Flash,
		DynamicFlash = Blink,
		PulseRamp = FadeInOut,
		// The other version's match screens, paired by the same calls in both versions.
		FadeOn = Solid,
		Chase3 = Flash,
		WinOrLose = DoubleFlash,
		Win = Blink
	}
}
