/*
 * Lets the user choose which installed printers receive automatic mission-summary and tag prints,
 * and which paper size mission summaries use. The printer list starts with a placeholder entry
 * followed by every installed printer. The current choices come from a system-information record
 * fetched once in the constructor. The list is built once from a pool thread at construction and
 * rebuilt each time the page loads. The choices are written back into that same record and saved
 * when the page unloads.
 */
using System.Collections.ObjectModel;
using System.Threading;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Desktop.ViewModels
{
    public class AutoPrinterPageViewModel : IceSubPageViewModel<PrinterDevicesPageViewModel>
    {
        private readonly TalroDor.Data.Services.ISystemInformationService _systemInformationService;
        private readonly TalroDor.Data.SystemInformation _systemInformation;

        public AutoPrinterPageViewModel()
        {
            _systemInformationService = Container.GetObject<TalroDor.Data.Services.ISystemInformationService>();
            // This instance is fetched once and kept, and both loading and saving use it, so later
            // changes to the stored record by other code are not reread here.
            _systemInformation = _systemInformationService.GetSystemInformation();

            DeviceType = DeviceType.AutoPrinter;

            PrinterNames = new ObservableCollection<string>();
            AvailablePaperSizes = EnumDisplay<PaperSize>.ToList();

            ThreadPool.QueueUserWorkItem(x => FindPrinters());
        }

        /// <summary>
        /// A saved printer name that is null is shown as this placeholder; if the None text is
        /// "None", it reads "-- None --".
        /// </summary>
        public static string NoPrinterDisplay = "-- " + DisplayResources.None + " --";

        public ObservableCollection<string> PrinterNames { get; set; }

        public string SelectedAutoMissionSummaryPrinter
        {
            get => GetValue<AutoPrinterPageViewModel, string>(c => c.SelectedAutoMissionSummaryPrinter);
            set => SetValue<AutoPrinterPageViewModel, string>(c => c.SelectedAutoMissionSummaryPrinter, value);
        }

        public string SelectedAutoTradTagPlayerPrinter
        {
            get => GetValue<AutoPrinterPageViewModel, string>(c => c.SelectedAutoTradTagPlayerPrinter);
            set => SetValue<AutoPrinterPageViewModel, string>(c => c.SelectedAutoTradTagPlayerPrinter, value);
        }

        public PaperSize SelectedMissionSummaryPaperSize
        {
            get => GetValue<AutoPrinterPageViewModel, PaperSize>(c => c.SelectedMissionSummaryPaperSize);
            set => SetValue<AutoPrinterPageViewModel, PaperSize>(c => c.SelectedMissionSummaryPaperSize, value);
        }

        public System.Collections.Generic.List<EnumDisplay<PaperSize>> AvailablePaperSizes
        {
            get => GetValue<AutoPrinterPageViewModel, System.Collections.Generic.List<EnumDisplay<PaperSize>>>(c => AvailablePaperSizes);
            set => SetValue<AutoPrinterPageViewModel, System.Collections.Generic.List<EnumDisplay<PaperSize>>>(c => c.AvailablePaperSizes, value);
        }

        public DeviceType DeviceType
        {
            get => GetValue(c => c.DeviceType);
            set => SetValue(c => c.DeviceType, value);
        }

        public override string DisplayName => DisplayResources.AutoPrinters;

        public override void PageLoaded()
        {
            base.PageLoaded();
            FindPrinters();
        }

        public override void PageUnloaded()
        {
            base.PageUnloaded();

            SavePrinterSelections();
        }

        private void FindPrinters()
        {
            // Clearing first stops repeated calls from duplicating entries, since this runs both
            // from the constructor and from PageLoaded.
            PrinterNames.Clear();
            PrinterNames.Add(NoPrinterDisplay);
            foreach (var printerName in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
                PrinterNames.Add(printerName.ToString());

            // Each selection is reset from the stored record, so every reload replaces unsaved
            // choices with the saved ones.
            SelectedAutoMissionSummaryPrinter = _systemInformation.AutoMissionSummaryPrinterName ?? NoPrinterDisplay;
            SelectedAutoTradTagPlayerPrinter = _systemInformation.AutoTradTagPrinterName ?? NoPrinterDisplay;
            SelectedMissionSummaryPaperSize = _systemInformation.AutoMissionSummaryPaperSize;
        }

        private void SavePrinterSelections()
        {
            // Selections are stored as they stand, so choosing the placeholder saves its text as
            // the printer name.
            _systemInformation.AutoMissionSummaryPrinterName = SelectedAutoMissionSummaryPrinter;
            _systemInformation.AutoMissionSummaryPaperSize = SelectedMissionSummaryPaperSize;
            _systemInformation.AutoTradTagPrinterName = SelectedAutoTradTagPlayerPrinter;
            _systemInformationService.SaveSystemInformation(_systemInformation);
        }
    }
}
