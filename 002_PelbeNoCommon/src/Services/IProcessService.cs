/*
 * Starts processes by path, by path plus arguments, or from a full ProcessStartInfo, and counts
 * processes by name.
 */
using System.Diagnostics;

namespace PelbeNo.Common.Services
{
    public interface IProcessService
    {
        void StartProcess(string filePath);

        void StartProcess(string filePath, string arguments);

        void StartProcess(ProcessStartInfo startInfo);

        int GetProcessCount(string processName);
    }
}
