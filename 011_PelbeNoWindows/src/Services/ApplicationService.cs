using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using PelbeNo.Windows.Enums;

namespace PelbeNo.Windows.Services
{
    /// <summary>
    /// IApplicationService over the given window, or the application's main window when none is
    /// given.
    /// </summary>
    public class ApplicationService : IApplicationService
    {
        private const int WmSysCommand = 0x0112;
        private const int ScSize = 0xF000;

        private readonly Window _window;

        public ApplicationService(Window window = null)
        {
            _window = window;
        }

        public Window Window => _window ?? Application.Current?.MainWindow;

        public void Close()
        {
            Window?.Close();
        }

        public Size GetWindowDimensions()
        {
            var window = Window;
            return window == null ? Size.Empty : new Size(window.ActualWidth, window.ActualHeight);
        }

        /// <summary>
        /// Hands the resize to Windows, which follows the mouse until the button is released.
        /// </summary>
        public void ResizeWindow(ResizeDirection direction)
        {
            var handle = new WindowInteropHelper(Window).Handle;
            SendMessage(handle, WmSysCommand, (IntPtr)(ScSize + (int)direction), IntPtr.Zero);
        }

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
    }
}
