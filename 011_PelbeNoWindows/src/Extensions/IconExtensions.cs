using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace PelbeNo.Windows.Extensions
{
    public static class IconExtensions
    {
        /// <summary>
        /// The icon as a WPF image source, for a window's Icon or an Image.
        /// </summary>
        public static ImageSource ToImageSource(this Icon icon)
        {
            return Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }
    }
}
