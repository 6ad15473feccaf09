/*
 * Builds the gun-id download commands for one target address. It takes the ten-bit shooting
 * devices from the base class and keeps the non-beacon-receive ones as they are. Each
 * beacon-receive device is expanded into its device modes instead. The resulting player records
 * are packed two per ServerCalnoNexGunIdDownload command, each stamped with the match session id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Contexts;
using System.Windows;
using TalroDor.Common;
using TalroDor.Web.Data;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Interfaces;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.Windows;

namespace TalroDor.Windows.ViewModels.Helpers
{
    /// <summary>
    /// Builds the gun ID download commands for calnonex, sending the player data to the
    /// device at the target address.
    /// </summary>
    public class DownloadAndVeryifyPreadatorGamesLoaderChainLink : BaseDownloadAndVeryifyLoaderChainLink
    {
        private readonly string _targetAddress;

        public DownloadAndVeryifyPreadatorGamesLoaderChainLink(IBaseExecutorContext executionContext,
            ZigbeeCommandQue zigbeeCommandQue, string targetAddress) :
            base(executionContext, zigbeeCommandQue)
        {
            _targetAddress = targetAddress;
        }
  
        protected override IEnumerable<ZigbeeHailCommand> GetGunCommands()
        {
            var commands = new List<ZigbeeHailCommand>();
            var deviceDatas = new List<ICalnoNexPlayerData>();
            var playerDataTen = Get10BitDevicesThatShoot();

            deviceDatas.AddRange(playerDataTen.Where(x=>x.DeviceType!=DeviceType.BeaconReceive));
            // Beacon-receive entries contribute their HeroBlastDeviceModes instead of themselves.
            // Any beacon-receive entry that is not an IHeroBlastSlaveDevice is dropped by OfType.
            deviceDatas.AddRange(playerDataTen.Where(x => x.DeviceType == DeviceType.BeaconReceive).OfType<IHeroBlastSlaveDevice>().
                SelectMany(x=>x.HeroBlastDeviceModes));

            // Stepping by two caps each command at two records. For example, five records give
            // commands of 2, 2 and 1, and no records give an empty list.
            for (var x = 0; x < deviceDatas.Count(); x = x + 2)
            {
                var taken = deviceDatas.Skip(x).Take(2).ToList();
                commands.Add(new ServerCalnoNexGunIdDownload(
                    _targetAddress)
                {
                    SessionId = MatchSessionId,
                    PlayerData = taken
                });
            }

            return commands;
        }
    }

}
