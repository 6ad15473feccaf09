/*
 * Members are indexes 0 to 2, not rates; (int)Baud9600 is 0, not 9600.
 */
namespace PelbeNo.IO.Ports.UsbDevice.Enums
{
    public enum StandardBaudRates
    {
        Baud9600,

        Baud38400,

        Baud115200
    }
}
