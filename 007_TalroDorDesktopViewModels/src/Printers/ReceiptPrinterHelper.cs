/*
 * Builds raw printer command strings for sales, safe-drop and bank-deposit receipts and writes
 * them straight to the Windows print spooler as RAW documents. The static connected-printer name
 * is the state everything shares. ConnectPrinter and DisconnectPrinter set it and push it to the
 * facility computer settings. GetStarPrinterName returns it, or asks the user with a print dialog
 * on the UI thread. CommandSet picks the escape-code set by matching that name against the
 * supported keys. Each print method appends command codes and fixed-width text to a StringBuilder,
 * and SendStringToPrinter turns the result into ANSI bytes and runs the spooler open,
 * start-document, start-page, write and close sequence.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Printing;
using System.Runtime.InteropServices;
using System.Text;
using TalroDor.Common;
using TalroDor.Common.Enums;
using TalroDor.Common.Helpers;
using TalroDor.Common.Interfaces;
using TalroDor.Common.Services;
using TalroDor.Web.Data.Client;
using TalroDor.Web.Data.Models;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Star;
using Languages = PelbeNo.Common.Languages;

namespace TalroDor.Desktop.ViewModels.Printers
{
    /// <summary>
    /// Every member is static, so the connected printer and the resolved services are shared across
    /// the whole process.
    /// </summary>
    public class ReceiptPrinterHelper
    {
        #region Fields and Constants
        /// <summary>
        /// Item names are padded or cut to this width by GetInventoryItemName. With the 11-wide
        /// cost column and one leading tab, an item line is 47 characters, inside the 48-dash
        /// separator lines.
        /// </summary>
        private const int DescriptionCharacterLength = 35;
        /// <summary>
        /// GetCost right-aligns every amount into this many characters.
        /// </summary>
        private const int CostCharacterLength = 11;

        /// <summary>
        /// Resolved once, when the type is first initialized, so the Container must have these
        /// registrations before any member of this class is touched.
        /// </summary>
        static readonly ILicenseProvider LicenseProvider = Container.GetObject<ILicenseProvider>();
        static readonly IWebApiService WebApiService = Container.GetObject<IWebApiService>();
        /// <summary>
        /// Month/day/year followed by a 12-hour clock with no leading zero on the hour and an AM/PM
        /// marker; used for every printed timestamp.
        /// </summary>
        const string ReceiptDateFormat = "MM/dd/yyyy h:mm tt";
        /// <summary>
        /// Keys are lowercase substrings looked for in the lowercased printer name by GetCommandSet
        /// and GetAllPrinterNames, so any name containing "star" or "e-pos" counts as supported.
        /// </summary>
        private static readonly Dictionary<string, IPrinterCommandSet> SupportedPrinterCommandSets = new Dictionary<string, IPrinterCommandSet>
        {
            { "star", StarPrinterCommands.Instance },
            { "e-pos", EpsonESC_POSCommands.Instance }
        };
        #endregion

        #region DLL Methods for printing
        // This structure is sent to the spooler when the application requests a print job.
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class DocInfo
        {
            /// <summary>
            /// The field order and sequential ANSI layout match the spooler's DOC_INFO_1 structure
            /// (document name, output file, data type) that the A-suffixed StartDocPrinter expects.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)] public string pDocName;
            /// <summary>
            /// Left null, so the job goes to the printer's port rather than to a file.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)] public string pOutputFile;
            /// <summary>
            /// SendBytesToPrinter sets "RAW", so the spooler passes the command bytes to the device
            /// without rendering them.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)] public string pDataType;
        }

        /// <summary>
        /// ANSI entry point. A handle returned here must be released with ClosePrinter; passing
        /// IntPtr.Zero for pd opens with default access and settings.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "OpenPrinterA", SetLastError = true, CharSet = CharSet.Ansi,
            ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool OpenPrinter([MarshalAs(UnmanagedType.LPStr)]string szPrinter, out IntPtr hPrinter,
            IntPtr pd);

        [DllImport("winspool.Drv", EntryPoint = "ClosePrinter", SetLastError = true, ExactSpelling = true,
            CallingConvention = CallingConvention.StdCall)]
        private static extern bool ClosePrinter(IntPtr hPrinter);

        /// <summary>
        /// Level 1 tells the spooler that di is a DOC_INFO_1 structure.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "StartDocPrinterA", SetLastError = true, CharSet = CharSet.Ansi,
            ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool StartDocPrinter(IntPtr hPrinter, Int32 level,
            [In, MarshalAs(UnmanagedType.LPStruct)] DocInfo di);

        [DllImport("winspool.Drv", EntryPoint = "EndDocPrinter", SetLastError = true, ExactSpelling = true,
            CallingConvention = CallingConvention.StdCall)]
        private static extern bool EndDocPrinter(IntPtr hPrinter);

        /// <summary>
        /// The write happens between StartPagePrinter and EndPagePrinter, inside a started
        /// document.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "StartPagePrinter", SetLastError = true, ExactSpelling = true,
            CallingConvention = CallingConvention.StdCall)]
        private static extern bool StartPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.Drv", EntryPoint = "EndPagePrinter", SetLastError = true, ExactSpelling = true,
            CallingConvention = CallingConvention.StdCall)]
        private static extern bool EndPagePrinter(IntPtr hPrinter);

        /// <summary>
        /// Writes dwCount bytes from unmanaged memory; dwWritten reports how many the spooler
        /// accepted.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "WritePrinter", SetLastError = true, ExactSpelling = true,
            CallingConvention = CallingConvention.StdCall)]
        private static extern bool WritePrinter(IntPtr hPrinter, IntPtr pBytes, Int32 dwCount, out Int32 dwWritten);
        #endregion

        #region Printer Properties
        /// <summary>
        /// Only checks that a name is stored, not that the device is reachable.
        /// </summary>
        public static bool IsPrinterConnected => !string.IsNullOrEmpty(ConnectedPrinterName);

        /// <summary>
        /// Changed only by ConnectPrinter and DisconnectPrinter.
        /// </summary>
        public static string ConnectedPrinterName { get; private set; }

        /// <summary>
        /// Re-evaluated on every access and based on ConnectedPrinterName, not on a name passed to
        /// a print method or picked in the dialog; with no connection it yields the Star set.
        /// </summary>
        public static IPrinterCommandSet CommandSet => GetCommandSet(ConnectedPrinterName);

        private static IPrinterCommandSet GetCommandSet(string printerName)
        {
            // A null name has nothing to match, so the Star set is the default.
            if (printerName == null)
                return StarPrinterCommands.Instance;

            // For "Front Counter STAR" the lowercased name contains "star", giving the Star set. A
            // name with no key match gets the default pair, whose Value is null, so ?? also falls
            // back to Star.
            return SupportedPrinterCommandSets.FirstOrDefault(x => printerName.ToLower().Contains(x.Key)).Value ?? StarPrinterCommands.Instance;
        }
        #endregion

        #region Printing Methods

        /// <summary>
        /// The local name is already set when UpdateFacilityPrinter runs, so it stays changed even
        /// if the remote update throws.
        /// </summary>
        public static void ConnectPrinter(string printerName)
        {
            ConnectedPrinterName = printerName;

            UpdateFacilityPrinter(printerName);
        }

        /// <summary>
        /// A null or empty argument disconnects unconditionally. A specific name disconnects only
        /// on an exact, case-sensitive match, so a stale name for another printer leaves the
        /// current connection alone.
        /// </summary>
        public static void DisconnectPrinter(string printerName = null)
        {
            if (string.IsNullOrEmpty(printerName) || ConnectedPrinterName == printerName)
            {
                ConnectedPrinterName = null;

                UpdateFacilityPrinter(null);
            }
        }

        /// <summary>
        /// Reads the current computer settings, overwrites only the printer name (null clears it)
        /// and sends the whole object back through the web API.
        /// </summary>
        private static void UpdateFacilityPrinter(string printerName)
        {
            var computerSettings = LicenseProvider.GetComputerSettings();
            computerSettings.ConnectedPrinterName = printerName;
            WebApiService.UpdateFacilityComputer(computerSettings);
        }

        /// <summary>
        /// Queries live hardware status over a StarIO port instead of the spooler, and reports
        /// problems as flags on the returned object rather than as exceptions.
        /// </summary>
        public static PelbeNo.IO.Star.PrinterStatus GetPrinterState()
        {
            var printerStatus = new PelbeNo.IO.Star.PrinterStatus();
            StarMicronics.StarIO.IPort port;

            #region Open Port
            try
            {
                // The third argument is the port timeout of 10000. If the open fails there is no
                // port to release, so CannotOpenPort is set and the method returns straight away.
                port = StarMicronics.StarIO.Factory.I.GetPort("tcp:192.168.1.140", string.Empty, 10000);
            }
            catch (StarMicronics.StarIO.PortException)
            {
                printerStatus.CannotOpenPort = true;
                return printerStatus;
            }
            #endregion

            try
            {
                // A null parsed status means the printer answered without usable status, which is
                // reported as CannotDeterminePrinterStatus.
                var parsedStatus = port.GetParsedStatus();

                if (parsedStatus == null)
                {
                    printerStatus.CannotDeterminePrinterStatus = true;
                    StarMicronics.StarIO.Factory.I.ReleasePort(port);
                    return printerStatus;
                }

                printerStatus.PrinterOffline = parsedStatus.Offline;
                printerStatus.PrinterCoverOpen = parsedStatus.CoverOpen;
                printerStatus.PrinterPaperEmpty = parsedStatus.ReceiptPaperEmpty;
                // The drawer state is taken from the compulsion-switch input that the printer
                // reports.
                printerStatus.PrinterDrawerClosed = parsedStatus.CompulsionSwitch;
                // Near-empty comes from the inner paper sensor reading.
                printerStatus.PrinterPaperNearEmpty = parsedStatus.ReceiptPaperNearEmptyInner;
            }
            catch (StarMicronics.StarIO.PortException)
            {
                // A port error while reading status is reported the same way as a null status.
                printerStatus.CannotDeterminePrinterStatus = true;
            }
            finally
            {
                // The finally block releases the port after a successful read and after a
                // PortException.
                StarMicronics.StarIO.Factory.I.ReleasePort(port);
            }

            return printerStatus;
        }

        /// <summary>
        /// Cancels every job on the connected printer's local queue. OpenCashDrawer calls it from a
        /// background thread.
        /// </summary>
        private static void ClearQueue()
        {
            // Cancel any open print jobs on the connected printer.
            if (string.IsNullOrEmpty(ConnectedPrinterName))
                return;

            // A parameterless PrintServer is the local print server, and queues are matched by
            // exact Name against ConnectedPrinterName.
            var print = new PrintServer();
            var printQueues = print.GetPrintQueues();
            var printer = printQueues.FirstOrDefault(x => x.Name == ConnectedPrinterName);

            if (printer == null)
                return;

            // Refresh is called so the job collection reflects the spooler's current state rather
            // than the state when the queue object was enumerated.
            printer.Refresh();

            foreach (var job in printer.GetPrintJobInfoCollection())
            {
                job.Cancel();
            }
        }

        /// <summary>
        /// Same as GetPrinterErrors for the stored connection; with no connection, the null name
        /// matches no queue and gives an empty list.
        /// </summary>
        public static List<string> GetConnectedPrinterErrors()
        {
            return GetPrinterErrors(ConnectedPrinterName);
        }

        /// <summary>
        /// Returns localized messages for the offline, out-of-paper and jammed flags. An empty list
        /// means either no errors or no local queue with that exact name.
        /// </summary>
        public static List<string> GetPrinterErrors(string printerName)
        {
            var errors = new List<string>();
            var print = new PrintServer();
            var printer = print.GetPrintQueues().FirstOrDefault(x => x.Name == printerName);

            if (printer == null)
                return errors;

            // Refresh is called so the status flags are current and not left over from
            // enumeration.
            printer.Refresh();

            if (printer.IsOffline) errors.Add(Languages.DisplayResources.PrinterOffline);
            if (printer.IsOutOfPaper) errors.Add(Languages.DisplayResources.PrinterOutOfPaper);
            if (printer.IsPaperJammed) errors.Add(Languages.DisplayResources.PrinterPaperJammed);

            return errors;
        }

        /// <summary>
        /// The drawer-open code goes out as its own RAW job, and the return value is only that
        /// write's result.
        /// </summary>
        public static bool OpenCashDrawer(string printerName = null)
        {
            // An explicit name wins; otherwise the connected name is used, or the user picks one
            // in the dialog.
            printerName = printerName ?? GetStarPrinterName();
            var success = SendStringToPrinter(printerName, CommandSet.OpenDrawer);

            // Runs after the method has returned. If the current command set has no initialize
            // code, it waits 500 ms and then cancels whatever is still queued on
            // ConnectedPrinterName, which may differ from printerName.
            System.Threading.ThreadPool.QueueUserWorkItem(x =>
            {
                if (string.IsNullOrEmpty(CommandSet.InitializePrinter))
                {
                    System.Threading.Thread.Sleep(500);
                    ClearQueue();
                }
            });

            return success;
        }

        public static bool PrintTest()
        {
            // Uses the minimum of codes: standard size, centred text, two line feeds and a paper
            // cut.
            var receiptString = new StringBuilder();

            receiptString.Append(CommandSet.StandardFontSize);
            receiptString.Append(CommandSet.CenterAlignment);
            receiptString.Append("ICE PRINT TEST" + CommandSet.NewLine + CommandSet.NewLine);

            receiptString.Append(CommandSet.CutPaper);

            var printerName = GetStarPrinterName();

            var result = SendStringToPrinter(printerName, receiptString.ToString());

            return result;
        }

        public static bool PrintReceipt(PelbeNo.IO.Star.IReceipt receipt)
        {
            // The printer is chosen first, which may block on the dialog, before anything is built
            // or sent.
            var printerName = GetStarPrinterName();

            var receiptString = new StringBuilder();

            // Sets with an initialize code get it as a separate RAW job, bracketed by 150 ms and
            // 100 ms pauses. The result of that send is ignored, and only the main receipt send
            // decides the return value.
            if (!string.IsNullOrEmpty(CommandSet.InitializePrinter))
            {
                System.Threading.Thread.Sleep(150);
                SendStringToPrinter(printerName, CommandSet.InitializePrinter);
                System.Threading.Thread.Sleep(100);
            }

            ReceiptFormat receiptFormat;
            // An AED default currency switches the whole receipt to the tax-invoice layout: a tax
            // registration number line, item prices with allocated tax added, and a VAT totals
            // block.
            receiptFormat = CurrencyHelper.DefaultCurrency == CurrencyType.AED ? ReceiptFormat.UAETaxInvoice : ReceiptFormat.Default;
            receiptString.Append(CommandSet.StandardFontSize);
            receiptString.Append(CommandSet.CenterAlignment);
            receiptString.Append(CommandSet.PrintLogo);
            receiptString.Append(CommandSet.NewLine);
            receiptString.Append(receipt.CompanyName).Append(CommandSet.NewLine);
            receiptString.Append(receipt.AddressLine1).Append(CommandSet.NewLine);
            receiptString.Append(receipt.CityStateZip).Append(CommandSet.NewLine);
            receiptString.Append(receipt.FacilityPhoneNumber).Append(CommandSet.NewLine).Append(CommandSet.NewLine);

            //trn for Tax Invoice
            if (receiptFormat == ReceiptFormat.UAETaxInvoice)
            {
                receiptString.Append(Languages.DisplayResources.TaxRegistrationNumberAbbreviation + " " + LicenseProvider.GetCustomer().TaxRegistrationNumber).Append(CommandSet.NewLine);
            }

            // The order number is printed bold at double size, then size and bold are reset so the
            // lines after it are unaffected.
            receiptString.Append(CommandSet.EnableBold).Append(CommandSet.DoubleFontSize);
            receiptString.Append(Languages.DisplayResources.Order.ToUpper() + " #").Append(receipt.OrderNumber);
            receiptString.Append(CommandSet.StandardFontSize).Append(CommandSet.DisableBold).Append(CommandSet.NewLine);
            // ToLocalTime treats the stored value as UTC unless its Kind is Local.
            receiptString.Append(receipt.DateTime.ToLocalTime().ToString(ReceiptDateFormat)).Append(CommandSet.NewLine);
            receiptString.Append(Languages.DisplayResources.Cashier + " : " + receipt.Cashier).Append(CommandSet.NewLine).Append(CommandSet.NewLine);
            receiptString.Append(CommandSet.LeftAlignment).Append(CommandSet.EnableBold).Append(receipt.IsRefund ? Languages.DisplayResources.Refunded : Languages.DisplayResources.Sale).Append(CommandSet.DisableBold).Append(CommandSet.NewLine);
            // 48 dashes; item lines after it are one tab, a 35-character name and an 11-character
            // amount.
            receiptString.Append("------------------------------------------------").Append(CommandSet.NewLine);

            //Items
            receiptString.Append(CommandSet.SetHorizontalTabLength);
            foreach (var orderItem in receipt.OrderItems)
            {
                receiptString.Append(OrderItem(orderItem, receiptFormat == ReceiptFormat.UAETaxInvoice)); // for the tax invoice the VAT is included in the price
            }

            receiptString.Append(ReceiptTotals(receipt, receiptFormat));

            // Cash and cash refunds are recognised by transaction type before the interface
            // checks. Card payments show their type and last four digits, gift cards show the
            // redeem code, and any other payment prints with an empty name.
            foreach (var payment in receipt.AppliedPayments)
            {
                string name = "";
                if (payment.TransactionType == TransactionType.Cash || payment.TransactionType == TransactionType.CashRefund)
                    name = Languages.DisplayResources.Cash;
                else if (payment is PelbeNo.IO.Star.ICreditCardPayment)
                {
                    var creditCardPayment = (PelbeNo.IO.Star.ICreditCardPayment)payment;
                    name = creditCardPayment.CardType + " XXXX" + creditCardPayment.LastFourDigits;
                }
                else if (payment is PelbeNo.IO.Star.IGiftCardPayment)
                {
                    var giftCardPayment = (PelbeNo.IO.Star.IGiftCardPayment)payment;
                    name = Languages.DisplayResources.GiftCard + " XXXX" + giftCardPayment.RedeemCode;
                }

                // The bold amount is an 11-wide right-aligned field placed directly after the name
                // with no padding, so where the amount lands depends on how long the name is.
                receiptString.Append(name ?? "").Append(CommandSet.EnableBold).Append(GetCost(payment.Total, true)).Append(CommandSet.DisableBold);
                receiptString.Append(CommandSet.NewLine);
            }

            // Each card payment gets a right-aligned block of charge details.
            var creditCardPayments = receipt.AppliedPayments.OfType<PelbeNo.IO.Star.ICreditCardPayment>();
            foreach (var creditCardPayment in creditCardPayments)
            {
                receiptString.Append(CommandSet.RightAlignment);

                // include card charge detail per card payment if more than one card payments exist
                if (receipt.AppliedPayments.OfType<PelbeNo.IO.Star.ICreditCardPayment>().Count() > 1)
                    receiptString.Append(CommandSet.NewLine).Append("CHARGE DETAILS FOR " + creditCardPayment.CardType + " XXXX" + creditCardPayment.LastFourDigits).Append(CommandSet.NewLine);

                // {0,22} pads to at least 22 characters, but longer values are printed in full and
                // not cut.
                if (!string.IsNullOrEmpty(creditCardPayment.ApplicationIdentifier))
                    receiptString.Append("AID: ").AppendFormat("{0,22}", creditCardPayment.ApplicationIdentifier).Append(CommandSet.NewLine);

                if (!string.IsNullOrEmpty(creditCardPayment.ApplicationCryptogramValue))
                    receiptString.Append(creditCardPayment.ApplicationCryptogramType.ToUpper() + ": ").AppendFormat("{0,22}", creditCardPayment.ApplicationCryptogramValue).Append(CommandSet.NewLine);

                // print masked expiration if the entry method was typed manually
                if (creditCardPayment.CreditCardEntryMethodType == CreditCardEntryMethodType.Manual)
                    receiptString.Append("EXP: ").AppendFormat("{0,22}", "****").Append(CommandSet.NewLine);

                receiptString.Append(Languages.DisplayResources.Entry.ToUpper() + ": ").AppendFormat("{0,22}", creditCardPayment.CreditCardEntryMethodType.ToDisplayName()).Append(CommandSet.NewLine);
                receiptString.Append(Languages.DisplayResources.Approval.ToUpper() + ": ").AppendFormat("{0,22}", creditCardPayment.ApprovalCode).Append(CommandSet.NewLine);
                receiptString.Append(Languages.DisplayResources.CardHoldersName.ToUpper() + ": ").AppendFormat("{0,22}", creditCardPayment.CardHolderName).Append(CommandSet.NewLine);

                if (!string.IsNullOrEmpty(creditCardPayment.RemainingBalance))
                    receiptString.Append(Languages.DisplayResources.RemainingBalance.ToUpper() + ": ").AppendFormat("{0,22}", creditCardPayment.RemainingBalance).Append(CommandSet.NewLine);

                receiptString.Append(CommandSet.CenterAlignment);

                // && binds tighter than ||. Each listed PIN or no-verification method prints
                // PinVerified. Otherwise a captured signature, or manual entry of 25 or more,
                // prints SignatureCaptured: manual 30.00 prints it, manual 20.00 falls to
                // NoSignatureRequired.
                if (creditCardPayment.CreditCardVerificationMethod == CreditCardVerificationMethod.PinVerified ||
                    creditCardPayment.CreditCardVerificationMethod == CreditCardVerificationMethod.PinEntryCapability ||
                    creditCardPayment.CreditCardVerificationMethod == CreditCardVerificationMethod.NoCardVerificationMethodPerformed ||
                    creditCardPayment.CreditCardVerificationMethod == CreditCardVerificationMethod.NoPinEntryCapability ||
                    creditCardPayment.CreditCardVerificationMethod == CreditCardVerificationMethod.PinOnly)
                    receiptString.Append(Languages.DisplayResources.PinVerified).Append(CommandSet.NewLine);
                else if (creditCardPayment.CreditCardVerificationMethod == CreditCardVerificationMethod.SignatureCaptured ||
                    creditCardPayment.Total >= 25 && creditCardPayment.CreditCardEntryMethodType == CreditCardEntryMethodType.Manual) // don't print if pin is not used and less than 25 dollars
                    receiptString.Append(Languages.DisplayResources.SignatureCaptured).Append(CommandSet.NewLine);
                else
                    receiptString.Append(Languages.DisplayResources.NoSignatureRequired).Append(CommandSet.NewLine);

                receiptString.Append(CommandSet.NewLine);
            }

            // Two blank lines separate the card details from the footer, which is centred.
            receiptString.Append(CommandSet.NewLine);
            receiptString.Append(CommandSet.NewLine);
            receiptString.Append(CommandSet.CenterAlignment);

            //No refunds/exchanges
            if (receipt.IsRefund)
            {
                receiptString.Append(CommandSet.EnableBold).Append(CommandSet.DoubleFontSize);
                receiptString.Append(Languages.DisplayResources.Refunded.ToUpper());
                receiptString.Append(CommandSet.StandardFontSize).Append(CommandSet.DisableBold).Append(CommandSet.NewLine);

                if (receipt.RefundedDateTime.HasValue)
                {
                    receiptString.Append(receipt.RefundedDateTime.Value.ToLocalTime().ToString(ReceiptDateFormat));
                }
            }
            else
            {
                receiptString.Append("** " + Languages.DisplayResources.NoRefunds.ToUpper() + " / " + Languages.DisplayResources.NoExchanges.ToUpper() + " **");
            }
            receiptString.Append(CommandSet.NewLine);
            receiptString.Append(CommandSet.NewLine);

            // The cut code is the last thing in the job, so everything before it is on the paper
            // that gets cut.
            receiptString.Append(CommandSet.CutPaper);

            var result = SendStringToPrinter(printerName, receiptString.ToString());

            return result;
        }

        /// <summary>
        /// Builds one item line, plus a discount line when there is a discount. For quantities over
        /// 1 the unit price is appended to the name; with includeTaxInPrice both the unit and line
        /// amounts include AllocatedTax. Example: price 2.00, tax 0.30, subtotal 6.00, quantity 3
        /// gives a unit of 2.30 and a line amount of 6.30.
        /// </summary>
        private static string OrderItem(PelbeNo.IO.Star.IOrderItem orderItem, bool includeTaxInPrice)
        {
            var itemString = new StringBuilder();
            var itemName = string.Format("{0}{1}", orderItem.Name, orderItem.Quantity > 1 ? string.Format("({0} x {1})",
                orderItem.Quantity, CurrencyHelper.FormatCurrency(orderItem.ItemPrice + (includeTaxInPrice ? orderItem.AllocatedTax : 0.00m))) : string.Empty);
            // The name, including the quantity suffix, is cut at 35 characters, so a long name can
            // lose the suffix.
            var itemString1 = GetInventoryItemName(itemName);
            var itemTotals = GetCost(orderItem.SubTotal + (includeTaxInPrice ? orderItem.AllocatedTax : 0.00m), true);
            itemString.Append(CommandSet.HorizontalTab).Append(itemString1).Append(itemTotals);
            itemString.Append(CommandSet.NewLine);

            // display discount/price manipulation if one exist
            if (orderItem.DiscountAmount > 0)
            {
                itemString.AppendFormat("    {0,-33}", orderItem.DiscountNameDisplay);
                itemString.Append(CommandSet.HorizontalTab);
                itemString.AppendFormat("{0,11}", CurrencyHelper.FormatCurrency(orderItem.DiscountAmount * -1));
                itemString.Append(CommandSet.NewLine);
            }

            return itemString.ToString();
        }

        /// <summary>
        /// Sets right alignment after the separator. Each layout pads its labels so that the
        /// amounts line up. In the tax-invoice case, 16+14, 9+21 and 5+25 each reach column 30 when
        /// the formatted amount fits. A format value matching neither case adds only the separator
        /// and blank lines.
        /// </summary>
        private static string ReceiptTotals(PelbeNo.IO.Star.IReceipt receipt, ReceiptFormat format)
        {
            var totalString = new StringBuilder();
            totalString.Append(CommandSet.NewLine);
            totalString.Append(CommandSet.NewLine);
            totalString.Append("------------------------------------------------").Append(CommandSet.NewLine);
            totalString.Append(CommandSet.RightAlignment);
            switch (format)
            {
                case ReceiptFormat.Default:
                    totalString.Append(GetSubTotalLine(receipt.SubTotal)).Append(CommandSet.NewLine);
                    totalString.AppendFormat("{0}{1,11}", "Discount", CurrencyHelper.FormatCurrency(receipt.DiscountAmount)).Append(CommandSet.NewLine);
                    // P2 multiplies by 100, so the rate must be a fraction: 0.0825 shows as 8.25
                    // with a culture-dependent percent sign.
                    totalString.Append(GetTaxLine(receipt.SalesTax, receipt.FacilityTaxPercentage)).Append(CommandSet.NewLine);
                    totalString.Append("------------------------------------------------").Append(CommandSet.NewLine);
                    totalString.Append(Languages.DisplayResources.Total.ToUpper() + " ").Append(CommandSet.EnableBold).Append(GetCost(receipt.Total, true)).Append(CommandSet.DisableBold);
                    break;
                case ReceiptFormat.UAETaxInvoice:
                    totalString.AppendFormat("{0}{1,14}", "Total before VAT", CurrencyHelper.FormatCurrency(receipt.SubTotal)).Append(CommandSet.NewLine);
                    totalString.AppendFormat("{0}{1,21}", "VAT incl.", CurrencyHelper.FormatCurrency(receipt.SalesTax)).Append(CommandSet.NewLine);
                    totalString.AppendFormat("{0}{1,25}", "Total", CurrencyHelper.FormatCurrency(receipt.Total)).Append(CommandSet.NewLine);
                    break;
            }
            totalString.Append(CommandSet.NewLine).Append(CommandSet.NewLine);

            return totalString.ToString();
        }

        /// <summary>
        /// Unlike PrintReceipt, the initialize code is put inline at the start of this job; for a
        /// set without one, the empty string adds nothing.
        /// </summary>
        public static bool PrintSafeDropReceipt(PelbeNo.IO.Star.IReceipt receipt, SafeDrop safeDrop)
        {
            var receiptString = new StringBuilder();

            receiptString.Append(CommandSet.InitializePrinter);
            receiptString.Append(CommandSet.StandardFontSize);
            receiptString.Append(CommandSet.CenterAlignment);
            receiptString.Append(CommandSet.PrintLogo);
            receiptString.Append(CommandSet.NewLine);
            receiptString.Append(receipt.CompanyName).Append(CommandSet.NewLine);
            receiptString.Append(receipt.AddressLine1).Append(CommandSet.NewLine);
            receiptString.Append(receipt.CityStateZip).Append(CommandSet.NewLine);
            receiptString.Append(receipt.FacilityPhoneNumber).Append(CommandSet.NewLine).Append(CommandSet.NewLine);

            receiptString.Append(CommandSet.EnableBold).Append(CommandSet.DoubleFontSize);
            receiptString.Append("SAFE DROP");
            receiptString.Append(CommandSet.StandardFontSize).Append(CommandSet.DisableBold).Append(CommandSet.NewLine);
            receiptString.Append(safeDrop.CreatedDateTime.ToLocalTime().ToString(ReceiptDateFormat)).Append(CommandSet.NewLine);
            receiptString.Append("------------------------------------------------").Append(CommandSet.NewLine);

            receiptString.Append("Drop Amount: ").Append(CurrencyHelper.FormatCurrency(safeDrop.Amount)).Append(CommandSet.NewLine);
            // A null user makes Append receive null, which adds nothing, so the line reads just
            // "Employee: ".
            receiptString.Append("Employee: ").Append(safeDrop.User?.UserName).Append(CommandSet.NewLine);
            receiptString.Append("Computer: ").Append(safeDrop.FacilityComputer.Name).Append(CommandSet.NewLine);

            receiptString.Append(CommandSet.NewLine);

            receiptString.Append(CommandSet.CutPaper);

            var printerName = GetStarPrinterName();

            var result = SendStringToPrinter(printerName, receiptString.ToString());

            return result;
        }

        /// <summary>
        /// Lists shifts newest first, each with its safe drops newest first in 14-, 22- and 10-wide
        /// columns (46 characters), followed by the shift and grand totals.
        /// </summary>
        public static bool PrintBankDepositReceipt(PelbeNo.IO.Star.IReceipt receipt, BankDeposit bankDeposit)
        {
            var receiptString = new StringBuilder();

            receiptString.Append(CommandSet.InitializePrinter);
            receiptString.Append(CommandSet.StandardFontSize);
            receiptString.Append(CommandSet.CenterAlignment);
            receiptString.Append(CommandSet.PrintLogo);
            receiptString.Append(CommandSet.NewLine);
            receiptString.Append(receipt.CompanyName).Append(CommandSet.NewLine);
            receiptString.Append(receipt.AddressLine1).Append(CommandSet.NewLine);
            receiptString.Append(receipt.CityStateZip).Append(CommandSet.NewLine);
            receiptString.Append(receipt.FacilityPhoneNumber).Append(CommandSet.NewLine).Append(CommandSet.NewLine);

            receiptString.Append(bankDeposit.CreatedDateTime.ToLocalTime().ToString(ReceiptDateFormat)).Append(CommandSet.NewLine);
            receiptString.Append(CommandSet.EnableBold).Append(CommandSet.DoubleFontSize);
            receiptString.Append("BANK DEPOSIT");
            receiptString.Append(CommandSet.StandardFontSize).Append(CommandSet.DisableBold).Append(CommandSet.NewLine);
            receiptString.Append("------------------------------------------------").Append(CommandSet.NewLine);

            foreach (var shift in bankDeposit.Shifts.OrderByDescending(x => x.StartDateTime))
            {
                receiptString.Append(CommandSet.EnableBold).Append(CommandSet.LeftAlignment);
                receiptString.Append("Shift ").Append(CommandSet.DisableBold);
                receiptString.Append(shift.StartDateTime.ToLocalTime().ToString(ReceiptDateFormat)).Append(" to ");
                // An open shift has a null EndDateTime, which appends nothing after "to".
                receiptString.Append(shift.EndDateTime?.ToLocalTime().ToString(ReceiptDateFormat)).Append(CommandSet.NewLine);

                foreach (var safeDrop in shift.SafeDrops.OrderByDescending(x => x.CreatedDateTime))
                {
                    receiptString.AppendFormat("{0,14}", "Safe Drop ");
                    receiptString.AppendFormat("{0,22}", safeDrop.CreatedDateTime.ToLocalTime().ToString(ReceiptDateFormat));
                    receiptString.AppendFormat("{0,10}", CurrencyHelper.FormatCurrency(safeDrop.Amount)).Append(CommandSet.NewLine);
                }

                receiptString.AppendFormat("{0,36}", "Shift Total:");
                // The shift total is the ending amount minus the starting amount plus the drops.
                // Start 100, end 350 and drops of 200 and 50 give 350-100+250 = 500.
                receiptString.AppendFormat("{0,10}", CurrencyHelper.FormatCurrency(shift.EndingAmount - shift.StartingAmount + shift.SafeDrops.Sum(x => x.Amount))).Append(CommandSet.NewLine);
            }

            receiptString.AppendFormat("{0,36}", "Bank Deposit Total:");
            // Uses the same formula as each shift total, summed over all shifts, so it equals the
            // sum of the printed shift totals.
            var bankDepositTotal = CurrencyHelper.FormatCurrency(bankDeposit.Shifts.Sum(shift => shift.EndingAmount - shift.StartingAmount + shift.SafeDrops.Sum(x => x.Amount)));
            receiptString.AppendFormat("{0,10}", bankDepositTotal);
            receiptString.Append(CommandSet.NewLine);

            receiptString.Append(CommandSet.CutPaper);

            var printerName = GetStarPrinterName();

            var result = SendStringToPrinter(printerName, receiptString.ToString());

            return result;
        }

        /// <summary>
        /// Returns the connected name when there is one. Otherwise it shows a print dialog on the
        /// UI thread and blocks until it closes. The chosen name is not stored, so the dialog
        /// appears again on the next print, and cancelling gives an empty string.
        /// </summary>
        public static string GetStarPrinterName()
        {
            if (!string.IsNullOrEmpty(ConnectedPrinterName))
            {
                return ConnectedPrinterName;
            }

            #region Prompt user to select a printer

            var printerName = string.Empty;

            PelbeNo.Windows.Utility.UiThread.Invoke(() =>
            {
                var printDialog = new System.Windows.Controls.PrintDialog();

                if (printDialog.ShowDialog().Value)
                {
                    // FullName of the chosen print queue becomes the name handed to OpenPrinter.
                    printerName = printDialog.PrintQueue.FullName;
                }
            }).Wait();

            return printerName;

            #endregion
        }
        #endregion

        /// <summary>
        /// Gets the names of the installed printers that have a supported command set
        /// </summary>
        /// <returns></returns>
        public static IList<string> GetAllPrinterNames()
        {
            // Installed printers are filtered with the same lowercase substring test as
            // GetCommandSet. Any exception is swallowed, and the names collected so far are
            // returned, which may be none.
            var allPrinters = new List<string>();

            try
            {
                var settings = new PrinterSettings();

                foreach (string printer in PrinterSettings.InstalledPrinters)
                {
                    var isSupported = SupportedPrinterCommandSets.Any(x => printer.ToLower().Contains(x.Key));

                    if (isSupported)
                        allPrinters.Add(printer);
                }
            }
            catch
            {
            }

            return allPrinters;
        }

        #region Private Methods
        /// <summary>
        /// Copies the text into unmanaged memory as ANSI and frees it after the send. The count is
        /// the character count, which equals the byte count when the ANSI code page uses one byte
        /// per character; characters the code page lacks are replaced.
        /// </summary>
        private static bool SendStringToPrinter(string szPrinterName, string szString)
        {
            var count = szString.Length;
            var pBytes = Marshal.StringToCoTaskMemAnsi(szString);
            var success = SendBytesToPrinter(szPrinterName, pBytes, count);
            Marshal.FreeCoTaskMem(pBytes);

            return success;
        }

        /// <summary>
        /// Each successful open or start is paired with its matching end or close in reverse order.
        /// The result is WritePrinter's return value, and stays false if opening, starting the
        /// document or starting the page fails.
        /// </summary>
        private static bool SendBytesToPrinter(string szPrinterName, IntPtr pBytes, int dwCount)
        {
            int dwWritten;
            IntPtr hPrinter;
            var docInfo = new DocInfo();
            var success = false;

            // This document name is what the spooler shows for the job in the queue.
            docInfo.pDocName = "talroDor Receipt";
            docInfo.pDataType = "RAW";

            // Normalize() converts the name to Unicode normalization form C before it is
            // marshalled to ANSI.
            if (OpenPrinter(szPrinterName.Normalize(), out hPrinter, IntPtr.Zero))
            {
                if (StartDocPrinter(hPrinter, 1, docInfo))
                {
                    if (StartPagePrinter(hPrinter))
                    {
                        success = WritePrinter(hPrinter, pBytes, dwCount, out dwWritten);
                        EndPagePrinter(hPrinter);
                    }

                    EndDocPrinter(hPrinter);
                }

                ClosePrinter(hPrinter);
            }

            return success;
        }

        /// <summary>
        /// Gets space filled items for short string
        /// </summary>
        /// <returns></returns>
        private static string GetInventoryItemName(string name)
        {
            // Produces exactly 35 characters: "Soda" becomes "Soda" followed by 31 spaces, and a
            // 40-character name keeps its first 35. A null name throws at ToCharArray.
            char[] nameString = new char[DescriptionCharacterLength];
            char[] itemName1 = name.ToCharArray();

            for (int i = 0; i < DescriptionCharacterLength; i++)
            {
                if (itemName1.Length - 1 >= i)
                {
                    nameString[i] = itemName1[i];
                }
                else
                {
                    nameString[i] = ' ';
                }
            }

            return new string(nameString);
        }

        /// <summary>
        /// Gets space filled items for costs
        /// </summary>
        /// <param name="cost"></param>
        /// <returns></returns>
        private static string GetCost(decimal cost, bool isCurrency = false)
        {
            // Right-aligns the amount in 11 characters. A 6-character formatted value gets start
            // index 5, so five spaces come first. A value longer than 11 gives a negative start,
            // which keeps only its last 11 characters. Without isCurrency, "00.00" turns 5.5 into
            // "05.50".
            char[] costString1 = new char[CostCharacterLength];
            char[] itemCost1 = isCurrency ? CurrencyHelper.FormatCurrency(cost).ToCharArray() : cost.ToString("00.00").ToCharArray();
            var startIndexOfCost = CostCharacterLength - itemCost1.Length;
            for (int j = 0; j < CostCharacterLength; j++)
            {
                if (startIndexOfCost > j)
                {
                    costString1[j] = ' ';
                }
                else
                {
                    costString1[j] = itemCost1[j - startIndexOfCost];
                }
            }

            return new string(costString1);
        }


        /// <summary>
        /// Returns "SubTotal " followed by an 11-wide amount, 20 characters in all.
        /// </summary>
        private static string GetSubTotalLine(decimal subTotal)
        {
            //1. join names with costs
            string SubTotal = GetCost(subTotal, true);
            string subTotalString = "SubTotal " + SubTotal;

            return subTotalString;
        }

        /// <summary>
        /// The tax label shows the rate in P2 form, followed directly by the 11-wide amount with no
        /// space between.
        /// </summary>
        private static string GetTaxLine(decimal taxAmount, decimal salesTaxRate)
        {
            // create Tax string
            string Tax = GetCost(taxAmount, true);
            string taxString = "Sales Tax " + string.Format("({0:P2})", salesTaxRate) + Tax;
            return taxString;
        }

        /// <summary>
        /// Twelve spaces plus the 11-wide amount make a 23-character line.
        /// </summary>
        private static string GetTotalLine(decimal total)
        {
            //1. join names with costs
            string Total = GetCost(total, true);
            string totalString = "            " + Total;

            return totalString;
        }

        /// <summary>
        /// Returns just the 11-wide formatted amount, with no label.
        /// </summary>
        private static string GetCashReceivedLine(decimal cashReceived)
        {
            //1. join names with costs
            return GetCost(cashReceived, true);
        }

        /// <summary>
        /// Returns just the 11-wide formatted amount, the same as the cash-received line.
        /// </summary>
        private static string GetChangeLine(decimal change)
        {
            //1. join names with costs
            return GetCost(change, true);
        }
        #endregion
    }
}
