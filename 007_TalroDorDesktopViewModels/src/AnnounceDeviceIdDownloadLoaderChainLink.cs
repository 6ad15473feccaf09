/*
 * Chain link for the server download announce step. It hands its base the two
 * HostDeviceLoadingStatus values for this step, gets its Zigbee command queue from the builder's
 * announce-device-id queue, and accepts only ServerDownloadAnnounce replies as valid.
 */
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Desktop.ViewModels.Interfaces;

namespace TalroDor.Desktop.ViewModels
{
    public class AnnounceDeviceIdDownloadLoaderChainLink : BaseClientAcknowledgmentChainLink
    {
        private readonly ZigbeeCommandQueBuilder _zigbeeCommandQueBuilder;

        public AnnounceDeviceIdDownloadLoaderChainLink(IBaseExecutorContext baseExecutorContext, ZigbeeCommandQueBuilder zigbeeCommandQueBuilder)
            : base(baseExecutorContext, HostDeviceLoadingStatus.ServerDownloadPreAnnounce, HostDeviceLoadingStatus.ServerDownloadAnnounce)
        {
            _zigbeeCommandQueBuilder = zigbeeCommandQueBuilder;
        }

        protected override ZigbeeCommandQue LoadZigbeeCommandQue()
        {
            return _zigbeeCommandQueBuilder.ForAnnounceDeviceIdDownload();
        }

        protected override bool IsCommandTypeValid(object value)
        {
            // Any other command type is rejected by this link.
            return value is ServerDownloadAnnounce;
        }
    }
}
