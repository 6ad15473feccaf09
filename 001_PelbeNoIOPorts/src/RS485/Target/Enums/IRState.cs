namespace PelbeNo.IO.Ports.RS485.Target.Enums
{
	/// <summary>
	/// IR command byte; 0 leaves the state as it is.
	/// </summary>
	public enum IRState : byte
	{
		NoChange = 0,
		Off = 2,
		On = 3,

		// The host's names: a target that accepts a hit has its IR on, an unlit one has it off.
		// Each value is a command byte, so a new one takes a code after the last known (30).
		AcceptOnce = On,
		Unlit = Off,
		Lit = 31,
		PulseFiveHertz = 39,
		ToggleOn = On,
		LeaveOn = NoChange,
		InActive = NoChange,
		// The other version's names, paired by the same calls in both versions.
		Enabled = On,
		Disabled = Off,
		Enabled1 = On,
		Enabled2 = PulseFiveHertz,
		NonTargetBlink = Off,
		TargetOff = On
	}
}
