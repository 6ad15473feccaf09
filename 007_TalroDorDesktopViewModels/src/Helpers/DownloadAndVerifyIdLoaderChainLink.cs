/*
 * Builds the same download commands as the broadcast loader, with every command built with one
 * target address. When any gun device is a Team, Eliminator, Furion or Banshee, it merges host
 * records with live-load slots from a match-setup context, sorts them by Index and sends them in
 * entity batches of five. It then sends all gun devices in id batches of eight. A live-load slot
 * is skipped when a host record already has its Index, and slots keep their own player names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Interfaces;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using TalroDor.Desktop.ViewModels.Interfaces;

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public class DownloadAndVerifyIdLoaderChainLink : BaseDownloadAndVerifyLoaderChainLink
    {
        private readonly IBaseExecutorContext context;
        /// <summary>
        /// Given to every ServerDownloadEntity and ServerDownloadId built below.
        /// </summary>
        private readonly string _targetAddress;

        public DownloadAndVerifyIdLoaderChainLink(IBaseExecutorContext executionContext, ZigbeeCommandQue zigbeeCommandQue, string targetAddress)
            : base(executionContext, zigbeeCommandQue)
        {
            _targetAddress = targetAddress;
            context = executionContext;
        }

        protected override IEnumerable<ZigbeeHailCommand> GetGunCommands()
        {
            var result = new List<ZigbeeHailCommand>();
            var getAllGunDevices = GetAllGunDevices();

            // If no gun has one of these four types, no entity batches are built and only id
            // batches are returned.
            if (getAllGunDevices.Any(x => x.DeviceType == DeviceType.Team || x.DeviceType == DeviceType.Eliminator || x.DeviceType == DeviceType.Furion || x.DeviceType == DeviceType.Banshee))
            {
                var getAllHostDevices = GetAllHostDevices();

                var matchSetupPageViewModelContext = context as MatchSetupPageViewModelContext;
                // A context that is not a match-setup context contributes no live-load slots.
                if (matchSetupPageViewModelContext != null && matchSetupPageViewModelContext.AvailableLiveLoadIndexes.Any())
                {
                    foreach (var liveLoadRecord in matchSetupPageViewModelContext.AvailableLiveLoadIndexes)
                    {
                        // An existing host record wins over a live-load slot with the same Index,
                        // so each Index appears once after the merge.
                        if (getAllHostDevices.Any(x => x.Index == liveLoadRecord.Index))
                        {
                            continue;
                        }

                        // The lowest available gun id is used; an empty set gives the element
                        // type's default.
                        var minGunId = liveLoadRecord.AvailableGunIds.OrderBy(x => x).FirstOrDefault();
                        var entityRecord = new EntityRecord
                        {
                            GunId = minGunId,
                            Index = liveLoadRecord.Index,
                            TeamNumber = (byte)liveLoadRecord.TeamNumber,
                            PlayerName = liveLoadRecord.PlayerName,
                            SlaveDeviceShooters = liveLoadRecord.SlaveDeviceShooters
                        };
                        getAllHostDevices.Add(entityRecord);
                    }
                }
                
                // Sorting after the merge places added slots in Index order among the hosts.
                getAllHostDevices = getAllHostDevices.OrderBy(x => x.Index).ToList();

                for (int i = 0; i < getAllHostDevices.Count(); i += 5)
                {
                    var downloadEntries = getAllHostDevices.Skip(i).Take(5).ToList();

                    // The short argument is the start offset: 7 entries give batches at 0 and 5,
                    // holding 5 and 2.
                    result.Add(new ServerDownloadEntity(MatchSessionId, (short)i, downloadEntries, _targetAddress));
                }
            }

            // This loop runs in every case, even when entity batches were skipped.
            for (int i = 0; i < getAllGunDevices.Count(); i += 8)
            {
                var downloadIds = getAllGunDevices.Skip(i).Take(8).ToList();

                result.Add(new ServerDownloadId(MatchSessionId, (short)i, downloadIds, _targetAddress));
            }

            return result;
        }
    }
}
