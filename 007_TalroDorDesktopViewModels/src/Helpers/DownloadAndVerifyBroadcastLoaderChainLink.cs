/*
 * Builds the Zigbee download commands for a match session. When any gun device is a Team,
 * Eliminator, Furion or Banshee, it sorts the host records and any live-load slots from a
 * match-setup context by Index and sends them as entity batches of five. It then sends every gun
 * device as id batches of eight. No target address is passed to either command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalroDor.Desktop.ViewModels.Interfaces;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Interfaces;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public class DownloadAndVerifyBroadcastLoaderChainLink : BaseDownloadAndVerifyLoaderChainLink
    {
        private IBaseExecutorContext context;

        public DownloadAndVerifyBroadcastLoaderChainLink(IBaseExecutorContext executionContext, ZigbeeCommandQue zigbeeCommandQue)
            : base(executionContext, zigbeeCommandQue)
        {
            context = executionContext;
        }

        protected override IEnumerable<ZigbeeHailCommand> GetGunCommands()
        {
            var result = new List<ZigbeeHailCommand>();
            var getAllGunDevices = GetAllGunDevices();

            // Entity batches are produced only when at least one gun has one of these four types;
            // otherwise the result holds just the id batches.
            if (getAllGunDevices.Any(x => x.DeviceType == DeviceType.Team || x.DeviceType == DeviceType.Eliminator || x.DeviceType == DeviceType.Furion || x.DeviceType == DeviceType.Banshee))
            {
                var getAllHostDevices = GetAllHostDevices();

                var matchSetupPageViewModelContext = context as MatchSetupPageViewModelContext;
                // A context of another type, or one with no live-load slots, adds no entries.
                if (matchSetupPageViewModelContext != null && matchSetupPageViewModelContext.AvailableLiveLoadIndexes.Any())
                {
                    // Existing host Index values are not checked here, so a slot whose Index is
                    // already present is added again.
                    foreach (var liveLoadRecord in matchSetupPageViewModelContext.AvailableLiveLoadIndexes)
                    {
                        // Picks the smallest available gun id; an empty set yields the element
                        // type's default.
                        var minGunId = liveLoadRecord.AvailableGunIds.OrderBy(x => x).FirstOrDefault();
                        var entityRecord = new EntityRecord
                        {
                            GunId = minGunId,
                            Index = liveLoadRecord.Index,
                            TeamNumber = (byte)liveLoadRecord.TeamNumber,
                            PlayerName = $"Live Load {liveLoadRecord.Index}",
                            SlaveDeviceShooters = liveLoadRecord.SlaveDeviceShooters
                        };
                        getAllHostDevices.Add(entityRecord);
                    }
                }

                getAllHostDevices = getAllHostDevices.OrderBy(x => x.Index).ToList();

                // The start offset is passed, not the batch number: 12 entries give batches at 0,
                // 5 and 10 holding 5, 5 and 2.
                for (int i = 0; i < getAllHostDevices.Count(); i += 5)
                {
                    var downloadEntries = getAllHostDevices.Skip(i).Take(5).ToList();

                    result.Add(new ServerDownloadEntity(MatchSessionId, (short)i, downloadEntries));
                }
            }

            // Runs whatever the device types are: 20 guns give batches at offsets 0, 8 and 16
            // holding 8, 8 and 4.
            for (int i = 0; i < getAllGunDevices.Count(); i += 8)
            {
                var downloadIds = getAllGunDevices.Skip(i).Take(8).ToList();

                result.Add(new ServerDownloadId(MatchSessionId, (short)i, downloadIds));
            }

            return result;
        }
    }
}
