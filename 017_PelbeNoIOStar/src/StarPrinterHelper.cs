/*
 * Formats a sale as Star printer command text and sends it through the Windows print spooler;
 * separately, it queries printer status over a StarIO port. PrintReceipt builds one string from
 * IReceipt fields mixed with StarPrinterCommands codes, using the fixed-width helpers at the
 * bottom to pad names and amounts into columns. GetStarPrinterName then picks a spooler printer,
 * SendStringToPrinter converts the text to ANSI bytes, and SendBytesToPrinter writes them as a RAW
 * job through winspool. Status and printing never share a handle: status uses the configured port
 * name, printing uses the spooler's printer name. All members are static.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using StarMicronics.StarIO;

namespace PelbeNo.IO.Star
{
    public class StarPrinterHelper
    {
        /// <summary>
        /// Item names are cut or space-padded to exactly this width, so names of any length take
        /// the same room between the two tabs of a row.
        /// </summary>
        private const int DescriptionCharacterLength = 23;
        /// <summary>
        /// Amounts are left-padded with spaces to this width so they right-align; see GetCost.
        /// </summary>
        private const int CostCharacterLength = 9;

        /// <summary>
        /// The printer's StarIO port; the appSettings key StarPrinterPortName replaces the default.
        /// </summary>
        private static string PrinterPortName => ConfigurationManager.AppSettings["StarPrinterPortName"] ?? @"tcp:10.1.2.188";

        /// <summary>
        /// Opens a StarIO port, reads its parsed status and copies the flags into a new
        /// PrinterStatus. Port failures come back as flags instead of exceptions, but only
        /// PortException is caught; any other exception still reaches the caller.
        /// </summary>
        public static PrinterStatus GetPrinterState()
        {
            IPort port;
            PrinterStatus ret = new PrinterStatus();

            try
            {
                // The third argument is the StarIO timeout. A PortException here means no port was
                // obtained, so the method returns before any release.
                port = Factory.I.GetPort(PrinterPortName, string.Empty, 10000);
            }
            catch (PortException)
            {
                ret.CannotOpenPort = true;
                return ret;
            }
            try
            {
                var status = port.GetParsedStatus();

                // A null status is reported as undeterminable rather than read as a printer with
                // no problems.
                if (status == null)
                {
                    ret.CannotDeterminePrinterStatus = true;
                    Factory.I.ReleasePort(port);
                    return ret;
                }

                // Each flag mirrors one field of the StarIO parsed status, e.g.
                // PrinterPaperNearEmpty takes ReceiptPaperNearEmptyInner.
                ret.PrinterOffline = status.Offline;
                ret.PrinterCoverOpen = status.CoverOpen;
                ret.PrinterPaperEmpty = status.ReceiptPaperEmpty;
                ret.PrinterDrawerClosed = status.CompulsionSwitch;
                ret.PrinterPaperNearEmpty = status.ReceiptPaperNearEmptyInner;
            }
            catch (PortException)
            {
                ret.CannotDeterminePrinterStatus = true;
            }
            finally
            {
                // Runs both after a normal read and after a caught PortException, so the port
                // obtained above is released before the method returns.
                Factory.I.ReleasePort(port);
            }

            return ret;
        }

        /// <summary>
        /// Sends only the drawer command, as its own job, to the spooler printer found by
        /// GetStarPrinterName; returns whether the write succeeded.
        /// </summary>
        public static bool OpenCashDrawer()
        {
            var name = GetStarPrinterName();
            return SendStringToPrinter(name, StarPrinterCommands.OpenDrawer);
        }

        /// <summary>
        /// Builds the whole receipt as one string and sends it as a single spooler job; the return
        /// value is SendStringToPrinter's success flag. Formatting commands stay in effect until
        /// switched back, which is why bold, size and invert are reset right after the text they
        /// apply to.
        /// </summary>
        public static bool PrintReceipt(IReceipt receipt)
        {
            var ret = new StringBuilder();

            #region
            // Starts from a known state, standard size and centered, so the logo and the three
            // header lines print centered.
            ret.Append(StarPrinterCommands.StandardFontSize);
            ret.Append(StarPrinterCommands.CenterAlignment);
            ret.Append(StarPrinterCommands.PrintLogo);

            ret.Append(receipt.CompanyName).Append(StarPrinterCommands.NewLine);
            ret.Append(receipt.AddressLine1).Append(StarPrinterCommands.NewLine);
            ret.Append(receipt.CityStateZip).Append(StarPrinterCommands.NewLine).Append(StarPrinterCommands.NewLine);

            #endregion

            #region
            ret.Append(StarPrinterCommands.LeftAlignment);

            // The item rows below advance with HorizontalTab, so the tab stops must be set before
            // them.
            ret.Append(StarPrinterCommands.SetHorizontalTabLength);

            // Fixed spaces separate date and time on one line; the time uses a 12-hour clock with
            // the current culture's AM/PM designator.
            ret.Append("Date: ")
                .Append(receipt.DateTime.Date.ToString(@"MM/dd/yyyy"))
                .Append("                  ")
                .Append("Time: ")
                .Append(receipt.DateTime.ToString("h:mm tt"))
                .Append(StarPrinterCommands.NewLine);

            ret.Append("------------------------------------------------")
                    .Append(StarPrinterCommands.NewLine);

            ret.Append(StarPrinterCommands.EnableBold);
            ret.Append("SALE")
                    .Append(StarPrinterCommands.NewLine);
            ret.Append(StarPrinterCommands.DisableBold);

            // One row per item: code, tab, the name forced to 23 characters, tab, then the
            // nine-character amount. For example, a SubTotal of 5.5 prints as four spaces and
            // '05.50'.
            foreach (var item in receipt.OrderItems)
            {
                var name = GetInventoryItemName(item.Name);
                var cost = GetCost(item.SubTotal);

                ret.Append(item.Code).Append(StarPrinterCommands.HorizontalTab)
                    .Append(name).Append(StarPrinterCommands.HorizontalTab)
                    .Append(cost)
                    .Append(StarPrinterCommands.NewLine);
            }
            // Subtotal and tax both use the nine-character '00.00' amount from GetCost.
            ret.Append(GetSubTotalLine(receipt.SubTotal)).Append(StarPrinterCommands.NewLine);
            ret.Append(GetTaxLine(receipt.SalesTax)).Append(StarPrinterCommands.NewLine);
            ret.Append("------------------------------------------------")
                    .Append(StarPrinterCommands.NewLine);

            // Only the amount prints double size, since the 'Total ' label is written before the
            // size command; the next line restores standard size so it doesn't carry into later
            // rows.
            ret.Append("Total ").Append(StarPrinterCommands.DoubleFontSize).Append(GetTotalLine(receipt.Total)).Append(StarPrinterCommands.NewLine);
            ret.Append(StarPrinterCommands.StandardFontSize);
            ret.Append("------------------------------------------------")
                    .Append(StarPrinterCommands.NewLine);

            // A non-empty CreditCardInformation selects the card block. Otherwise, including when
            // it is null, the cash received and change amounts are printed instead.
            if (!string.IsNullOrEmpty(receipt.CreditCardInformation))
            {
                ret.Append("Charge").Append(StarPrinterCommands.NewLine);
                // "C" formats with the current culture's currency symbol and decimal places.
                ret.Append(receipt.Total.ToString("C")).Append(StarPrinterCommands.NewLine);
                ret.Append(receipt.CreditCardInformation).Append(StarPrinterCommands.NewLine).Append(StarPrinterCommands.NewLine);
            }
            else
            {
                ret.Append("Cash Received ").Append(StarPrinterCommands.DoubleFontSize).Append(GetCashReceivedLine(receipt.CashReceived)).Append(StarPrinterCommands.NewLine);
                ret.Append(StarPrinterCommands.StandardFontSize);
                ret.Append("Change ").Append(StarPrinterCommands.DoubleFontSize).Append(GetChangeLine(receipt.CashChange)).Append(StarPrinterCommands.NewLine);
                ret.Append(StarPrinterCommands.StandardFontSize);
            }

            // Invert is switched off right after the phrase, so only that text prints white on
            // black.
            ret.Append(StarPrinterCommands.EnableWhiteBlackInvert).Append("No Refunds").Append(StarPrinterCommands.DisableWhiteBlackInvert).Append(StarPrinterCommands.NewLine);
            ret.Append(receipt.ExchangePolicy).Append(StarPrinterCommands.NewLine);

            ret.Append(StarPrinterCommands.CutPaper);

            #endregion

            // The printer name is looked up at print time, so a dialog can appear here if no
            // installed printer name contains 'star'.
            var printerName = GetStarPrinterName();
            return SendStringToPrinter(printerName, ret.ToString());
        }

        /// <summary>
        /// Returns the first installed printer whose name contains 'star' in any letter case. If
        /// none matches, it shows a print dialog and returns settings.PrinterName only when the
        /// dialog is accepted; otherwise it returns an empty string.
        /// </summary>
        public static string GetStarPrinterName()
        {
            System.Drawing.Printing.PrinterSettings settings = new System.Drawing.Printing.PrinterSettings();
            foreach (string printer in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                settings.PrinterName = printer;
                // ToLower makes the match case-insensitive, so 'Star TSP' and 'STAR' both match;
                // the first match in enumeration order wins.
                if (printer.ToLower().Contains(@"star"))
                    return printer;

            }
            // Reached only when no name matched; ShowDialog blocks until the user closes the
            // dialog.
            System.Windows.Controls.PrintDialog pd = new System.Windows.Controls.PrintDialog();
            var result = pd.ShowDialog();
            if (result.Value)
            {
                return settings.PrinterName;
            }

            return string.Empty;
        }

        /// <summary>
        /// When the function is given a printer name and an unmanaged array
        /// of bytes, the function sends those bytes to the print queue.
        /// Returns true on success, false on failure.
        /// </summary>
        private static bool SendStringToPrinter(string szPrinterName, string szString)
        {
            // The unmanaged ANSI copy is freed after SendBytesToPrinter returns, whether the send
            // reported success or failure.
            IntPtr pBytes;
            Int32 dwCount;
            // How many characters are in the string?
            dwCount = szString.Length;
            // Assume that the printer is expecting ANSI text, and then convert
            // the string to ANSI text.
            pBytes = Marshal.StringToCoTaskMemAnsi(szString);
            // Send the converted ANSI string to the printer.
            bool succeeded = SendBytesToPrinter(szPrinterName, pBytes, dwCount);
            Marshal.FreeCoTaskMem(pBytes);
            return succeeded;
        }

        /// <summary>
        /// When the function is given a printer name and a pointer to a
        /// buffer, the function sends the contents of the buffer to the
        /// print queue.  Returns true on success, false on failure.
        /// </summary>
        private static bool SendBytesToPrinter(string szPrinterName, IntPtr pBytes, Int32 dwCount)
        {
            Int32 dwError = 0, dwWritten = 0;
            IntPtr hPrinter = new IntPtr(0);
            DocInfo di = new DocInfo();
            bool bSuccess = false; // Assume failure unless you specifically succeed.

            // The document name is what the spooler queue shows for this job. RAW makes the
            // spooler pass the bytes to the printer unchanged, so the escape sequences arrive as
            // commands instead of being rendered as text.
            di.pDocName = @"My C#.NET RAW Document";
            di.pDataType = @"RAW";

            // Open the printer.
            if (OpenPrinter(szPrinterName.Normalize(), out hPrinter, IntPtr.Zero))
            {
                // Start a document.
                if (StartDocPrinter(hPrinter, 1, di))
                {
                    // Start a page.
                    if (StartPagePrinter(hPrinter))
                    {
                        // Write your bytes.
                        bSuccess = WritePrinter(hPrinter, pBytes, dwCount, out dwWritten);
                        // Each Start call that succeeded is matched by its End in reverse order,
                        // and ClosePrinter runs whenever OpenPrinter succeeded, even if a later
                        // step failed.
                        EndPagePrinter(hPrinter);
                    }
                    EndDocPrinter(hPrinter);
                }
                ClosePrinter(hPrinter);
            }

            if (bSuccess == false)
            {
                dwError = Marshal.GetLastWin32Error();
            }
            return bSuccess;
        }

        //   structure and API declarions:
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class DocInfo
        {
            /// <summary>
            /// Sequential ANSI layout with three string pointers, the shape StartDocPrinter expects
            /// for the level 1 passed above; pOutputFile is left null.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string pDocName;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pOutputFile;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pDataType;
        }
        #region
        /// <summary>
        /// The A entry points take ANSI strings, matching the LPStr marshaling of the name and
        /// DocInfo. SetLastError lets Marshal.GetLastWin32Error read the failure code afterwards.
        /// </summary>
        [DllImport(@"winspool.Drv", EntryPoint = @"OpenPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool OpenPrinter([MarshalAs(UnmanagedType.LPStr)] string szPrinter, out IntPtr hPrinter, IntPtr pd);

        [DllImport(@"winspool.Drv", EntryPoint = @"ClosePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool ClosePrinter(IntPtr hPrinter);

        [DllImport(@"winspool.Drv", EntryPoint = @"StartDocPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool StartDocPrinter(IntPtr hPrinter, Int32 level, [In, MarshalAs(UnmanagedType.LPStruct)] DocInfo di);

        [DllImport(@"winspool.Drv", EntryPoint = @"EndDocPrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool EndDocPrinter(IntPtr hPrinter);

        [DllImport(@"winspool.Drv", EntryPoint = @"StartPagePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool StartPagePrinter(IntPtr hPrinter);

        [DllImport(@"winspool.Drv", EntryPoint = @"EndPagePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool EndPagePrinter(IntPtr hPrinter);

        /// <summary>
        /// Writes dwCount bytes from pBytes to the open page; dwWritten reports how many were
        /// accepted.
        /// </summary>
        [DllImport(@"winspool.Drv", EntryPoint = @"WritePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool WritePrinter(IntPtr hPrinter, IntPtr pBytes, Int32 dwCount, out Int32 dwWritten);
        #endregion

        /// <summary>
        /// Copies the first 23 characters of name and fills the rest with spaces. 'Coffee' becomes
        /// 'Coffee' plus 17 spaces, and a 30-character name loses its last 7 characters. A null
        /// name throws at ToCharArray.
        /// </summary>
        private static string GetInventoryItemName(string name)
        {
            char[] temp = new char[DescriptionCharacterLength];
            var itemNameChars = name.ToCharArray();
            for (int i = 0; i < DescriptionCharacterLength; i++)
            {
                if (itemNameChars.Length - 1 >= i)
                    temp[i] = itemNameChars[i];
                else
                    temp[i] = ' ';
            }
            return new string(temp);
        }

        /// <summary>
        /// Formats cost with '00.00' (at least two integer digits, two decimals) or with the
        /// current culture's currency format, then right-aligns the text in nine characters. For
        /// 5.5, '05.50' has 5 characters, so difference is 4: positions 0 to 3 are spaces and 4 to
        /// 8 take the digits. If the text is longer than nine, difference is negative and only its
        /// last nine characters are kept.
        /// </summary>
        private static string GetCost(decimal cost, bool isCurrency = false)
        {

            char[] temp = new char[CostCharacterLength];
            char[] numberChars = cost.ToString(isCurrency ? @"C" : @"00.00").ToCharArray();
            var difference = CostCharacterLength - numberChars.Length;
            for (int i = 0; i < CostCharacterLength; i++)
            {
                if (difference > i)
                {
                    temp[i] = ' ';
                }
                else
                {
                    temp[i] = numberChars[i - difference];
                }
            }
            return new string(temp);
        }

        private static string GetSubTotalLine(decimal subTotal)
        {
            string numberText = GetCost(subTotal);
            // The fixed spaces decide where the nine-character amount starts; changing them shifts
            // this amount out of line with the other rows.
            string text = "SubTotal                               " + numberText;
            return text;
        }

        private static string GetTaxLine(decimal tax)
        {
            string numberText = GetCost(tax);
            string text = "Tax                                    " + numberText;
            return text;
        }

        private static string GetTotalLine(decimal total)
        {
            // Uses the currency form of GetCost; the leading spaces follow the 'Total ' label,
            // which PrintReceipt writes before switching to double size.
            string numberText = GetCost(total, true);
            string text = "            " + numberText;
            return text;
        }

        private static string GetCashReceivedLine(decimal cashReceived)
        {
            // Same currency format as the total, with its own leading spaces after the 'Cash
            // Received ' label.
            string numberText = GetCost(cashReceived, true);
            string text = "       " + numberText;
            return text;
        }

        private static string GetChangeLine(decimal change)
        {
            // Same currency format, placed after the 'Change ' label.
            string numberText = GetCost(change, true);
            string text = "           " + numberText;
            return text;
        }

    }
}
