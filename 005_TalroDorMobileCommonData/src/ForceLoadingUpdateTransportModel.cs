/*
 * Loading state sent to phones: whether loading is running, how far along it is, and whether it
 * finished or failed.
 */
namespace TalroDor.Mobile.Common.Data
{
    public class ForceLoadingUpdateTransportModel
    {
        public bool IsLoading { get; set; }
        public double LoadingPercentage { get; set; }
        public bool LoadComplete { get; set; }
        public bool ErrorLoading { get; set; }
    }
}
