/*
 * Reports a found reader by its MAC and IP address strings plus the raising object. Unlike most
 * payloads here, it does not derive from EventArgs.
 */
namespace TalroDor.Desktop.ViewModels.EventArguments
{
    public class EmvReaderFoundEventArgs
    {
        public EmvReaderFoundEventArgs(object sender, string macAddress, string ipAddress)
        {
            Sender = sender;
            MacAddress = macAddress;
            IpAddress = ipAddress;
        }

        public object Sender { get; }
        public string MacAddress { get; private set; }
        public string IpAddress { get; private set; }
    }
}
