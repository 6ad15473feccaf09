/*
 * Collects the per-lane timing values that follow a 'Currently' line in a text reply. Each of the
 * four lines after it is matched against a pattern, and the millisecond numbers found are gathered
 * into LaneTimings.
 */
namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Enums;

    public class ClientLaserLaneTimingResponse : DeviceMessage
    {
        public const string StandardLaserLaneTimingResponse = "(116)";
        public ClientLaserLaneTimingResponse(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceMessageType.ClientLaserLaneTimingResponse, comPort, data)
        {
            var messages = GetMessage().Split('\r').ToList();
            // Matches lines such as '\n1 - 250ms ... (116)' and captures 250. The line must start
            // with the '\n' left by splitting on '\r' and end with a number in parentheses.
            var rgx = new Regex("^\\n\\d \\- (\\d*)ms.*?\\(\\d*\\)$");
            for (var i = 0; i < messages.Count; i++)
            {
                var message = messages[i];
                // The bound check uses the first index of an equal line and requires four more
                // lines after it. Each qualifying 'Currently' line starts a fresh list, and lines
                // that fail the pattern are skipped, so the list can hold fewer than four values.
                if (message.Contains("Currently") && messages.Count > messages.IndexOf(message) + 4)
                {
                    LaneTimings = new List<int>();
                    for (var laneIndex = 1; laneIndex <= 4; laneIndex++)
                    {
                        var laneString = messages[i + laneIndex];
                        var match = rgx.Match(laneString);
                        if (match.Length > 0 && match.Groups.Count == 2 && int.TryParse(match.Groups[1].Value, out var laneTiming))
                        {
                            LaneTimings.Add(laneTiming);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Null when no line contains 'Currently'.
        /// </summary>
        public List<int> LaneTimings { get; }

        public override bool IsValidAcknowledgement { get { return true; } }
    }
}
