/*
 * Audio is zero and Graphics one, so an unset value means Audio.
 */
namespace PelbeNo.IO.Ports.UsbDevice.Enums
{
    public enum HeroBlastPageType
    {
        Audio,

        Graphics
    }
}
