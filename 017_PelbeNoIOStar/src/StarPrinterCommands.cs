/*
 * Holds the Star printer control sequences that StarPrinterHelper splices into receipt text. Each
 * property returns a fixed string, most starting with the ESC character followed by a command
 * letter and parameter bytes. The sequences are exposed twice: as static properties for direct
 * use, and through explicit IPrinterCommandSet members that forward to them, so code written
 * against the interface can receive the shared Instance. No string depends on state.
 */
namespace PelbeNo.IO.Star
{
    public sealed class StarPrinterCommands : IPrinterCommandSet
    {
        /// <summary>
        /// The private constructor below leaves this property as the only instance.
        /// </summary>
        public static StarPrinterCommands Instance { get; } = new StarPrinterCommands();

        private StarPrinterCommands()
        {
        }

        public static string InitializePrinter
        {
            get
            {
                // The escape is split from the letter because a C# \x escape takes up to four hex
                // digits, so '\x1BD' or '\x1BE' written as one literal would become a single
                // different character.
                return "\x1B" + "@";
            }
        }

        public static string NewLine
        {
            get
            {
                return "\n";
            }
        }

        public static string HorizontalTab
        {
            get
            {
                return "\t";
            }
        }

        public static string SetHorizontalTabLength
        {
            get
            {
                // PrintReceipt sends this before the item rows, whose HorizontalTab characters
                // advance to the stops it sets.
                return "\x1B" + "D" + "\x02" + "\x10" + "\x22" + "\x00";
            }
        }

        public static string LeftAlignment
        {
            get
            {
                // The three alignment sequences differ only in their last byte.
                return "\x1B" + "\x1D" + "a" + "\x00";
            }
        }

        public static string CenterAlignment
        {
            get
            {
                return "\x1B" + "\x1D" + "a" + "\x01";
            }
        }

        public static string RightAlignment
        {
            get
            {
                return "\x1B" + "\x1D" + "a" + "\x02";
            }
        }

        public static string PrintLogo
        {
            get
            {
                return "\x1B" + "\x1C" + "p" + "\x01" + "\x00";
            }
        }

        public static string EnableBold
        {
            get
            {
                // Bold stays on until DisableBold is sent, so PrintReceipt wraps only the SALE
                // heading.
                return "\x1B" + "E";
            }
        }

        public static string DisableBold
        {
            get
            {
                return "\x1B" + "F";
            }
        }

        public static string EnableUnderline
        {
            get
            {
                return "\x1B" + "-" + "\x01";
            }
        }

        public static string DisableUnderline
        {
            get
            {
                return "\x1B" + "-" + "\x00";
            }
        }

        public static string DoubleFontSize
        {
            get
            {
                // The larger size persists until StandardFontSize is sent; PrintReceipt resets it
                // right after each enlarged amount.
                return "\x1B" + "i" + "\x01" + "\x01";
            }
        }

        public static string StandardFontSize
        {
            get
            {
                return "\x1B" + "i" + "\x00" + "\x00";
            }
        }

        public static string EnableWhiteBlackInvert
        {
            get
            {
                return "\x1B" + "4";
            }
        }

        public static string DisableWhiteBlackInvert
        {
            get
            {
                return "\x1B" + "5";
            }
        }

        public static string CutPaper
        {
            get
            {
                // PrintReceipt sends this last, after the exchange policy line.
                return "\x1B" + "d" + "\x02";
            }
        }

        public static string OpenDrawer
        {
            get
            {
                // A single control byte with no escape prefix; OpenCashDrawer sends it alone as a
                // whole print job.
                return "\x07";
            }
        }

        #region IPrinterCommandSet

        /// <summary>
        /// These explicit members return exactly the same strings as the statics, without adding
        /// instance members to the class's public surface.
        /// </summary>
        string IPrinterCommandSet.InitializePrinter => InitializePrinter;
        string IPrinterCommandSet.NewLine => NewLine;
        string IPrinterCommandSet.HorizontalTab => HorizontalTab;
        string IPrinterCommandSet.SetHorizontalTabLength => SetHorizontalTabLength;
        string IPrinterCommandSet.LeftAlignment => LeftAlignment;
        string IPrinterCommandSet.CenterAlignment => CenterAlignment;
        string IPrinterCommandSet.RightAlignment => RightAlignment;
        string IPrinterCommandSet.PrintLogo => PrintLogo;
        string IPrinterCommandSet.EnableBold => EnableBold;
        string IPrinterCommandSet.DisableBold => DisableBold;
        string IPrinterCommandSet.EnableUnderline => EnableUnderline;
        string IPrinterCommandSet.DisableUnderline => DisableUnderline;
        string IPrinterCommandSet.DoubleFontSize => DoubleFontSize;
        string IPrinterCommandSet.StandardFontSize => StandardFontSize;
        string IPrinterCommandSet.EnableWhiteBlackInvert => EnableWhiteBlackInvert;
        string IPrinterCommandSet.DisableWhiteBlackInvert => DisableWhiteBlackInvert;
        string IPrinterCommandSet.CutPaper => CutPaper;
        string IPrinterCommandSet.OpenDrawer => OpenDrawer;

        #endregion
    }
}
