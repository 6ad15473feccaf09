/*
 * Builds the ordered Zigbee commands that download gun IDs. First come ID downloads for shooting
 * 10-bit devices, sent in pairs, where HeroBlast devices are replaced by their modes. Then come
 * tactical IR ID downloads for every gun device, sent in batches of six.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public class DownloadAndVeryifyBroadcastLoaderChainLink : BaseDownloadAndVeryifyLoaderChainLink
    {
        public DownloadAndVeryifyBroadcastLoaderChainLink(IBaseExecutorContext executionContext, ZigbeeCommandQue zigbeeCommandQue) : base(executionContext, zigbeeCommandQue)
        {
        }
        protected override IEnumerable<ZigbeeHailCommand> GetGunCommands()
        {
            List<ZigbeeHailCommand> toReturn = new List<ZigbeeHailCommand>();
            List<ICalnoNexPlayerData> toDownload = new List<ICalnoNexPlayerData>();
            var allDevices = Get10BitDevicesThatShoot();

            toDownload.AddRange(allDevices.Where(x => x.DeviceType != PelbeNo.Common.Enums.DeviceType.HeroBlast));
            // Each HeroBlast slave adds its modes rather than itself, and HeroBlast devices that
            // are not IHeroBlastSlaveDevice are dropped by OfType.
            toDownload.AddRange(allDevices.Where(x => x.DeviceType == PelbeNo.Common.Enums.DeviceType.HeroBlast).OfType<IHeroBlastSlaveDevice>().SelectMany(x => x.HeroBlastDeviceModes));

            // Five entries give three commands: indices 0-1, 2-3 and 4 alone.
            for (int i = 0; i < toDownload.Count(); i += 2)
            {
                var currentDevices = toDownload.Skip(i).Take(2).ToList();
                toReturn.Add((ZigbeeHailCommand)new ServerCalnoNexGunIdDownload(MatchSessionId, currentDevices));
            }

            var allGunDevices = GetAllGunDevices();
            for (int i = 0; i < allGunDevices.Count(); i += 6)
            {
                var currentDevices = allGunDevices.Skip(i).Take(6).ToList();
                // The batch start index is sent as a short, giving 0, 6, 12 and so on.
                toReturn.Add((ZigbeeHailCommand)new ServerIrTacticalIdDownload(MatchSessionId, (short)i, currentDevices));
            }

            return toReturn;
        }
    }
}
