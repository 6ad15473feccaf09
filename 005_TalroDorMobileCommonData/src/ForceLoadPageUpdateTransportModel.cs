/*
 * Nullable flags for whether a video is playing and whether rules are showing.
 */
namespace TalroDor.Mobile.Common.Data
{
    public class ForceLoadPageUpdateTransportModel
    {
        public bool? PlayingVideo { get; set; }
        public bool? ShowingRules { get; set; }
    }
}
