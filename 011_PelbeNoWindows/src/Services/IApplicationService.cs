using System.Windows;
using PelbeNo.Windows.Enums;

namespace PelbeNo.Windows.Services
{
    /// <summary>
    /// The program's main window: its size, resizing from an edge, and closing it.
    /// </summary>
    public interface IApplicationService : IApplicationWindow
    {
        Size GetWindowDimensions();

        /// <summary>
        /// Starts resizing the window with the mouse from the given edge or corner.
        /// </summary>
        void ResizeWindow(ResizeDirection direction);
    }
}
