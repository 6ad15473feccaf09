/*
 * Converts to a TResult transport model; out makes the interface covariant.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface IModelTransporter<out TResult>
    {
        TResult ToTransportModel(bool recurseNestedItems = true);
    }
}
