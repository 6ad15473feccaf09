// Stand-in for StarMicronics.StarIO's IPort: an open printer port that reports the printer's status.
namespace StarMicronics.StarIO
{
    public interface IPort
    {
        /// <summary>
        /// The printer's status, or null when the printer gives no answer.
        /// </summary>
        StarPrinterStatus GetParsedStatus();
    }
}
