/*
 * Updates a single wired IR target on a pool thread. Update looks up the first newer file for the
 * known version, and Flash sends the fixed reset, section, write and load command sequence,
 * stopping at the first step that is not acknowledged. The target is then asked for its version.
 * Progress is reported after each written segment. UpdateComplete always fires once per Update
 * call, carrying the address, the resulting version and whether the flash succeeded.
 */
using System;
using System.Linq;
using System.Threading;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.RS485.Target.Commands;
using PelbeNo.IO.Ports.RS485.Target.Enums;
using PelbeNo.IO.Ports.RS485.Target.Messages;
using PelbeNo.IO.Ports.UsbDevice.EventArguments;

namespace PelbeNo.IO.Ports.UsbDevice.Utility
{
    /// <summary>
    /// Flashes one wired target over the RS485 link of TargetCommand.Communicator: the target is
    /// reset into its bootloader, each segment is sent as five sections and then written, the
    /// application is started, and the version it then reports is given in UpdateComplete. With
    /// no newer file the target is left alone and its version stays.
    /// </summary>
    public class UpdateTargetDevice
    {
        /// <summary>
        /// A segment is sent as PageSection1 to PageSection5 before it is written.
        /// </summary>
        private const int SectionsPerSegment = 5;

        private readonly string _address;
        private readonly Version _version;
        private readonly IRetrieveUpdateFileService _retrieveUpdateFileService;

        /// <summary>
        /// Takes the file-lookup service from Container.
        /// </summary>
        public UpdateTargetDevice(string address, Version version)
            : this(address, version, Container.GetObject<IRetrieveUpdateFileService>())
        {
        }

        public UpdateTargetDevice(string address, Version version, IRetrieveUpdateFileService retrieveUpdateFileService)
        {
            _address = address;
            _version = version;
            _retrieveUpdateFileService = retrieveUpdateFileService;
        }

        public event EventHandler<TargetUpdateCompleteEventArgs> UpdateComplete;
        public event EventHandler<TargetUpdateProgressChangedEventArgs> UpdateProgressChanged;

        /// <summary>
        /// Runs on the thread pool; the result comes through the events.
        /// </summary>
        public void Update()
        {
            ThreadPool.QueueUserWorkItem(s =>
            {
                // Starts as the known version, so a missing file or an unanswered query reports
                // the old version.
                var version = _version;
                var success = false;
                // Only the first returned path is used; a null _version is passed on as null.
                var filePath = _retrieveUpdateFileService.GetLatestSoftwareFilePaths(DeviceType.IRTargetWired,
                    _version?.ToStringWithModifier(), null, null, null, null, null, null, null).FirstOrDefault();
                if (filePath != null)
                {
                    success = Flash(new TargetImageParser(filePath));
                    // The version is requested even after a failed flash; a missing reply keeps
                    // the previous value.
                    version = RequestApplicationVersion() ?? version;
                }

                UpdateComplete?.Invoke(this, new TargetUpdateCompleteEventArgs(_address, version, success));
            });
        }

        private bool Flash(TargetImageParser image)
        {
            // Each failed step returns false at once, so no later command is sent.
            if (!new ServerReset(_address, SoftwareState.Bootloader).Send().Success)
            {
                return false;
            }

            for (var segment = TargetImageParser.FirstSegment; segment <= TargetImageParser.LastSegment; segment++)
            {
                for (var section = 1; section <= SectionsPerSegment; section++)
                {
                    var sectionData = image.GetPartOfSegmentByNumber(segment, section);
                    // Section numbers 1 to 5 map onto consecutive PageSection values, for instance
                    // section 3 becomes PageSection1 + 2.
                    var pageSection = (PageSection)((byte)PageSection.PageSection1 + section - 1);
                    if (!new ServerWritePageSection(_address, pageSection, sectionData).Send().Success)
                    {
                        return false;
                    }
                }

                var written = new ServerWritePageRequest(_address, (byte)segment).Send();
                // Fails when there is no reply, when the reply is of another message type, or when
                // it reports no success.
                if (!(written.ResponseMessage is ClientWritePageRequestResponse response) || !response.Success)
                {
                    return false;
                }

                // After the first segment this is 1 / TotalSegments, rising by the same step for
                // each written segment.
                var progress = (segment - TargetImageParser.FirstSegment + 1) / (double)TargetImageParser.TotalSegments;
                UpdateProgressChanged?.Invoke(this, new TargetUpdateProgressChangedEventArgs(_address, progress));
            }

            // The overall result depends on the load command being acknowledged.
            return new ServerLoadApplication(_address).Send().Success;
        }

        private Version RequestApplicationVersion()
        {
            var result = new ServerRequestInformation(_address, InformationType.ApplicationVersion).Send();
            // Null when there is no reply or the reply is of another type.
            return (result.ResponseMessage as ClientApplicationVersionResponse)?.Version;
        }
    }
}
