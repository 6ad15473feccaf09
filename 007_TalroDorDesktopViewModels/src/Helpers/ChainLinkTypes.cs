/*
 * Seven named step kinds plus UNKNOWN; the members take implicit values 0 through 7 in declaration
 * order.
 */
namespace TalroDor.Desktop.ViewModels.Helpers
{
    public enum ChainLinkTypes
    {
        RequestDevices,
        RespawnPodEnable,
        SendGameInfo,
        AnnounceDeviceIdDownload,
        BroadcastIds,
        VerifyBroadcast,
        SetStatus,

        UNKNOWN
    }
}
