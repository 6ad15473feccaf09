/*
 * Event data that carries one received UdpMessage together with the IShootingGalleryService given
 * at construction; neither can be changed after the object is built.
 */
using System;

namespace PelbeNo.IO.Ports.IP
{
    public class UdpMessageFromClientMachineEventArgs : EventArgs
    {
        public UdpMessageFromClientMachineEventArgs(IShootingGalleryService shootingGalleryService, UdpMessage udpMessage)
        {
            ShootingGalleryService = shootingGalleryService;
            UdpMessage = udpMessage;
        }

        public IShootingGalleryService ShootingGalleryService { get; }
        public UdpMessage UdpMessage { get; }
    }
}
