/*
 * Builds the IrTactical id download commands for one target address. All gun devices are split
 * into packets of at most six, and each packet carries its starting index and the current match
 * session id. The base class handles sending and verification.
 */
using System.Collections.Generic;
using System.Linq;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public class DownloadAndVeryifyIrTaticalLoaderChainLink : BaseDownloadAndVeryifyLoaderChainLink
    {
        private const int MaximumPlayerNumbersPerPacket = 6;
        private readonly string _targetAddress;

        public DownloadAndVeryifyIrTaticalLoaderChainLink(IBaseExecutorContext executionContext, ZigbeeCommandQue zigbeeCommandQue, string targetAddress)
            : base(executionContext, zigbeeCommandQue)
        {
            _targetAddress = targetAddress;
        }

        protected override IEnumerable<ZigbeeHailCommand> GetGunCommands()
        {
            var deviceDataList = GetAllGunDevices();
            
            var zigbeehailCommands = new List<ZigbeeHailCommand>();

            // For 14 devices the indexes are 0, 6 and 12, giving packets of 6, 6 and 2 devices. No
            // devices gives an empty list.
            for (var index = 0; index < deviceDataList.Count(); index += MaximumPlayerNumbersPerPacket)
            {
                var deviceData = deviceDataList.Skip(index).Take(MaximumPlayerNumbersPerPacket).ToList();
                zigbeehailCommands.Add(new ServerIrTacticalIdDownload(_targetAddress, (short)index, deviceData) {SessionId = MatchSessionId});
            }
            return zigbeehailCommands;
        }
    }
}
