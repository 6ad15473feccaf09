namespace TalroDor.Windows.ViewModels
{
    /// <summary>
    /// A shooting gallery client's answer, published on the event hub, giving the address it is now
    /// reached at; the setup page hands it to the client with that MAC address.
    /// </summary>
    public class ShootingGalleryClientResponse
    {
        public string IpAddress { get; set; }

        public string MacAddress { get; set; }
    }
}
