/*
 * Gathers timing and message counts for a match load and appends them to a daily CSV file, active
 * only when the "benchmarking" config section sets matchloadEnabled to true. A match-load-started
 * event creates the BenchmarkMatch that all later calls write into, so steps and counts need that
 * event first. Steps are opened with StartBenchmarkStep and closed with CloseBenchmarkStep, while
 * subscribed hub messages count sends and device replies. CompleteLoad stamps the finish time,
 * writes the report and clears the match. All state is static and shared process-wide.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using TalroDor.Desktop.ViewModels.EventArguments;
using PelbeNo.Common;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;

namespace TalroDor.Desktop.ViewModels.Helpers {
    public class BenchmarkUtility {
        /// <summary>
        /// Resolved only when benchmarking is enabled and otherwise left null, which is why public
        /// entry points test BenchmarkEnabled before touching it.
        /// </summary>
        private static readonly IEventHub EventHub;
        private static readonly bool BenchmarkEnabled;

        private static bool _eventsSubscribed;
        private static BenchmarkMatch _match;


        /// <summary>
        /// Any failure here, such as a missing section, an unparseable flag or a failed container
        /// lookup, is written to the console and disables benchmarking instead of breaking type
        /// initialisation.
        /// </summary>
        static BenchmarkUtility() {
            try {
                var settingsRaw = ConfigurationManager.GetSection("benchmarking");
                var settings = settingsRaw as System.Collections.Specialized.NameValueCollection;
                if (settings == null)
                    throw new Exception("Benchmarking section not found in app.config file.");

                // bool.TryParse accepts "true" or "false" in any case; a missing key gives null,
                // which fails to parse and lands in the catch with benchmarking off.
                if (!bool.TryParse(settings["matchloadEnabled"], out BenchmarkEnabled))
                    throw new Exception("Invalid or missing value for 'matchloadEnabled' in benchmarking section of app.config file.");

                if (BenchmarkEnabled)
                    EventHub = Container.GetObject<IEventHub>();
            } catch (Exception ex) {
                Console.WriteLine($"Error reading benchmarking configuration: {ex.Message}");
                BenchmarkEnabled = false;
            }

        }

        /// <summary>
        /// Triggers on load started.
        /// </summary>
        public static void SubScribeToMatchEvent() {
            if (!BenchmarkEnabled)
                return;

            // Each load-started event builds a fresh BenchmarkMatch, replacing the one before it.
            EventHub.Subscribe<MatchLoadStartedEventArgs>(OnMatchLoaded);
        }

        public static void SubscribeToEvents() {
            if (!BenchmarkEnabled)
                return;

            // The flag keeps repeated calls from registering the handlers again and lets
            // UnsubscribeEvents do nothing when none are registered.
            if (_eventsSubscribed)
                return;

            EventHub.Subscribe<ClientAcknowledgment>(OnClientAcknowledgment);
            EventHub.Subscribe<ClientHostIntegrityReport>(OnClientHostIntegrityReport);
            EventHub.Subscribe<ClientStatusResponse>(OnClientStatusResponse);
            EventHub.Subscribe<CcmCommandSent>(OnCcmCommandSent);
            _eventsSubscribed = true;
        }


        public static void UnsubscribeEvents() {
            if (!BenchmarkEnabled)
                return;

            if (!_eventsSubscribed)
                return;

            EventHub.Unsubscribe<ClientAcknowledgment>(OnClientAcknowledgment);
            EventHub.Unsubscribe<ClientHostIntegrityReport>(OnClientHostIntegrityReport);
            EventHub.Unsubscribe<ClientStatusResponse>(OnClientStatusResponse);
            EventHub.Unsubscribe<CcmCommandSent>(OnCcmCommandSent);
            _eventsSubscribed = false;
        }

        private static void OnMatchLoaded(MatchLoadStartedEventArgs args) {
            if (!BenchmarkEnabled) return;

            // Every later step, send and receive call reads _match, so this must run before them.
            _match = new BenchmarkMatch(args.MatchSetup);
        }

        public static void StartBenchmarkStep(BaseChainLink link) {
            if (!BenchmarkEnabled)
                return;

            // The step is named after the link's runtime class name, e.g.
            // SetStatusLoaderChainLink, which ToChainLinkType maps to SetStatus.
            _match.AddStep(link.GetType().Name);
        }

        public static void StartBenchmarkStep(string name) {
            if (!BenchmarkEnabled)
                return;

            // Any label is accepted; ToChainLinkType maps only its listed strings, such as
            // "Broadcast IDs", and gives UNKNOWN for the rest.
            _match.AddStep(name);
        }

        public static void CloseBenchmarkStep() {
            if (!BenchmarkEnabled)
                return;

            // One timestamp serves both assignments, so the verify step and the broadcast step end
            // at the same instant.
            DateTime endTime = DateTime.Now;
            // First throws InvalidOperationException if no recorded step has IsBroadcast set when
            // a VerifyBroadcast step closes.
            _match.CurrentStep.EndTime = endTime;

            // broadcast / verify step is concurrent so end time is not helpful
            if (_match.CurrentStep.ChainLink == ChainLinkTypes.VerifyBroadcast)
                _match.Steps.First(x => x.IsBroadcast)
                    .EndTime = endTime;
        }

        private static void OnCcmCommandSent(CcmCommandSent obj) {
            // Hands the command value to the match's send counter.
            _match.CountSend(obj.Command);
        }

        private static void OnClientStatusResponse(ClientStatusResponse message) {
            // All three device reply types go to CountDeviceResponse keyed by source address, so
            // each counts as one receive whatever its kind.
            CountDeviceResponse(message.SourceAddress);
        }

        private static void OnClientHostIntegrityReport(ClientHostIntegrityReport message) {
            CountDeviceResponse(message.SourceAddress);
        }

        private static void OnClientAcknowledgment(ClientAcknowledgment message) {
            CountDeviceResponse(message.SourceAddress);
        }

        private static void CountDeviceResponse(string deviceAddress) {
            _match.CountReceive(deviceAddress);
        }

        /// <summary>
        /// Writes benchmark file.
        /// </summary>
        public static void CompleteLoad() {
            if (!BenchmarkEnabled)
                return;

            // LoadFinished is set before writing because the report's end time and duration lines
            // read it.
            _match.LoadFinished = DateTime.Now;
            WriteCsvFile();
            // Clearing the match means another load-started event is needed before steps or counts
            // can be recorded again.
            _match = null;
        }

        private static void WriteCsvFile() {
            // path of Data folder relative to current executable app domain
            string currentDir = AppDomain.CurrentDomain.BaseDirectory;
            // BaseDirectory normally ends in a separator, so the first GetParent only strips it;
            // for "...\bin\Debug\" the result is "...\bin" and Data goes under it.
            string desktopDir = Directory.GetParent(Directory.GetParent(currentDir)?.FullName)?.FullName;
            string dataFolder = Path.Combine(desktopDir, "Data");
            // One file per calendar day, opened in append mode below, so each completed load adds
            // its own block to that day's file.
            string csvFile = Path.Combine(dataFolder, $"Benchmark-{DateTime.Now:yyyy-MM-dd}.csv");

            if (!Directory.Exists(dataFolder))
                Directory.CreateDirectory(dataFolder);

            using (StreamWriter writer = new StreamWriter(csvFile, true)) {
                WriteMatchInfo(writer);
                writer.WriteLine();
                WriteStepInfo(writer);
                writer.WriteLine();
                WriteDeviceInfo(writer);
                writer.WriteLine();
                WriteMatchSeparatorLine(writer);
                writer.WriteLine();

                writer.Close();
            }
        }

        /// <summary>
        /// The comma after each label puts label and value in separate CSV columns.
        /// </summary>
        private static void WriteMatchInfo(StreamWriter writer) {
            writer.WriteLine("Match:," + _match.Name);
            writer.WriteLine("Session:," + _match.FacilitySessionName + " (" + _match.FacilitySessionId + ")");
            writer.WriteLine($"Load Duration:,{_match.LoadDuration.TotalSeconds:0.0} sec");
            // Division is in doubles, so 30 seconds over 12 devices prints "2.5 sec per"; with no
            // devices it prints infinity or NaN instead of throwing.
            writer.WriteLine($"Duration/Device:,{_match.LoadDuration.TotalSeconds / _match.Devices.Count:0.0} sec per");
            writer.WriteLine($"Device Count:,{_match.Devices.Count}");
            writer.WriteLine("Device Types:," + string.Join(" | ", _match.Devices.Select(x => x.DeviceType).Distinct().ToArray()));
            writer.WriteLine("Teams:," + _match.Teams);
            // The P format scales by 100, so 0.875 prints as 87.50% under an en-US culture.
            writer.WriteLine($"Receive %:,{_match.ReceivePercentage:P}");
            writer.WriteLine($"Receives:,{_match.Receives}");
            writer.WriteLine($"Sends:,{_match.Sends}");
            writer.WriteLine($"Load Start:,{_match.LoadStarted:d} {_match.LoadStarted:T}");
            writer.WriteLine($"Load End:,{_match.LoadFinished:d} {_match.LoadFinished:T}");
        }

        private static void WriteStepInfo(StreamWriter writer) {
            // header
            writer.WriteLine("Step,Duration (ms),Receive %,Receives,Sends,Start,End");

            // steps
            foreach (var step in _match.Steps) {
                // Duration is rounded to whole milliseconds, and start and end show time of day to
                // the millisecond.
                writer.WriteLine($"{step.DisplayName},{step.Duration.TotalMilliseconds:0},{step.ReceivePercentage:P},{step.Receives},{step.Sends},{step.StartTime:HH:mm:ss.fff},{step.EndTime:HH:mm:ss.fff}");
            }
        }

        private static void WriteDeviceInfo(StreamWriter writer) {
            // header
            writer.Write("Device,Zigbee,Device Type,Init Status");
            // Columns come from the first device's step names, so Devices must be non-empty and
            // every device must hold the same step names, or First or the indexers below throw.
            Dictionary<string, int>.KeyCollection stepKeys = _match.Devices.First().StepSendCounts.Keys;
            foreach (string chainLinkType in stepKeys) {
                // GetShortDisplayName throws for any name ToChainLinkType maps to UNKNOWN, so
                // every step name reaching here must be a recognised one.
                string shortName = chainLinkType.ToChainLinkType().GetShortDisplayName();
                // Each step gets four columns: a "-" spacer, receive percentage, receives and
                // sends; the device rows match them with ",," followed by three values.
                writer.Write(",-," + chainLinkType + "-Rcv %," + chainLinkType + "-Rcv," + chainLinkType + "-Send");
            }
            writer.WriteLine(",-");

            // device data
            foreach (var device in _match.Devices) {
                writer.Write($"{device.DeviceName},{device.ZigbeeAddress},{device.DeviceType},{device.DeviceConnectionStatus}");

                foreach (string chainLinkType in stepKeys) {
                    int receiveCount = device.StepReceiveCounts[chainLinkType];
                    int sendCount = device.StepSendCounts[chainLinkType];
                    // Counts are divided as doubles, so 9 of 12 prints 75.00%, and a step with
                    // zero sends prints NaN or infinity instead of throwing.
                    double receivePercentage = (double)receiveCount / (double)sendCount;
                    writer.Write($",,{receivePercentage:P},{receiveCount},{sendCount}");
                }
                writer.WriteLine();
            }
        }

        private static void WriteMatchSeparatorLine(StreamWriter writer) {
            // A row of 25 cells of hashes marks the end of one load's block in the daily file.
            string middleSection = string.Join(",", Enumerable.Range(0, 25).Select(x => "##########").ToArray());
            writer.WriteLine(middleSection);
        }
    }
}
