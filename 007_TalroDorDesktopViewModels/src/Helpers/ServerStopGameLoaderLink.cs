/*
 * Chain link for stopping a game. The builder supplies the server stop-game queue, and the base
 * class moves through the stop-game initialised and sent statuses, checking commands through
 * IsCommandTypeValid.
 */
using TalroDor.Common.Extensions;
using TalroDor.Common.Interfaces;
using TalroDor.Desktop.ViewModels.Interfaces;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace TalroDor.Desktop.ViewModels.Helpers
{
  public class ServerStopGameLoaderLink : BaseClientAcknowledgmentChainLink
  {
    private readonly ZigbeeCommandQueBuilder _zigbeeCommandQueBuilder;

    public ServerStopGameLoaderLink(IBaseExecutorContext baseExecutorContext, ZigbeeCommandQueBuilder zigbeeCommandQueBuilder)
      : base(baseExecutorContext, HostDeviceLoadingStatus.ServerStopGameInitialised, HostDeviceLoadingStatus.ServerStopGameSent)
    {
      _zigbeeCommandQueBuilder = zigbeeCommandQueBuilder;
    }

    protected override ZigbeeCommandQue LoadZigbeeCommandQue()
    {
      // A new queue is requested from the builder on each call.
      return _zigbeeCommandQueBuilder.ForServerStopGame();
    }

    protected override bool IsCommandTypeValid(object value)
    {
      // Any command other than ServerStopGame is treated as invalid by this link.
      return value is ServerStopGame;
    }
  }
}
