namespace TalroDor.Desktop.ViewModels
{
    /// <summary>
    /// A player's reservation in a session team; the device type is exposed as its integer value.
    /// </summary>
    public interface ISessionReservation
    {
        int HostDeviceType { get; }
    }
}
