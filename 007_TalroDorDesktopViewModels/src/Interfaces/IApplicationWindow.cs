using System.Windows;

namespace TalroDor.Desktop.ViewModels.Interfaces
{
    /// <summary>
    /// A window of the program that an alternate-window view model follows (its size) and closes.
    /// </summary>
    public interface IApplicationWindow
    {
        Window Window { get; }

        void Close();
    }
}
