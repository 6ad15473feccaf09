using System;

namespace PelbeNo.IO.Ports.IP
{
    /// <summary>
    /// Talks to the shooting-gallery client machines: combined payloads broadcast over UDP, and the
    /// single named requests of ShootingGalleryClientRequestSender (broadcast, or TCP to one client).
    /// </summary>
    public interface IShootingGalleryService : IDisposable
    {
        void Enable();
        void Send(UdpPayload udpPayload);

        void StartTcpServices();
        void Find();
        void Ping(string ipAddress);
        void Flicker(string ipAddress, string color);
        void Show(ShootingGalleryClientGameMessage showPictureData);
        void StartGame();
        void CountDown(int seconds);
        void RunGame();
        void Stop();
    }
}
