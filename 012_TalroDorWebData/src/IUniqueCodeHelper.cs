namespace TalroDor.Web.Data
{
    /// <summary>
    /// Interface IUniqueCodeHelper
    /// </summary>
    public interface IUniqueCodeHelper
    {
        /// <summary>
        /// Generates this instance.
        /// </summary>
        /// <returns>System.String.</returns>
        string Generate();
    }
}
