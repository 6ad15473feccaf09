namespace PelbeNo.IO.Ports.UsbDevice.Enums
{
    /// <summary>
    /// The member names are the two-letter AT command mnemonics, so the names are sent as text and
    /// the numeric values are not.
    /// </summary>
    public enum ATCommand
    {
        /// <summary>
        /// Channel identifier
        /// </summary>
        CH,
        /// <summary>
        /// API enable
        /// </summary>
        AP,
        /// <summary>
        /// Interface data rate
        /// </summary>
        BD,
        /// <summary>
        /// 16-bit source address
        /// </summary>
        MY,
        /// <summary>
        /// Apply configuration changes
        /// </summary>
        AC
    }
}
