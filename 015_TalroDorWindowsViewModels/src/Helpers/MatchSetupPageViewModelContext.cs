/*
 * Answers the executor and factory context interfaces from a MatchSetupPageViewModel, so callers
 * that take those interfaces can read its devices, game mode settings and timings. Each call reads
 * the view model's state at that moment; apart from the view model itself, only the creation time
 * is stored. Second-based settings are turned into milliseconds here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using TalroDor.Windows.ViewModels.Extensions;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common.Interfaces;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using TalroDor.Common.Helpers;

using PelbeNo.IO.Ports.Zigbee.Hail.Extensions;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public class MatchSetupPageViewModelContext : IBaseExecutorContext,
        IDeviceIdAnnounceServerFactoryContext, IGameInformationFactoryContext, ISuperBaseContext
    {
        private readonly MatchSetupPageViewModel _matchSetupPageViewModel;

        public MatchSetupPageViewModelContext(MatchSetupPageViewModel matchSetupPageViewModel)
        {
            _matchSetupPageViewModel = matchSetupPageViewModel;
            CreatedOn = DateTime.Now;
        }

        public DateTime CreatedOn { get; private set; }

        public virtual IEnumerable<ILoadableDevice> AllLoadableDevices
        {
            get { return _matchSetupPageViewModel.TeamHostDevices; }
            // The device list belongs to the view model, so assigning it through the context
            // always throws.
            set { throw new InvalidOperationException(); }
        }

        public virtual bool CancellationPending => _matchSetupPageViewModel.CancellationPending;

        public InfraredBankType InfraredBankType => _matchSetupPageViewModel.InfraredBankType;

        public ILoadableDevice FindLoadableDevice(ISerialMessage message)
        {
            return _matchSetupPageViewModel.FindHostDevice(message);
        }

        public IList<ICalnoNexPlayerData> Get10BitDevicesThatShoot()
        {
            // Flattens the slave devices of every team host device and keeps those that can shoot
            // 10-bit and have a non-zero id.
            return _matchSetupPageViewModel
                .TeamHostDevices
                .SelectMany(x => x.SlaveDevices)
                .Where(x => x.CanShoot10Bit && x.DeviceId != 0)
                .ToList<ICalnoNexPlayerData>();
        }

        public uint GetAfterDamageInvulnerabilityMilliseconds()
        {
            // The invulnerability window comes from DamageUtility, not from the selected game
            // mode.
            return (uint)DamageUtility.AfterDamageInvulnerabilityMilliseconds;
        }

        public IList<IDeviceData> GetAllGunDevices()
        {
            var data = new List<IDeviceData>();

            var devices = _matchSetupPageViewModel
                .TeamHostDevices
                .SelectMany(x => x.SlaveDevices)
                .Where(x => x.CanShoot)
                .ToList();

            foreach (var device in devices)
            {
                // A HeroBlast contributes its device modes instead of itself; a HeroBlast that is
                // not a SlaveDeviceViewModel adds nothing.
                if (device.DeviceType == DeviceType.HeroBlast)
                {
                    var heroBlast = device as SlaveDeviceViewModel;

                    if (heroBlast != null)
                    {
                        data.AddRange(heroBlast.HeroBlastDeviceModes); 
                    }
                }
                else
                {
                    data.Add(device);
                }
            }

            return data;
        }

        public IEnumerable<DominationBucketColor> GetDominationBucketColors()
        {
            // Outside DominationBox mode the only color is Keypad.
            if (_matchSetupPageViewModel.SelectedGameMode.WinningMode != WinningMode.DominationBox)
            {
                return new[] { DominationBucketColor.Keypad };
            }

            // Otherwise there is one color per shooter team that has at least one host device. The
            // query is lazy, so it reflects the teams at the time it is enumerated.
            return _matchSetupPageViewModel
                .SelectedGameMode
                .Teams
                .Where(x => x.DisplayType == GameModeTeamDisplayType.Shooters && x.TeamHostDevices.Any())
                .Select(x => x.Color.ToDominationBucketColor());
        }

        public bool GetFriendlyFire()
        {
            return _matchSetupPageViewModel.SelectedGameMode.FriendlyFire;
        }

        public int GetMatchDurationInflatedMilliseconds()
        {
            return _matchSetupPageViewModel.SelectedGameMode.GetMatchDurationInflatedMilliseconds();
        }

        public int GetMatchDurationMilliseconds()
        {
            return _matchSetupPageViewModel.SelectedGameMode.GetMatchDurationMilliseconds();
        }

        public short GetMatchSessionId()
        {
            return _matchSetupPageViewModel.MatchSessionId;
        }

        public virtual short GetMaximumRefreshTime()
        {
            return _matchSetupPageViewModel.TeamHostDevices.GetMaximumRefreshTime();
        }

        public virtual short GetMinimumRefreshTime()
        {
            return _matchSetupPageViewModel.TeamHostDevices.GetMinimumRefreshTime();
        }

        public uint GetRespawnDelayMilliseconds()
        {
            // Example: a respawn delay of 5 seconds gives 5000.
            return (uint) (DamageUtility.RespawnBoxDelaySeconds*1000);
        }

        public int GetMatchCountdownMilliseconds()
        {
            // Example: a 10-second countdown gives 10000 ms.
            return _matchSetupPageViewModel.SelectedGameMode.MatchCountDown * 1000;
        }

        public bool Are10BitIdsRequired()
        {
            return _matchSetupPageViewModel.TeamHostDevices.Any(x => x.DeviceType == DeviceType.Playground1 || x.DeviceType == DeviceType.HeroBlast);
        }

        public byte GetHiddenTeamNumber()
        {
            // One above the highest team number among the loadable devices; example: teams 1 to 4
            // give 5.
            var teamNumber = AllLoadableDevices.Max(x => x.GetTeamNumber());
            return (byte)(teamNumber + 1);
        }
    }
}
