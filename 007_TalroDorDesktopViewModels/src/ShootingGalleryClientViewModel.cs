/*
 * Holds a shooting gallery client as a selectable option and tracks its pairing with an armory
 * device and its heartbeat. Incoming UDP messages refresh the heartbeat through
 * UpdateLastHeartbeat. VerifyHeartIsStillBeating flags the client as in trouble once more than 5
 * seconds pass without one. Pairing changes go through UpdatePair or
 * UnassignPairableHostArmoryDevice, which set HasChanges, and every assignment of the paired
 * device publishes an ArmoryDeviceChangedEventArgs on the event hub.
 */
using System;
using System.Net;
using System.Windows.Input;
using TalroDor.Data;
using TalroDor.Desktop.ViewModels.EventArguments;
using PelbeNo.Common;
using PelbeNo.IO.Ports.IP;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class ShootingGalleryClientViewModel : BaseShootingGalleryOptionViewModel
    {
        /// <summary>
        /// Time of the last heartbeat. Starting it at construction gives a new client 5 seconds
        /// before it can be flagged.
        /// </summary>
        private DateTime _dateTime = DateTime.Now;
        private readonly IEventHub _eventHub = Container.GetObject<IEventHub>();

        public ShootingGalleryClientViewModel(ArmoryDevice armoryDevice,
            ICommand selectCommand,
            ICommand removePairableHostArmoryDeviceCommand,
            ICommand pingCommand) :
            base(armoryDevice, selectCommand)
        {
            RemovePairableHostArmoryDeviceCommand = removePairableHostArmoryDeviceCommand;
            MacAddress = armoryDevice.MacAddress;
            PingCommand = pingCommand;
        }

        public bool CanShowRemoveButton
        {
            // This value is computed rather than stored, so the setters of IsSelected and
            // PairableHostArmoryDeviceViewModel pass it along when they change.
            get { return IsSelected && PairableHostArmoryDeviceViewModel != null; }
        }

        public bool IsInTrouble
        {
            get { return GetValue<ShootingGalleryClientViewModel, bool>(c => c.IsInTrouble); }
            set { SetValue<ShootingGalleryClientViewModel, bool>(c => c.IsInTrouble, value); }
        }

        public bool IsSelected
        {
            get { return GetValue<ShootingGalleryClientViewModel, bool>(c => c.IsSelected); }
            set { SetValue<ShootingGalleryClientViewModel, bool>(c => c.IsSelected, value, x => CanShowRemoveButton); }
        }

        public string MacAddress { get; }

        public PairableHostArmoryDeviceViewModel PairableHostArmoryDeviceViewModel
        {
            get { return GetValue<ShootingGalleryClientViewModel, PairableHostArmoryDeviceViewModel>(c => c.PairableHostArmoryDeviceViewModel); }
            set
            {
                SetValue<ShootingGalleryClientViewModel, PairableHostArmoryDeviceViewModel>(c => c.PairableHostArmoryDeviceViewModel, value, x => x.CanShowRemoveButton);
                // Publishes on every set, including a set to null, in which case the paired id in
                // the event is null.
                PublishArmoryDeviceChangedEvent();
            }
        }

        private void PublishArmoryDeviceChangedEvent()
        {
            ArmoryDeviceChangedEventArgs armoryDeviceChangedEventArgs = new ArmoryDeviceChangedEventArgs.Builder(this)
                .SetId(Id)
                .SetPairedArmoryDeviceId(PairableHostArmoryDeviceViewModel?.Id)
                .Build();
            _eventHub.Publish(armoryDeviceChangedEventArgs);
        }

        public ICommand RemovePairableHostArmoryDeviceCommand
        {
            get { return GetValue<ShootingGalleryClientViewModel, ICommand>(c => c.RemovePairableHostArmoryDeviceCommand); }
            set { SetValue<ShootingGalleryClientViewModel, ICommand>(c => c.RemovePairableHostArmoryDeviceCommand, value); }
        }

        public void UpdateLastHeartbeat(UdpMessage udpMessage)
        {
            _dateTime = DateTime.Now;
            IpAddress = udpMessage.IpAddress;
            IsInTrouble = false;
        }

        public IPAddress IpAddress
        {
            get { return GetValue<ShootingGalleryClientViewModel, IPAddress>(c => c.IpAddress); }
            set { SetValue<ShootingGalleryClientViewModel, IPAddress>(c => c.IpAddress, value); }
        }

        public bool MacAddressMatches(UdpMessageFromClientMachineEventArgs udpMessageFromClientMachineEventArgs)
        {
            return udpMessageFromClientMachineEventArgs.UdpMessage.MacAddress.Equals(MacAddress);
        }

        public void UnassignPairableHostArmoryDevice()
        {
            // There is nothing to undo when the client is unpaired, so HasChanges stays untouched.
            if (PairableHostArmoryDeviceViewModel == null)
            {
                return;
            }
            // The old device is released before the reference is dropped, because it cannot be
            // reached afterwards. The following set then publishes a change with a null paired id.
            PairableHostArmoryDeviceViewModel.IsAssigned = false;
            PairableHostArmoryDeviceViewModel = null;
            HasChanges = true;
        }

        public void VerifyHeartIsStillBeating()
        {
            TimeSpan timeSpan = DateTime.Now.Subtract(_dateTime);
            // The state changes only when this method is called. With the last heartbeat 6 seconds
            // ago the client is flagged; at exactly 5 seconds it is not.
            IsInTrouble = timeSpan.TotalSeconds > 5;
        }

        public bool HasChanges
        {
            get { return GetValue<ShootingGalleryClientViewModel, bool>(c => c.HasChanges); }
            set { SetValue<ShootingGalleryClientViewModel, bool>(c => c.HasChanges, value); }
        }

        public ICommand PingCommand
        {
            get { return GetValue<ShootingGalleryClientViewModel, ICommand>(c => c.PingCommand); }
            set { SetValue<ShootingGalleryClientViewModel, ICommand>(c => c.PingCommand, value); }
        }

        public void UpdatePair(PairableHostArmoryDeviceViewModel pairableHostArmoryDeviceViewModel)
        {
            PairableHostArmoryDeviceViewModel = pairableHostArmoryDeviceViewModel;
            // Unlike unassigning, this does not change IsAssigned on either device.
            HasChanges = true;
        }
    }
}
