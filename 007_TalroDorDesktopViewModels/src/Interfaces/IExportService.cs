/*
 * Service with a single operation that exports one Match.
 */
using TalroDor.Data;

namespace TalroDor.Desktop.ViewModels.Interfaces
{
    public interface IExportService
    {
        void ExportMatch(Match match);
    }
}
