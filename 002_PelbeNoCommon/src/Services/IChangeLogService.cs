/*
 * Reads a ChangeLog from a file path and writes one back.
 */
namespace PelbeNo.Common.Services
{
    public interface IChangeLogService
    {
        ChangeLog ParseChangeLog(string filePath);

        void SaveChangeLog(string filePath, ChangeLog changeLog);
    }
}
