/*
 * Step and result values for each device's loading sequence; most steps pair with a Success value,
 * while DownloadingDeviceIds and StartGame stand alone. ZigbeeCommandQue reads and sets these per
 * device.
 */
namespace TalroDor.Windows.ViewModels.Enums {
    public enum HostDeviceLoadingStatus {
        LoadingGameDevices,
        LoadingGameDevicesSuccess,
        LoadingGameInformation,
        LoadingGameInformationSuccess,
        PrepareDeviceIdDownload,
        PrepareDeviceIdDownloadSuccess,
        DownloadingDeviceIds,
        IntegrityCheck,
        IntegrityCheckSuccess,
        SetStatus,
        SetStatusSuccess,
        StartGame,
        SetServerValues,
        SetServerValuesSuccess,
        StopGame,
        StopGameSuccess
    }
}
