/*
 * Asks every host device which devices are slaved to it and shows the answers, group by group. The
 * constructor copies the armory page's groups into SlaveCheckGroupViewModels and subscribes to
 * ClientDeviceRegistration replies. Loading the page clears all slave links and starts a
 * background loop that sends a ServerRequestDeviceRegistration to each host that has not answered;
 * unloading stops it. Each reply is matched to a host by Zigbee address, and its reported
 * headband, stress X and weapon slaves are matched to known devices by infrared address, with
 * unmatched ones wrapped in placeholder groups. IsRunning is shared by the UI thread and the loop
 * and serves as its stop flag.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports.Zigbee;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.EventArguments;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class SlaveCheckPageViewModel : IcePageViewModel<SlaveCheckPageViewModel>
    {
        /// <summary>
        /// Reported slaves whose type is in this list go into the host's GunSlaves; reported types
        /// outside this list, Headband and TeamStressX are not shown.
        /// </summary>
        private static readonly List<DeviceType> WeaponDeviceTypes = new List<DeviceType>
                                                                     {
                                                                         DeviceType.TrainingPistol,   // PISTOL GUN
                                                                         DeviceType.Grenade,          // GRENADE GUN
                                                                         DeviceType.GrenadeLauncher,  // GLM GUN
                                                                         DeviceType.GrenadeLauncher2, // GLM2 GUN
                                                                         DeviceType.Ak47,             // AK47 GUN
                                                                         DeviceType.Hmg,              // HMG GUN
                                                                         DeviceType.MiniGun,          // MINIGUN GUN
                                                                         DeviceType.M9,               // M9 GUN
                                                                         DeviceType.M1887,            // M1887 GUN
                                                                         DeviceType.RpkMachineGun,    // RPK GUN
                                                                         DeviceType.Prx,              // PRX GUN
                                                                         DeviceType.LawRocket,        // LAW GUN
                                                                         DeviceType.Bbg,              // BBG
                                                                         DeviceType.ImprovisedRod,    // IMPROVISED ROD
                                                                         DeviceType.M1887Expert,      // M1887 EXPERT
                                                                     };

        public SlaveCheckPageViewModel(ArmoryPageViewModel armoryPage)
            : base(DisplayResources.SlaveCheck, IcePageType.Static)
        {
            // Each armory group and its devices are converted once here; later changes on the
            // armory page are not carried over.
            Groups = new ObservableCollection<SlaveCheckGroupViewModel>(armoryPage.Groups.Select(x => new SlaveCheckGroupViewModel(x.ToArmoryDeviceGroup(),
                                                                                                                 x.Devices.Select(d => d.ToArmoryDevice()))).ToList());

            // Replies that arrive while the page is not loaded are dropped by the IsPageLoaded
            // check in the handler.
            EventHub.Subscribe<ClientDeviceRegistration>(OnClientDeviceRegistration);

            // The closure keeps armoryPage so that Close can navigate back to it.
            CloseCommand = new RelayCommand(p => Close(armoryPage));
            
        }

        #region PROPERTIES

        public bool IsRunning
        {
            get => GetValue<bool>(c => c.IsRunning);
            set => SetValue(c => c.IsRunning, value);
        }

        public ObservableCollection<SlaveCheckGroupViewModel> Groups
        {
            get => GetValue<ObservableCollection<SlaveCheckGroupViewModel>>(c => c.Groups);
            set => SetValue(c => c.Groups, value);
        }

        /// <summary>
        /// Re-evaluated on every enumeration, so each use walks all groups again.
        /// </summary>
        public IEnumerable<SlaveCheckDeviceViewModel> AllDevices => Groups.SelectMany(x => x.Devices);

        public IEnumerable<SlaveCheckDeviceViewModel> AllHostDevices => Groups.SelectMany(x => x.HostDevices);

        public ICommand CloseCommand
        {
            get => GetValue<ICommand>(c => c.CloseCommand);
            set => SetValue(c => c.CloseCommand, value);
        }

        #endregion

        #region METHODS

        public override void PageLoaded()
        {
            base.PageLoaded();

            RunSyncCheck();
        }

        public override void PageUnloaded()
        {
            base.PageUnloaded();

            // Stops the polling loop before the page announces that it is closed.
            StopSyncCheck();
            
            EventHub.Publish(new PageNavigationEventArgs(sender: this, page: this, navigationFunction: PageNavigationFunction.Closed));
        }

        private void Close(IPageViewModel page)
        {
            // Publishes a Back navigation for the armory page passed to the constructor.
            EventHub.Publish(new PageNavigationEventArgs(sender: this, page, navigationFunction: PageNavigationFunction.Back));
        }

        private void RunSyncCheck()
        {
            // Set before queuing the work so that the loop's first stop check passes.
            IsRunning = true;

            // CLEAR
            foreach (var device in AllDevices)
                device.ClearSlaves();

            ThreadPool.QueueUserWorkItem(p =>
                                         {
                                             // COMMANDS
                                             var hostCommands = AllHostDevices.ToDictionary(hostDevice => hostDevice, hostDevice => (ZigbeeHailCommand) new ServerRequestDeviceRegistration(hostDevice.ZigbeeAddress)); 
                                             // Keeps polling until every host has either answered
                                             // (SlavesRetrieved) or is itself slaved; if no host
                                             // is pending, the loop is skipped and IsRunning goes
                                             // false at once.
                                             while (AllHostDevices.Any(x => !x.SlavesRetrieved && !x.IsSlaved))
                                             {
                                                 foreach (var host in AllHostDevices.Where(x => !x.SlavesRetrieved && !x.IsSlaved))
                                                 {
                                                     // The stop flag is read before each send, so
                                                     // StopSyncCheck ends the loop at the next send.
                                                     if (!IsRunning)
                                                         return;

                                                     var command = hostCommands[host];
                                                     command.Send();
                                                     // Sends are spaced 25 ms apart with 500 ms between
                                                     // rounds; for example, 4 pending hosts make a round
                                                     // of at least 4×25+500 = 600 ms.
                                                     Thread.Sleep(25);
                                                 }

                                                 Thread.Sleep(500);
                                             }

                                             // Reached only when the loop ends by itself; an early
                                             // return leaves the flag as StopSyncCheck set it.
                                             IsRunning = false;
                                         });
        }

        private void StopSyncCheck()
        {
            IsRunning = false;
        }

        private void OnClientDeviceRegistration(ClientDeviceRegistration message)
        {
            if (!IsPageLoaded)
                return;

            // GET DEVICE AND CLEAR STORED SLAVES
            var device = AllHostDevices.FirstOrDefault(x => x.ZigbeeAddress == message.SourceAddress);
            if (device == null)
                return;

            // CLEAR STORED SLAVES
            device.ClearSlaves();
            // Marks the host as answered so the polling loop skips it from the next round and can
            // finish.
            device.SlavesRetrieved = true; // SET TO TRUE SO IT WIL STOP THE SYNC CHECK

            // HEADBAND SLAVES
            var headbandData = message.SlaveDevices.FirstOrDefault(x => x.DeviceType == DeviceType.Headband);
            if (headbandData != null)
            {
                // Formats DeviceId as eight zero-padded uppercase hex digits so it can be compared
                // with InfraredAddress; for example, 0x1A2B becomes "00001A2B".
                string hex         = headbandData.DeviceId.ToString("X8");
                // A fallback placeholder is not added to Groups, so it is visible only through
                // this host's link.
                var    headbandSlave = AllDevices.FirstOrDefault(x => x.InfraredAddress == hex) ?? CreateUnknownSlaveDevice(headbandData);

                headbandSlave.SlavedToDevice = device;
                device.HeadbandSlave         = headbandSlave;
            }

            // STRESS X SLAVES
            var stressXData = message.SlaveDevices.FirstOrDefault(x => x.DeviceType == DeviceType.TeamStressX);
            if (stressXData != null)
            {
                string hex        = stressXData.DeviceId.ToString("X8");
                var    stressXSlave = AllDevices.FirstOrDefault(x => x.InfraredAddress == hex) ?? CreateUnknownSlaveDevice(stressXData);

                stressXSlave.SlavedToDevice = device;
                device.StressXSlave         = stressXSlave;
            }

            // WEAPON SLAVES
            var weaponSlaves = new List<SlaveCheckDeviceViewModel>();
            foreach (var weapon in message.SlaveDevices.Where(x => WeaponDeviceTypes.Contains(x.DeviceType)))
            {
                string hex         = weapon.DeviceId.ToString("X8");
                var    weaponSlave = AllDevices.FirstOrDefault(x => x.InfraredAddress == hex) ?? CreateUnknownSlaveDevice(weapon);

                weaponSlave.SlavedToDevice = device;
                weaponSlaves.Add(weaponSlave);
            }
            device.GunSlaves.ClearAndAddRangeOnUi(weaponSlaves);
        }

        /// <summary>
        /// Builds a throwaway placeholder group only so that the wrapper has a parent group. The
        /// group is not stored here, but the returned device still refers to it.
        /// </summary>
        private SlaveCheckDeviceViewModel CreateUnknownSlaveDevice(ISlaveDeviceData deviceData)
        {
            var group = new SlaveCheckGroupViewModel(deviceData);

            return group.Devices.First();
        }

        #endregion
    }
}
