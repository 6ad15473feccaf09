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
        Captured
    }
}
