/*
 * Declares one operation that handles a single GlobalPlayerRanking and returns nothing.
 */
using TalroDor.Web.Data.Models;

using PelbeNo.Common;


namespace TalroDor.Web.Data.Interfaces
{
    public interface IAutoEmailPlayerProcessor
    {
        void ProcessGlobalPlayerRanking(GlobalPlayerRanking globalPlayerRanking);
    }
}
