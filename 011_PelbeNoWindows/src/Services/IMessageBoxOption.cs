using System.Windows.Media;

namespace PelbeNo.Windows.Services
{
    /// <summary>
    /// One choice an OptionedMessageBox lists: its text, whether it is ticked, and the brush shown
    /// when it is.
    /// </summary>
    public interface IMessageBoxOption
    {
        string Display { get; }
        bool Selected { get; set; }
        Brush SelectedBrush { get; set; }
    }
}
