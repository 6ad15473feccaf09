namespace PelbeNo.IO.Ports.IP
{
    /// <summary>
    /// A picture for one client machine, sent over TCP to its address.
    /// </summary>
    public class ShootingGalleryClientGameMessage
    {
        public ShootingGalleryClientGameMessage(string ipAddress, string pictureName)
        {
            IpAddress = ipAddress;
            PictureName = pictureName;
        }

        public string IpAddress { get; }
        public string PictureName { get; }
    }
}
