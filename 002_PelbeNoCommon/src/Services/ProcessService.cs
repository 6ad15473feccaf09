/*
 * Wraps Process.Start and Process.GetProcessesByName behind IProcessService, so callers can start
 * programs or count running instances.
 */
using System.Diagnostics;

namespace PelbeNo.Common.Services
{
    public class ProcessService : IProcessService
    {
        public void StartProcess(string filePath)
        {
            Process.Start(filePath);
        }

        public void StartProcess(string filePath, string arguments)
        {
            Process.Start(filePath, arguments);
        }

        public void StartProcess(ProcessStartInfo startInfo)
        {
            Process.Start(startInfo);
        }

        public int GetProcessCount(string processName)
        {
            // Counts every running process with that name and returns 0 when none is found.
            return Process.GetProcessesByName(processName).Length;
        }
    }
}
