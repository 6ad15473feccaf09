/*
 * Event data that pairs a newly added ClientMachine with the IShootingGalleryService passed in, so
 * a handler can answer that machine through the service.
 */
using System;

namespace PelbeNo.IO.Ports.IP
{
    public class AddedClientMachineEventArgs : EventArgs
    {
        public AddedClientMachineEventArgs(IShootingGalleryService shootingGalleryService, ClientMachine clientMachine)
        {
            ShootingGalleryService = shootingGalleryService;
            ClientMachine = clientMachine;
        }

        public IShootingGalleryService ShootingGalleryService { get; }
        public ClientMachine ClientMachine { get; }
    }
}
