namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Unknown is zero, so an unset value reads as Unknown; the other members follow in declaration
    /// order.
    /// </summary>
    public enum UpdateType
    {
        Unknown,
        MainBootloader,
        MainApplication,
        GraphicsBootloader,
        GraphicsApplication,
        GraphicsImage,
        AudioImage,
    }
}
