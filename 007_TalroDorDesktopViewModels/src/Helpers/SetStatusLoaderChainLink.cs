/*
 * Chain link for setting status. The builder supplies the server set-status queue, and the base
 * class tracks it through the set-status initialised and sent loading statuses.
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
  public class SetStatusLoaderChainLink : BaseClientAcknowledgmentChainLink
  {
    private readonly ZigbeeCommandQueBuilder _zigbeeCommandQueBuilder;

    public SetStatusLoaderChainLink(IBaseExecutorContext baseExecutorContext, ZigbeeCommandQueBuilder zigbeeCommandQueBuilder)
      : base(baseExecutorContext, HostDeviceLoadingStatus.SetStatusInitialised, HostDeviceLoadingStatus.SetStatusSent)
    {
      _zigbeeCommandQueBuilder = zigbeeCommandQueBuilder;
    }

    protected override ZigbeeCommandQue LoadZigbeeCommandQue()
    {
      // The builder's server set-status queue backs this link.
      return _zigbeeCommandQueBuilder.ForServerSetStatus();
    }

    protected override bool IsCommandTypeValid(object value)
    {
      // Only ServerSetStatus commands pass the type check for this link.
      return value is ServerSetStatus;
    }
  }
}
