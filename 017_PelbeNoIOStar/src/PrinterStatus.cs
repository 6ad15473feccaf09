/*
 * Carries the result of one status query from StarPrinterHelper.GetPrinterState as flags. The
 * first two report a port that could not be opened or read; the rest are copied from the printer's
 * parsed status.
 */
namespace PelbeNo.IO.Star
{
    public class PrinterStatus
    {
        public bool CannotOpenPort
        {
            get;
            set;
        }
        public bool CannotDeterminePrinterStatus
        {
            get;
            set;
        }
        public bool PrinterOffline
        {
            get;
            set;
        }
        public bool PrinterCoverOpen
        {
            get;
            set;
        }
        public bool PrinterPaperEmpty
        {
            get;
            set;
        }
        /// <summary>
        /// Filled from the parsed status's CompulsionSwitch value.
        /// </summary>
        public bool PrinterDrawerClosed
        {
            get;
            set;
        }
        public bool PrinterPaperNearEmpty
        {
            get;
            set;
        }
    }
}
