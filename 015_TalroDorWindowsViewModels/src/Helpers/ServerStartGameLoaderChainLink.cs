/*
 * Defines a loader chain step whose execution passes the StartGame host status first to the base
 * class status update and then to its command sending.
 */
using TalroDor.Web.Data;
using System.Windows;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using PelbeNo.Common.Enums;

namespace TalroDor.Windows.ViewModels.Helpers
{
    /// <summary>
    /// A chain link that starts the game on the host device
    /// </summary>
    public class ServerStartGameLoaderChainLink:BaseLoaderChainLink
    {
        /// <summary>
        /// Both arguments go unchanged to the base constructor.
        /// </summary>
        public ServerStartGameLoaderChainLink(Interfaces.IBaseExecutorContext executionContext, ZigbeeCommandQue zigbeeCommandQue) :
            base(executionContext, zigbeeCommandQue)
        {
        }

        protected override bool DoExecute()
        {
            UpdateHostDeviceStatus(HostDeviceLoadingStatus.StartGame);

            SendCommandsWithStatus(HostDeviceLoadingStatus.StartGame);

            // Returns true in every case, whatever the two calls did.
            return true;
        }
    }
}
