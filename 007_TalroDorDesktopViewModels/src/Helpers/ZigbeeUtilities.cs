/*
 * Lists twelve Zigbee channel values as two-digit hex strings, 0C through 17.
 */
namespace TalroDor.Desktop.ViewModels.Helpers
{
    public static class ZigbeeUtilities
    {
        public static string[] Channels =
        {
            "0C", "0D", "0E", "0F", "10",
            "11", "12", "13", "14", "15",
            "16", "17"
        };
    }
}
