/*
 * Sets up the chain link for the device-id announce step. The base acknowledgment link gets
 * PrepareDeviceIdDownload as its working status and PrepareDeviceIdDownloadSuccess as its success
 * status. The injected builder supplies the command queue, and only the two announce message types
 * count as valid replies.
 */
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.Common.Enums;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public class AnnounceDeviceIdDownloadLoaderChainLink : BaseClientAcknowledgmentChainLink
    {
        private readonly ZigbeeCommandQueBuilder _zigbeeCommandQueBuilder;

        public AnnounceDeviceIdDownloadLoaderChainLink(IBaseExecutorContext baseExecutorContext, ZigbeeCommandQueBuilder zigbeeCommandQueBuilder)
            : base(baseExecutorContext, HostDeviceLoadingStatus.PrepareDeviceIdDownload, HostDeviceLoadingStatus.PrepareDeviceIdDownloadSuccess)
        {
            _zigbeeCommandQueBuilder = zigbeeCommandQueBuilder;
        }

        protected override ZigbeeCommandQue LoadZigbeeCommandQue()
        {
            return _zigbeeCommandQueBuilder.ForAnnounceDeviceIdDownload();
        }

        protected override bool IsCommandTypeValid(object value)
        {
            // Any value of another type, including null, fails this check.
            return value is ServerCalnoNexGunIdAnnounce || value is ServerIrTacticalIdAnnounce;
        }
    }
}
