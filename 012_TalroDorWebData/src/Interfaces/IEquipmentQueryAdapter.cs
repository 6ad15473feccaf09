using System.Linq;

namespace TalroDor.Web.Data.Interfaces
{
    /// <summary>
    /// Adapter that is used to query equipment details from the server.
    /// </summary>
    public interface IEquipmentQueryAdapter
    {
        /// <summary>
        /// All four addresses are read-only strings, so this contract leaves the format of each
        /// address up to its implementer.
        /// </summary>
        string InfraredAddress { get; }
        string MacAddress { get; }
        string Rs485Address { get; }
        string ZigbeeAddress { get; }
    }
}
