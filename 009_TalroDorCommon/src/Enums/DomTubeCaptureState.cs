namespace TalroDor.Common.Enums
{
    /// <summary>
    /// Capture progress of a tube, from not capturable through captured.
    /// </summary>
    public enum DomTubeCaptureState
    {
        NotCapturable,
        NotCaptured,
        Capturing,
        Captured,

        /// <summary>
        /// States the callers use that the members above do not cover.
        /// </summary>
        Current = 4
    }
}
