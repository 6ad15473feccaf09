namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Specifies the different icon types for a show menu.
    /// </summary>
    public enum MenuDisplayIcon
    {
        /// <summary>
        /// Specifies no icon.
        /// </summary>
        None = 0,

        /// <summary>
        /// Specifies a usb icon.
        /// </summary>
        Usb = 1,

        /// <summary>
        /// Specifies an ethernet icon.
        /// </summary>
        Ethernet = 2,

        // Members the other parts use; numbers after those already given.
        Connected = 3,
        Disconnected = 4,
    }
}
