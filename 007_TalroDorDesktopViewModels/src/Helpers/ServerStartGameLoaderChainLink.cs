/*
 * Chain link that reports the start-game status for the host device and then sends the queue it
 * was given with that same status.
 */
using TalroDor.Common.Interfaces;
using TalroDor.Desktop.ViewModels.Interfaces;
using PelbeNo.Common.Enums;

namespace TalroDor.Desktop.ViewModels.Helpers
{
  public class ServerStartGameLoaderChainLink : BaseLoaderChainLink
  {
    public ServerStartGameLoaderChainLink(IBaseExecutorContext executionContext, ZigbeeCommandQue zigbeeCommandQue) : base(executionContext, zigbeeCommandQue)
    {

    }

    protected override bool DoExecute()
    {
      // The device status is updated before the commands are sent.
      UpdateHostDeviceStatus(HostDeviceLoadingStatus.ServerStartGameSent);
      SendCommandsWithStatus(HostDeviceLoadingStatus.ServerStartGameSent);
      // Returns true without waiting for acknowledgements.
      return true;
    }
  }
}
