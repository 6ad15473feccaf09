namespace PelbeNo.IO.Star
{
    /// <summary>
    /// The same formatting actions as StarPrinterCommands in the ESC/POS command set of Epson
    /// receipt printers; sent as ANSI bytes, so every character stays below 0x100.
    /// </summary>
    public sealed class EpsonESC_POSCommands : IPrinterCommandSet
    {
        public static EpsonESC_POSCommands Instance { get; } = new EpsonESC_POSCommands();

        private EpsonESC_POSCommands()
        {
        }

        public string InitializePrinter => "\x1B" + "@";

        public string NewLine => "\n";

        public string HorizontalTab => "\t";

        /// <summary>
        /// The same tab stops as the Star set, so item rows keep their columns.
        /// </summary>
        public string SetHorizontalTabLength => "\x1B" + "D" + "\x02" + "\x10" + "\x22" + "\x00";

        public string LeftAlignment => "\x1B" + "a" + "\x00";

        public string CenterAlignment => "\x1B" + "a" + "\x01";

        public string RightAlignment => "\x1B" + "a" + "\x02";

        /// <summary>
        /// Prints logo 1 already stored in the printer.
        /// </summary>
        public string PrintLogo => "\x1C" + "p" + "\x01" + "\x00";

        public string EnableBold => "\x1B" + "E" + "\x01";

        public string DisableBold => "\x1B" + "E" + "\x00";

        public string EnableUnderline => "\x1B" + "-" + "\x01";

        public string DisableUnderline => "\x1B" + "-" + "\x00";

        public string DoubleFontSize => "\x1D" + "!" + "\x11";

        public string StandardFontSize => "\x1D" + "!" + "\x00";

        public string EnableWhiteBlackInvert => "\x1D" + "B" + "\x01";

        public string DisableWhiteBlackInvert => "\x1D" + "B" + "\x00";

        /// <summary>
        /// Feeds to the cutter and cuts partially.
        /// </summary>
        public string CutPaper => "\x1D" + "V" + "\x42" + "\x00";

        /// <summary>
        /// Pulses drawer pin 2.
        /// </summary>
        public string OpenDrawer => "\x1B" + "p" + "\x00" + "\x19" + "\xFA";
    }
}
