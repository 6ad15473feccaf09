/*
 * Collects the file extensions used to recognise firmware files for each device part, as string
 * constants plus the All list that gathers them. Several constants share a value: four are ".txt"
 * and two are ".a43". As a result All holds duplicates, and an extension alone does not tell which
 * part a file belongs to.
 */
using System.Collections.Generic;

namespace PelbeNo.IO.Ports.UsbDevice.Utility
{
    public static class DeviceFirmwareExtensions
    {
        public const string CcmApplication = ".oem";
        public const string ConsoleCommunicationProcessor = ".txt";
        public const string ConsoleDeviceApplication = ".a43";
        public const string IntelHexApplication = ".i32hex";
        public const string HeroBlastAudio = ".hba";
        public const string HeroBlastCommunicatonProcessor = ".a43";
        public const string HeroBlastGraphics = ".hbg";
        public const string CalnoNexBootloader = ".txt";
        public const string CalnoNexCommunicationProcessor = ".txt";
        public const string TargetApplication = ".txt";

        public const string IrSmgAudio = ".gca";
        /// <summary>
        /// All can name the Core and SensorCore constants before they are declared because const
        /// values are fixed at compile time. It holds 20 entries, one per constant, including the
        /// repeated values.
        /// </summary>
        public static List<string> All = new List<string>
        {
            CcmApplication,
            ConsoleCommunicationProcessor,
            ConsoleDeviceApplication,
            IntelHexApplication,
            HeroBlastAudio,
            HeroBlastCommunicatonProcessor,
            HeroBlastGraphics,
            CalnoNexBootloader,
            CalnoNexCommunicationProcessor,
            TargetApplication,
            IrSmgAudio,
            CoreApplication,
            CoreBootloader,
            CoreAudio,
            CoreGraphicsApplication,
            CoreGraphicsBootloader,
            CoreGraphicsImage,
            CoreCANApplication,
            SensorCoreBootloader,
            SensorCoreApplication
        };

        /// <summary>
        /// The .gc* and .sc* extensions are each unique, unlike the shared .txt and .a43 values
        /// above.
        /// </summary>
        public const string CoreApplication = ".gcma";
        public const string CoreBootloader = ".gcmb";
        public const string CoreAudio = ".gcmi";
        public const string CoreGraphicsApplication = ".gcga";
        public const string CoreGraphicsBootloader = ".gcgb";
        public const string CoreGraphicsImage = ".gcgi";
        public const string CoreCANApplication = ".gcca";
        public const string SensorCoreBootloader = ".scmb";
        public const string SensorCoreApplication = ".scma";
    }
}
