/*
 * Event data with no members beyond EventArgs; its type alone carries meaning.
 */
using System;

namespace TalroDor.Desktop.ViewModels.EventArguments
{
    public class StopVideoEventArgs : EventArgs
    {
    }
}
