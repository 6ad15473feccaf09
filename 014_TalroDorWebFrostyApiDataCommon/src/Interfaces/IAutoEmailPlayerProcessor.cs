/*
 * Contract for handling a single IGlobalPlayerRanking passed in by the caller.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface IAutoEmailPlayerProcessor
    {
        void ProcessGlobalPlayerRanking(IGlobalPlayerRanking globalPlayerRanking);
    }
}
