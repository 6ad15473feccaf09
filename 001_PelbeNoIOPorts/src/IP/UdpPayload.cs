/*
 * Builds the JSON text of one datagram for the client machines. Each Builder method stores a named
 * command in a shared JObject, and Build turns that object into the immutable Payload string that
 * IShootingGalleryService.Send takes.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace PelbeNo.IO.Ports.IP
{
    /// <summary>
    /// One datagram for the client machines: a JSON object whose members are the commands built
    /// into it. Commands that name a MAC address are meant only for that machine.
    /// </summary>
    public class UdpPayload
    {
        /// <summary>
        /// Private, so a payload can only come from Builder.Build.
        /// </summary>
        private UdpPayload(string payload)
        {
            Payload = payload;
        }

        public string Payload { get; }

        public class Builder
        {
            /// <summary>
            /// Keyed by command name, and Add assigns rather than appends, so calling the same
            /// command twice keeps only the last arguments. The object is not cleared by Build, so
            /// a builder used again after Build still holds its earlier commands.
            /// </summary>
            private readonly JObject _commands = new JObject();

            public Builder Ping(string macAddress, string color) =>
                Add("Ping", new JObject { ["MacAddress"] = macAddress, ["Color"] = color });

            /// <summary>
            /// The count is stored as a bare number rather than as an object with a MacAddress, so
            /// it applies to every machine.
            /// </summary>
            public Builder CountDown(int seconds) => Add("CountDown", seconds);

            public Builder EndGame() => Add("EndGame", true);

            public Builder ToggleLogo(bool show) => Add("ToggleLogo", show);

            /// <summary>
            /// Null MAC addresses send the toggle to every machine.
            /// </summary>
            public Builder ToggleAnnouncement(IEnumerable<string> macAddresses, bool show) =>
                Add("ToggleAnnouncement", new JObject
                {
                    ["MacAddresses"] = new JArray((macAddresses ?? Enumerable.Empty<string>()).Cast<object>().ToArray()),
                    ["Show"] = show
                });

            /// <summary>
            /// The three indexes are passed through unchecked; their meaning is left to the client
            /// machine.
            /// </summary>
            public Builder ShowAppartment(string macAddress, int backgroundIndex, int imageIndex, int targetType) =>
                Add("ShowAppartment", new JObject
                {
                    ["MacAddress"] = macAddress,
                    ["BackgroundIndex"] = backgroundIndex,
                    ["ImageIndex"] = imageIndex,
                    ["TargetType"] = targetType
                });

            public Builder ShowSafeTarget(string macAddress) => Add("ShowSafeTarget", new JObject { ["MacAddress"] = macAddress });

            public Builder ShowShotTarget(string macAddress, string color, bool isReward) =>
                Add("ShowShotTarget", new JObject { ["MacAddress"] = macAddress, ["Color"] = color, ["IsReward"] = isReward });

            public Builder ShowTarget(string macAddress) => Add("ShowTarget", new JObject { ["MacAddress"] = macAddress });

            /// <summary>
            /// JObject keeps members in insertion order, so new
            /// Builder().CountDown(3).EndGame().Build().Payload is {"CountDown":3,"EndGame":true}
            /// on a single line.
            /// </summary>
            public UdpPayload Build() => new UdpPayload(_commands.ToString(Newtonsoft.Json.Formatting.None));

            private Builder Add(string command, JToken arguments)
            {
                _commands[command] = arguments;
                return this;
            }
        }
    }
}
