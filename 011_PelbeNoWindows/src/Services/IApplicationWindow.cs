using System.Windows;

namespace PelbeNo.Windows.Services
{
    /// <summary>
    /// A window of the program, as its view models see it.
    /// </summary>
    public interface IApplicationWindow
    {
        Window Window { get; }

        void Close();
    }
}
