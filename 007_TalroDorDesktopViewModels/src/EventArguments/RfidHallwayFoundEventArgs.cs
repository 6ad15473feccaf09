/*
 * Holds a sender, a MAC address and an application version, all set by the constructor; unlike the
 * other argument types it does not derive from EventArgs.
 */
namespace TalroDor.Desktop.ViewModels.EventArguments
{
    public class RfidHallwayFoundEventArgs
    {
        public RfidHallwayFoundEventArgs(object sender, string macAddress, string applicationVersion)
        {
            Sender             = sender;
            MacAddress         = macAddress;
            ApplicationVersion = applicationVersion;
        }

        public object Sender { get; }

        public string MacAddress { get; private set; }

        public string ApplicationVersion { get; private set; }
    }
}
