using TalroDor.Web.Data.Models;

using PelbeNo.Common;


namespace TalroDor.Web.Data.Interfaces
{
    public interface IAutoEmailPlayerProcessor
    {
        /// <summary>
        /// GlobalPlayerRanking comes from the statistics response types of the FrostyApi data
        /// namespace.
        /// </summary>
        void ProcessGlobalPlayerRanking(GlobalPlayerRanking globalPlayerRanking);
    }
}
