namespace PelbeNo.IO.Ports.IP
{
    /// <summary>
    /// One named request to the client machines, sent as "Name|Arguments".
    /// </summary>
    public class ShootingGalleryClientRequest
    {
        public string Name { get; set; }
        public string Arguments { get; set; }
    }
}
