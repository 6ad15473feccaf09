/*
 * Maps benchmark step names to ChainLinkTypes values and those values to long and short labels for
 * the benchmark report. ToChainLinkType needs the exact, case-sensitive strings steps are recorded
 * under, mostly chain-link class names plus "RequestDevices" and "Broadcast IDs", and returns
 * UNKNOWN for anything else.
 */
using System;

namespace TalroDor.Desktop.ViewModels.Helpers {
    public static class ChainLinkTypesExtensions {
        public static ChainLinkTypes ToChainLinkType(this string value) {
            switch (value) {
                case "RequestDevices": return ChainLinkTypes.RequestDevices;
                case "SendRespawnPodGameInformationChainLink": return ChainLinkTypes.RespawnPodEnable;
                case "SendGameInformationLoaderChainLink": return ChainLinkTypes.SendGameInfo;
                case "AnnounceDeviceIdDownloadLoaderChainLink": return ChainLinkTypes.AnnounceDeviceIdDownload;
                case "Broadcast IDs": return ChainLinkTypes.BroadcastIds;
                // VerifyBroadcast is the value CloseBenchmarkStep checks to close the broadcast
                // step at the same time.
                case "DownloadAndVerifyBroadcastLoaderChainLink": return ChainLinkTypes.VerifyBroadcast;
                case "SetStatusLoaderChainLink": return ChainLinkTypes.SetStatus;
                default: return ChainLinkTypes.UNKNOWN;
            }
        }

        /// <summary>
        /// Unlisted values, UNKNOWN included, fall back to the enum member's own name, so this
        /// never throws.
        /// </summary>
        public static string GetDisplayName(this ChainLinkTypes chainLinkType) {
            switch (chainLinkType) {
                case ChainLinkTypes.RequestDevices: return "Request Devices";
                case ChainLinkTypes.RespawnPodEnable: return "Respawn Pod Enable";
                case ChainLinkTypes.SendGameInfo: return "Send Game Information";
                case ChainLinkTypes.AnnounceDeviceIdDownload: return "Announce Device ID Download";
                case ChainLinkTypes.BroadcastIds: return "Broadcast IDs";
                case ChainLinkTypes.VerifyBroadcast: return "Download and Verify Broadcast";
                case ChainLinkTypes.SetStatus: return "Set Status";
                default: return chainLinkType.ToString();
            }
        }

        /// <summary>
        /// Unlike GetDisplayName this throws ArgumentException for UNKNOWN or any unlisted value,
        /// so only names ToChainLinkType recognises can be passed through it.
        /// </summary>
        public static string GetShortDisplayName(this ChainLinkTypes chainLinkType) {
            switch (chainLinkType) {
                case ChainLinkTypes.RequestDevices: return "Req Dev";
                case ChainLinkTypes.RespawnPodEnable: return "Rspwn Pod";
                case ChainLinkTypes.SendGameInfo: return "SGI";
                case ChainLinkTypes.AnnounceDeviceIdDownload: return "A. ID";
                case ChainLinkTypes.BroadcastIds: return "Broadcast";
                case ChainLinkTypes.VerifyBroadcast: return "Verify";
                case ChainLinkTypes.SetStatus: return "Status";
                default: throw new ArgumentException("Invalid ChainLinkType.");
            }
        }
    }
}
