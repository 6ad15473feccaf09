/*
 * Each property gives the printer control string for one operation: initialization, new line and
 * tabs, alignment, logo, bold, underline, font size, white-black inversion, paper cut and drawer
 * opening. Implementations supply the actual sequences.
 */
namespace PelbeNo.IO.Star
{
    public interface IPrinterCommandSet
    {
        string InitializePrinter { get; }

        string NewLine { get; }

        string HorizontalTab { get; }

        string SetHorizontalTabLength { get; }

        string LeftAlignment { get; }

        string CenterAlignment { get; }

        string RightAlignment { get; }

        string PrintLogo { get; }

        string EnableBold { get; }

        string DisableBold { get; }

        string EnableUnderline { get; }

        string DisableUnderline { get; }

        string DoubleFontSize { get; }

        string StandardFontSize { get; }

        string EnableWhiteBlackInvert { get; }

        string DisableWhiteBlackInvert { get; }

        string CutPaper { get; }

        string OpenDrawer { get; }
    }
}
