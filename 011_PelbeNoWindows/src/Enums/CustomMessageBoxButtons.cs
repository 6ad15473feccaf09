using System;

namespace PelbeNo.Windows.Enums
{
    /// <summary>
    /// The buttons a CustomMessageBox shows, as flags.
    /// </summary>
    [Flags]
    public enum CustomMessageBoxButtons
    {
        OK = 1,
        Cancel = 2,
        Yes = 4,
        No = 8,
        OKCancel = OK | Cancel,
        YesNo = Yes | No,
        YesNoCancel = Yes | No | Cancel,
        Ok = OK,
        OkCancel = OKCancel,
        YES_NO = YesNo
    }
}
