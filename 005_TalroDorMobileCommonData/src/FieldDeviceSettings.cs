/*
 * Counts of domination tubes, bells and targets set for a field.
 */
namespace TalroDor.Mobile.Common.Data
{
    public class FieldDeviceSettings
    {
        public int DominationTubeCount { get; set; }
        public int BellCount { get; set; }
        public int TargetCount { get; set; }
    }
}
