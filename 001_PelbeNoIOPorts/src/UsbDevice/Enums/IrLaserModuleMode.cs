namespace PelbeNo.IO.Ports.UsbDevice.Enums
{
    /// <summary>
    /// Mode Tor Laser module.
    /// </summary>
    public enum IrLaserModuleMode
    {
        /// <summary>
        /// Default mode.
        /// </summary>
        Invalid = 0,

        /// <summary>
        /// 980 nm laser module.
        /// </summary>
        Laser980nm,

        /// <summary>
        /// 785 nm laser module.
        /// </summary>
        Laser785nm,

        _980 = Laser980nm,
        _785 = Laser785nm
    }
}
