/*
 * Picks one of three XAML-assigned data templates for a MenuDisplayIcon value. An unset template
 * property returns null, and any enum value other than None, Usb or Ethernet throws
 * ArgumentOutOfRangeException.
 */
using System;
using System.Windows;
using PelbeNo.Common.Enums;

namespace PelbeNo.Windows.Converters
{
    public class MenuDisplayIconToDataTemplate : AbstractConverter<MenuDisplayIcon, DataTemplate>
    {
        public DataTemplate NoneTemplate { get; set; }
        public DataTemplate UsbTemplate { get; set; }
        public DataTemplate EthernetTemplate { get; set; }

        protected override DataTemplate Convert(MenuDisplayIcon value)
        {
            switch (value)
            {
                case MenuDisplayIcon.None: return NoneTemplate;
                case MenuDisplayIcon.Usb: return UsbTemplate;
                case MenuDisplayIcon.Ethernet: return EthernetTemplate;
                default: throw new ArgumentOutOfRangeException("value");
            }
        }
    }
}
