/*
 * Chain link that builds the server set-values command queue and tracks it through the initialised
 * and sent loading statuses handed to its acknowledgement-based base class.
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
  public class ServerSetValuesLoaderChainLink : BaseClientAcknowledgmentChainLink
  {
    private readonly ZigbeeCommandQueBuilder _zigbeeCommandQueBuilder;

    public ServerSetValuesLoaderChainLink(IBaseExecutorContext baseExecutorContext, ZigbeeCommandQueBuilder zigbeeCommandQueBuilder)
      : base(baseExecutorContext, HostDeviceLoadingStatus.ServerSetValuesInitialised, HostDeviceLoadingStatus.ServerSetValuesSent)
    {
      _zigbeeCommandQueBuilder = zigbeeCommandQueBuilder;
    }

    protected override ZigbeeCommandQue LoadZigbeeCommandQue()
    {
      // The queue is built fresh from the builder each time the base class asks for it.
      return _zigbeeCommandQueBuilder.ForServerSetValues();
    }

    protected override bool IsCommandTypeValid(object value)
    {
      // Only ServerSetValues commands count as valid for this link.
      return value is ServerSetValues;
    }
  }
}
