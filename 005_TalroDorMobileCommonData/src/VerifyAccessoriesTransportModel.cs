/*
 * Carries three counts, DomTubeCount, BellCount and TargetCount, without any logic.
 */
namespace TalroDor.Mobile.Common.Data
{
    public class VerifyAccessoriesTransportModel
    {
        public int DomTubeCount { get; set; }
        public int BellCount { get; set; }
        public int TargetCount { get; set; }
    }
}
